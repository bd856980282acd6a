/*
 * Sets up the main design window and its tool set. The constructor wires the notification system,
 * the OpenGL test console, the settings modules, the user preferences and the named numeric editor
 * classes, and it relies on InitializeComponent having created the controls first. SetAllTools
 * fills the shared ToolManager with drawing, design, timing and view tools, each bound to its menu
 * button, and the feature flags and product variant decide which tools are added. The select
 * tool's context menu is built through three callbacks: AfterPopulatePopup creates the hole and
 * polyline items, BeforeSelectPopup shows or enables them for the current selection, and
 * LastPopulatePopup appends the recent tools.
 */
#region "Imports"

using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Printing;
using Galmevo.SPCommon.Reporting.SurveyAssessment;
using Galmevo.SPCommon.Tools;
using System.Media;
using Galmevo.WinForms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Imaging;
using QuateLio;
using Calnoza.Utils.IO;
using System.Diagnostics;
using Galmevo.RMLibrary.Classes;
using Galmevo.SPCommon.Forms;
using Galmevo.ShotPlus.Properties;
using Galmevo.SPCommon.Reporting;
using Galmevo.SPCommon.Reporting.BlastIq;
using Form = System.Windows.Forms.Form;
using Galmevo.EVLibrary.Entities;
using Galmevo.RMLibrary;

using Calnoza.WinForms;
using System.Text;
using Fis.Updater;
using DevExpress.XtraSplashScreen;

#endregion

namespace Galmevo.ShotPlus
{
	public partial class SPMainForm : XtraForm, ISynchronizeInvoke, INotifyObserver, IProgressStatusControl, IHasToolManager
	{
		#region "Interface"
		/// <summary>
		/// Single tool registry for the form; SetAllTools fills it and GetToolManager hands it to
		/// other code.
		/// </summary>
		private readonly ToolManager _ToolManager = new ToolManager();
		private string _FileName = "";
		private string _LastFilePath = "";
		private readonly string helpAddress = "https://support.vendor-help.example/hc/en-us/categories/203684468-Knowledge-Base";
		private readonly string releaseNotesAddress = "https://www.vendor-help.example/link/release-notes";

		private readonly string _AppPath = "";
		private readonly List<string> _MRUFiles = new List<string>();
		private readonly List<BarButtonItem> _RecentTools = new List<BarButtonItem>();
		/// <summary>
		/// Starts one hour before construction time, so the first elapsed-time comparison against
		/// it already sees an hour gone by.
		/// </summary>
		private DateTime _LastLicenceRevocationCheck = DateTime.Now.AddHours(-1);

		private string _LayoutDefaultsRestore = "";
		private string _LastTaskbarNotifierCaption = "";
		private string _LastTaskbarNotifierMessage = "";
		private readonly int _PrintCopies = 1;
		private int _LeftTopLegendOffset = 50;
		private bool _UserSetBarVisibility = true;
		/// <summary>
		/// Holds a visible or hidden flag for each toolbar Bar.
		/// </summary>
		private readonly Dictionary<Bar, bool> _BarVisibility = new Dictionary<Bar, bool>();
		private readonly RMRockClassMgr _RockClassMgr = new RMRockClassMgr();
		private Color _DisplayPolygonColor = Color.Red;
		private Color _DisplaySurfaceColor = Color.Red;

		#endregion

		#region "Construction"

		public SPMainForm()
		{
			AppUtils.LogSession("SPMainForm constructor..");

			// Must run first, because the steps below use designer-created controls such as
			// glControl1, spinTargetRadius, ucEBSTool1 and ucEncodingPathBar1.
			InitializeComponent();

			KeyPreview = true;

			bool allowConnection = InternetConnection.Instance.UseInternet;

			// NotificationMgr is initialized with this form before the form registers itself as an
			// observer.
			NotificationMgr.Initialize(this);
			NotificationMgr.RegisterObserver(this);
			OpenGLTestConsole.Initialize(this, glControl1);
			AppUtils.LogSession(" OpenGLTestConsole started");

			_UIPrefs = new UserInterfacePrefsMgr(this);
			_AppPath = AppUtils.ExePath();

			// Raises logging to debug level only when a debugger is attached, so normal runs keep
			// the configured level.
			if (Debugger.IsAttached)
				LogFile.Instance.DiagnosticLevel = LogLevel.Debug;

			AppUtils.SplashStatus = StrResources.stInitializing;

			AppUtils.LogDebug("Initialising RM resource system...");

			// SPDesignSettings is always registered. The old-hole loading rules module is added
			// only when the advanced loading rules feature is on.
			AppSettingsMgr.RegisterModule(new SPDesignSettings());
			FloatingWindowManager.Initialize();
			PrintOptions.Initialize();
			if (QuateLio.SPFeatures.AdvLoadingRules)
				AppSettingsMgr.RegisterModule(new OldHoleLoadingRulesSettings());

			SetFormCaption();

			AppUtils.LogDebug("Main form ready.");
			// Reads saved user preferences before the individual settings below are read from
			// stored user data.
			LoadUserPreferences(false);
			AppUtils.LogSession(" Loaded user preferences");

			// Reads the stored auto-connect distance, which defaults to 1, and converts it to the
			// current length display units. If reading, converting or assigning throws, the
			// exception is swallowed and the spin editor keeps its existing value.
			try
			{
				spinTargetRadius.Value = (decimal)UnitsMgr.Convert(PreferenceMgr.UserData.asDouble("AutoConnectDist", 1), UnitType.Length);
			}
			catch (Exception) { }

			// Each general setting falls back to the given default when no stored value exists:
			// normal wheel zoom, full 3D rotation on, and modern graphics calls.
			AppUtils.ReverseMouseWheelZoom = AppUtils.UserData.asBool("General/MouseWheelZoom", false);
			AppUtils.Full3DRotate = AppUtils.UserData.asBool("General/Full3DRotate", true);
			AppUtils.UseLegacyGraphicsCalls = AppUtils.UserData.asBool("General/UseLegacyGraphics", false);

			// Starts the UI in a clean state: an empty status text, the modified state refreshed
			// and the undo controls updated.
			SetStatus("");
			SetModified();

			UndoStateChanged();

			// These two tool panels also receive notifications, alongside the form registered
			// earlier.
			NotificationMgr.RegisterObserver(ucEBSTool1);
			NotificationMgr.RegisterObserver(ucEncodingPathBar1);
			DefineCustomControlClasses();
			CopyLegacyTemplates();

			AppUtils.LogSession(" ..constructed");
		}

		/// <summary>
		/// When WMAPP_FORCECLOSE arrives, the form calls ForceClose and returns at once, so the
		/// message never reaches default window processing. Every other message passes to the base
		/// handler.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			//Watch for message sent by another process, intended for existing Shotplus instance.
			if (m.Msg == WMAPP_FORCECLOSE)
			{
				ForceClose();
				return;
			}

			base.WndProc(ref m);
		}

		/// <summary>
		/// Registers eleven named numeric editor classes with UIEditControlsMgr so that editors can
		/// be set up by class name. UIEditControlsMgr defines what each numeric argument means.
		/// </summary>
		private static void DefineCustomControlClasses()
		{
			UIEditControlsMgr.AddNumEditUIClass("CONTOUR_INTERVAL", 0, 0, 1, 500, 1);
			UIEditControlsMgr.AddNumEditUIClass("CONTOUR_MAXIMUM", 0, 0, 0, 5000, 1);
			UIEditControlsMgr.AddNumEditUIClass("CONTOUR_MINIMUM", 0, 0, 0, 500, 1);
			UIEditControlsMgr.AddNumEditUIClass("CONTOUR_SIDE_LENGTH", 0, 0, 0, 50000, 50);
			UIEditControlsMgr.AddNumEditUIClass("PWAVE_VELOCITY", 0, 0, 0, 10000, 1, true);
			UIEditControlsMgr.AddNumEditUIClass("SIZE_PASSING", 0, 2, 1, 1400, 1, true);
			UIEditControlsMgr.AddNumEditUIClass("VIBRATION_DAMAGE_PARAMETER", 0, 0, 1, 100, 1);
			UIEditControlsMgr.AddNumEditUIClass("FRAGMENTATION", 0, 0, 1, 500, 1, true);
			UIEditControlsMgr.AddNumEditUIClass("YOUNGSMODULUS", 0, 0, 1, 500, 1, true);
			UIEditControlsMgr.AddNumEditUIClass("COMPSTRENGTH", 0, 0, 1, 500, 1, true);
			UIEditControlsMgr.AddNumEditUIClass("EBSDELAY_TIME_SUBMILLISECOND", 1, 1, 0, 100000, 1, true);
		}

		public ToolManager GetToolManager()
		{
			return _ToolManager;
		}

		/// <summary>
		/// Sets the visibility and enabled state of the items that AfterPopulatePopup creates, so
		/// those items must exist before this runs. If there is no project, Set Horizon is disabled
		/// and the other items are left unchanged. The loop stops at the first selected hole that
		/// has intercepts, because both flags are then true. Example: hole A is selected with no
		/// intercepts and hole B is selected with intercepts, so Set Horizon is visible but
		/// disabled.
		/// </summary>
		private void BeforeSelectPopup(BarManager barManager, PopupMenu popup)
		{
			mnuSetHorizon.Enabled = false;
			var AtLeastOneIntercepts = false;
			var AtLeastOneHoleSelected = false;
			if (_Project != null)
			{
				foreach (var hole in _Project.Holes())
				{
					if (hole.Selected)
					{
						AtLeastOneHoleSelected = true;

						if (hole.HasIntercepts())
						{
							AtLeastOneIntercepts = true;
							break;
						}
					}
				}
				mnuSetHorizon.Enabled = (!AtLeastOneIntercepts) && _Project != null && !_Project.Readonly;
				mnuSetHorizon.Visibility = FromBool(AtLeastOneHoleSelected);
				mnuSetTopIntercept.Visibility = FromBool(AtLeastOneHoleSelected);
				mnuSetTopIntercept.Enabled = _Project != null && !_Project.Readonly;

				// Shown only when the selection holds an open polyline of exactly two points,
				// which has one segment to find the midpoint of.
				mnuCreateMidPoint.Visibility = FromBool(
					_Project.Selected().OfType<PolylineClass>().Any(x => x.PolylineType == PolylineClassType.Polyline && x.Count == 2)
					);

				mnuCreateMidPoint.Enabled = _Project != null && !_Project.Readonly;
			}
		}

		/// <summary>
		/// Creates three new menu items each time it is called and appends them to the popup. Set
		/// Top Intercept begins a new group. Each item is enabled only when a project is loaded and
		/// is not read-only.
		/// </summary>
		private void AfterPopulatePopup(BarManager barManager, PopupMenu popup)
		{
			mnuSetTopIntercept = new BarButtonItem(barManager, StrResources.stSetTopIntercept);
			mnuSetTopIntercept.ItemClick += mnuToolsHolesSetTopIntercept_ItemClick;
			popup.AddItem(mnuSetTopIntercept).BeginGroup = true;
			mnuSetTopIntercept.Enabled = _Project != null && !_Project.Readonly;


			mnuSetHorizon = new BarButtonItem(barManager, StrResources.stSetHorizon);
			mnuSetHorizon.ItemClick += mnuToolsHolesSetHorizon_ItemClick;
			popup.AddItem(mnuSetHorizon);
			mnuSetHorizon.Enabled = _Project != null && !_Project.Readonly;

			mnuCreateMidPoint = new BarButtonItem(barManager, StrResources.stCreateMidpoint);
			mnuCreateMidPoint.ItemClick += mnuToolsCreatePolylineMidpoint_ItemClick;
			popup.AddItem(mnuCreateMidPoint);
			mnuCreateMidPoint.Enabled = _Project != null && !_Project.Readonly;
		}

		/// <summary>
		/// Appends the recently used tool buttons in list order, and the first one starts a
		/// separator group. An empty list adds nothing.
		/// </summary>
		private void LastPopulatePopup(BarManager barManager, PopupMenu popup)
		{
			if (_RecentTools.Count > 0)
			{
				for (int i = 0; i < _RecentTools.Count; i++)
				{
					if (i == 0)
						popup.AddItem(_RecentTools[i]).BeginGroup = true;
					else
						popup.AddItem(_RecentTools[i]);
				}
			}
		}

		/// <summary>
		/// Sets the context menu and viewport hook on the tool manager, then registers every tool.
		/// Some tools are kept in fields so other form code can reach them.
		/// </summary>
		private void SetAllTools()
		{
			_ToolManager.ContextMenu = popupMenuTools;
			glControl1._ViewportChanged += _ToolManager.ViewportChanged;

			// The select tool gets the three popup callbacks, so its right-click menu gains the
			// hole, polyline and recent-tool entries.
			_SelectTool = new SPMainSelectTool(mnuEVSelectTool, AfterPopulatePopup, BeforeSelectPopup, LastPopulatePopup);
			_ToolManager.AddTool(_SelectTool);

			_ToolManager.AddTool(new EVLibrary.PointTool(mnuPointTool));
			_ToolManager.AddTool(new EVLibrary.TextTool(mnuTextTool));
			_ToolManager.AddTool(new EVLibrary.PolylineTool(mnuPolyLineTool, PolylineClassType.Polyline));
			_ToolManager.AddTool(new EVLibrary.PolylineTool(mnuPolyGonTool, PolylineClassType.Polygon));
			
			// With advanced loading rules enabled, the laser wizard menu item is hidden.
			if (QuateLio.SPFeatures.AdvLoadingRules)
			{
				mnuLaserWizard.Visibility = BarItemVisibility.Never;
			}

			_ToolManager.AddTool(new SPPrintMgrTool(mnuPrintMgrTool, BeforePrintRenderBeta, PrintRenderBeta, AfterPrintRenderBeta, this));
			_ToolManager.AddTool(new SurveyAssessmentTool(mnuToolsSurveyAssessment));

			_ToolManager.AddTool(new EVLibrary.CircleTool(mnuCircleTool));
			_ToolManager.AddTool(new EVLibrary.ArrowTool(mnuArrowTool));
			_ToolManager.AddTool(new EVLibrary.MeasurementTool(mnuMeasureTool, false));
			_ToolManager.AddTool(new EVLibrary.MeasurementTool(mnuDimensionTool, true));
			_ToolManager.AddTool(new EVLibrary.EVNorthPointTool(mnuNorthPointTool));
			_ToolManager.AddTool(new SPDummyHoleTool(mnuDummyTool));
			_ToolManager.AddTool(new SPHoleTool(mnuHoleTool));
			_ToolManager.AddTool(new SPLeadinTool(mnuLeadinTool));
			_ToolManager.AddTool(new SPHoleLabellingTool(mnuHoleLabelTool));
			_ToolManager.AddTool(new SPInholeDetLoadingTool(mnuInHoleDetLoadingTool));
			_ToolManager.AddTool(new SPTieTool(mnuTieTool, ucISPalette1));

			_EncodingPathTool = new SPEncodingPathTool(mnuEncodingPathTool, ucEncodingPathBar1);
			_ToolManager.AddTool(_EncodingPathTool);

			_EBSAdvTimingLineTool = new SPEBSAdvTimingLineTool(mnuEBSAdvTimingLineTool);
			_ToolManager.AddTool(_EBSAdvTimingLineTool);

			_ToolManager.AddTool(new SPFlyrockCalculatorTool(mnuFlyrockCalculatorTool));

			// Both branches bind the row and pattern tools to the same buttons, mnuRowTool and
			// mnuPatternTool. Each button therefore gets either the full layout implementation or
			// the simple one.
			if (QuateLio.SPFeatures.AdvHoleLayout)
			{
				_ToolManager.AddTool(new SPSurveyStationTool(mnuSurveyPtTool));
				_ToolManager.AddTool(new GradePegTool(mnuGradePegTool));
				_ToolManager.AddTool(new SPMarkoutTool(mnuMarkOutTool));
				_ToolManager.AddTool(new SPProfileTool(mnuProfileTool));
				_ToolManager.AddTool(new SPBaselineTool(mnuBaselineTool));

				_ToolManager.AddTool(new SPRowTool(mnuRowTool));
				_ToolManager.AddTool(new SPPatternTool(mnuPatternTool));
				_ToolManager.AddTool(new SPPackRowsTool(mnuPackRowsTool));
				_ToolManager.AddTool(new SPBlastOptimizerTool(mnuOptimizeTool));

				_ToolManager.AddTool(new SPLoadingTool(mnuLoadingTool));
				_ToolManager.AddTool(new SPHoleMeasurementTool(mnuHoleMeasureTool));
			}
			else
			{
				_ToolManager.AddTool(new SPSimpleRowTool(mnuRowTool));
				_ToolManager.AddTool(new SPSimplePatternTool(mnuPatternTool));
			}

			// The electronic blasting tools are left out of pyrotechnics-only builds.
			if (!QuateLio.SPFeatures.PyrotechnicsOnly)
			{
				_ToolManager.AddTool(new SPEBSLeadinTool(mnuIkonLoggerTool));
				_ToolManager.AddTool(new SPEBSSetTool(mnuEBSSetTool, ucEBSTool1));
				_ToolManager.AddTool(new SPEBSRowSetTool(mnuEBSRowSetTool, ucEBSTool1));
				_ToolManager.AddTool(new SPEBSTimeLineTool(mnuEBSVeeSetTool));
				_ToolManager.AddTool(new SPEBSOpeningPointTool(mnuEBSOpeningPtTool));
				_ToolManager.AddTool(new SPEBSTimeSetTool(mnuEBSTimeSetTool));
			}

			// The monitor point tool is added when the vibration model is licensed or the variant
			// is Premium.
			if (QuateLio.SPFeatures.VibrationModel || QuateLio.SPFeatures.Variant == QuateLio.SPFeatures.SPVariant.ShotplusPrem)
			{
				_ToolManager.AddTool(new SPMonitorPointTool(mnuMonitorPtTool));
			}

			if (QuateLio.SPFeatures.BlastSurvey)
			{
				_ToolManager.AddTool(new SPVolumeTool(mnuVolumeTool));
				_ToolManager.AddTool(new SPSurfaceTool(mnuSurfaceManager));
				_ToolManager.AddTool(new SPFillPolygonTool(mnuFillPolygonWizard));
				_ToolManager.AddTool(new SPHoleBetweenLinesTool(mnuToolsDrillBetweenLinesTool));
				_ToolManager.AddTool(new LineOffsetTool(mnuToolsGeneralOffsetPolyline));
				_ToolManager.AddTool(new SPCurvedReferenceTool(mnuToolsGeneralCurvedReference));
			}

			if (QuateLio.SPFeatures.LaserSurvey)
			{
				_ToolManager.AddTool(new SPBoretrakTool(mnuBoreTrackTool));
				_ToolManager.AddTool(new SPLaserWizardTool(mnuLaserWizard));
			}

			if (QuateLio.SPFeatures.AdvBlastSurvey)
			{
				_ToolManager.AddTool(new SPBatterTool(mnuToolsSurfacesBatterTool));
				_ToolManager.AddTool(new SPSectionTool(mnuToolsCrossSection));
			}

			if (QuateLio.SPFeatures.UseMWD)
			{
				_ToolManager.AddTool(new SPGammaProfileTool(mnuGammaProfileTool));
			}

			// Only these three variants get the relabel-duplicates tool. In other variants
			// _RelabelDuplTool is not assigned here.
			if (QuateLio.SPFeatures.Variant ==
				QuateLio.SPFeatures.SPVariant.ShotplusGalmevo
				|| QuateLio.SPFeatures.Variant == QuateLio.SPFeatures.SPVariant.ShotplusPrem
				|| QuateLio.SPFeatures.Variant == QuateLio.SPFeatures.SPVariant.Professional)
			{
				_RelabelDuplTool = new SPRelabelDuplTool(mnuToolsRelabelDuplicates);
				_ToolManager.AddTool(_RelabelDuplTool);
			}

			_ToolManager.AddTool(new SPBlastIqReportTool(mnuBlastIqBlastReport, AfterPrintRenderBeta));
			_ToolManager.AddTool(new SPBlastReportTool(mnuFilePrintBlastReport, AfterPrintRenderBeta));
			_ToolManager.AddTool(new EVZoomTool(mnuZoomTool));
			_ToolManager.AddTool(new EVRotate3DTool(mnu3DRotateTool));
			_ToolManager.AddTool(new EVNorthTool(mnuNorthTool));
			_ToolManager.AddTool(new EVPanTool(mnuPanTool));
			_ToolManager.AddTool(new EVRotateViewsTool(mnuRotateViewsTool));
			_ToolManager.AddTool(new EVZoomInTool(mnuZoomInTool));
			_ToolManager.AddTool(new EVZoomOutTool(mnuZoomOutTool));
			_ToolManager.AddTool(new EVUndoZoomTool(mnuUndoZoomTool));
			_ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));

			// Looks up the select tool through its button, so this must run after the select tool
			// is registered. Making it current starts the form in selection mode.
			_ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuEVSelectTool);
			_ToolManager.CurrentTool = _ToolManager.DefaultTool;
		}

		/// <summary>
		/// Maps true to Always and false to Never, so menu items are fully shown or hidden.
		/// </summary>
		private BarItemVisibility FromBool(bool b)
		{
			return b ? BarItemVisibility.Always : BarItemVisibility.Never;
		}

		/// <summary>
		/// True only for the Premium variant.
		/// </summary>
		private bool VersionIsPrem()
		{
			return QuateLio.SPFeatures.Variant == QuateLio.SPFeatures.SPVariant.ShotplusPrem;
		}

		/// <summary>
		/// True for the Professional or Premium variants.
		/// </summary>
		private bool VersionIsProOrPrem()
		{
			return QuateLio.SPFeatures.Variant == QuateLio.SPFeatures.SPVariant.Professional || QuateLio.SPFeatures.Variant == QuateLio.SPFeatures.SPVariant.ShotplusPrem;
		}

		#endregion
	}
}
