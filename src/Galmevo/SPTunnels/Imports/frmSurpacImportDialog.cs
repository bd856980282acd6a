/*
 * Shows a modal dialog where the user picks a Surpac STR file and import options, then imports
 * that file into a blast and reports the counts. The static Execute entry points set the mode,
 * show the dialog, and run ProcessImport only after it closes with OK, reading the filename and
 * option values straight from the still-undisposed controls. The Import button closes the dialog
 * through its OK DialogResult, so the form itself never imports anything. The Load handler
 * restores remembered options and fixes the type combo to the mode, and UpdateEnableState keeps
 * the buttons and options in step with the filename and checkbox. ProcessImport chooses an
 * importer by blast type and returns through zoomAll whether the caller should zoom to all data.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Imports;
using Galmevo.SPCommon.Imports.Text;
using Galmevo.SPTunnels.Exports;
using Galmevo.SPTunnels.Properties;
using QuateLio;

namespace Galmevo.SPTunnels.Imports
{
	public class frmSurpacImportDialog : XtraForm, IFormTranslationCheck
	{
		/// <summary>
		/// The switch in the Load handler maps these values to combo indices 0, 1 and 2 explicitly,
		/// not through their numeric values.
		/// </summary>
		private enum ImportMode
		{
			Blastholes,
			Strings,
			Surfaces
		}

		/// <summary>
		/// Execute sets this after construction but before ShowDialog, so the Load handler sees the
		/// chosen mode.
		/// </summary>
		private ImportMode _ImportMode;
		/// <summary>
		/// True from construction until the end of the Load handler; the header spinner handler
		/// ignores changes while it is set.
		/// </summary>
		private bool _Loading = true;

		/// <summary>
		/// Created in the constructor; the Load handler registers what to remember and FormClosing
		/// saves it.
		/// </summary>
		private UserInterfacePrefsMgr _UIPrefs;
		private SimpleButton btnImport;
		private SimpleButton btnCancel;
		private GroupControl groupControlHeader;
		private LabelControl labelControl3;
		private SpinEdit spinHeaderLines;
		private MemoEdit memoHeader;
		private LabelControl labelControl1;
		private ComboBoxEdit comboImportType;
		private LabelControl labelControl5;
		private ButtonEdit editFilename;
		private GroupControl groupControl3;
		private GroupControl groupTemplates;
		private RadioGroup radioTemplates;
		private PanelControl pnlAdditionalTemplateOptions;
		private CheckEdit chkTemplateHoleTypesFromID;
		private LabelControl lblIDStringOfHoleTypeOne;
		private SpinEdit numIDStringOfHoleTypeOne;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Returns true when the user confirmed and the import ran; zoomAll is false whenever it
		/// returns false.
		/// </summary>
		public static bool ExecuteBlastHoles(IWin32Window owner, SPBaseBlast blast, out bool zoomAll)
		{
			return Execute(owner, ImportMode.Blastholes, blast, out zoomAll);
		}

		public static bool ExecuteStrings(IWin32Window owner, SPBaseBlast blast, out bool zoomAll)
		{
			return Execute(owner, ImportMode.Strings, blast, out zoomAll);
		}

		public static bool ExecuteSurfaces(IWin32Window owner, SPBaseBlast blast, out bool zoomAll)
		{
			return Execute(owner, ImportMode.Surfaces, blast, out zoomAll);
		}

		/// <summary>
		/// Shared body of the three entry points, which differ only in the mode they pass.
		/// </summary>
		private static bool Execute(IWin32Window owner, ImportMode mode, SPBaseBlast blast, out bool zoomAll)
		{
			using (frmSurpacImportDialog dlg = new frmSurpacImportDialog())
			{
				dlg._ImportMode = mode;
				// The import runs only after the dialog has closed with OK, so any message boxes
				// it shows are owned by the caller rather than by this form.
				if (dlg.ShowDialog(owner) == DialogResult.OK)
				{
					// SelectedIndex 0 of the template radio group means diameters are imported.
					// The ID string is converted to int here; the spin editor is limited to
					// 1..int.MaxValue, so the conversion stays in range.
					ProcessImport(blast, dlg.editFilename.Text, dlg.radioTemplates.SelectedIndex == 0, dlg.chkTemplateHoleTypesFromID.Checked, Convert.ToInt32(dlg.numIDStringOfHoleTypeOne.Value), out zoomAll);
					// True means the dialog was confirmed, even if the importer counted nothing;
					// exceptions from ProcessImport are not caught here, and the using block still
					// disposes the dialog.
					return true;
				}
				else
				{
					// Cancel or closing the window imports nothing and asks for no zoom.
					zoomAll = false;
					return false;
				}
			}
		}

		public frmSurpacImportDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_UIPrefs = new UserInterfacePrefsMgr(this);
			// The bounds are set after InitializeComponent so they replace any designer or
			// resource values; ID strings start at 1.
			numIDStringOfHoleTypeOne.Properties.MinValue = 1;
			numIDStringOfHoleTypeOne.Properties.MaxValue = int.MaxValue;
		}

		/// <summary>
		/// Runs once before the form is first shown, after Execute has set _ImportMode.
		/// </summary>
		private void frmTextImportDialog_Load(object sender, EventArgs e)
		{
			// The remembered checkbox and spin values are restored when the form loads and saved
			// again in FormClosing.
			_UIPrefs.RememberForm(UIPrefsFormResize.SizeOnly);
			_UIPrefs.RememberProperty(chkTemplateHoleTypesFromID, "Checked");
			_UIPrefs.RememberProperty(numIDStringOfHoleTypeOne, "Value");

			// The order of these Add calls sets the indices 0, 1 and 2 used by the switch below.
			comboImportType.Properties.Items.Add(strResources.stImportSurpacBlastholes);
			comboImportType.Properties.Items.Add(strResources.stImportSurpacStrings);
			comboImportType.Properties.Items.Add(strResources.stImportSurpacSurfaces);

			// The combo only reflects the mode the caller chose and is disabled below. Its index
			// must stay in step with ImportMode, because UpdateEnableState reads index 0 as
			// "blastholes".
			switch (_ImportMode)
			{
				case ImportMode.Blastholes:
					comboImportType.SelectedIndex = 0;
					break;

				case ImportMode.Strings:
					comboImportType.SelectedIndex = 1;
					break;

				case ImportMode.Surfaces:
					comboImportType.SelectedIndex = 2;
					break;
			}

			// Disabled so the user cannot switch to a mode other than the one the caller asked
			// for.
			comboImportType.Enabled = false;

			// _Loading is cleared only after the controls are populated, so edit-value events
			// raised during setup do not trigger a file preview.
			_Loading = false;

			// Sets the initial state, including the spin editor's enabled state from the restored
			// checkbox value.
			UpdateEnableState();
		}

		private void frmTextImportDialog_Shown(object sender, EventArgs e)
		{
			SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
		}

		/// <summary>
		/// Called from Load, after browsing, on every filename edit and when the hole-type checkbox
		/// changes.
		/// </summary>
		private void UpdateEnableState()
		{
			// Import stays disabled until the text names an existing file; this is checked again
			// on every filename edit.
			btnImport.Enabled = File.Exists(editFilename.Text);

			// Template options apply only to blasthole imports. The ID-string spin editor is
			// enabled only while "hole types from ID" is checked.
			groupTemplates.Enabled = comboImportType.SelectedIndex == 0;
			// One assignment sets both controls, so the label and the editor are always enabled
			// together.
			lblIDStringOfHoleTypeOne.Enabled = numIDStringOfHoleTypeOne.Enabled = chkTemplateHoleTypesFromID.Checked;
		}

		private void frmTextImportDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// save the form state
			_UIPrefs.Save();
		}

		/// <summary>
		/// Any spinner change after loading re-reads the current file and redraws its preview.
		/// </summary>
		private void spinHeaderLines_EditValueChanged(object sender, EventArgs e)
		{
			if (_Loading)
			{
				return;
			}

			ShowData();
		}

		private void ShowData()
		{
			ShowData(editFilename.Text);
		}

		/// <summary>
		/// Returns without touching the memo when the path does not name an existing file, so the
		/// old preview stays.
		/// </summary>
		private void ShowData(string filename)
		{
			if (!File.Exists(filename))
			{
				return;
			}

			// The whole file is read even though only the first lines are shown, and a read
			// failure throws out of this method; the browse handler is the caller that catches it.
			string[] lines = File.ReadAllLines(filename);

			// show header
			memoHeader.Text = "";
			int cntr = 0;
			foreach (string l in lines)
			{
				memoHeader.Text += l + Environment.NewLine;

				cntr++;
				// cntr is incremented before the check, so the loop stops only after the twelfth
				// line has been appended: the preview shows up to 12 lines, fewer if the file is
				// shorter, and an empty file leaves the memo blank.
				if (cntr > 10)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Fails only when no import type is selected, with the resource message in errorMsg;
		/// otherwise errorMsg stays empty.
		/// </summary>
		private bool Validate(out string errorMsg)
		{
			errorMsg = "";
			if (comboImportType.SelectedIndex < 0)
			{
				errorMsg = strResources.stImportValidateNoType;
				return false;
			}

			return true;
		}

		private void comboImportType_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void btnImport_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Handles the filename editor's button: picks an .str file, shows its preview and
		/// remembers its folder.
		/// </summary>
		private void editFilename_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			// show file dialog
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = Utilities.BuildFilterAllFiles(strResources.stStrFiles, "*.str");
				// Starts in the folder saved under this key by an earlier browse; the empty-string
				// default applies before any file has been chosen.
				dlg.InitialDirectory = AppUtils.UserData.asString("SurpacImport/LastFolder", "");
				var res = dlg.ShowDialog();
				if (res == DialogResult.OK)
				{
					editFilename.Text = dlg.FileName;
					try
					{
						ShowData(dlg.FileName);
					}
					catch (Exception ex)
					{
						XtraMessageBox.Show(strResources.stFileAccessError + ex.Message);
					}

					// The folder is remembered even when the preview fails, so the next browse
					// opens in the same place.
					AppUtils.UserData.SetValue("SurpacImport/LastFolder", Path.GetDirectoryName(dlg.FileName));
				}
			}

			// Runs even when the file dialog was cancelled, so the enable state always matches the
			// current filename text.
			UpdateEnableState();
		}

		/// <summary>
		/// The form offers one translation view, and ShowTranslationView shows that view whatever
		/// number it is given.
		/// </summary>
		public int GetNumTranslationViews()
		{
			return 1;
		}

		public void ShowTranslationView(int view)
		{
			Show();
		}

		/// <summary>
		/// Runs the import into project and shows a summary; zoomAll is true for a project that was
		/// empty before, otherwise it follows the user's choice.
		/// </summary>
		private static void ProcessImport(SPBaseBlast project, string filename, bool importDiameters, bool importIDStringsAsHoleTypes, int idStringOfHoleTypeOne, out bool zoomAll)
		{
			zoomAll = false;

			// new or appended?
			int orgCnt = project.GetCount();

			int holeCnt, hoverCnt, stringCnt, ignoredCnt;
			// Blasts of type SPTBlast get this module's importer, with the options passed to its
			// constructor; every other blast takes the branch below.
			if (project is SPTBlast)
			{
				SPImportSurpacSTR import = new(importDiameters, importIDStringsAsHoleTypes, idStringOfHoleTypeOne);
				import.ImportSurpacStrFile(project, filename, out holeCnt, out hoverCnt, out stringCnt, out ignoredCnt);
			}
			else
			{
				// An open-pit blast takes the open-pit importer, with the columns this window's files have
				// (string number, Y, X, Z, descriptor, -, hole ID, -, diameter in m) and the collar first.
				var template = new SurpacImportTemplate("", new[] { SPTextImporterFieldType.StringNumber, SPTextImporterFieldType.Y, SPTextImporterFieldType.X, SPTextImporterFieldType.Z,
					SPTextImporterFieldType.None, SPTextImporterFieldType.None, SPTextImporterFieldType.ID, SPTextImporterFieldType.None, importDiameters ? SPTextImporterFieldType.Diameter : SPTextImporterFieldType.None });
				// The same options are set as properties here, and hole coordinates are read in
				// file order rather than reversed.
				new Galmevo.SPCommon.Imports.SPImportSurpacSTR(template) { ImportIDStringsAsHoleTypes = importIDStringsAsHoleTypes, IDStringOfHoleTypeOne = idStringOfHoleTypeOne, ReverseHoleCoordinates = false }
					.ImportSurpacStrFileAsHoles(project, filename, out holeCnt, out hoverCnt, out stringCnt, out ignoredCnt);
			}

			// short version
			if (orgCnt == 0)
			{
				// The four counts fill the format string in the order holes, hover, strings,
				// ignored.
				MessageBoxEnh.Show(string.Format(strResources.stSTRImportResult, Path.GetFileName(filename),
													holeCnt, hoverCnt, stringCnt, ignoredCnt), strResources.stSTRImportCaption);

				zoomAll = true;
				return;
			}

			// When data was appended, the user chooses; "Keep view" is the default button, so
			// pressing Enter or closing the box leaves zoomAll false.
			int res = MessageBoxEnh.Show(string.Format(strResources.stSTRImportResult, Path.GetFileName(filename),
													   holeCnt, hoverCnt, stringCnt, ignoredCnt), strResources.stSTRImportCaption, null, MessageBoxIcon.Exclamation,
										 new[] { new MessageBoxEnhButton(strResources.stZoomAll, (int)DialogResult.OK, "", false, false),
										 new MessageBoxEnhButton(strResources.stKeepView, (int)DialogResult.Cancel, "", true, true) });

			// Only the "Zoom all" button returns OK, so every other outcome keeps zoomAll false.
			if (res == (int)DialogResult.OK)
			{
				zoomAll = true;
			}
		}

		/// <summary>
		/// Every edit of the filename text re-checks whether the Import button may be enabled.
		/// </summary>
		private void editFilename_EditValueChanged(object sender, EventArgs e)
		{
			UpdateEnableState();
		}

		/// <summary>
		/// Keeps the ID-string label and editor enabled only while the checkbox is ticked.
		/// </summary>
		private void chkTemplateHoleTypesFromID_CheckedChanged(object sender, EventArgs e)
		{
			UpdateEnableState();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only on an explicit Dispose; base.Dispose then releases the
			// form's controls.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSurpacImportDialog));
			this.btnImport = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.groupControlHeader = new DevExpress.XtraEditors.GroupControl();
			this.memoHeader = new DevExpress.XtraEditors.MemoEdit();
			this.spinHeaderLines = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.comboImportType = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.editFilename = new DevExpress.XtraEditors.ButtonEdit();
			this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
			this.groupTemplates = new DevExpress.XtraEditors.GroupControl();
			this.radioTemplates = new DevExpress.XtraEditors.RadioGroup();
			this.pnlAdditionalTemplateOptions = new DevExpress.XtraEditors.PanelControl();
			this.chkTemplateHoleTypesFromID = new DevExpress.XtraEditors.CheckEdit();
			this.numIDStringOfHoleTypeOne = new DevExpress.XtraEditors.SpinEdit();
			this.lblIDStringOfHoleTypeOne = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.groupControlHeader)).BeginInit();
			this.groupControlHeader.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoHeader.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinHeaderLines.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboImportType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editFilename.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
			this.groupControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupTemplates)).BeginInit();
			this.groupTemplates.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radioTemplates.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlAdditionalTemplateOptions)).BeginInit();
			this.pnlAdditionalTemplateOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkTemplateHoleTypesFromID.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numIDStringOfHoleTypeOne.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnImport
			// 
			resources.ApplyResources(this.btnImport, "btnImport");
			this.btnImport.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnImport.Name = "btnImport";
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			// 
			// groupControlHeader
			// 
			resources.ApplyResources(this.groupControlHeader, "groupControlHeader");
			this.groupControlHeader.Controls.Add(this.memoHeader);
			this.groupControlHeader.Controls.Add(this.spinHeaderLines);
			this.groupControlHeader.Controls.Add(this.labelControl3);
			this.groupControlHeader.Name = "groupControlHeader";
			// 
			// memoHeader
			// 
			resources.ApplyResources(this.memoHeader, "memoHeader");
			this.memoHeader.Name = "memoHeader";
			// 
			// spinHeaderLines
			// 
			resources.ApplyResources(this.spinHeaderLines, "spinHeaderLines");
			this.spinHeaderLines.Name = "spinHeaderLines";
			this.spinHeaderLines.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinHeaderLines.Properties.DisplayFormat.FormatString = "d";
			this.spinHeaderLines.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinHeaderLines.Properties.EditFormat.FormatString = "d";
			this.spinHeaderLines.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinHeaderLines.Properties.IsFloatValue = false;
			this.spinHeaderLines.Properties.Mask.EditMask = resources.GetString("spinHeaderLines.Properties.Mask.EditMask");
			this.spinHeaderLines.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.spinHeaderLines.EditValueChanged += new System.EventHandler(this.spinHeaderLines_EditValueChanged);
			// 
			// labelControl3
			// 
			resources.ApplyResources(this.labelControl3, "labelControl3");
			this.labelControl3.Name = "labelControl3";
			// 
			// labelControl1
			// 
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// comboImportType
			// 
			resources.ApplyResources(this.comboImportType, "comboImportType");
			this.comboImportType.Name = "comboImportType";
			this.comboImportType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboImportType.Properties.Buttons"))))});
			this.comboImportType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboImportType.SelectedIndexChanged += new System.EventHandler(this.comboImportType_SelectedIndexChanged);
			// 
			// labelControl5
			// 
			resources.ApplyResources(this.labelControl5, "labelControl5");
			this.labelControl5.Name = "labelControl5";
			// 
			// editFilename
			// 
			resources.ApplyResources(this.editFilename, "editFilename");
			this.editFilename.Name = "editFilename";
			this.editFilename.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.editFilename.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.editFilename_ButtonClick);
			this.editFilename.EditValueChanged += new System.EventHandler(this.editFilename_EditValueChanged);
			// 
			// groupControl3
			// 
			resources.ApplyResources(this.groupControl3, "groupControl3");
			this.groupControl3.Controls.Add(this.editFilename);
			this.groupControl3.Controls.Add(this.labelControl5);
			this.groupControl3.Controls.Add(this.comboImportType);
			this.groupControl3.Controls.Add(this.labelControl1);
			this.groupControl3.Name = "groupControl3";
			// 
			// groupTemplates
			// 
			resources.ApplyResources(this.groupTemplates, "groupTemplates");
			this.groupTemplates.Controls.Add(this.radioTemplates);
			this.groupTemplates.Controls.Add(this.pnlAdditionalTemplateOptions);
			this.groupTemplates.Name = "groupTemplates";
			// 
			// radioTemplates
			// 
			resources.ApplyResources(this.radioTemplates, "radioTemplates");
			this.radioTemplates.Name = "radioTemplates";
			this.radioTemplates.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("radioTemplates.Properties.Appearance.BackColor")));
			this.radioTemplates.Properties.Appearance.Options.UseBackColor = true;
			this.radioTemplates.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.radioTemplates.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioTemplates.Properties.Items"), resources.GetString("radioTemplates.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioTemplates.Properties.Items2"), resources.GetString("radioTemplates.Properties.Items3"))});
			// 
			// pnlAdditionalTemplateOptions
			// 
			this.pnlAdditionalTemplateOptions.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pnlAdditionalTemplateOptions.Controls.Add(this.lblIDStringOfHoleTypeOne);
			this.pnlAdditionalTemplateOptions.Controls.Add(this.numIDStringOfHoleTypeOne);
			this.pnlAdditionalTemplateOptions.Controls.Add(this.chkTemplateHoleTypesFromID);
			resources.ApplyResources(this.pnlAdditionalTemplateOptions, "pnlAdditionalTemplateOptions");
			this.pnlAdditionalTemplateOptions.Name = "pnlAdditionalTemplateOptions";
			// 
			// chkTemplateHoleTypesFromID
			// 
			resources.ApplyResources(this.chkTemplateHoleTypesFromID, "chkTemplateHoleTypesFromID");
			this.chkTemplateHoleTypesFromID.Name = "chkTemplateHoleTypesFromID";
			this.chkTemplateHoleTypesFromID.Properties.Caption = resources.GetString("chkTemplateHoleTypes.Properties.Caption");
			this.chkTemplateHoleTypesFromID.CheckedChanged += new System.EventHandler(this.chkTemplateHoleTypesFromID_CheckedChanged);
			// 
			// numIDStringOfHoleTypeOne
			// 
			resources.ApplyResources(this.numIDStringOfHoleTypeOne, "numIDStringOfHoleTypeOne");
			this.numIDStringOfHoleTypeOne.Name = "numIDStringOfHoleTypeOne";
			this.numIDStringOfHoleTypeOne.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEdit1.Properties.Buttons"))))});
			this.numIDStringOfHoleTypeOne.Properties.IsFloatValue = false;
			this.numIDStringOfHoleTypeOne.Properties.Mask.EditMask = resources.GetString("spinEdit1.Properties.Mask.EditMask");
			// 
			// lblIDStringOfHoleTypeOne
			// 
			resources.ApplyResources(this.lblIDStringOfHoleTypeOne, "lblIDStringOfHoleTypeOne");
			this.lblIDStringOfHoleTypeOne.Name = "lblIDStringOfHoleTypeOne";
			// 
			// frmSurpacImportDialog
			// 
			this.AcceptButton = this.btnImport;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.groupTemplates);
			this.Controls.Add(this.groupControl3);
			this.Controls.Add(this.groupControlHeader);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnImport);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSurpacImportDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTextImportDialog_FormClosing);
			this.Load += new System.EventHandler(this.frmTextImportDialog_Load);
			this.Shown += new System.EventHandler(this.frmTextImportDialog_Shown);
			((System.ComponentModel.ISupportInitialize)(this.groupControlHeader)).EndInit();
			this.groupControlHeader.ResumeLayout(false);
			this.groupControlHeader.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoHeader.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinHeaderLines.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboImportType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editFilename.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
			this.groupControl3.ResumeLayout(false);
			this.groupControl3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupTemplates)).EndInit();
			this.groupTemplates.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.radioTemplates.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlAdditionalTemplateOptions)).EndInit();
			this.pnlAdditionalTemplateOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkTemplateHoleTypesFromID.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numIDStringOfHoleTypeOne.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region WinForm translation
		/// <summary>
		/// Explicit interface members forward to the Form's own Hide, Close and Location.
		/// </summary>
		void IFormTranslationCheck.Hide()
		{
			Hide();
		}

		void IFormTranslationCheck.Close()
		{
			Close();
		}

		/// <summary>
		/// Reads and writes the form's screen position for the translation check.
		/// </summary>
		Point IFormTranslationCheck.Location
		{
			get
			{
				return Location;
			}
			set
			{
				Location = value;
			}
		}
		#endregion
	}
}
