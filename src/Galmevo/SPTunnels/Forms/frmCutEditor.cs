/*
 * Runs a modal editor dialog that is opened either for a new file or for an existing file name
 * within a project. The static ExecuteNew and ExecuteEdit entry points create the form and assign
 * its mode, file name and project after construction. Each then shows the form and passes the
 * final _FileName back to the caller. Around each dialog they save the global BlastContext.Context
 * and restore it afterwards, and they set Calnoza.WinForms.AppUtils.ActiveForm to the form only
 * while it is open. The constructor builds the designer controls, registers notification observers
 * and loads preferences. SetAllTools binds drawing, hole, loading and view tools to their buttons
 * in one ToolManager, and HideUnwantedOptions hides menu items and toolbars according to
 * SPFeatures flags.
 */
using DevExpress.XtraBars;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Tools;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Tools;
using QuateLio;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Calnoza.WinForms;

namespace Galmevo.SPTunnels.Forms
{
    public partial class frmCutEditor : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck, INotifyObserver
    {
        private SPTCutOwner _CutDesign;
        private SPTProject _Project;
        /// <summary>
        /// Holds the global BlastContext.Context from before the dialog opened. Both entry points
        /// copy it here before ShowDialog and write it back in their finally blocks, so whatever
        /// context is current when the dialog ends is replaced, whether ShowDialog returns or
        /// throws.
        /// </summary>
        private IBlastContext _SavedContext;

        /// <summary>
        /// Opens the editor in new mode and returns the file name it ends with through newFilename.
        /// The method returns true whenever ShowDialog comes back without an exception, whatever
        /// the dialog result. newFilename is the empty string unless _FileName was assigned while
        /// the dialog was open.
        /// </summary>
        public static bool ExecuteNew(IWin32Window owner, out string newFilename, SPTProject project)
        {
            // The finally block runs before the using block disposes the form, so the restore
            // reads _SavedContext from a form that is not yet disposed.
            using (var form = new frmCutEditor())
            {
                // This is captured before the form is made active or shown, so the value restored
                // later is the context the caller had.
                form._SavedContext = BlastContext.Context;
                // The form is made the app-wide active form only for the dialog's lifetime; the
                // finally block sets this to null rather than to any earlier value.
                Calnoza.WinForms.AppUtils.ActiveForm = form;
                try
                {
                    // This is set after the constructor has run, so the constructor and the calls
                    // it makes see _NewMode at its default of false.
                    form._NewMode = true;
                    // The project must be set before ShowDialog, since it is read while the form
                    // is shown.
                    form._Project = project;
                    // This blocks until the dialog closes; the value ShowDialog returns is not
                    // used.
                    form.ShowDialog(owner);
                    newFilename = form._FileName;
                    return true;
                }
                finally
                {
                    // This runs whether ShowDialog returns or throws, so the caller always gets
                    // its own context back.
                    BlastContext.Context = form._SavedContext;
                    Calnoza.WinForms.AppUtils.ActiveForm = null;
                }
            }
        }

        /// <summary>
        /// Opens the editor on an existing file, with filename going in through _FileName and
        /// coming back out of it. For example, passing "a.cut" and closing with _FileName set to
        /// "b.cut" leaves the caller's filename as "b.cut". Like ExecuteNew, it returns true
        /// whenever ShowDialog completes without throwing.
        /// </summary>
        public static bool ExecuteEdit(IWin32Window owner, ref string filename, SPTProject project)
        {
            using (var form = new frmCutEditor())
            {
                form._SavedContext = BlastContext.Context;
                Calnoza.WinForms.AppUtils.ActiveForm = form;
                try
                {
                    form._NewMode = false;
                    // This is assigned before ShowDialog so the form can read it while shown; the
                    // constructor has already run and saw the default empty string.
                    form._FileName = filename;
                    form._Project = project;
                    form.ShowDialog(owner);
                    // If nothing changed _FileName while the dialog was open, the caller's value
                    // comes back unchanged.
                    filename = form._FileName;
                    return true;
                }
                finally
                {
                    BlastContext.Context = form._SavedContext;
                    Calnoza.WinForms.AppUtils.ActiveForm = null;
                }
            }
        }


        /// <summary>
        /// True when the form is opened by ExecuteNew and false when opened by ExecuteEdit; it is
        /// assigned only after construction.
        /// </summary>
        private bool _NewMode;
        /// <summary>
        /// This single manager holds every tool registered in SetAllTools, plus the default and
        /// current tool chosen at its end.
        /// </summary>
        private readonly ToolManager _ToolManager = new ToolManager();

        /// <summary>
        /// Starts empty; ExecuteEdit overwrites it before showing the form, and both entry points
        /// copy it back to their caller afterwards.
        /// </summary>
        private string _FileName = "";
        /// <summary>
        /// Being readonly, this can be set only in the constructor, where it takes the value of
        /// AppUtils.ExePath().
        /// </summary>
        private readonly string _AppPath = "";

        private readonly List<string> _MRUFiles = new List<string>();

        private const Int32 MAX_RECENT_FILES = 10;

        private static readonly bool START_IN_PERSPECTIVE = false;

        bool _FormLoaded;

        private readonly Calnoza.WinForms.UserInterfacePrefsMgr _UIPrefs;
        private bool _PopulatingLayers;
        private bool _TransCheck;

        /// <summary>
        /// InitializeComponent runs first, because ucEBSTool1 is a designer field and is registered
        /// as an observer only at the end. The entry points set _NewMode, _FileName and _Project
        /// only after construction, so the caption, status, modified and undo updates here run
        /// against those fields' defaults.
        /// </summary>
        public frmCutEditor()
        {
            InitializeComponent();
            // Registers the form itself; the EBS toolbar control is registered separately as the
            // last step.
            NotificationMgr.RegisterObserver(this);

            _UIPrefs = new Calnoza.WinForms.UserInterfacePrefsMgr(this);
            _UIPrefs.RememberForm(false);

            // This is the only assignment of _AppPath, as its readonly modifier requires.
            _AppPath = Calnoza.WinForms.AppUtils.ExePath();

            LoadUserPreferences(false);

            SetFormCaption();
            SetStatus("");
            SetModified();
            UndoStateChanged();
            NotificationMgr.RegisterObserver(ucEBSTool1);
        }

        /// <summary>
        /// Returns the CutTemplates subfolder of the application data folder, computed again on
        /// each call rather than stored in a field.
        /// </summary>
        string CutTemplateDirectory()
        {
            return Calnoza.WinForms.AppUtils.GetAppDataSubfolder("CutTemplates");
        }

        private string _LayoutDefaultsRestore = "";

        #region Tool Management

        /// <summary>
        /// Registers every tool with _ToolManager, each bound to the button passed to its
        /// constructor, then makes the select tool both the default and the current tool. The
        /// select tool must stay registered, since the last two lines look it up through
        /// mnuEVSelectTool.
        /// </summary>
        private void SetAllTools()
        {
            _ToolManager.ContextMenu = popupMenuTools;

            // file menu tools
            _ToolManager.AddTool(new SelectTool(mnuEVSelectTool));
            _ToolManager.AddTool(MakePrintMgrTool());

            _ToolManager.AddTool(new PointTool(mnuPointTool));
            _ToolManager.AddTool(new SimpleTextTool(mnuTextTool));

            // One variable serves two tools: it is pointed at a fresh PolylineTool for the polygon
            // button, so the polyline tool already added keeps its Polyline type.
            var poly = new PolylineTool(mnuPolyLineTool);
            poly.PolylineType = PolylineClassType.Polyline;
            _ToolManager.AddTool(poly);

            poly = new PolylineTool(mnuPolyGonTool);
            poly.PolylineType = PolylineClassType.Polygon;
            _ToolManager.AddTool(poly);

            _ToolManager.AddTool(new CircleTool(mnuCircleTool, true));
            _ToolManager.AddTool(new SimpleLineTool(mnuSimpleLineTool));
            _ToolManager.AddTool(new MeasurementTool(mnuMeasureTool, false));
            // Two MeasurementTool instances share one class. The measure tool passes false, while
            // the dimension tool passes true and GetDimensionLayer as the delegate that supplies
            // its layer.
            _ToolManager.AddTool(new MeasurementTool(mnuDimensionTool, true, new MeasurementTool.GetLayerDelegate(GetDimensionLayer)));

            // hole tools
            _ToolManager.AddTool(new SPDummyHoleTool(mnuDummyTool));
            _ToolManager.AddTool(new SPTHoleTool(mnuHoleTool));

            // loading tools
            _ToolManager.AddTool(new SPLeadinTool(mnuLeadinTool));
            _ToolManager.AddTool(new SPInholeDetLoadingTool(mnuInHoleDetLoadingTool));
            // The tie tool is given ucISPalette1, one of the public controls among the designer
            // fields.
            _ToolManager.AddTool(new SPTieTool(mnuTieTool, ucISPalette1));
            _ToolManager.AddTool(new SPTLoadingTool(mnuLoadingTool));
            _ToolManager.AddTool(new SPTVoidCalculatorTool(mnuToolsCutVoidCalculator));

            // The EBS set and Edev loading tools exist only when SPFeatures.PyrotechnicsOnly is
            // false. HideUnwantedOptions hides mnuEBSSetTool under the same flag, so that button
            // is hidden exactly when it has no tool.
            if (!SPFeatures.PyrotechnicsOnly)
            {
                _ToolManager.AddTool(new SPEBSSetTool(mnuEBSSetTool, ucEBSTool1));
                _ToolManager.AddTool(new SPTInholeEdevLoadingTool(mnuToolsEdevTool));
            }

            _ToolManager.AddTool(new EVGridTool(mnuViewGrid));
            _ToolManager.AddTool(new EVAxesTool(mnuViewAxes));

            _ToolManager.AddTool(new EVZoomTool(mnuZoomTool));
            _ToolManager.AddTool(new EVRotate3DTool(mnu3DRotateTool));
            _ToolManager.AddTool(new EVNorthTool(mnuNorthTool));
            _ToolManager.AddTool(new EVPanTool(mnuPanTool));
            _ToolManager.AddTool(new EVRotateViewsTool(mnuRotateViewsTool));

            _ToolManager.AddTool(new EVZoomInTool(mnuZoomInTool));
            _ToolManager.AddTool(new EVZoomOutTool(mnuZoomOutTool));
            _ToolManager.AddTool(new EVUndoZoomTool(mnuUndoZoomTool));
            _ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));

            // ToolFromButton has to find the tool registered for mnuEVSelectTool above, so this
            // step must stay after the AddTool calls.
            _ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuEVSelectTool);
            _ToolManager.CurrentTool = _ToolManager.DefaultTool;
        }

        /// <summary>
        /// Builds the print tool on mnuFilePrintView, handing it the three render callbacks and
        /// this form.
        /// </summary>
        private SPPrintMgrTool MakePrintMgrTool()
        {
            var pr = new SPPrintMgrTool(mnuFilePrintView,
                BeforePrintRenderBeta,
                PrintRenderBeta,
                AfterPrintRenderBeta, this);
            // Text is read once here, so the title is the form's caption at the moment SetAllTools
            // runs.
            pr.Title = Text;
            pr.HideTitles = true;

            return pr;
        }

        /// <summary>
        /// Maps false to Never and true to Always; for example,
        /// FromBool(!SPFeatures.PyrotechnicsOnly) hides the EBS tools submenu when that flag is
        /// set.
        /// </summary>
        DevExpress.XtraBars.BarItemVisibility FromBool(bool b)
        {
            if (!b)
                return DevExpress.XtraBars.BarItemVisibility.Never;
            else
                return DevExpress.XtraBars.BarItemVisibility.Always;
        }

        /// <summary>
        /// Item visibilities are set first and the three toolbars last, because each toolbar's
        /// Visible is derived from how many visible links it has at that moment.
        /// </summary>
        void HideUnwantedOptions()
        {
            // The grid, axes and print-reports items are hidden regardless of feature flags.
            mnuViewGrid.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            mnuViewAxes.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            mnuPrintReports.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;

            // Under PyrotechnicsOnly, the EBS set variants and the logger button are hidden;
            // mnuEBSSetTool has no registered tool in that mode either.
            if (SPFeatures.PyrotechnicsOnly)
            {
                mnuEBSOpeningPtTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                mnuEBSRowSetTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                mnuEBSSetTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                mnuEBSTimeSetTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                mnuEBSVeeSetTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                mnuIkonLoggerTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
            mnuViewBlastView.Visibility = FromBool(SPFeatures.BlastSurvey);
            // FromBool(true) always yields Always, so the loading tool stays visible in every
            // configuration.
            mnuLoadingTool.Visibility = FromBool(true);
            mnuToolsEBS.Visibility = FromBool(!SPFeatures.PyrotechnicsOnly);

            // A bar stays visible only while it has at least one visible link. For example, if
            // every link on barLoadingTools were hidden, the count would be 0 and the bar itself
            // would be hidden.
            barDrawingTools.Visible = barDrawingTools.VisibleLinks.Count > 0;
            barLoadingTools.Visible = barLoadingTools.VisibleLinks.Count > 0;
            barViewTools.Visible = barViewTools.VisibleLinks.Count > 0;
        }
        #endregion

        #region Designer fields

        /// <summary>
        /// These are the controls and components the form's layout works with; the tool code above
        /// binds each tool to one of the bar items declared here.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar barStandardButtons;
        private DevExpress.XtraBars.Bar barMainMenu;
        private DevExpress.XtraBars.Bar barStatus;
        private DevExpress.XtraBars.BarStaticItem barStaticItemModified;
        private DevExpress.XtraBars.BarStaticItem barLocationLabel;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        private DevExpress.XtraBars.BarStaticItem barStatusLabel;
        private DevExpress.XtraBars.BarButtonItem mnuFileNew;
        private DevExpress.XtraBars.BarSubItem mnuFile;
        private DevExpress.XtraBars.BarButtonItem mnuFileOpen;
        private DevExpress.XtraBars.BarButtonItem mnuFileSave;
        private DevExpress.XtraBars.BarButtonItem mnuFileSaveAs;
        private DevExpress.XtraBars.BarButtonItem mnuFileClose;
        private DevExpress.XtraBars.BarButtonItem mnuFilePrintPreview;
        private DevExpress.XtraBars.BarButtonItem mnuFileExit;
        private DevExpress.XtraBars.BarSubItem mnuEdit;
        private DevExpress.XtraBars.BarButtonItem mnuEditCut;
        private DevExpress.XtraBars.BarButtonItem mnuEditCopy;
        private DevExpress.XtraBars.BarButtonItem mnuEditPaste;
        private DevExpress.XtraBars.BarSubItem mnuView;
        private DevExpress.XtraBars.BarSubItem mnuTools;
        private DevExpress.XtraPrinting.PrintingSystem printingSystem1;
        private DevExpress.XtraBars.BarButtonItem mnuEditUndo;
        private DevExpress.XtraBars.BarButtonItem mnuEditRedo;
        private DevExpress.XtraBars.BarListItem mnuFileRecentFiles;
        private DevExpress.XtraBars.BarButtonItem mnuViewLayerManager;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem mnuLoadingRules;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        private DevExpress.XtraEditors.ListBoxControl listBoxScenarios;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnRename;
        private DevExpress.XtraEditors.SimpleButton btnHide;
        private DevExpress.XtraEditors.SimpleButton btnDisplay;
        private DevExpress.XtraEditors.SimpleButton btnDuplicateScenario;
        private DevExpress.XtraEditors.SimpleButton btnDeleteScenario;
        private DevExpress.XtraEditors.SimpleButton btnNewScenario;
        private DevExpress.XtraEditors.ListBoxControl listBoxControl1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        private DevExpress.XtraEditors.SimpleButton simpleButton4;
        private DevExpress.XtraEditors.SimpleButton simpleButton5;
        private DevExpress.XtraEditors.SimpleButton simpleButton6;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.Docking.DockPanel dockLayerManager;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
        private DevExpress.XtraBars.BarButtonItem mnuEVSelectTool;
        private DevExpress.XtraBars.Bar barViewTools;
        private DevExpress.XtraBars.BarButtonItem mnu3DRotateTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomInTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomOutTool;
        private DevExpress.XtraBars.BarButtonItem mnuUndoZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuRotateViewsTool;
        private DevExpress.XtraBars.BarButtonItem mnuMeasureTool;
        private DevExpress.XtraBars.BarButtonItem mnuPanTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomAllTool;
        private DevExpress.XtraBars.BarButtonItem mnuNorthTool;
        private DevExpress.XtraBars.BarButtonItem mnuLayerTool;
        private DevExpress.XtraBars.BarButtonItem mnuPointTool;
        private DevExpress.XtraBars.BarButtonItem mnuTextTool;
        private DevExpress.XtraBars.BarButtonItem mnuSimpleLineTool;
        private DevExpress.XtraBars.BarButtonItem mnuPolyLineTool;
        private DevExpress.XtraBars.BarButtonItem mnuPolyGonTool;
        private DevExpress.XtraBars.BarButtonItem mnuCircleTool;
        private DevExpress.XtraBars.BarButtonItem mnuHoleTool;
        private DevExpress.XtraBars.BarButtonItem mnuDummyTool;
        private DevExpress.XtraBars.Bar barLoadingTools;
        private DevExpress.XtraBars.BarButtonItem mnuLoadingTool;
        private DevExpress.XtraBars.BarButtonItem mnuTieTool;
        private DevExpress.XtraBars.BarButtonItem mnuLeadinTool;
        private DevExpress.XtraBars.BarButtonItem mnuInHoleDetLoadingTool;
        private DevExpress.XtraBars.BarButtonItem mnuIkonLoggerTool;
        private DevExpress.XtraBars.BarButtonItem mnuEBSSetTool;
        private DevExpress.XtraBars.BarButtonItem mnuEBSVeeSetTool;
        private DevExpress.XtraBars.BarButtonItem mnuEBSTimeSetTool;
        private DevExpress.XtraBars.BarButtonItem mnuEBSRowSetTool;
        private DevExpress.XtraBars.BarButtonItem mnuEBSOpeningPtTool;
        private DevExpress.XtraBars.BarButtonItem mnuViewCustomHoleData;
        private DevExpress.XtraBars.Docking.DockPanel dockISPalette;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer4;
        private DevExpress.XtraBars.BarSubItem mnuPrintSub;
        private DevExpress.XtraBars.BarButtonItem mnuPrintReports;
        private DevExpress.XtraBars.BarButtonItem mnuEditProperties;
        private DevExpress.XtraBars.BarButtonItem mnuEditCopyImage;
        private DevExpress.XtraBars.BarSubItem mnuEditSelect;
        private DevExpress.XtraBars.BarButtonItem mnuEditSelectAll;
        private DevExpress.XtraBars.BarButtonItem mnuEditSelectNone;
        private DevExpress.XtraBars.BarButtonItem mnuEditSelectLike;
        private DevExpress.XtraBars.BarButtonItem mnuEditSelectExactly;
        private DevExpress.XtraBars.BarButtonItem mnuEditSelectReverseOrder;
        private DevExpress.XtraBars.BarButtonItem mnuEditEdit;
        private DevExpress.XtraBars.BarButtonItem mnuEditDelete;
        private DevExpress.XtraBars.BarButtonItem mnuViewAll;
        private DevExpress.XtraBars.BarButtonItem mnuViewCollarsOnly;
        private DevExpress.XtraBars.BarButtonItem mnuViewBlastView;
        private DevExpress.XtraBars.BarButtonItem mnuViewZoomAll;
        private DevExpress.XtraBars.BarButtonItem mnuViewVisibilityManager;
        private DevExpress.XtraBars.BarSubItem mnuViewHoleTypes;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleIkonID;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleDiameter;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleDepth;
        private DevExpress.XtraBars.BarCheckItem mnuViewTimingSurface;
        private DevExpress.XtraBars.BarCheckItem mnuViewTimingInhole;
        private DevExpress.XtraBars.BarSubItem mnuToolsHoles;
        private DevExpress.XtraBars.BarSubItem mnuToolsEBS;
        private DevExpress.XtraBars.BarSubItem mnuToolsAutoLoading;
        private DevExpress.XtraBars.BarSubItem mnuToolsConvert;
        private DevExpress.XtraBars.BarSubItem mnuToolsProducts;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleTypesDummyHoles;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleTypes1;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleTypes2;
        private DevExpress.XtraBars.BarButtonItem mnuViewHoleTypesAll;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleTypes3;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleTypes4;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleTypes5;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleTypes6;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleTypes7;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleTypes8;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleTrack;
        private DevExpress.XtraBars.BarCheckItem mnuViewTimingDelay;
        private DevExpress.XtraBars.BarCheckItem mnuViewTimingSequence;
        private DevExpress.XtraBars.BarButtonItem mnuToolsHolesAddAtPoints;
        private DevExpress.XtraBars.BarButtonItem mnuToolsHolesAddAlongPolyline;
        private DevExpress.XtraBars.BarButtonItem mnuToolsHolesEmpty;
        private DevExpress.XtraBars.BarButtonItem mnuToolsHolesEditLoading;
        private DevExpress.XtraBars.BarButtonItem mnuToolsHolesMoveToSelectedPoints;
        private DevExpress.XtraBars.BarButtonItem mnuToolsEBSDeprogramEBS;
        private DevExpress.XtraBars.BarButtonItem mnuToolsTiesDeprogramManuallySetHoles;
        private DevExpress.XtraBars.BarButtonItem mnuToolsTiesConvertPyroToEBS;
        private DevExpress.XtraBars.BarButtonItem mnuToolsTiesAddSubtractTime;
        private DevExpress.XtraBars.BarButtonItem mnuToolsTiesReprogramEBS;
        private DevExpress.XtraBars.BarButtonItem mnuToolsAutoLoadingApply;
        private DevExpress.XtraBars.BarButtonItem mnuToolsAutoloadingEdit;
        private DevExpress.XtraBars.BarButtonItem mnuToolsAutoloadingClear;
        private Galmevo.EVLibrary.EVOpenGLControl glControl1;
        private DevExpress.XtraBars.Bar barDrawingTools;
        private DevExpress.XtraBars.BarButtonItem mnuDimensionTool;
        private Galmevo.EVLibrary.Forms.ucLayerManager frmLayerManager1;
        private DevExpress.XtraBars.PopupMenu popupMenuUndoMenu;
        private DevExpress.XtraBars.BarEditItem barLayerCombo;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar2;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboLayers;
        private DevExpress.XtraBars.PopupMenu popupMenuTools;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarButtonItem mnuFilePrintView;
        private DevExpress.XtraBars.BarCheckItem mnuViewGrid;
        private DevExpress.XtraBars.BarCheckItem mnuViewAxes;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.BarButtonItem mnuViewZoomIn;
        private DevExpress.XtraBars.BarButtonItem mnuViewZoomOut;
        private DevExpress.XtraBars.BarButtonItem mnuViewUndoZoom;
        private DevExpress.XtraBars.BarButtonItem mnuViewPlanView;
        private DevExpress.XtraBars.BarButtonItem mnuViewResetOrientation;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraBars.BarLargeButtonItem mnuISPaletteAddProduct;
        private DevExpress.XtraBars.BarButtonItem barPopupISPaletteSelect;
        private DevExpress.XtraBars.BarButtonItem barPopupISPaletteClear;
        /// <summary>
        /// This is public, unlike most fields here, and it is also handed to SPTieTool in
        /// SetAllTools.
        /// </summary>
        public Galmevo.SPCommon.Forms.ucISPalette ucISPalette1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerRight;
        private DevExpress.XtraBars.Docking.DockPanel dockViewDataMgr;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer5;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleAngle;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleLabels;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleExplosives;
        private DevExpress.XtraBars.BarCheckItem mnuViewDeckSequence;
        private DevExpress.XtraBars.BarCheckItem mnuViewExplosivesPerDeck;
        private DevExpress.XtraBars.BarEditItem barProgressBar;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar3;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleCollar;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleElevation;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleBearing;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleChargeTrack;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboVibCurrentSite;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar4;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboVibrationSites;
        private DevExpress.XtraBars.Docking.DockPanel dockEBSHoleView;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer2;
        /// <summary>
        /// This is also public, so code outside the form can reach it directly.
        /// </summary>
        public Galmevo.CommonDesign.Controls.LoadingChart loadingChart1;
        private DevExpress.XtraBars.Docking.DockPanel dockEBSControls;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer6;
        /// <summary>
        /// Used twice outside the designer: it is registered as a notification observer at the end
        /// of the constructor and passed to SPEBSSetTool when that tool is registered.
        /// </summary>
        private Galmevo.SPCommon.Forms.ucEBSToolBar ucEBSTool1;
        private DevExpress.XtraBars.BarButtonItem mnuToolsEBSOptions;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleLegend;
        private DevExpress.XtraBars.BarCheckItem mnuViewTieLegend;
        private DevExpress.XtraBars.BarButtonItem mnuToolsEBSAdjustIntervals;
        private DevExpress.XtraBars.BarCheckItem mnuReverseDrawOrder;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboHorizons;
        private DevExpress.XtraBars.BarButtonItem mnuTextBigger;
        private DevExpress.XtraBars.BarButtonItem mnuTextSmaller;
        private DevExpress.XtraBars.BarSubItem mnuToolsGeneralFunctions;
        private DevExpress.XtraBars.BarButtonItem mnuToolsGeneralExpandPolygon;
        private DevExpress.XtraBars.BarButtonItem mnuToolsGeneralMoveCopyEntities;
        private DevExpress.XtraBars.BarButtonItem mnuEditSelectInvert;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private ucViewCustomData ucViewCustomData1;
        private DevExpress.XtraBars.BarButtonItem mnuEditGradeLineObject;
        private DevExpress.XtraBars.BarButtonItem mnuViewSnapToGrid;
        private DevExpress.XtraBars.BarButtonItem mnuViewGridButton;
        private DevExpress.XtraBars.BarEditItem mnuStatusGridSpacing;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit4;
        private DevExpress.XtraBars.BarStaticItem mnuStatusGridLabel;
        private DevExpress.XtraBars.BarSubItem mnuCalculations;
        private DevExpress.XtraBars.BarButtonItem mnuCalculationsCutMetrics;
        private DevExpress.XtraBars.BarButtonItem mnuToolsHolesDrillAlignedWithLine;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleTypes10;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleTypes9;
        /// <summary>
        /// Bound to SPTInholeEdevLoadingTool, which is registered only when PyrotechnicsOnly is
        /// false.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem mnuToolsEdevTool;
        /// <summary>
        /// Bound to SPTVoidCalculatorTool in SetAllTools, which registers it in every feature
        /// configuration.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem mnuToolsCutVoidCalculator;
        private DevExpress.XtraBars.BarButtonItem mnuEditHoleTypes;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem mnuHelpHelp;

        #endregion
    }
}
