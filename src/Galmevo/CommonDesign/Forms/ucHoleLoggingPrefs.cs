/*
 * Provides a settings page for editing a list of logging data names and for choosing which entry
 * supplies hole log data. SetDataContainer takes an IDefaultsContext and fills the list box and
 * the combo from it. The user then adds or removes names, which updates both controls together.
 * AcceptChanges writes the list and the combo index back to the same context and posts a
 * NotifyGammaLogDataChanged message. When no IDefaultsContext is supplied, loading and saving both
 * do nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Calnoza.WinForms;

namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// Carries no data, so subscribers can tell it apart only by its type.
    /// </summary>
    public class NotifyEBSPrefsChanged : NotificationMessage
    {
    }
    /// <summary>
    /// Hole logging preferences user control to be displayed on the general settings form.
    /// </summary>
    public class ucHoleLoggingPrefs : XtraUserControl, IModuleAppSettingsPage, Calnoza.WinForms.IucTranslationCheck
    {
        /// <summary>
        /// Holds the settings being edited. It stays null until SetDataContainer receives an
        /// IDefaultsContext, and while it is null every load and save step is skipped.
        /// </summary>
        private IDefaultsContext _Settings;
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl labelHeading;
        private DevExpress.XtraEditors.ListBoxControl lbLogDataNames;
        private DevExpress.XtraEditors.SimpleButton btnAddName;
        private DevExpress.XtraEditors.SimpleButton btnRemoveName;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit cbxLogData;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.TextEdit editNewName;
        private DevExpress.XtraEditors.SimpleButton btnEditStrataInterceptsRules;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ucHoleLoggingPrefs()
        {
            InitializeComponent();
        }


        #region Helper Functions
        /// <summary>
        /// Update the controls from the gamma logging preferences.
        /// </summary>
        private void SetControlValues()
        {
            // Index 0 of the combo is always the fixed burden-source entry, and name i of the list
            // box sits at combo index i + 1. Both controls are cleared first so that calling
            // SetDataContainer again does not duplicate entries.
            if (_Settings != null)
            {
                cbxLogData.Properties.Items.Clear();
                lbLogDataNames.Items.Clear();
                // Add fixed first entry
                cbxLogData.Properties.Items.Add(Properties.StrResources.stHoleBurdenSource);
                foreach (String name in _Settings.LogDataNames)
                {
                    lbLogDataNames.Items.Add(name);
                    cbxLogData.Properties.Items.Add(name);                    
                }
                // HoleLogDataSource is a combo index, so 0 means the fixed entry and, for example,
                // 2 means the second name in LogDataNames.
                cbxLogData.SelectedIndex = _Settings.HoleLogDataSource;
            }
            UpdateControlState();
        }

        /// <summary>
        /// Control state update.
        /// </summary>
        private void UpdateControlState()
        {
        }

        /// <summary>
        /// Update the appsettings object from the controls
        /// </summary>
        private void GetControlValues()
        {
            if (_Settings != null)
            {
                // Replaces the stored names wholesale with the list box contents, keeping their
                // order.
                _Settings.LogDataNames.Clear();
                foreach (object item in lbLogDataNames.Items)
                {
                    _Settings.LogDataNames.Add(item as string);
                }

                // SelectedIndex is -1 when nothing is selected, which would store an index that
                // matches no combo entry.
                _Settings.HoleLogDataSource = cbxLogData.SelectedIndex;
                // In case someone managed to hack the SelectedIndex
                if (_Settings.HoleLogDataSource < 0)
                {
                    _Settings.HoleLogDataSource = 0;
                }
                // Posted only after both settings have been written, so receivers read the updated
                // values.
                NotificationMgr.PostNotification(new NotifyGammaLogDataChanged());
            }
        }

        #endregion Helper Functions

        #region IModuleAppSettingsPage Members

        /// <summary>
        /// Get the section heading.
        /// </summary>
        public string GetSettingsCaption()
        {
            return Properties.StrResources.stHoleLoggingDefinitions;
        }

        /// <summary>
        /// Save all changes to the hole logging parameters etc.
        /// </summary>
        /// <param name="restartRequired">A restart is not required for these settings</param>
        /// <returns></returns>
        public bool AcceptChanges(ref bool restartRequired)
        {
            // Always reports success and never sets restartRequired.
            GetControlValues();
            return true; // always OK
        }

        /// <summary>
        /// Receive a pointer to the app settings.
        /// </summary>
        public void SetDataContainer(Object dataContainer)
        {
            // Any container that is not an IDefaultsContext leaves _Settings null, so the controls
            // stay unpopulated.
            _Settings = dataContainer as IDefaultsContext;
            SetControlValues();
        }

        public bool ProgramOnly()
        {
            return false;
        }

        /// <summary>
        /// Copy from all system settings to design settings. 
        /// Not used.
        /// </summary>
        public void CopyFromProgramSettings()
        {
        }
        #endregion

        #region Events
        private void ucVolumesPrefs_Load(object sender, EventArgs e)
        {
            if (_Settings == null)
            {
                // Marks the heading when no settings container is present at load time.
                labelHeading.Text += " " + Properties.StrResources.stForNewBlasts;
            }
        }
        #endregion

        #region Translation check functions

        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
        }

        #endregion

        private void btnAddName_Click(object sender, EventArgs e)
        {
            // The empty check and the duplicate check both use the trimmed text. The value
            // actually stored is the further-cleaned SafeValue result.
            if (editNewName.Text.Trim().Length == 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("Please enter a name in the box above");
                return;
            }
            if (lbLogDataNames.Items.Contains(editNewName.Text.Trim()))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("The list of logging data names already conatins this name");
                return;
            }
            // The name is appended to both controls so that the list index + 1 = combo index
            // mapping still holds.
            lbLogDataNames.Items.Add(SafeValue(editNewName.Text));
            cbxLogData.Properties.Items.Add(SafeValue(editNewName.Text));
            editNewName.Text = "";
        }

        /// <summary>
        /// Trims the text, then strips semicolons, tabs, CR and LF, for example " A;B\t" becomes
        /// "AB".
        /// </summary>
        private string SafeValue(string text)
        {
            return text.Trim().Replace(";", "").Replace("\t", "").Replace("\n", "").Replace("\r", "");
        }

        private void btnRemoveName_Click(object sender, EventArgs e)
        {
            if (lbLogDataNames.SelectedIndex < 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("Please select a name to remove");
                return;
            }
            // If the combo is showing the name about to be removed, it falls back to the fixed
            // first entry so it does not keep a removed selection.
            if (cbxLogData.Text == (lbLogDataNames.SelectedItem as string))
            {
                cbxLogData.SelectedIndex = 0;
            }
            int index = lbLogDataNames.SelectedIndex;
            lbLogDataNames.Items.RemoveAt(index);
            // Combo index 0 is the fixed entry, so list index 2, for example, is removed from the
            // combo at index 3.
            cbxLogData.Properties.Items.RemoveAt(index + 1);
        }

        private void btnEditStrataInterceptsRules_Click(object sender, EventArgs e)
        {
            // Passes the rock strata definition of the shared BlastContext, not anything taken
            // from _Settings, and AcceptChanges does not handle it.
            frmMwdStrataDefinitionDlg.Execute(this.ParentForm, BlastContext.Context.RockStrataDefinition);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucHoleLoggingPrefs));
            this.labelHeading = new DevExpress.XtraEditors.LabelControl();
            this.lbLogDataNames = new DevExpress.XtraEditors.ListBoxControl();
            this.btnAddName = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemoveName = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cbxLogData = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.editNewName = new DevExpress.XtraEditors.TextEdit();
            this.btnEditStrataInterceptsRules = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.lbLogDataNames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxLogData.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editNewName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelHeading
            // 
            this.labelHeading.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelHeading.Appearance.Font")));
            this.labelHeading.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelHeading, "labelHeading");
            this.labelHeading.Name = "labelHeading";
            // 
            // lbLogDataNames
            // 
            this.lbLogDataNames.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.lbLogDataNames, "lbLogDataNames");
            this.lbLogDataNames.Name = "lbLogDataNames";
            // 
            // btnAddName
            // 
            resources.ApplyResources(this.btnAddName, "btnAddName");
            this.btnAddName.Name = "btnAddName";
            this.btnAddName.Click += new System.EventHandler(this.btnAddName_Click);
            // 
            // btnRemoveName
            // 
            resources.ApplyResources(this.btnRemoveName, "btnRemoveName");
            this.btnRemoveName.Name = "btnRemoveName";
            this.btnRemoveName.Click += new System.EventHandler(this.btnRemoveName_Click);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // cbxLogData
            // 
            resources.ApplyResources(this.cbxLogData, "cbxLogData");
            this.cbxLogData.Name = "cbxLogData";
            this.cbxLogData.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxLogData.Properties.Buttons"))))});
            this.cbxLogData.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // editNewName
            // 
            resources.ApplyResources(this.editNewName, "editNewName");
            this.editNewName.Name = "editNewName";
            // 
            // btnEditStrataInterceptsRules
            // 
            resources.ApplyResources(this.btnEditStrataInterceptsRules, "btnEditStrataInterceptsRules");
            this.btnEditStrataInterceptsRules.Name = "btnEditStrataInterceptsRules";
            this.btnEditStrataInterceptsRules.Click += new System.EventHandler(this.btnEditStrataInterceptsRules_Click);
            // 
            // ucHoleLoggingPrefs
            // 
            this.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("ucHoleLoggingPrefs.Appearance.BackColor")));
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnEditStrataInterceptsRules);
            this.Controls.Add(this.editNewName);
            this.Controls.Add(this.cbxLogData);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.btnRemoveName);
            this.Controls.Add(this.btnAddName);
            this.Controls.Add(this.lbLogDataNames);
            this.Controls.Add(this.labelHeading);
            this.Name = "ucHoleLoggingPrefs";
            this.Load += new System.EventHandler(this.ucVolumesPrefs_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lbLogDataNames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxLogData.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editNewName.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
    /// <summary>
    /// Posted by GetControlValues after the logging settings are saved. It carries no payload, so
    /// receivers must read the settings themselves.
    /// </summary>
    public class NotifyGammaLogDataChanged : NotificationMessage
    {
    }
}
