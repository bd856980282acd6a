/*
 * Provides a settings page that edits the names of hole types 1 to CDDefinitions.MAX_HOLE_TYPES
 * and a two-choice redrill ID position. SetDataContainer picks the backing store: a DesignData
 * object loads HoleDefaults and PrependRedrillID, and anything else loads the user preference keys
 * "SPDesignData/HoleTypeN" and "SPDesignData/PrependRedrillId". Each hole type becomes a
 * HoleTypeViewModel row in _HoleTypes, which is bound to the grid and edited in place.
 * AcceptChanges rejects blank or duplicate names, then SaveValues writes to whichever store was
 * chosen. CopyFromProgramSettings reloads the rows from user preferences even when a DesignData is
 * attached, so the next accepted save writes those values into the design data.
 */
using System;
using System.Windows.Forms;
using Calnoza.WinForms;
using Calnoza.Utils.IO;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;
using System.Linq;
using DevExpress.XtraEditors.Controls;

namespace Galmevo.CommonDesign.Forms
{
    public class ucHoleTypesPrefs : DevExpress.XtraEditors.XtraUserControl, IModuleAppSettingsPage, Calnoza.WinForms.IucTranslationCheck
    {
        /// <summary>
        /// Represents one grid row. Label is fixed text such as "&lt;stHoleType&gt; 3", and Name is
        /// the editable value.
        /// </summary>
        private class HoleTypeViewModel
        {
            private string name;
            public HoleTypeViewModel(int holeTypeNumber)
            {
                var typeNumber = holeTypeNumber.ToString();
                this.Label = string.Format("{0} {1}", Galmevo.CommonDesign.Properties.StrResources.stHoleType, typeNumber);
                // Falls back to Label when no preference is stored for this type number.
                this.Name = PreferenceMgr.UserData.asString(string.Format("{0}/{1}{2}", "SPDesignData", "HoleType", typeNumber), this.Label);
                this.Number = holeTypeNumber;
            }
            public HoleTypeViewModel(HoleDesignDefaults holeTypes, int holeTypeNumber)
            {
                var typeNumber = holeTypeNumber.ToString();
                this.Label = string.Format("{0} {1}", Galmevo.CommonDesign.Properties.StrResources.stHoleType, typeNumber);
                // HoleDefaults is indexed from zero, so hole type 1 reads element 0.
                this.Name = holeTypes[holeTypeNumber - 1].Name;
                this.Number = holeTypeNumber;
            }
            public string Label { get; }
            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    // Trims, then keeps at most 24 characters, so "  Production hole with long
                    // name " becomes "Production hole with lon", which matches the editor's
                    // MaxLength of 24. A null value stays null.
                    var trimed = value?.Trim();
                    this.name = trimed?.Substring(0, Math.Min(24, trimed.Length));
                }
            }
            public int Number { get; }
            public void Reset()
            {
                // Restores the same default that the preference-based constructor uses when
                // nothing is stored.
                this.Name = this.Label;
            }
        }
        /// <summary>
        /// When null, the page reads and writes the user preference store instead of design data.
        /// </summary>
        private DesignData _Settings;
        private List<HoleTypeViewModel> _HoleTypes;
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl labelHeading;
        private DevExpress.XtraGrid.GridControl gridHoleTypes;
        private DevExpress.XtraGrid.Views.Grid.GridView viewHoleTypes;
        private DevExpress.XtraGrid.Columns.GridColumn colHoleTypeLabel;
        private DevExpress.XtraGrid.Columns.GridColumn colHoleTypeName;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repHoleTypeName;
        private DevExpress.XtraEditors.RadioGroup rgRedrillIDPos;
        private DevExpress.XtraEditors.LabelControl labelControl1;

        public ucHoleTypesPrefs()
        {
            InitializeComponent();
            _HoleTypes = new List<HoleTypeViewModel>();
        }

        #region Helper Functions
        /// <summary>
        /// Update the controls from the System settings.
        /// </summary>
        private void PopulateFromUserData()
        {
            gridHoleTypes.BeginUpdate();
            try
            {
                // The DataSource is detached before the list is cleared and rebuilt, and
                // reattached afterwards. EndUpdate sits in finally so the grid is never left
                // suspended.
                gridHoleTypes.DataSource = null;
                _HoleTypes.Clear();
                for (int holeType = 1; holeType <= CDDefinitions.MAX_HOLE_TYPES; holeType++)
                {
                    _HoleTypes.Add(new HoleTypeViewModel(holeType));
                }
                gridHoleTypes.DataSource = _HoleTypes;
            }
            finally
            {
                gridHoleTypes.EndUpdate();
            }
            // Radio index 0 means the redrill ID is prepended and index 1 means it is not.
            // SaveValues uses the same mapping.
            rgRedrillIDPos.SelectedIndex = PreferenceMgr.UserData.asBool("SPDesignData/PrependRedrillId", false) ? 0 : 1;
        }
        /// <summary>
        /// Update the controls from the design settings.
        /// </summary>
        private void PopulateFromDesignData()
        {
            gridHoleTypes.BeginUpdate();
            try
            {
                gridHoleTypes.DataSource = null;
                _HoleTypes.Clear();
                for (int holeType = 1; holeType <= CDDefinitions.MAX_HOLE_TYPES; holeType++)
                {
                    _HoleTypes.Add(new HoleTypeViewModel(_Settings.HoleDefaults, holeType));
                }
                gridHoleTypes.DataSource = _HoleTypes;
            }
            finally
            {
                gridHoleTypes.EndUpdate();
            }
            rgRedrillIDPos.SelectedIndex = _Settings.PrependRedrillID ? 0 : 1;
        }

        /// <summary>
        /// Update the system/design settings from the form controls.
        /// </summary>
        private void SaveValues()
        {
            if (_Settings == null)
            {
                foreach (var hole in _HoleTypes)
                {
                    // Builds the same key format as the HoleTypeViewModel constructor, for example
                    // "SPDesignData/HoleType3".
                    PreferenceMgr.UserData.SetValue(string.Format("{0}/{1}{2}", "SPDesignData", "HoleType", hole.Number), hole.Name);
                }
                PreferenceMgr.UserData.SetValue("SPDesignData/PrependRedrillId", rgRedrillIDPos.SelectedIndex == 0);
            }
            else
            {
                foreach (var hole in _HoleTypes)
                {
                    // Number is 1-based, so it is shifted to the zero-based HoleDefaults index.
                    _Settings.HoleDefaults[hole.Number - 1].Name = hole.Name;
                }
                _Settings.PrependRedrillID = rgRedrillIDPos.SelectedIndex == 0;
            }
        }
        #endregion Helper Functions

        #region IModuleAppSettingsPage Members

        public bool AcceptChanges(ref bool restartRequired)
        {
            // Reports only the first blank or whitespace name, using that row's type number in the
            // message.
            String err = _HoleTypes.Where(x => String.IsNullOrWhiteSpace(x.Name)).Select(x => string.Format(Properties.StrResources.stInvalidHoleType, x.Number)).FirstOrDefault();
            if (err == null)
            {
                // Runs only when every name is non-blank. It compares names exactly and
                // case-sensitively, but because the Name setter trims, " A" and "A" count as
                // duplicates.
                if (_HoleTypes.GroupBy(x => x.Name).Any(g => g.Count() > 1))
                {
                    err = Properties.StrResources.stDuplicateHoleType;
                }
            }
            if (err == null)
            {
                SaveValues();
                return true;
            }
            // On any error nothing is saved and false is returned.
            DevExpress.XtraEditors.XtraMessageBox.Show(err);
            return false;
        }
        /// <summary>
        /// Copy from the program settings to the design settings.
        /// </summary>
        public void CopyFromProgramSettings()
        {
            PopulateFromUserData();
        }

        /// <summary>
        /// The section title.
        /// </summary>
        public String GetSettingsCaption()
        {
            return Properties.StrResources.stHoleTypes;
        }

        public bool ProgramOnly()
        {
            return false;
        }

        /// <summary>
        /// Set the data context, either design or system settings)
        /// </summary>
        public void SetDataContainer(Object dataContainer)
        {
            // Any container that is not a DesignData selects the user-preference path.
            _Settings = dataContainer as DesignData;
            if (_Settings == null)
            {
                PopulateFromUserData();
            }
            else
            {
                PopulateFromDesignData();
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

        private void ucHoleTypesPrefs_Load(object sender, EventArgs e)
        {
            if (_Settings == null)
            {
                // Marks the heading when the page is editing user preferences rather than design
                // data.
                labelHeading.Text += " " + Properties.StrResources.stForNewBlasts;
            }
        }

        private void viewHoleTypes_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            // The label column cannot be edited or focused, so a click on it moves focus to the
            // same row's name cell and opens its editor.
            if (e.Column == colHoleTypeLabel)
            {
                viewHoleTypes.FocusedRowHandle = e.RowHandle;
                viewHoleTypes.FocusedColumn = colHoleTypeName;
                viewHoleTypes.ShowEditor();
                e.Handled = true;
            }
        }

        private void repHoleTypeName_Enter(object sender, EventArgs e)
        {
            if(sender is DevExpress.XtraEditors.TextEdit edit)
            {
                // Selecting all the text is deferred through BeginInvoke so it runs after the
                // current Enter event has finished.
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    edit.SelectionStart = 0;
                    edit.SelectionLength = edit.Text.Length;
                }));
            }
        }

        private void repHoleTypeName_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            var hole = viewHoleTypes.GetFocusedRow() as HoleTypeViewModel;
            if (hole != null)
            {
                // The editor is closed before Reset so that its pending text cannot later be
                // posted over the reset name. RefreshData then shows the new value and ShowEditor
                // reopens the cell.
                viewHoleTypes.CloseEditor();
                hole.Reset();
                viewHoleTypes.RefreshData();
                viewHoleTypes.ShowEditor();
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucHoleTypesPrefs));
            this.labelHeading = new DevExpress.XtraEditors.LabelControl();
            this.gridHoleTypes = new DevExpress.XtraGrid.GridControl();
            this.viewHoleTypes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colHoleTypeLabel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colHoleTypeName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repHoleTypeName = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.rgRedrillIDPos = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridHoleTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewHoleTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repHoleTypeName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgRedrillIDPos.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelHeading
            // 
            this.labelHeading.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelHeading.Appearance.Font")));
            this.labelHeading.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelHeading, "labelHeading");
            this.labelHeading.Name = "labelHeading";
            // 
            // gridHoleTypes
            // 
            resources.ApplyResources(this.gridHoleTypes, "gridHoleTypes");
            this.gridHoleTypes.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("gridHoleTypes.EmbeddedNavigator.Margin")));
            this.gridHoleTypes.MainView = this.viewHoleTypes;
            this.gridHoleTypes.Name = "gridHoleTypes";
            this.gridHoleTypes.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repHoleTypeName});
            this.gridHoleTypes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewHoleTypes});
            // 
            // viewHoleTypes
            // 
            this.viewHoleTypes.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colHoleTypeLabel,
            this.colHoleTypeName});
            this.viewHoleTypes.DetailHeight = 284;
            this.viewHoleTypes.GridControl = this.gridHoleTypes;
            this.viewHoleTypes.Name = "viewHoleTypes";
            this.viewHoleTypes.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.viewHoleTypes.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.viewHoleTypes.OptionsCustomization.AllowColumnMoving = false;
            this.viewHoleTypes.OptionsCustomization.AllowFilter = false;
            this.viewHoleTypes.OptionsCustomization.AllowGroup = false;
            this.viewHoleTypes.OptionsCustomization.AllowQuickHideColumns = false;
            this.viewHoleTypes.OptionsCustomization.AllowSort = false;
            this.viewHoleTypes.OptionsFind.AllowFindPanel = false;
            this.viewHoleTypes.OptionsMenu.EnableColumnMenu = false;
            this.viewHoleTypes.OptionsView.ShowGroupPanel = false;
            this.viewHoleTypes.OptionsView.ShowIndicator = false;
            this.viewHoleTypes.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.viewHoleTypes_RowCellClick);
            // 
            // colHoleTypeLabel
            // 
            resources.ApplyResources(this.colHoleTypeLabel, "colHoleTypeLabel");
            this.colHoleTypeLabel.FieldName = "Label";
            this.colHoleTypeLabel.MinWidth = 17;
            this.colHoleTypeLabel.Name = "colHoleTypeLabel";
            this.colHoleTypeLabel.OptionsColumn.AllowEdit = false;
            this.colHoleTypeLabel.OptionsColumn.AllowFocus = false;
            // 
            // colHoleTypeName
            // 
            resources.ApplyResources(this.colHoleTypeName, "colHoleTypeName");
            this.colHoleTypeName.ColumnEdit = this.repHoleTypeName;
            this.colHoleTypeName.FieldName = "Name";
            this.colHoleTypeName.MinWidth = 17;
            this.colHoleTypeName.Name = "colHoleTypeName";
            // 
            // repHoleTypeName
            // 
            this.repHoleTypeName.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.repHoleTypeName, "repHoleTypeName");
            this.repHoleTypeName.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repHoleTypeName.Buttons"))))});
            this.repHoleTypeName.MaxLength = 24;
            this.repHoleTypeName.Name = "repHoleTypeName";
            this.repHoleTypeName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repHoleTypeName_ButtonClick);
            this.repHoleTypeName.Enter += new System.EventHandler(this.repHoleTypeName_Enter);
            // 
            // rgRedrillIDPos
            // 
            resources.ApplyResources(this.rgRedrillIDPos, "rgRedrillIDPos");
            this.rgRedrillIDPos.Name = "rgRedrillIDPos";
            this.rgRedrillIDPos.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgRedrillIDPos.Properties.Items"), resources.GetString("rgRedrillIDPos.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgRedrillIDPos.Properties.Items2"), resources.GetString("rgRedrillIDPos.Properties.Items3"))});
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // ucHoleTypesPrefs
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.rgRedrillIDPos);
            this.Controls.Add(this.gridHoleTypes);
            this.Controls.Add(this.labelHeading);
            this.Name = "ucHoleTypesPrefs";
            this.Load += new System.EventHandler(this.ucHoleTypesPrefs_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridHoleTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewHoleTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repHoleTypeName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgRedrillIDPos.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
