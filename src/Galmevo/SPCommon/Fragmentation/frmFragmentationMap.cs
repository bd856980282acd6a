/*
 * Shows a blast's fragmentation model as a map, a graph and setup grids in a modal dialog. Execute
 * assigns the blast, its modelling data and the rock manager, then opens the dialog. Load wires
 * the GL view, tool manager, grids, charts and unit labels, and notes an error when the model
 * lacks a base case or rock. Shown then shows the error page, or renders the results map and graph
 * when results exist, or falls back to the setup tab. Closing releases the view and saves
 * preferences, and Closed frees GL resources.
 */
using Calnoza;
using Calnoza.Utils;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using static Galmevo.CommonDesign.BlastContext;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Controls;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.SPCommon.Properties;
using QuateLio;
using Galmevo.WinForms;
using SHOTPlus.Services;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Media;

namespace Galmevo.SPCommon.Fragmentation
{
	public partial class frmFragmentationMap : DevExpress.XtraEditors.XtraForm, IEntityOwner, IFormTranslationCheck, INotifyObserver, IDelaunayLookup
	{
		private const double INDICATOR_SCALE = 2.0;
		private const int MAP_MAX_SCALE_INTERVALS = 5;
		private const float MAP_CIRCLE_DIAMETER_MULTIPLIER = 0.0075f;

		private SPBlast _Blast;
		private RMRockClassMgr _RockClassMgr;
		private FragmentationModelling _ModelData;
		private System.String modelCalculatedAt;

		/// <summary>
		/// These three read through _ModelData on each access, so they follow any change to the
		/// base case; _Domain and _Rock throw when BaseCase is null, which is why Load reaches
		/// _Rock only inside a loop guarded by BaseCase?.Rock != null.
		/// </summary>
		private BaseCaseDomainClass _Domain => _BaseCase.Domain;
		private RMRockClass _Rock => _BaseCase.Rock;
		private SwebrecBaseCase _BaseCase => _ModelData.BaseCase;
		private EVDelaunay _Delaunay;
		private readonly Dictionary<SPHole, int> _DelaunayLookup = [];
		private List<EVPolyline> _BlastBounds;
		private readonly List<FragmentationResultCurve> _FragmentationSeries = [];
		private frmFragmentationResult _frmFragmentationResult;
		private readonly List<ResultsDataClass> _ResultsData = [];
		/// <summary>
		/// _HasError is set in Load and read in Shown; _CalculationsOK becomes true once Shown has
		/// drawn existing results; while _TransCheck is true, Load and Closing return at once and
		/// Shown returns right after tracking the view.
		/// </summary>
		private bool _ManualSet = false;
		private bool _FormLoaded = false;
		private bool _CalculationsOK = false;
		private bool _HasError = false;
		private bool _TransCheck = false;
		private readonly ToolManager _ToolManager = new ToolManager();
		private TextBoxStreamWriter _ConsoleOut;
		private readonly UserInterfacePrefsMgr _UIPrefs;
		private List<MapResult> mapResults;
		private readonly Dictionary<SPHole, System.Drawing.Color> mapColors = [];
		private System.Drawing.Color _FinestColor = System.Drawing.Color.LightGray;
		private System.Drawing.Color _CoarsestColor = System.Drawing.Color.DarkGray;
		private System.Drawing.Color _SaveCoarsestColor;
		private System.Drawing.Color _SaveFinestColor;
		private double? _FinestSize;
		private double? _CoarsestSize;
		private int _SaveFragmentationIndicatorSize = 1;
		private double? _SaveFinestSize;
		private double? _SaveCoarsestSize;
		private bool _UserCloseSettingsPopup;
		private bool _ShowCollarsOnly;
		private bool _ShowTransposeGraph;
		private int _LeftTopLegendOffset;


		public frmFragmentationMap()
		{
			InitializeComponent();
			_UIPrefs = new UserInterfacePrefsMgr(this);
		}

		public static bool Execute(System.Windows.Forms.IWin32Window owner, SPBlast blast, RMRockClassMgr rockClassMgr)
		{
			// The using declaration disposes the form once ShowDialog returns and Execute exits.
			using var frm = new frmFragmentationMap();
			frm._Blast = blast;
			frm._ModelData = blast.FragmentationModelling;
			frm._RockClassMgr = rockClassMgr;

			// The previous visibility is captured so the fragmentation prediction display is
			// forced on only while the dialog is open and put back afterwards.
			var oldShowFragmentationPrediction = blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FragmentationPrediction);
			blast.HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.FragmentationPrediction, true);

			frm.ShowDialog(owner);

			blast.HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.FragmentationPrediction, oldShowFragmentationPrediction);

			// The result is true on every path, whatever the user did in the dialog.
			return true;
		}

		public bool Readonly => false;
		public bool InUndo => false;

		#region Form events

		private void frmFragmentationMap_Load(object sender, System.EventArgs e)
		{
			if (_TransCheck)
			{
				return;
			}

			NotificationMgr.RegisterObserver(this);

			_UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
			// The remembered _ShowTransposeGraph picks the crosshair menu item; Closing derives it
			// back from mnuVerticalCrosshair, so a vertical crosshair at close gives false and the
			// vertical item is checked next time.
			_UIPrefs.RememberProperty(this, nameof(_ShowTransposeGraph));

			if (_ShowTransposeGraph)
			{
				mnuHorizontalCrosshair.Checked = true;
			}
			else
			{
				mnuVerticalCrosshair.Checked = true;
			}

			UIEditControlsMgr.SetUIEditors(this);

			loadingChart1.StrataColors = BlastContext.Context.SPDefaultValues.HorizonDefinedColours.Colors;
			// The second argument to asBool is the fallback used when the setting has never been
			// stored.
			_ShowCollarsOnly = AppUtils.UserData.asBool("ShowCollarsOnly", true);
			mnuShowCollarsOnly.EditValue = _ShowCollarsOnly;

			_ConsoleOut = new TextBoxStreamWriter(memoCalculating);

			// Configure the control
			glControl.Perspective = false;
			glControl.Zoomable = ZoomMode.Full;
			glControl.ToolManager = _ToolManager;

			// Attach data
			_Blast.AttachView(glControl);

			// attach the tool manager to the current blast and edit view.
			_ToolManager.EntityOwner = _Blast;
			_ToolManager.EditView = glControl;
			_ToolManager._BarManager = barManager1;

			// An empty errStr means no error; the base case test runs first, so the missing rock
			// message appears only when a base case exists.
			string errStr = "";
			if (_ModelData.BaseCase == null)
			{
				errStr = Galmevo.SPCommon.Properties.StrResources.stFragmentationMapMissingBaseCase;
			}
			else if (_ModelData.BaseCase?.Rock == null)
			{
				errStr = Galmevo.SPCommon.Properties.StrResources.stFragmentationMapMissingRock;
			}

			if (errStr != "")
			{
				_HasError = true;
				memoErrors.Text = errStr;
			}
			else
			{
				// With no error, the error tab is hidden, and Shown will not reveal it again.
				TSError.PageVisible = false;
			}

			// One row per material type (a hole's material type indexes them), given the base case's
			// rock until another is picked in the grid.
			for (int i = _ModelData.MaterialTypeMgr.Map.Count; i < BlastContext.Context.SPDefaultValues.MaterialTypes.Count && _ModelData.BaseCase?.Rock != null; i++)
			{
				// The loop starts at the existing row count, so only missing rows are appended:
				// with 3 rows saved and 5 material types, rows 3 and 4 are added and the first
				// three keep their chosen rocks. With no rock, no rows are added.
				var map = new MaterialTypeBaseCaseMap { MaterialType = i, MaterialTypeStr = BlastContext.Context.SPDefaultValues.MaterialTypes[i] };
				map.PopulateRock(_Rock);
				_ModelData.MaterialTypeMgr.Map.Add(map);
			}

			//setup grid
			gridMaterialTypeMap.DataSource = _ModelData.MaterialTypeMgr.Map;

			// Grid cells store a rock's GlobalId but display its Name.
			repositoryItemLookUpEdit1.DataSource = _RockClassMgr.Rocks;
			repositoryItemLookUpEdit1.ValueMember = nameof(RMRockClass.GlobalId);
			repositoryItemLookUpEdit1.DisplayMember = nameof(RMRockClass.Name);

			var metric = UnitsMgr.UnitStr(UnitType.FragmentationMeasure);
			// Metric sizes show as whole numbers and imperial sizes with two decimals; the same
			// choice is used for the P10 to P90 columns and the chart labels.
			var metricFormat = UnitsMgr.IsMetric ? "F0" : "F2";

			SetGridResultsColumn(gridColResultsP10, "P10", metric, metricFormat);
			SetGridResultsColumn(gridColResultsP20, "P20", metric, metricFormat);
			SetGridResultsColumn(gridColResultsP30, "P30", metric, metricFormat);
			SetGridResultsColumn(gridColResultsP40, "P40", metric, metricFormat);
			SetGridResultsColumn(gridColResultsP50, "P50", metric, metricFormat);
			SetGridResultsColumn(gridColResultsP60, "P60", metric, metricFormat);
			SetGridResultsColumn(gridColResultsP70, "P70", metric, metricFormat);
			SetGridResultsColumn(gridColResultsP80, "P80", metric, metricFormat);
			SetGridResultsColumn(gridColResultsP90, "P90", metric, metricFormat);

			PopulateRockCombo();

			SetControls();

			// Setup color pickers
			repFinestColor.AutomaticColor = System.Drawing.Color.FromArgb((int)FragmentationResultSet.DEFAULT_MAPPING_FINESTCOLOR);
			repFinestColor.AutomaticColorButtonCaption = StrResources.stFragmentationMapDefaultColorButtonCaption;
			repCoarsestColor.AutomaticColor = System.Drawing.Color.FromArgb((int)FragmentationResultSet.DEFAULT_MAPPING_COARSESTCOLOR);
			repCoarsestColor.AutomaticColorButtonCaption = StrResources.stFragmentationMapDefaultColorButtonCaption;

			clickableTrackBarControl1.Value = SetIndicatorSize(_Blast.UserSettings.HoleFlagsIndicatorSize);
			loadingChart1.SetOptions(BlastContext.Context.SPDefaultValues.LoadingChartPrefs);
			loadingChart1.Loading = _BaseCase?.Domain?.Loading;
			SetLoadingChartLength();

			chkGraphingModeLogLinear.Checked = true;

			PopulateGraphFromModel();
			gridResultsData.DataSource = _ResultsData;

			LocaliseUnits();

			UpdateScreenData();
			SetAllTools();

			BuildDelaunay();

			SetExportResultsTooltip();
		}

		/// <summary>
		/// The view is tracked before the translation check, so it is recorded even during that
		/// check.
		/// </summary>
		private void frmFragmentationMap_Shown(object sender, System.EventArgs e)
		{
			AnalyticsService.Instance.TrackFormView(this);

			if (_TransCheck)
			{
				return;
			}

			// On error, the return skips all GL setup and rendering, so the render handlers are
			// never attached.
			if (_HasError)
			{
				ShowError();
				return;
			}

			// The render handlers and DataOwner are attached only here, after the error check and
			// after Load attached the blast to glControl.
			glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");
			glControl.DataOwner = this;
			glControl.AfterRender += AfterRender;
			glControl.BeforeRender += BeforeRender;

			// Size the form before setting data or rendering,
			// on Parallels 17 (2024-04) mac VM (but clearly not others) any attempts
			// to grab GL resources fail, if fired at certain points in the shown cycle.
			TSResultsMap.Show();
			InitialiseView();
			_Blast.RefreshViews(false);
			glControl.ZoomAll();

			if (DataModelHasResults())
			{
				PopulateMapData();
				PopulateResultsGraph();

				xtraTabControl1.SelectedTabPage = TSResultsMap;
				xtraTabControl1.MakePageVisible(TSResultsMap);
				// DoEvents lets the tab switch be processed before the view is invalidated,
				// refreshed and zoomed a second time.
				System.Windows.Forms.Application.DoEvents();
				_CalculationsOK = true;

				// Perform repeated repaint calls to force opengl control to correct scale.
				glControl.InvalidateView();
				_Blast.RefreshViews(false);
				glControl.ZoomAll();
			}
			else
			{
				xtraTabControl1.SelectedTabPage = TSSetup;
				xtraTabControl1.MakePageVisible(TSSetup);

				// Without results, both result pages are hidden, leaving setup as the working tab.
				TSResultsMap.PageVisible = TSResultsGraph.PageVisible = false;
			}

			UpdateEnableState();
		}

		private void frmFragmentationMap_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (_TransCheck)
			{
				return;
			}

			// ensure the graphics item is cleaed up
			_Blast?.ReleaseView(glControl);

			NotificationMgr.UnRegisterObserver(this);

			AppUtils.UserData.SetValue("ShowCollarsOnly", _ShowCollarsOnly);

			// The flag is taken from the menu at close so the crosshair choice is saved by
			// _UIPrefs.Save on the next line.
			_ShowTransposeGraph = !mnuVerticalCrosshair.Checked;
			_UIPrefs.Save();
			// UpdateLibrary is called on every close outside a translation check, whether or not a
			// rock was changed.
			_RockClassMgr.UpdateLibrary();

			ttcMoreInformation.HideHint();
		}

		private void frmFragmentationMap_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// GL resources are freed only after Closing has released the view from the blast.
			glControl.FreeGlResources();
		}

		#endregion

		/// <summary>
		/// With a unit string of mm, the caption P80 becomes "P80 (mm)" and values use the given
		/// numeric format.
		/// </summary>
		private void SetGridResultsColumn(DevExpress.XtraGrid.Columns.GridColumn col, string caption, string unitOfMeasure, string formatString)
		{
			col.Caption = $"{caption} ({unitOfMeasure})";
			col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			col.DisplayFormat.FormatString = formatString;
		}

		/// <summary>
		/// Builds the export menu caption from the saved results' mapping mode; with no results it
		/// falls back to the plain export caption.
		/// </summary>
		private void SetExportResultsTooltip()
		{
			if (_ModelData.Results == null)
			{
				mnuExportResults.Caption = StrResources.stExportResults;
				return;
			}

			var sizedAt = "";

			switch (_ModelData.Results.MappingMode)
			{
				case FragmentationMappingMode.PercentagePassing:
					// A mapping percentage of 80 yields the size passing label followed by
					// "(80%)"; modes other than the two handled leave sizedAt empty.
					sizedAt = $"{StrResources.stSizePassing} ({_ModelData.Results.MappingPercentagePassing:F0}%)";
					break;
				case FragmentationMappingMode.SizePassing:
					{
						var decPlaces = UnitsMgr.IsMetric ? "F0" : "F2";
						sizedAt = $"{StrResources.stPercentPassing1} ({UnitsMgr.DisplayStrWithUnits(_ModelData.Results.MappingSizePassing, UnitType.FragmentationMeasure, decPlaces)})";
					}
					break;
			}

			mnuExportResults.Caption = $"{StrResources.stExport} {sizedAt} {StrResources.stLowerResults}";
		}

		private void LocaliseUnits()
		{
			var us = UnitsMgr.UnitStr(UnitType.FragmentationMeasure);
			var msDecPlaces = UnitsMgr.IsMetric ? "F0" : "F2";

			var diagram = (DevExpress.XtraCharts.XYDiagram)chartResultsGraph.Diagram;
			// Doubled braces in the interpolated string emit literal braces, so the pattern
			// becomes {A:F0} or {A:F2} for the chart to fill in.
			chartResultsGraph.CrosshairOptions.GroupHeaderPattern = $"{StrResources.stMeshSize}: {{A:{msDecPlaces}}} {us} ";
			chartResultsGraph.Series[0].CrosshairLabelPattern = $"{StrResources.stPercentPassing}: {{V:F1}}% ";
			diagram.AxisX.Title.Text = string.Format(StrResources.stFragmentationMapMeshSizeAxisTitle, us);
			diagram.AxisX.WholeRange.SideMarginsValue = 0;

			lblSizePassing.Text =
			labelUnitStr1.Text =
			labelUnitStr3.Text = us;

			// The Swebrec chart gets the same mesh size header and axis title as the results
			// graph, so both read in the same units.
			chartSwebrecResults.CrosshairOptions.GroupHeaderPattern = $"{StrResources.stMeshSize}: {{A:{msDecPlaces}}} {us} ";
			diagram = (DevExpress.XtraCharts.XYDiagram)chartSwebrecResults.Diagram;
			chartSwebrecResults.Series[0].CrosshairLabelPattern = $"{StrResources.stPercentPassing}: {{V:f1}}% ";
			diagram.AxisX.Title.Text = string.Format(StrResources.stFragmentationMapMeshSizeAxisTitle, us);
			diagram.AxisX.WholeRange.SideMarginsValue = 0;

			lblBurdenUnit.Text = UnitsMgr.UnitStr(UnitType.Length);
			lblSpacingUnit.Text = UnitsMgr.UnitStr(UnitType.Length);
			labelUnitSubdrill.Text = UnitsMgr.UnitStr(UnitType.Length);
			labelUnitStr2.Text = UnitsMgr.UnitStr(UnitType.Length);
			labelUnitStrDiam.Text = UnitsMgr.UnitStr(UnitType.Diameter);
			labelUnitStr16.Text = UnitsMgr.UnitStr(UnitType.Length);
			lblUnitMaxSize.Text = UnitsMgr.UnitStr(UnitType.FragmentationMeasure);
			lblUnitX50.Text = UnitsMgr.UnitStr(UnitType.FragmentationMeasure);
		}

		private void PopulateRockCombo()
		{
			// populate the rock combo box.
			comboRock.Properties.Items.Clear();
			foreach (var rock in _RockClassMgr.Rocks)
			{
				comboRock.Properties.Items.Add(rock);
			}
		}

		private void ShowError()
		{
			xtraTabControl1.MakePageVisible(TSError);
			TSError.PageVisible = true;
			xtraTabControl1.SelectedTabPage = TSError;
			// Hiding the tab headers keeps the user on the error page, since no other tab can be
			// chosen.
			xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
		}
	}
}
