/*
 * A settings page for general, recovery, sound and folder preferences. The constructor copies
 * stored values into the editors, and AcceptChanges writes them back under the same key paths.
 * Sound flags are also pushed into SoundManager at once. The template and report folders are
 * applied only if they name an existing directory. The CheckedChanged handlers keep each dependent
 * editor enabled only while its parent box is checked. The browse and reset buttons only change
 * editor text, so nothing is persisted until AcceptChanges runs.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.SPCommon;
using Galmevo.ShotPlus.Properties;
using Galmevo.SPReporting;
using QuateLio;

namespace Galmevo.ShotPlus.Forms
{
	/// <summary>
	/// Summary description for ucGeneralOptions.
	/// </summary>
	public class ucGeneralOptions : XtraUserControl, IModuleAppSettingsPage, IucTranslationCheck
	{
		private DevExpress.XtraEditors.CheckEdit checkProgramStartupAssistant;
		private DevExpress.XtraEditors.LabelControl labelHeading;
		private DevExpress.XtraEditors.CheckEdit chkSnapToObjects;
		private DevExpress.XtraEditors.CheckEdit chkShowHints;
		private DevExpress.XtraEditors.CheckEdit chkRecovery;
		private DevExpress.XtraEditors.SpinEdit editRecoverInterval;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.SpinEdit editNumBackup;
		private DevExpress.XtraEditors.CheckEdit chkUseSound;
		private DevExpress.XtraEditors.CheckEdit chkSelectedOnly;
		private DevExpress.XtraEditors.CheckEdit checkAdvancedSound;
		private DevExpress.XtraEditors.CheckEdit chkDXFEnableBlocks;
		private DevExpress.XtraEditors.CheckEdit chkPopupAlerts;
		private DevExpress.XtraEditors.CheckEdit checkLayerColors;
		private CheckEdit checkNewBlastAssistant;
		private IContainer components=null;
		private LabelControl labelControl3;
		private LabelControl labelControl4;
        private ButtonEdit editTemplateLocation;
        private ButtonEdit editCustomReportLocation;
        private SimpleButton btnTemplateFileLocationDefault;
        private SimpleButton btnReportLocationDefault;

        public ucGeneralOptions()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// InitializeComponent must run first, because SetControlValues writes into the editors
			// it creates and wires the CheckedChanged handlers that react to those writes.
			SetControlValues(AppUtils.UserData.NavigatePath(""));
		}
		
		/// <summary>
		/// The node gives the first eight values, and the rest are read straight from
		/// AppUtils.UserData. When a key is missing, the defaults apply: recovery on, 5 backup
		/// copies and an interval of 10. The designer limits the interval spin edit to 5 through
		/// 10000 and the backup spin edit to at most 10.
		/// </summary>
		private void SetControlValues(Calnoza.Utils.IO.IPreferenceNode node)
		{
			checkProgramStartupAssistant.Checked 	= node.asBool("General/ShowProgramStartup"); 
			checkNewBlastAssistant.Checked = node.asBool("General/ShowNewBlastAssistant");
			chkSnapToObjects.Checked 				= node.asBool("General/SnapObjects"); 
			chkSelectedOnly.Checked					= node.asBool("General/SnapSelectedOnly");
			chkShowHints.Checked					= node.asBool("General/ShowHints"); 
			chkRecovery.Checked						= node.asBool("Recovery/AutoRecovery", true);
			editNumBackup.Value						= node.asInteger("Recovery/MaxBackupCopies", 5); 
			editRecoverInterval.Value				= node.asInteger("Recovery/Interval", 10); 
			// The enabled state is set here explicitly. Assigning Checked raises CheckedChanged
			// only when the value actually changes, so a stored value equal to the editor's
			// initial state would otherwise leave the dependent editors out of sync.
			labelControl1.Enabled = chkRecovery.Checked;
			editRecoverInterval.Enabled = chkRecovery.Checked;
			chkUseSound.Checked						= AppUtils.UserData.asBool("General/UseSound", false);
			checkAdvancedSound.Checked				= AppUtils.UserData.asBool("General/AdvancedSound", true); 
			chkDXFEnableBlocks.Checked				= AppUtils.UserData.asBool("General/FullDXFBlocks", false);
			// The same explicit sync as for recovery, applied to the snap and sound dependents.
			chkSelectedOnly.Enabled					= chkSnapToObjects.Checked; 
			checkAdvancedSound.Enabled				= chkUseSound.Checked;
			chkPopupAlerts.Checked					= AppUtils.UserData.asBool("General/ShowAlerts", true);
			checkLayerColors.Checked				= AppUtils.UserData.asBool("General/UseLayerColors", false);
            // These editors show the folders currently in effect, taken from SPTemplateMgr and
            // Reporting, not from preference keys.
            editTemplateLocation.Text               = SPTemplateMgr.TemplateFolder;
            editCustomReportLocation.Text = Galmevo.SPReporting.Reporting.ReportFolder;
        }

		/// <summary>
		/// Writes every editor's value into AppUtils.UserData. The key names must match those read
		/// in SetControlValues, or a saved value will not be found on the next load.
		/// </summary>
		private void GetControlValues()
		{
			AppUtils.UserData.SetValue("General/ShowProgramStartup",	checkProgramStartupAssistant.Checked);
			AppUtils.UserData.SetValue("General/ShowNewBlastAssistant", checkNewBlastAssistant.Checked);
			AppUtils.UserData.SetValue("General/SnapObjects",			chkSnapToObjects.Checked);
			AppUtils.UserData.SetValue("General/SnapSelectedOnly",		chkSelectedOnly.Checked);
			AppUtils.UserData.SetValue("General/ShowHints",				chkShowHints.Checked);
			AppUtils.UserData.SetValue("Recovery/AutoRecovery",			chkRecovery.Checked);
			// SpinEdit values are decimal. Convert.ToInt32 rounds to the nearest integer with ties
			// going to even, so 7.5 becomes 8 and 6.5 becomes 6.
			AppUtils.UserData.SetValue("Recovery/Interval",				Convert.ToInt32(editRecoverInterval.Value));
			AppUtils.UserData.SetValue("Recovery/MaxBackupCopies",		Convert.ToInt32(editNumBackup.Value));
			AppUtils.UserData.SetValue("General/UseSound",				chkUseSound.Checked);
			AppUtils.UserData.SetValue("General/AdvancedSound",			checkAdvancedSound.Checked);
			// Only the sound flags are applied to a running component here. The other preferences
			// are just stored.
			SoundManager.UseSound = chkUseSound.Checked;
			SoundManager.AdvancedSound = checkAdvancedSound.Checked;
			AppUtils.UserData.SetValue("General/FullDXFBlocks",			chkDXFEnableBlocks.Checked);
			AppUtils.UserData.SetValue("General/ShowAlerts",			chkPopupAlerts.Checked);
			AppUtils.UserData.SetValue("General/UseLayerColors",		checkLayerColors.Checked);
            // An empty or non-existent path is skipped silently. The previous template folder
            // stays in effect, and the typed text remains in the editor.
            if (editTemplateLocation.Text != string.Empty && System.IO.Directory.Exists(editTemplateLocation.Text))
            {
                SPTemplateMgr.SetTemplateFolder(editTemplateLocation.Text);
            }
            if (editCustomReportLocation.Text != string.Empty && System.IO.Directory.Exists(editCustomReportLocation.Text))
            {
                Reporting.Instance.SetReportFolder(editCustomReportLocation.Text);
            }
        }

		#region IModuleAppSettingsPage Members

		public string GetSettingsCaption()
		{
			return StrResources.stGeneral;
		}

		/// <summary>
		/// Always returns true and leaves restartRequired as the caller passed it.
		/// </summary>
		public bool AcceptChanges(ref bool restartRequired)
		{
			GetControlValues();
			return true;
		}

		public void SetDataContainer(object dataContainer)
		{
			// Not used
		}

		/// <summary>
		/// Returns true; CopyFromProgramSettings below does nothing.
		/// </summary>
		public bool ProgramOnly()
		{
			return true;
		}

		public void CopyFromProgramSettings()
		{

		}

		#endregion

		#region IucTranslationCheck Members

		/// <summary>
		/// Reports a single translation view, and ShowTranslationView ignores the index it is
		/// given.
		/// </summary>
		public int GetNumTranslationViews()
		{
			return 1;
		}

		public void ShowTranslationView(int view)
		{
		
		}

		#endregion

		#region Event Handlers
		/// <summary>
		/// Snapping to selected objects can only be changed while snapping to objects is on.
		/// </summary>
		private void chkSnapToObjects_CheckedChanged(object sender, System.EventArgs e)
		{
			chkSelectedOnly.Enabled = chkSnapToObjects.Checked;
		}

		private void chkUseSound_CheckedChanged(object sender, System.EventArgs e)
		{
			checkAdvancedSound.Enabled = chkUseSound.Checked;
		}

		/// <summary>
		/// The interval label and spin edit are active only while auto recovery is checked.
		/// </summary>
		private void chkRecovery_CheckedChanged(object sender, System.EventArgs e)
		{
			labelControl1.Enabled = chkRecovery.Checked;
			editRecoverInterval.Enabled = chkRecovery.Checked;
		}
        #endregion

        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucGeneralOptions));
            this.checkProgramStartupAssistant = new DevExpress.XtraEditors.CheckEdit();
            this.labelHeading = new DevExpress.XtraEditors.LabelControl();
            this.chkSnapToObjects = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowHints = new DevExpress.XtraEditors.CheckEdit();
            this.chkRecovery = new DevExpress.XtraEditors.CheckEdit();
            this.editRecoverInterval = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.editNumBackup = new DevExpress.XtraEditors.SpinEdit();
            this.chkUseSound = new DevExpress.XtraEditors.CheckEdit();
            this.chkSelectedOnly = new DevExpress.XtraEditors.CheckEdit();
            this.checkAdvancedSound = new DevExpress.XtraEditors.CheckEdit();
            this.chkDXFEnableBlocks = new DevExpress.XtraEditors.CheckEdit();
            this.chkPopupAlerts = new DevExpress.XtraEditors.CheckEdit();
            this.checkLayerColors = new DevExpress.XtraEditors.CheckEdit();
            this.checkNewBlastAssistant = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.editTemplateLocation = new DevExpress.XtraEditors.ButtonEdit();
            this.editCustomReportLocation = new DevExpress.XtraEditors.ButtonEdit();
            this.btnTemplateFileLocationDefault = new DevExpress.XtraEditors.SimpleButton();
            this.btnReportLocationDefault = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.checkProgramStartupAssistant.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSnapToObjects.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowHints.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRecovery.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editRecoverInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editNumBackup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseSound.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSelectedOnly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkAdvancedSound.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDXFEnableBlocks.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPopupAlerts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLayerColors.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkNewBlastAssistant.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editTemplateLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCustomReportLocation.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // checkProgramStartupAssistant
            // 
            resources.ApplyResources(this.checkProgramStartupAssistant, "checkProgramStartupAssistant");
            this.checkProgramStartupAssistant.Name = "checkProgramStartupAssistant";
            this.checkProgramStartupAssistant.Properties.Caption = resources.GetString("checkProgramStartupAssistant.Properties.Caption");
            // 
            // labelHeading
            // 
            this.labelHeading.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelHeading.Appearance.Font")));
            this.labelHeading.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelHeading, "labelHeading");
            this.labelHeading.Name = "labelHeading";
            // 
            // chkSnapToObjects
            // 
            resources.ApplyResources(this.chkSnapToObjects, "chkSnapToObjects");
            this.chkSnapToObjects.Name = "chkSnapToObjects";
            this.chkSnapToObjects.Properties.Caption = resources.GetString("chkSnapToObjects.Properties.Caption");
            this.chkSnapToObjects.CheckedChanged += new System.EventHandler(this.chkSnapToObjects_CheckedChanged);
            // 
            // chkShowHints
            // 
            resources.ApplyResources(this.chkShowHints, "chkShowHints");
            this.chkShowHints.Name = "chkShowHints";
            this.chkShowHints.Properties.Caption = resources.GetString("chkShowHints.Properties.Caption");
            // 
            // chkRecovery
            // 
            resources.ApplyResources(this.chkRecovery, "chkRecovery");
            this.chkRecovery.Name = "chkRecovery";
            this.chkRecovery.Properties.Caption = resources.GetString("chkRecovery.Properties.Caption");
            this.chkRecovery.CheckedChanged += new System.EventHandler(this.chkRecovery_CheckedChanged);
            // 
            // editRecoverInterval
            // 
            resources.ApplyResources(this.editRecoverInterval, "editRecoverInterval");
            this.editRecoverInterval.Name = "editRecoverInterval";
            this.editRecoverInterval.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editRecoverInterval.Properties.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.editRecoverInterval.Properties.MinValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // editNumBackup
            // 
            resources.ApplyResources(this.editNumBackup, "editNumBackup");
            this.editNumBackup.Name = "editNumBackup";
            this.editNumBackup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editNumBackup.Properties.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // chkUseSound
            // 
            resources.ApplyResources(this.chkUseSound, "chkUseSound");
            this.chkUseSound.Name = "chkUseSound";
            this.chkUseSound.Properties.Appearance.Options.UseTextOptions = true;
            this.chkUseSound.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkUseSound.Properties.Caption = resources.GetString("chkUseSound.Properties.Caption");
            this.chkUseSound.CheckedChanged += new System.EventHandler(this.chkUseSound_CheckedChanged);
            // 
            // chkSelectedOnly
            // 
            resources.ApplyResources(this.chkSelectedOnly, "chkSelectedOnly");
            this.chkSelectedOnly.Name = "chkSelectedOnly";
            this.chkSelectedOnly.Properties.Caption = resources.GetString("chkSelectedOnly.Properties.Caption");
            // 
            // checkAdvancedSound
            // 
            resources.ApplyResources(this.checkAdvancedSound, "checkAdvancedSound");
            this.checkAdvancedSound.Name = "checkAdvancedSound";
            this.checkAdvancedSound.Properties.Caption = resources.GetString("checkAdvancedSound.Properties.Caption");
            // 
            // chkDXFEnableBlocks
            // 
            resources.ApplyResources(this.chkDXFEnableBlocks, "chkDXFEnableBlocks");
            this.chkDXFEnableBlocks.Name = "chkDXFEnableBlocks";
            this.chkDXFEnableBlocks.Properties.Appearance.Options.UseTextOptions = true;
            this.chkDXFEnableBlocks.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkDXFEnableBlocks.Properties.Caption = resources.GetString("chkDXFEnableBlocks.Properties.Caption");
            // 
            // chkPopupAlerts
            // 
            resources.ApplyResources(this.chkPopupAlerts, "chkPopupAlerts");
            this.chkPopupAlerts.Name = "chkPopupAlerts";
            this.chkPopupAlerts.Properties.Caption = resources.GetString("chkPopupAlerts.Properties.Caption");
            // 
            // checkLayerColors
            // 
            resources.ApplyResources(this.checkLayerColors, "checkLayerColors");
            this.checkLayerColors.Name = "checkLayerColors";
            this.checkLayerColors.Properties.Caption = resources.GetString("checkLayerColors.Properties.Caption");
            // 
            // checkNewBlastAssistant
            // 
            resources.ApplyResources(this.checkNewBlastAssistant, "checkNewBlastAssistant");
            this.checkNewBlastAssistant.Name = "checkNewBlastAssistant";
            this.checkNewBlastAssistant.Properties.Caption = resources.GetString("checkNewBlastAssistant.Properties.Caption");
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // editTemplateLocation
            // 
            resources.ApplyResources(this.editTemplateLocation, "editTemplateLocation");
            this.editTemplateLocation.Name = "editTemplateLocation";
            this.editTemplateLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editTemplateLocation.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.editTemplateLocation_ButtonClick);
            this.editTemplateLocation.EditValueChanged += new System.EventHandler(this.editTemplateLocation_EditValueChanged);
            // 
            // editCustomReportLocation
            // 
            resources.ApplyResources(this.editCustomReportLocation, "editCustomReportLocation");
            this.editCustomReportLocation.Name = "editCustomReportLocation";
            this.editCustomReportLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editCustomReportLocation.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.editCustomReportLocation_ButtonClick);
            // 
            // btnTemplateFileLocationDefault
            // 
            resources.ApplyResources(this.btnTemplateFileLocationDefault, "btnTemplateFileLocationDefault");
            this.btnTemplateFileLocationDefault.Name = "btnTemplateFileLocationDefault";
            this.btnTemplateFileLocationDefault.Click += new System.EventHandler(this.btnTemplateFileLocationDefault_Click);
            // 
            // btnReportLocationDefault
            // 
            resources.ApplyResources(this.btnReportLocationDefault, "btnReportLocationDefault");
            this.btnReportLocationDefault.Name = "btnReportLocationDefault";
            this.btnReportLocationDefault.Click += new System.EventHandler(this.btnReportLocationDefault_Click);
            // 
            // ucGeneralOptions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnReportLocationDefault);
            this.Controls.Add(this.btnTemplateFileLocationDefault);
            this.Controls.Add(this.editCustomReportLocation);
            this.Controls.Add(this.editTemplateLocation);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.checkNewBlastAssistant);
            this.Controls.Add(this.checkLayerColors);
            this.Controls.Add(this.chkPopupAlerts);
            this.Controls.Add(this.chkDXFEnableBlocks);
            this.Controls.Add(this.checkAdvancedSound);
            this.Controls.Add(this.chkSelectedOnly);
            this.Controls.Add(this.chkUseSound);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.editNumBackup);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.editRecoverInterval);
            this.Controls.Add(this.chkRecovery);
            this.Controls.Add(this.chkShowHints);
            this.Controls.Add(this.chkSnapToObjects);
            this.Controls.Add(this.labelHeading);
            this.Controls.Add(this.checkProgramStartupAssistant);
            this.Name = "ucGeneralOptions";
            this.Load += new System.EventHandler(this.ucGeneralOptions_Load);
            ((System.ComponentModel.ISupportInitialize)(this.checkProgramStartupAssistant.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSnapToObjects.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowHints.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRecovery.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editRecoverInterval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editNumBackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseSound.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSelectedOnly.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkAdvancedSound.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDXFEnableBlocks.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPopupAlerts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLayerColors.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkNewBlastAssistant.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editTemplateLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCustomReportLocation.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void ucGeneralOptions_Load(object sender, EventArgs e)
        {

        }

        private void editTemplateLocation_EditValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The dialog opens at the report folder currently in effect, not at the text in the
        /// editor. Cancelling leaves the text unchanged, and the using block disposes the dialog.
        /// </summary>
        private void editCustomReportLocation_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            using (var dlg = new FolderBrowserDialog())
            {
                dlg.SelectedPath = Reporting.ReportFolder;
                if (dlg.ShowDialog() == DialogResult.OK) editCustomReportLocation.Text = dlg.SelectedPath;
            }
        }

        /// <summary>
        /// Works the same way as the report browse handler, but starts at the template folder
        /// currently in effect.
        /// </summary>
        private void editTemplateLocation_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            using (var dlg = new FolderBrowserDialog())
            {
                dlg.SelectedPath = SPTemplateMgr.TemplateFolder;
                if (dlg.ShowDialog() == DialogResult.OK) editTemplateLocation.Text = dlg.SelectedPath;
            }
        }

        /// <summary>
        /// Only puts the default path in the editor. It is applied on AcceptChanges, and only if
        /// that directory exists.
        /// </summary>
        private void btnTemplateFileLocationDefault_Click(object sender, EventArgs e)
        {
            editTemplateLocation.Text = SPTemplateMgr.DefaultTemplateFolder;
        }

        /// <summary>
        /// Like the template reset, this fills in the default report folder, which is saved only
        /// when accepted and only if it exists.
        /// </summary>
        private void btnReportLocationDefault_Click(object sender, EventArgs e)
        {
            editCustomReportLocation.Text = Reporting.DefaultReportFolder;
        }
    }
}
