/*
 * Runs a wizard dialog that collects blast report options and exports the report to a PDF file.
 * Load registers the remembered settings with the preferences manager and fills the page-size list
 * from installed PDF printers. Its finally block then applies the print scale and print area.
 * Until that block ends, _Setup stays true, so the control handlers return early while controls
 * are set from code. Changing pages fills the header labels, enables only the quantity boxes the
 * blast has data for, and shows the tool's frame on the page-format page. The page-format controls
 * keep _PageSettings, _PrintArea and the scale fields current, and the tool reads them back
 * through the IScalePrintViewport members. Finish turns the checked boxes into a ReportElements
 * flag set and exports through either the BlastIq tool or BlastReportManager.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using QuateLio;
using Galmevo.WinForms.Classes;
using Galmevo.SPCommon.Tools;

#endregion

namespace Galmevo.SPCommon.Reporting
{

	/// <summary>
	/// Blast report generator dialog
	/// </summary>
	public partial class frmBlastReport : XtraForm, IFormTranslationCheck, INotifyObserver, IScalePrintViewport
	{
		/// <summary>
		/// Height over width of _PrintArea; GetAspectRatio falls back to 0.70707 while the area has
		/// no width.
		/// </summary>
		public float AspectRatio
		{
			get { return GetAspectRatio(); }
		}

		/// <summary>
		/// The setter goes through SetPrintScale, so the radio group, custom spin and label follow
		/// the value. 0 means the scale is fitted to the print area.
		/// </summary>
		public double PrintScale
		{
			get { return _PrintScale; }
			set { SetPrintScale(value); }
		}

		/// <summary>
		/// The same instance the margins and the page settings dialog edit; only the reference is
		/// read-only.
		/// </summary>
		public PageSettings PageSettings
		{
			get { return _PageSettings; }
		}

		public bool ShowNorth
		{
			get { return chkShowNorth.Checked; }
		}

		public int TextSize
		{
			get { return (int)spinTextSize.Value; }
		}

		/// <summary>
		/// Reads the radio group, whereas PixelHeight and SetPrintArea read
		/// _PageSettings.Landscape. UpdatePageSelection copies one to the other, except while
		/// _Setup is true.
		/// </summary>
		public bool Landscape
		{
			get { return rgpLandscape.SelectedIndex == 0; }
		}
		/// <summary>
		/// Logical page height from PageLogicalSize in the orientation held by _PageSettings; 0
		/// when the paper is not found.
		/// </summary>
		public int PixelHeight
		{
			get { return (int)PageLogicalSize(_PaperKind, _PageSettings.Landscape).Height; }
		}

		public float PaperHeight
		{
			get
			{
				// PaperSize sizes are in hundredths of an inch, so 0.254 gives millimetres. For
				// example, a portrait size listed as 827 x 1169 gives 1169 * 0.254 = 296.9, minus
				// margins 8 + 8 = 280.9. Landscape takes the listed width instead of the height.
				return (Landscape ? (int)PagePhysicalSize(_PaperKind).Width * .254f : (int)PagePhysicalSize(_PaperKind).Height * .254f) - (_PageSettings.Margins.Top + _PageSettings.Margins.Bottom);
			}
		}

		public int Pixels
		{
			get { return _PrintArea.Height; }
		}

		private readonly IEntityOwner _EntityOwner;

		private readonly SPBlastReportTool _Tool;
		private readonly SPBlast _Blast;

		/// <summary>
		/// Created on first enumeration of GetPageSizes. Its printer is set to the last PDF printer
		/// found, and every paper lookup searches that printer's list.
		/// </summary>
		private PrintDocument _PrintDocument;

		private readonly DateTime? _DateFired;
		private readonly bool _IsDeleted;

		private readonly PageSettings _PageSettings;

		/// <summary>
		/// Initial UserScale, used until SetPrintRegion replaces it with _PaperScale.
		/// </summary>
		private const double DEFAULT_PRINT_SCALE = 3.125;

		/// <summary>
		/// Last free scale shown by UpdateScale; resetting it to 0 forces the next UpdateScale to
		/// relabel and refresh.
		/// </summary>
		private float _LastPaperScale;
		/// <summary>
		/// Screen-to-print magnification used by WorldToRect; set by SetPrintRegion.
		/// </summary>
		private double _PrintScaling = 1.0;
		/// <summary>
		/// True until the end of Load; the page-format handlers return early while it is set, so
		/// values assigned from code do not recompute the print area.
		/// </summary>
		private bool _Setup = true;
		/// <summary>
		/// The N shown as 1:N: either the fixed scale or the tool's free scale.
		/// </summary>
		private double _PaperScale;
		private double _UserScale = DEFAULT_PRINT_SCALE;
		/// <summary>
		/// Stored inverted, so its default of false means the north pointer is shown.
		/// </summary>
		private bool _NotShowNorth;
		/// <summary>
		/// Page rectangle inside the margins, in the logical units of PageLogicalSize.
		/// </summary>
		private Rectangle _PrintArea;
		/// <summary>
		/// Paper name and kind are matched together because a printer can list several sizes of the
		/// same kind.
		/// </summary>
		private string _PageSize;
		private PaperKind _PaperKind;
		private Font _TextPrintFont;
		private readonly UserInterfacePrefsMgr _UIPrefs;
		private bool _TransCheck;
		/// <summary>
		/// Checked states of the six quantity boxes as they stood before SetConsumptionVisibilities
		/// could clear them; FormClosing puts them back.
		/// </summary>
		private bool[] _RememberedQuantities;
		/// <summary>
		/// 0 means fit to the print area; any other value is N in 1:N.
		/// </summary>
		private double _PrintScale;

		/// <summary>
		/// Leaves _Blast and _Tool null, so InitializeForm returns at once and Finish exports
		/// nothing.
		/// </summary>
		public frmBlastReport()
		{
			InitializeComponent();
			_UIPrefs = new UserInterfacePrefsMgr(this);
			_PrintScale = 0;
			_PageSettings = new PageSettings();
		}

		public frmBlastReport(IEntityOwner owner, SPBlastReportTool tool)
		{
			InitializeComponent();
			_UIPrefs = new UserInterfacePrefsMgr(this);
			_EntityOwner = owner;
			// Null when the owner is not an SPBlast; the report pages read _Blast without a check.
			_Blast = owner as SPBlast;
			_Tool = tool;
			_PrintScale = 0;
			_PageSettings = new PageSettings();
		}

		private void frmBlastIqBlastReport_Load(object sender, EventArgs e)
		{
			// For the translation check the form is only shown page by page, so all setup is
			// skipped.
			if (_TransCheck)
			{
				return;
			}

			Application.DoEvents();
			try
			{
				_Setup = true;

				// Margins
				_PageSettings.Margins.Left = 8;
				_PageSettings.Margins.Right = 8;
				_PageSettings.Margins.Bottom = 8;
				_PageSettings.Margins.Top = 8;

				// Registered with the preferences manager; Save in FormClosing stores them.
				// Margins are set to 8 before they are registered.
				_UIPrefs.RememberProperty(this, "_PaperSize");
				_UIPrefs.RememberProperty(this, "_NotShowNorth");
				_UIPrefs.RememberProperty(this, "_PrintScale");
				_UIPrefs.RememberProperty(this, "_ReportElements");
				_UIPrefs.RememberProperty(spinCustomScale, "Value");
				_UIPrefs.RememberProperty(spinTextSize, "Value");

				_UIPrefs.RememberProperty(_PageSettings.Margins, "Top");
				_UIPrefs.RememberProperty(_PageSettings.Margins, "Left");
				_UIPrefs.RememberProperty(_PageSettings.Margins, "Bottom");
				_UIPrefs.RememberProperty(_PageSettings.Margins, "Right");
				_UIPrefs.RememberProperty(_PageSettings, "Landscape");
				_UIPrefs.RememberForm(UIPrefsFormResize.SizeOnly);

				_UIPrefs.RememberProperty(checkViewsAngleOfInitiation, "Checked");
				_UIPrefs.RememberProperty(checkViewsBlastHeader, "Checked");
				_UIPrefs.RememberProperty(checkViewsBlastSummary, "Checked");
				_UIPrefs.RememberProperty(checkViewsEnvironmentReport, "Checked");
				_UIPrefs.RememberProperty(checkViewsBurdenRelief, "Checked");
				_UIPrefs.RememberProperty(checkViewsTimeEnvelope, "Checked");
				_UIPrefs.RememberProperty(checkViewsDrillVsDesign, "Checked");
				_UIPrefs.RememberProperty(checkViewsFirstLengthVsDesign, "Checked");
				_UIPrefs.RememberProperty(checkViewsFirstMovement, "Checked");
				_UIPrefs.RememberProperty(checkViewsHoleWeightPercentage, "Checked");
				_UIPrefs.RememberProperty(checkViewsMeasuredVsDesign, "Checked");
				_UIPrefs.RememberProperty(checkViewsQuantities, "Checked");
				_UIPrefs.RememberProperty(checkViewsQuantitiesByHoleType, "Checked");
				_UIPrefs.RememberProperty(checkQuantitiesBulkExplosives, "Checked");
				_UIPrefs.RememberProperty(checkQuantitiesPackagedExplosives, "Checked");
				_UIPrefs.RememberProperty(checkQuantitiesInertProducts, "Checked");
				_UIPrefs.RememberProperty(checkQuantitiesInitiatingSystems, "Checked");
				_UIPrefs.RememberProperty(checkQuantitiesAccessories, "Checked");
				_UIPrefs.RememberProperty(checkQuantitiesWebGen, "Checked");
				_UIPrefs.RememberProperty(checkViewsTemperature, "Checked");
				_UIPrefs.RememberProperty(checkViewsWaterDepth, "Checked");

				NotificationMgr.RegisterObserver(this);

				// Order must match the indexes FormClosing uses: bulk, packaged, inert,
				// initiating, accessories, WebGen.
				_RememberedQuantities = new[] { checkQuantitiesBulkExplosives.Checked, checkQuantitiesPackagedExplosives.Checked, checkQuantitiesInertProducts.Checked, checkQuantitiesInitiatingSystems.Checked, checkQuantitiesAccessories.Checked, checkQuantitiesWebGen.Checked };

				// Build the screen
				InitializeForm();
				// Runs after InitializeForm so the page-size selection counts for the page-format
				// Next button.
				UpdateEnableState();
			}
			finally
			{
				// Runs even if setup throws. _PrintScale is set to -1 first so SetPrintScale's
				// same-value early return cannot skip the update. The radio group then syncs to
				// the real value, and its own handler returns early because _Setup is still true.
				double Temp = _PrintScale;
				_PrintScale = -1;
				SetPrintScale(Temp);
				SetPrintArea();
				_Setup = false;

				Cursor.Current = Cursors.Default;
				Application.DoEvents();
			}
		}

		private void frmBlastIqBlastReport_Shown(object sender, EventArgs e)
		{
			SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
		}

		private void frmBlastIqBlastReport_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Boxes disabled for lack of data were unchecked by SetConsumptionVisibilities.
			// Restoring them here keeps the user's earlier choices in the saved preferences.
			if (!checkQuantitiesBulkExplosives.Enabled)
			{
				checkQuantitiesBulkExplosives.Checked = _RememberedQuantities[0];
			}

			if (!checkQuantitiesPackagedExplosives.Enabled)
			{
				checkQuantitiesPackagedExplosives.Checked = _RememberedQuantities[1];
			}

			if (!checkQuantitiesInertProducts.Enabled)
			{
				checkQuantitiesInertProducts.Checked = _RememberedQuantities[2];
			}

			if (!checkQuantitiesInitiatingSystems.Enabled)
			{
				checkQuantitiesInitiatingSystems.Checked = _RememberedQuantities[3];
			}

			if (!checkQuantitiesAccessories.Enabled)
			{
				checkQuantitiesAccessories.Checked = _RememberedQuantities[4];
			}

			if (!checkQuantitiesWebGen.Enabled)
			{
				checkQuantitiesWebGen.Checked = _RememberedQuantities[5];
			}

			// Saved after the restores above so the restored values are stored.
			_UIPrefs.Save();
			NotificationMgr.UnRegisterObserver(this);
		}

		private void UpdateEnableState()
		{
			// Contents needs at least one flag, and the page format needs a chosen page size,
			// before Next is allowed.
			wizardPageReportContents.AllowNext = GetReportElements() != BlastReportManager.ReportElements.None;
			wizardPagePageFormat.AllowNext = cbxPageSize.SelectedIndex > -1;
		}

		private void SetConsumptionVisibilities()
		{
			// Each box is enabled only when the blast has data of that type, and a disabled box is
			// unchecked. WebGen also requires a wireless blast. Runs each time the contents page
			// is entered.
			checkQuantitiesBulkExplosives.Enabled = ucQuantitiesExplDetail.HasQuantitiesData(_Blast, QuantitiesResourceType.BulkExplosives);
			if (!checkQuantitiesBulkExplosives.Enabled)
			{
				checkQuantitiesBulkExplosives.Checked = false;
			}

			checkQuantitiesPackagedExplosives.Enabled = ucQuantitiesExplDetail.HasQuantitiesData(_Blast, QuantitiesResourceType.PackagedExplosives);
			if (!checkQuantitiesPackagedExplosives.Enabled)
			{
				checkQuantitiesPackagedExplosives.Checked = false;
			}

			checkQuantitiesInertProducts.Enabled = ucQuantitiesExplDetail.HasQuantitiesData(_Blast, QuantitiesResourceType.NonExplosives);
			if (!checkQuantitiesInertProducts.Enabled)
			{
				checkQuantitiesInertProducts.Checked = false;
			}

			checkQuantitiesInitiatingSystems.Enabled = ucQuantitiesInitDetail.HasQuantitiesData(_Blast, QuantitiesResourceType.Initiators);
			if (!checkQuantitiesInitiatingSystems.Enabled)
			{
				checkQuantitiesInitiatingSystems.Checked = false;
			}

			checkQuantitiesAccessories.Enabled = ucQuantitiesInitDetail.HasQuantitiesData(_Blast, QuantitiesResourceType.Accessories);
			if (!checkQuantitiesAccessories.Enabled)
			{
				checkQuantitiesAccessories.Checked = false;
			}

			checkQuantitiesWebGen.Enabled = ucQuantitiesInitDetail.HasQuantitiesData(_Blast, QuantitiesResourceType.WebGen) && _Blast.IsWireless();
			if (!checkQuantitiesWebGen.Enabled)
			{
				checkQuantitiesWebGen.Checked = false;
			}
		}

		/// <summary>
		/// Maps a scale to the radio group. Negatives become 0 (free scale). 250, 500, 1000, 2500
		/// and 5000 select their own items. Anything else, for example 750, selects Custom (index
		/// 6), puts 750 in the spin and enables it.
		/// </summary>
		private void SetPrintScale(double value)
		{
			if (value == _PrintScale)
			{
				return;
			}

			if (value < 0.0)
			{
				value = 0.0;
			}

			spinCustomScale.Enabled = false;
			labPrintScale.Enabled = value == 0;
			if (value == 0)
			{
				// Free scale: _PrintScale must be 0 and _LastPaperScale reset so UpdateScale shows
				// the tool's computed scale.
				radioScale.SelectedIndex = 0;
				_LastPaperScale = 0f;

				_PrintScale = 0;
				UpdateScale();
			}
			else if (value == 250)
			{
				radioScale.SelectedIndex = 1;
			}
			else if (value == 500)
			{
				radioScale.SelectedIndex = 2;
			}
			else if (value == 1000)
			{
				radioScale.SelectedIndex = 3;
			}
			else if (value == 2500)
			{
				radioScale.SelectedIndex = 4;
			}
			else if (value == 5000)
			{
				radioScale.SelectedIndex = 5;
			}
			else
			{
				radioScale.SelectedIndex = 6;
				spinCustomScale.Value = (decimal)value;
				spinCustomScale.Enabled = true;
			}

			_PrintScale = value;

			// Fixed scales label directly, for example 1000 shows "(1:1000)".
			if (_PrintScale != 0)
			{
				_PaperScale = _PrintScale;
				labPrintScale.Text = $"(1:{_PaperScale:F0})";
			}
		}

		private float GetAspectRatio() => _PrintArea.Width != 0 ? 1.0f * _PrintArea.Height / _PrintArea.Width : 0.70707f;

		private void InitializeForm()
		{
			if (_Blast == null)
			{
				return;
			}

			chkShowNorth.Checked = !_NotShowNorth;
			// Setting these fires UpdatePageSelection and chkShowNorth_CheckedChanged, which
			// return early because _Setup is true.
			rgpLandscape.SelectedIndex = _PageSettings.Landscape ? 0 : 1;

			foreach (var size in GetPageSizes())
			{
				cbxPageSize.Properties.Items.Add(size);
			}

			// Selects the first entry whose name contains "A4". Selecting fires
			// cbxPageSize_SelectedIndexChanged, which sets _PageSize and _PaperKind. If nothing
			// matches, the index stays -1 and the page-format Next stays disabled.
			for (int i = 0; i < cbxPageSize.Properties.Items.Count; i++)
			{
				if ((cbxPageSize.Properties.Items[i] as ListItemHelper<PaperKind>).Data.Contains("A4"))
				{
					cbxPageSize.SelectedIndex = i;
					break;
				}
			}
		}

		private void wizardControl1_SelectedPageChanged(object sender, DevExpress.XtraWizard.WizardPageChangedEventArgs e)
		{
			if (e.Page == wizardPageBlastHeader)
			{
				DisplaySiteSettings();
			}

			if (e.Page == wizardPageReportContents)
			{
				SetConsumptionVisibilities();
			}

			if (_Tool != null)
			{
				// The tool shows its print frame only while the page-format page is current.
				_Tool.ShowFrame = e.Page == wizardPagePageFormat;
			}

			UpdateEnableState();
		}

		private void wizBlastReport_CancelClick(object sender, CancelEventArgs e)
		{
			_Tool?.Close();
		}

		private void wizBlastReport_FinishClick(object sender, CancelEventArgs e)
		{
			if (_Tool == null)
			{
				return;
			}

			if (!ExportDocument())
			{
				// Keeps the wizard open when the save dialog is cancelled or the export fails.
				e.Cancel = true;
				return;
			}

			_Tool.Close();
		}

		private bool DoFileSaveAs()
		{
			using (var dlgSave = new SaveFileDialog())
			{
				dlgSave.Title = StrResources.stSP5SaveCaption;
				dlgSave.Filter = StrResources.stShotplusSaveFilter;
				dlgSave.DefaultExt = "spf";
				dlgSave.AddExtension = true;
				dlgSave.FilterIndex = 0;
				// The last file path in the user data gives the starting folder; an empty value
				// leaves the dialog's default.
				string Path = AppUtils.UserData.asString("Files/LastFilePath", "");
				if (!string.IsNullOrEmpty(Path))
				{
					dlgSave.InitialDirectory = System.IO.Path.GetDirectoryName(Path);
				}

				if (dlgSave.ShowDialog() == DialogResult.OK)
				{
					// Changing this attrib will set the file path
					_Blast.DataFileMgr.Filename = dlgSave.FileName;
					_Blast.SaveFile();
					// Cleared only after a save; a cancelled dialog returns false and leaves the
					// blast unchanged.
					_Blast.IsDirty = false;
					return true;
				}

				return false;
			}
		}

		private bool SaveFile()
		{
			// No filename exists... Execute FileSaveAs
			if (_Blast.DataFileMgr.Filename == "")
			{
				return DoFileSaveAs();
			}

			_Blast.SaveFile();
			_Blast.IsDirty = false;
			return true;
		}

		public void UpdateScale()
		{
			// Asks the tool for the scale that fits the usable paper height, and relabels and
			// repaints only when the value changes.
			_PaperScale = _Tool.FreeScale((float)PaperHeight);
			if (_LastPaperScale != _PaperScale)
			{
				labPrintScale.Text = $"(1:{_PaperScale:F0})";
				_LastPaperScale = (float)_PaperScale;
				Refresh();
			}
		}

		/// <summary>
		/// Sets the IEntityOwner control that holds the display view (maintains print file location)
		/// </summary>
		public void Sync(IEntityOwner owner, SPBlastReportTool tool)
		{
		}

		public void Notification(NotificationMessage anObject)
		{
		}

		#region IFormTranslationCheck Members

		public int GetNumTranslationViews() => wizBlastReport.Pages.Count;

		/// <summary>
		/// _TransCheck makes Load skip its setup for this form.
		/// </summary>
		public void ShowTranslationView(int view)
		{
			_TransCheck = true;

			wizBlastReport.SelectedPageIndex = view;

			Show();
		}

		void IFormTranslationCheck.Hide()
		{
			Hide();
		}

		void IFormTranslationCheck.Close()
		{
			Close();
		}

		Point IFormTranslationCheck.Location
		{
			get { return Location; }
			set { Location = value; }
		}

		#endregion

		private void DisplaySiteSettings()
		{
			labelHeaderMine.Text = _Blast.BlastHeader.Mine;
			labelHeaderLocation.Text = _Blast.BlastHeader.Location;
			labelHeaderAuthor.Text = _Blast.FileHeader.Author;
			labelHeaderBlastName.Text = _Blast.FileHeader.Title;
			// "g" gives the short date and time of the current culture; an unfired blast shows the
			// unfired text.
			labelHeaderDateFired.Text = _Blast.BlastHeader.FiringTime.HasValue
				? _Blast.BlastHeader.FiringTime.Value.ToString("g")
				: StrResources.stBlastReportUnfired;
			labelHeaderComment.Text = _Blast.BlastHeader.Comment;
		}

		/// <summary>
		/// ORs one flag per checked box. The quantity sub-items count only when checked and
		/// enabled, so remembered but unavailable types stay out. For example, Blast header, Blast
		/// quantities and a checked but disabled Bulk explosives give BlastHeader |
		/// CalculationsQuantities.
		/// </summary>
		private BlastReportManager.ReportElements GetReportElements()
		{
			var result = BlastReportManager.ReportElements.None;

			if (checkViewsBlastHeader.Checked)
			{
				result |= BlastReportManager.ReportElements.BlastHeader;
			}

			if (checkViewsBlastSummary.Checked)
			{
				result |= BlastReportManager.ReportElements.BlastSummary;
			}

			if (checkViewsEnvironmentReport.Checked)
			{
				result |= BlastReportManager.ReportElements.EnvironmentReport;
			}

			if (checkViewsTemperature.Checked)
			{
				result |= BlastReportManager.ReportElements.Temperature;
			}

			if (checkViewsWaterDepth.Checked)
			{
				result |= BlastReportManager.ReportElements.WaterDepth;
			}

			if (checkViewsDrillVsDesign.Checked)
			{
				result |= BlastReportManager.ReportElements.DrillingAccuracyDrilledVsDesign;
			}

			if (checkViewsFirstLengthVsDesign.Checked)
			{
				result |= BlastReportManager.ReportElements.DrillingAccuracyFirstLengthVsDesign;
			}

			if (checkViewsMeasuredVsDesign.Checked)
			{
				result |= BlastReportManager.ReportElements.DrillingAccuracyMeasuredVsDesign;
			}

			if (checkViewsHoleWeightPercentage.Checked)
			{
				result |= BlastReportManager.ReportElements.LoadingHoleWeightPrecent;
			}

			if (checkViewsAngleOfInitiation.Checked)
			{
				result |= BlastReportManager.ReportElements.CalculationsAngleOfInitiation;
			}

			if (checkViewsFirstMovement.Checked)
			{
				result |= BlastReportManager.ReportElements.CalculationsFirstMovement;
			}

			if (checkViewsBurdenRelief.Checked)
			{
				result |= BlastReportManager.ReportElements.CalculationsBurdenRelief;
			}

			if (checkViewsTimeEnvelope.Checked)
			{
				result |= BlastReportManager.ReportElements.CalculationsTimeEnvelope;
			}

			if (checkViewsQuantities.Checked)
			{
				result |= BlastReportManager.ReportElements.CalculationsQuantities;
			}

			if (checkViewsQuantitiesByHoleType.Checked)
			{
				result |= BlastReportManager.ReportElements.QuantitiesByHoleType;
			}

			if (checkQuantitiesBulkExplosives.Checked && checkQuantitiesBulkExplosives.Enabled)
			{
				result |= BlastReportManager.ReportElements.BulkExplosivesQuantities;
			}

			if (checkQuantitiesPackagedExplosives.Checked && checkQuantitiesPackagedExplosives.Enabled)
			{
				result |= BlastReportManager.ReportElements.PackagedExplosivesQuantities;
			}

			if (checkQuantitiesInertProducts.Checked && checkQuantitiesInertProducts.Enabled)
			{
				result |= BlastReportManager.ReportElements.InertQuantities;
			}

			if (checkQuantitiesInitiatingSystems.Checked && checkQuantitiesInitiatingSystems.Enabled)
			{
				result |= BlastReportManager.ReportElements.InitiatingQuantities;
			}

			if (checkQuantitiesAccessories.Checked && checkQuantitiesAccessories.Enabled)
			{
				result |= BlastReportManager.ReportElements.AccessoriesQuantities;
			}

			if (checkQuantitiesWebGen.Checked && checkQuantitiesWebGen.Enabled)
			{
				result |= BlastReportManager.ReportElements.WebGenQuantities;
			}

			return result;
		}

		private void ViewsCheckElements_CheckedChanged(object sender, EventArgs args)
		{
			UpdateEnableState();
		}

		/// <summary>
		/// Sets every box from the flags, enabled or not; each change fires
		/// ViewsCheckElements_CheckedChanged and so UpdateEnableState.
		/// </summary>
		private void SetReportElements(BlastReportManager.ReportElements result)
		{
			checkViewsBlastHeader.Checked = result.HasFlag(BlastReportManager.ReportElements.BlastHeader);
			checkViewsBlastSummary.Checked = result.HasFlag(BlastReportManager.ReportElements.BlastSummary);
			checkViewsEnvironmentReport.Checked = result.HasFlag(BlastReportManager.ReportElements.EnvironmentReport);
			checkViewsTemperature.Checked = result.HasFlag(BlastReportManager.ReportElements.Temperature);
			checkViewsWaterDepth.Checked = result.HasFlag(BlastReportManager.ReportElements.WaterDepth);
			checkViewsDrillVsDesign.Checked = result.HasFlag(BlastReportManager.ReportElements.DrillingAccuracyDrilledVsDesign);
			checkViewsFirstLengthVsDesign.Checked = result.HasFlag(BlastReportManager.ReportElements.DrillingAccuracyFirstLengthVsDesign);
			checkViewsMeasuredVsDesign.Checked = result.HasFlag(BlastReportManager.ReportElements.DrillingAccuracyMeasuredVsDesign);
			checkViewsHoleWeightPercentage.Checked = result.HasFlag(BlastReportManager.ReportElements.LoadingHoleWeightPrecent);
			checkViewsQuantities.Checked = result.HasFlag(BlastReportManager.ReportElements.CalculationsQuantities);
			checkViewsAngleOfInitiation.Checked = result.HasFlag(BlastReportManager.ReportElements.CalculationsAngleOfInitiation);
			checkViewsFirstMovement.Checked = result.HasFlag(BlastReportManager.ReportElements.CalculationsFirstMovement);
			checkViewsBurdenRelief.Checked = result.HasFlag(BlastReportManager.ReportElements.CalculationsBurdenRelief);
			checkViewsTimeEnvelope.Checked = result.HasFlag(BlastReportManager.ReportElements.CalculationsTimeEnvelope);
			checkViewsQuantitiesByHoleType.Checked = result.HasFlag(BlastReportManager.ReportElements.QuantitiesByHoleType);
			checkQuantitiesBulkExplosives.Checked = result.HasFlag(BlastReportManager.ReportElements.BulkExplosivesQuantities);
			checkQuantitiesPackagedExplosives.Checked = result.HasFlag(BlastReportManager.ReportElements.PackagedExplosivesQuantities);
			checkQuantitiesInertProducts.Checked = result.HasFlag(BlastReportManager.ReportElements.InertQuantities);
			checkQuantitiesInitiatingSystems.Checked = result.HasFlag(BlastReportManager.ReportElements.InitiatingQuantities);
			checkQuantitiesAccessories.Checked = result.HasFlag(BlastReportManager.ReportElements.AccessoriesQuantities);
			checkQuantitiesWebGen.Checked = result.HasFlag(BlastReportManager.ReportElements.WebGenQuantities);
		}

		/// <summary>
		/// Converts the margins from the physical paper size to logical page units and cuts them
		/// from the page. scale is the logical long side over the physical height, so it is 1 when
		/// the two agree. Then portrait 827 x 1169 with 8 margins gives Rectangle(8, 8, 811, 1153),
		/// and landscape gives Rectangle(8, 8, 1153, 811).
		/// </summary>
		private void SetPrintArea()
		{
			int left;
			int right;
			int top;
			int bottom;

			var physicalPageSize = PagePhysicalSize(_PaperKind);
			var paperSize = PageLogicalSize(_PaperKind, _PageSettings.Landscape);

			var scale = 1f;
			if (_PageSettings.Landscape)
			{
				// A paper not in the printer's list has height 0, and scale then stays 1.
				if (physicalPageSize.Height != 0)
				{
					scale = paperSize.Width / physicalPageSize.Height;
				}

				left = (int)(_PageSettings.Margins.Left * scale);
				right = (int)(_PageSettings.Margins.Right * scale);
				top = (int)(_PageSettings.Margins.Top * scale);
				bottom = (int)(_PageSettings.Margins.Bottom * scale);

				_PrintArea = new Rectangle(left, top, (int)paperSize.Width - left - right,
										   (int)paperSize.Height - top - bottom);
			}
			else
			{
				if (physicalPageSize.Height != 0)
				{
					scale = paperSize.Height / physicalPageSize.Height;
				}

				left = (int)(_PageSettings.Margins.Left * scale);
				right = (int)(_PageSettings.Margins.Right * scale);
				top = (int)(_PageSettings.Margins.Top * scale);
				bottom = (int)(_PageSettings.Margins.Bottom * scale);

				_PrintArea = new Rectangle(left, top, (int)paperSize.Width - left - right,
										   (int)paperSize.Height - top - bottom);
			}

			// Tells the tool the print settings changed so it can use the new area.
			_Tool?.ControlPanelItemChanged();
		}

		private void UpdatePageSelection(object sender, EventArgs e)
		{
			if (_Setup)
			{
				return;
			}

			// Radio index 0 is Landscape, matching the Landscape property.
			_PageSettings.Landscape = rgpLandscape.SelectedIndex == 0;
			SetPrintArea();
		}

		private void btnPageSettings_Click(object sender, EventArgs e)
		{
			if (frmPrintPageSettingsDlg.Execute(this, _PageSettings))
			{
				// Recomputed only when the dialog reports a change to _PageSettings.
				SetPrintArea();
			}
		}

		private void cbxPageSize_SelectedIndexChanged(object sender, EventArgs e)
		{
			// PageSettings.PaperSize
			_PageSize = (cbxPageSize.SelectedItem as ListItemHelper<PaperKind>).Data;
			_PaperKind = (cbxPageSize.SelectedItem as ListItemHelper<PaperKind>).Payload;

			// The PaperSize object is taken from the current printer's own list so it matches that
			// printer. If no entry has this kind and name (a printer may list several sizes of kind Custom),
			// the previous paper size stays.
			foreach (PaperSize item in _PrintDocument.PrinterSettings.PaperSizes)
			{
				if (item.Kind == _PaperKind && item.PaperName == _PageSize)
				{
					// Specify default paper size. 
					_PageSettings.PaperSize = item;
					break;
				}
			}

			// During Load the finally block computes the area once instead.
			if (!_Setup)
			{
				SetPrintArea();
				UpdateEnableState();
			}
		}

		private void radioScale_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_Setup)
			{
				return;
			}

			spinCustomScale.Enabled = false;

			// Index 0 is the free scale worked out by UpdateScale, 1 to 5 are fixed scales, and 6
			// takes the custom spin value and enables the spin.
			switch (radioScale.SelectedIndex)
			{
				case 0:
					_PrintScale = 0;
					_LastPaperScale = 0f;
					UpdateScale();
					break;
				case 1:
					_PrintScale = 250;
					break;
				case 2:
					_PrintScale = 500;
					break;
				case 3:
					_PrintScale = 1000;
					break;
				case 4:
					_PrintScale = 2500;
					break;
				case 5:
					_PrintScale = 5000;
					break;
				case 6:
					_PrintScale = (float)spinCustomScale.Value;
					spinCustomScale.Enabled = true;
					break;
			}

			// The label is shown only for the free scale.
			labPrintScale.Enabled = _PrintScale == 0;
			labPrintScale.Visible = _PrintScale == 0;
			if (_PrintScale != 0)
			{
				labPrintScale.Text = $"(1:{_PrintScale:F0})";
				_PaperScale = _PrintScale;
			}

			SetPrintArea();
		}

		private void spinCustomScale_ValueChanged(object sender, EventArgs e)
		{
			if (_Setup)
			{
				return;
			}

			// The spin value counts only while Custom is selected; the area is recomputed either
			// way.
			if (radioScale.SelectedIndex == 6)
			{
				_PrintScale = (float)spinCustomScale.Value;
				_PaperScale = _PrintScale;
				labPrintScale.Text = $"(1:{_PrintScale:F0})";
			}

			SetPrintArea();
		}

		private void spinTextSize_EditValueChanged(object sender, EventArgs e)
		{
			if (_Setup)
			{
				return;
			}
			SetPrintArea();
		}

		private void chkShowNorth_CheckedChanged(object sender, EventArgs e)
		{
			if (_Setup)
			{
				return;
			}

			SetPrintArea();
			// Stored inverted to match _NotShowNorth, which the preferences manager saves.
			_NotShowNorth = !chkShowNorth.Checked;
		}

		/// <summary>
		/// Runs lazily, so the print document is created when the list is first enumerated.
		/// Printers whose names contain "pdf", in any case, each have their sizes listed in turn.
		/// The document is left pointing at the last such printer. With no such printer the list is
		/// empty.
		/// </summary>
		private IEnumerable<ListItemHelper<PaperKind>> GetPageSizes()
		{
			if (_PrintDocument == null)
			{
				_PrintDocument = new PrintDocument();
			}

			foreach (string pPrinterName in PrinterSettings.InstalledPrinters)
			{
				if (pPrinterName.ToLower().Contains("pdf"))
				{
					_PrintDocument.PrinterSettings.PrinterName = pPrinterName;

					foreach (PaperSize paperSize in _PrintDocument.PrinterSettings.PaperSizes)
					{
						yield return new ListItemHelper<PaperKind>(paperSize.PaperName, paperSize.Kind);
					}
				}
			}
		}

		/// <summary>
		/// Returns an empty rectangle when there is no print document or the printer lacks this
		/// paper kind and name. Callers then treat the height as 0.
		/// </summary>
		private RectangleF PagePhysicalSize(PaperKind papersize)
		{
			if (_PrintDocument?.PrinterSettings == null)
			{
				return RectangleF.Empty;
			}

			foreach (PaperSize item in _PrintDocument.PrinterSettings.PaperSizes)
			{
				if (item.Kind == papersize && item.PaperName == _PageSize)
				{
					// Width and height as listed by the printer, in hundredths of an inch,
					// whatever the orientation.
					return new RectangleF(0, 0, item.Width, item.Height);
				}
			}

			return RectangleF.Empty;
		}

		private RectangleF PageLogicalSize(PaperKind papersize, bool landscape)
		{
			foreach (PaperSize item in _PrintDocument.PrinterSettings.PaperSizes)
			{
				if (item.Kind == papersize && item.PaperName == _PageSize)
				{
					// Assigning the paper to the document's default settings lets Bounds report
					// the page for it; the document keeps this paper afterwards.
					_PrintDocument.DefaultPageSettings.PaperSize = item;
					var bounds = _PrintDocument.DefaultPageSettings.Bounds;
					// Width and height are swapped when landscape is asked for; Empty is returned
					// when the paper is not listed.
					return landscape
						? new RectangleF(0, 0, bounds.Height, bounds.Width)
						: new RectangleF(0, 0, bounds.Width, bounds.Height);
				}
			}

			return RectangleF.Empty;
		}

		private bool ExportDocument()
		{
			// The font uses the view's print font family, sized by converting TextSize millimetres
			// to pixels.
			_TextPrintFont = new Font(((EVOpenGLControl)_Tool.Manager.EditView).TextPrintFont.FontFamily, GraphicsUnitConverter.Convert(TextSize, GraphicsUnit.Millimeter, GraphicsUnit.Pixel));

			// Built first to supply the default export file name and folder for the save dialog.
			BlastReportManager wfrm = new BlastReportManager(_Blast, _Tool.Manager.EditView as EVOpenGLControl, _DateFired, GetReportElements(), _PageSettings, _PaperKind, !_NotShowNorth, this);
			using (var dlgSave = new SaveFileDialog())
			{
				dlgSave.Filter = Utilities.BuildFilter(StrResources.stPdfFiles, "*.pdf");
				dlgSave.DefaultExt = "pdf";
				dlgSave.FileName = Path.GetFileName(wfrm.ExportFilename);
				dlgSave.InitialDirectory = Path.GetDirectoryName(wfrm.ExportFilename);
				if (dlgSave.ShowDialog(this) == DialogResult.OK)
				{
					splashScreenManager.ShowWaitForm();
					splashScreenManager.SetWaitFormDescription(StrResources.stBlastIqReportGeneratingReport);
					splashScreenManager.Invalidate();

					try
					{
						// A BlastIq tool exports the report itself; other tools go through
						// BlastReportManager.
						if (_Tool is BlastIq.SPBlastIqReportTool blastIq)
							blastIq.ExportDocument(dlgSave.FileName, _Blast, _DateFired, GetReportElements(), _PageSettings, _PaperKind, !_NotShowNorth, this);
						else
							wfrm.ExportDocument(dlgSave.FileName);
						splashScreenManager.CloseWaitForm();
						// Opened as the log files are: Mono refuses to start a document itself.
						if (Environment.OSVersion.Platform == PlatformID.Win32NT) Process.Start(dlgSave.FileName);
						else Process.Start(Calnoza.Utils.IO.TextViewer.Program, "\"" + dlgSave.FileName + "\"");
						return true;
					}
					catch (Exception ex)
					{
						// Logs the full exception and then its message, closes the wait form and
						// shows the message, and returns false so Finish keeps the wizard open.
						AppUtils.LogError(ex.ToString());
						AppUtils.LogError(ex.Message);

						splashScreenManager.CloseWaitForm();
						XtraMessageBox.Show(ex.Message, StrResources.stError);
						return false;
					}
				}

				return false;
			}
		}

		#region IScalePrintViewport Members
		public Point WorldToRect(T3DVector coords, Rectangle rect)
		{
			float dx, dy;

			((EVOpenGLControl)_Tool.Manager.EditView).WorldToScreen(coords, out dx, out dy);
			// Projects the world point to screen pixels, scales its offset from the
			// screen-rectangle centre by _PrintScaling, and centres it in rect. For example, dx
			// 500 with a screen centre of 400, scaling 2 and a rect centre of 500 gives 500 + 100
			// * 2 = 700.
			return
				new Point(
					System.Convert.ToInt32((dx - (_ScreenRect.Left + _ScreenRect.Right) / 2) * _PrintScaling +
										   (rect.Left + rect.Right) / 2),
					System.Convert.ToInt32((dy - (_ScreenRect.Top + _ScreenRect.Bottom) / 2) * _PrintScaling +
										   (rect.Top + rect.Bottom) / 2));
		}

		public Font TextPrintFont
		{
			get => _TextPrintFont;
			set => _TextPrintFont = value;
		}

		private Font _SaveTextPrintFont;

		// Keeps a reference, as the 3D view does; restore puts the saved font back.
		public void SaveTextPrintFont()
		{
			_SaveTextPrintFont = _TextPrintFont;
		}

		public void RestoreTextPrintFont()
		{
			_TextPrintFont = _SaveTextPrintFont;
		}

		public void SetPrintScale(double printScale, Size paperSize)
		{
		}

		/// <summary>
		/// DEFAULT_PRINT_SCALE until SetPrintRegion copies _PaperScale into it.
		/// </summary>
		public double UserScale => _UserScale;
		public double ZRotateAngle => ((EVOpenGLControl)_Tool.Manager.EditView).ZRotateAngle;

		public bool BlackAndWhite
		{
			get => ((EVOpenGLControl)_Tool.Manager.EditView).BlackAndWhite;
			set => ((EVOpenGLControl)_Tool.Manager.EditView).BlackAndWhite = value;
		}

		public Color CheckPrintColor(Color color) => ((EVOpenGLControl)_Tool.Manager.EditView).CheckPrintColor(color);

		public bool UseLayerColor
		{
			get => ((EVOpenGLControl)_Tool.Manager.EditView).UseLayerColor;
			set => ((EVOpenGLControl)_Tool.Manager.EditView).UseLayerColor = value;
		}

		public void SetPrintRegion(Rectangle screenRect, Rectangle marginBounds, double scale)
		{
			// The screen rectangle comes from the tool.
			_ScreenRect = _Tool.ScreenRectangle;

			// Work out how much the screenshot is magnified up by OpenGL before being resized
			// This is the viewing area in pixels divided by 1000
			double Zoom = ((EVOpenGLControl)_Tool.Manager.EditView).PixelsPerMetre();
			// Screen pixels to print units. For example, scale 1, 50 pixels per metre and paper
			// scale 1000 give 1 * 1000 / 50 / 1000 = 0.02.
			_PrintScaling = scale * 1000.0 / Zoom / _PaperScale;
			_UserScale = _PaperScale;
		}

		private Rectangle _ScreenRect;

		#endregion
		/// <summary>
		/// Builds a warning message box with the standard warning caption, defaulting to an OK
		/// button.
		/// </summary>
		private static XtraMessageBoxArgs GetXtraMessageBoxArgsWarning(IWin32Window parent, string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
		{
			return XtraMessageBoxHelpers.GetXtraMessageBoxArgsWarning(parent, text, StrResources.stWarning, buttons);
		}
	}
}
