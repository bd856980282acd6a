/*
 * Runs a modal editor for custom tunnel profile files: the static ExecuteNew and ExecuteEdit build
 * the form, set its mode and file name, show it as a dialog and pass the resulting file name back
 * on OK. The form holds at most one SPTProfileOwner in _Project; NewFile and OpenFile create it,
 * attach the layer manager, OpenGL control and thumbnail viewer to it, register it for
 * notifications and make it the ToolManager's entity owner and the global BlastContext.
 * ReleaseProject undoes those links, and CloseFile and CheckSave decide whether unsaved work may
 * be discarded first. SaveFile stores the viewport and grade line in the profile's UI defaults so
 * OpenFile can restore them, and the toolbar and dock layouts are kept as strings in user data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraPrinting;
using System.IO;
using Galmevo.CommonDesign;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Tools;
using Galmevo.EVLibrary.Forms;
using Galmevo.EVLibrary;
using DialogResult = System.Windows.Forms.DialogResult;
using Timer = System.Windows.Forms.Timer;
using Calnoza.WinForms;
using DevExpress.Utils;
using Galmevo.SPCommon.Reporting;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Tools;
using static DevExpress.XtraEditors.Mask.MaskSettings;
using System.Security.Policy;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels.Forms
{
    public partial class frmCustomProfileEditor : XtraForm, IFormTranslationCheck, ISynchronizeInvoke, INotifyObserver
    {
        /// <summary>
        /// Profile being edited, or null when no file is open; SetModified, PopulateLayerCombo,
        /// CheckSave, ReleaseProject and CloseFile check for null, while ProjectDataChanged,
        /// SelectDefaultLayer and SaveFile expect a loaded profile.
        /// </summary>
        private Galmevo.SPTunnels.Classes.SPTProfileOwner _Project;
        private const int MAX_RECENT_FILES = 10;
        /// <summary>
        /// Set to true by ExecuteNew and to false by ExecuteEdit before the dialog is shown.
        /// </summary>
        private bool _NewMode;
        /// <summary>
        /// Assigned only by ExecuteEdit from its allowSave argument, which defaults to false.
        /// </summary>
        private bool _AllowSave = false;
        /// <summary>
        /// Passed to glControl1.ResetView when NewFile sets up a fresh view.
        /// </summary>
        private static bool START_IN_PERSPECTIVE = false;
        private bool _FormLoaded;
        private readonly UserInterfacePrefsMgr _UIPrefs;
        /// <summary>
        /// Raised while PopulateLayerCombo and SelectDefaultLayer set the layer combo from code,
        /// and lowered again once they finish.
        /// </summary>
        private bool _PopulatingLayers;
        private bool _TransCheck = false;

        private IContainer components;
        private BarManager barManager1;
        private Bar barStandardButtons;
        private Bar barMainMenu;
        private Bar barStatus;
        private BarStaticItem barStaticItemModified;
        private BarStaticItem barLocationLabel;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private RepositoryItemProgressBar repositoryItemProgressBar1;
        private BarStaticItem barStatusLabel;
        private BarButtonItem mnuFileNew;
        private BarSubItem mnuFile;
        private BarButtonItem mnuFileOpen;
        private BarButtonItem mnuFileSave;
        private BarButtonItem mnuFileSaveAs;
        private BarButtonItem mnuFileClose;
        private BarButtonItem mnuFilePrintPreview;
        private BarButtonItem mnuFileExit;
        private BarSubItem mnuEdit;
        private BarButtonItem mnuEditCut;
        private BarButtonItem mnuEditCopy;
        private BarButtonItem mnuEditPaste;
        private BarSubItem mnuView;
        private BarSubItem mnuTools;
        private BarButtonItem mnuEditUndo;
        private BarButtonItem mnuEditRedo;
        private BarListItem mnuFileRecentFiles;
        private BarButtonItem mnuViewLayerManager;
        private BarAndDockingController barAndDockingController1;
        private DockManager dockManager1;
        private ControlContainer dockPanel2_Container;
        private ListBoxControl listBoxScenarios;
        private PanelControl panelControl1;
        private SimpleButton btnRename;
        private SimpleButton btnHide;
        private SimpleButton btnDisplay;
        private SimpleButton btnDuplicateScenario;
        private SimpleButton btnDeleteScenario;
        private SimpleButton btnNewScenario;
        private ListBoxControl listBoxControl1;
        private PanelControl panelControl2;
        private SimpleButton simpleButton1;
        private SimpleButton simpleButton2;
        private SimpleButton simpleButton3;
        private SimpleButton simpleButton4;
        private SimpleButton simpleButton5;
        private SimpleButton simpleButton6;
        private ControlContainer dockPanel1_Container;
        private DockPanel dockLayerManager;
        private ControlContainer controlContainer1;
        /// <summary>
        /// Tool buttons such as this one are each paired with a tool object in SetAllTools, and the
        /// ToolManager looks tools up by their button.
        /// </summary>
        private BarButtonItem mnuEVSelectTool;
        private Bar barViewTools;
        private BarButtonItem mnu3DRotateTool;
        private BarButtonItem mnuZoomTool;
        private BarButtonItem mnuZoomInTool;
        private BarButtonItem mnuZoomOutTool;
        private BarButtonItem mnuUndoZoomTool;
        private BarButtonItem mnuRotateViewsTool;
        private BarButtonItem mnuMeasureTool;
        private BarButtonItem mnuPanTool;
        private BarButtonItem mnuZoomAllTool;
        private BarButtonItem mnuNorthTool;
        private BarButtonItem mnuLayerTool;
        private BarButtonItem mnuPointTool;
        private BarButtonItem mnuTextTool;
        private BarButtonItem mnuSimpleLineTool;
        private BarButtonItem mnuPolyLineTool;
        private BarButtonItem mnuPolyGonTool;
        private BarButtonItem mnuCircleTool;
        private BarSubItem mnuPrintSub;
        private BarButtonItem mnuPrintReports;
        private BarButtonItem mnuEditProperties;
        private BarButtonItem mnuEditCopyImage;
        private BarSubItem mnuEditSelect;
        private BarButtonItem mnuEditSelectAll;
        private BarButtonItem mnuEditSelectNone;
        private BarButtonItem mnuEditSelectLike;
        private BarButtonItem mnuEditSelectExactly;
        private BarButtonItem mnuEditSelectReverseOrder;
        private BarButtonItem mnuEditEdit;
        private BarButtonItem mnuEditDelete;
        private BarButtonItem mnuViewAll;
        private BarButtonItem mnuViewZoomAll;
        private BarSubItem mnuToolsConvert;
        private BarButtonItem mnuToolsHolesMoveToSelectedPoints;
        private BarButtonItem mnuToolsAutoloadingClear;
        private EVOpenGLControl glControl1;
        private Bar barDrawingTools;
        private BarButtonItem mnuDimensionTool;
        private ucLayerManager frmLayerManager1;
        private PopupMenu popupMenuUndoMenu;
        private BarEditItem barLayerCombo;
        private RepositoryItemProgressBar repositoryItemProgressBar2;
        private RepositoryItemComboBox repositoryItemComboLayers;
        private PopupMenu popupMenuTools;
        private BarButtonItem barButtonItem2;
        private BarSubItem barSubItem1;
        private BarButtonItem mnuFilePrintView;
        private BarCheckItem mnuViewGrid;
        private BarCheckItem mnuViewAxes;
        private ImageCollection imageCollection1;
        private BarButtonItem mnuViewZoomIn;
        private BarButtonItem mnuViewZoomOut;
        private BarButtonItem mnuViewUndoZoom;
        private BarButtonItem mnuViewPlanView;
        private BarButtonItem mnuViewResetOrientation;
        private RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private AutoHideContainer hideContainerRight;
        private BarEditItem barProgressBar;
        private RepositoryItemProgressBar repositoryItemProgressBar3;
        private RepositoryItemComboBox repositoryItemComboVibCurrentSite;
        private RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private RepositoryItemSpinEdit repositoryItemSpinEdit3;
        private RepositoryItemProgressBar repositoryItemProgressBar4;
        private RepositoryItemComboBox repositoryItemComboVibrationSites;
        private BarCheckItem mnuReverseDrawOrder;
        private RepositoryItemComboBox repositoryItemComboHorizons;
        private BarButtonItem mnuTextBigger;
        private BarButtonItem mnuTextSmaller;
        private BarSubItem mnuToolsGeneralFunctions;
        private BarButtonItem mnuToolsGeneralExpandPolygon;
        private BarButtonItem mnuToolsGeneralMoveCopyEntities;
        private BarButtonItem mnuEditSelectInvert;
        private BarButtonItem barButtonItem3;
        private BarButtonItem mnuEditGradeLineObject;
        private BarButtonItem mnuViewSnapToGrid;
        private BarButtonItem mnuViewGridButton;
        private BarEditItem mnuStatusGridSpacing;
        private RepositoryItemSpinEdit repositoryItemSpinEdit4;
        private BarStaticItem mnuStatusGridLabel;
        private BarSubItem mnuFileImport;
        private BarButtonItem mnuFileImportDXF;
        private BarButtonItem mnuFileImportCSV;
        private BarButtonItem mnuFileImportXML;
        private BarButtonItem mnuToolsImageTool;
        private BarButtonItem mnuRadiusTool;
        private BarButtonItem mnuToolsProfileRadiusEditor;
        private BarButtonItem mnuToolsRadiusSegmentEditor;
        private BarButtonItem mnuToolsConvertPolylineToProfile;
        private BarButtonItem mnuConvertObjectsToPoints;
        private BarButtonItem mnConvertObjectsToGroupOfPoints;
        private BarButtonItem mnuConvertObjectsToPolylines;
        private BarButtonItem mnuConvertObjectsToPolygon;
        private BarButtonItem mnuConvertCirclesToPolygons;
        private BarButtonItem mnuConvertPolygonsToPolylines;
        private BarButtonItem mnuConvertPolylinesToPolygons;

        /// <summary>
        /// Opens an empty editor for a new profile. It returns true with the form's final file name
        /// when the dialog closes with OK, and false with an empty name otherwise. The caller's
        /// BlastContext is restored in the finally block because the editor replaces it with its
        /// own profile and ReleaseProject sets it to null; AppUtils.ActiveForm is cleared to null
        /// rather than set back to its earlier value.
        /// </summary>
        public static bool ExecuteNew(IWin32Window owner, out string newFilename)
        {
            // The file name is read inside the using block, before the form is disposed.
            using (frmCustomProfileEditor frm = new frmCustomProfileEditor())
            {
                IBlastContext oldContext = BlastContext.Context;
                AppUtils.ActiveForm = frm;
                try
                {
                    frm._NewMode = true;
                    if (frm.ShowDialog(owner) == DialogResult.OK)
                    {
                        newFilename = frm._FileName;
                        return true;
                    }
                    else
                    {
                        newFilename = "";
                        return false;
                    }
                }
                finally
                {
                    BlastContext.Context = oldContext;
                    AppUtils.ActiveForm = null;
                }
            }
        }

        /// <summary>
        /// Opens an existing profile for editing. filename goes in as the file to open and comes
        /// back as the form's final file name on OK; on any other result the caller's variable is
        /// overwritten with an empty string. Context handling matches ExecuteNew.
        /// </summary>
        public static bool ExecuteEdit(IWin32Window owner, ref string filename, bool allowSave=false)
        {
            using (frmCustomProfileEditor frm = new frmCustomProfileEditor())
            {
                IBlastContext oldContext = BlastContext.Context;
                AppUtils.ActiveForm = frm;
                try
                {
                    frm._NewMode = false;
                    frm._FileName = filename;
                    frm._AllowSave = allowSave;
                    if (frm.ShowDialog(owner) == DialogResult.OK)
                    {
                        filename = frm._FileName;
                        return true;
                    }
                    else
                    {
                        filename = "";
                        return false;
                    }
                }
                finally
                {
                    BlastContext.Context = oldContext;
                    AppUtils.ActiveForm = null;
                }
            }
        }

        /// <summary>
        /// Created when the field is initialised, so it exists before SetAllTools runs. It is
        /// shared with glControl1 through its ToolManager property, and its EntityOwner follows
        /// _Project.
        /// </summary>
        private readonly ToolManager _ToolManager = new ToolManager();
        /// <summary>
        /// An empty string means the profile has no file name; SetFormCaption uses this to choose
        /// between the plain title and the title with a name, and ExecuteEdit presets it before the
        /// dialog opens.
        /// </summary>
        private string _FileName = "";

        private List<string> _MRUFiles = new List<string>();

        /// <summary>
        /// Read by CheckSave straight after the save handler runs, so a save that leaves this false
        /// stops the pending close.
        /// </summary>
        private bool _ValidProfile = true;

        private string _LayoutDefaultsRestore = string.Empty;

        /// <summary>
        /// _UIPrefs is readonly, so the constructor is the only place it can be assigned.
        /// </summary>
        public frmCustomProfileEditor()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Resolves the ProfileTemplates subfolder of the application data folder through AppUtils.
        /// </summary>
        private string ProfileTemplateDirectory()
        {
            return AppUtils.GetAppDataSubfolder("ProfileTemplates");
        }

        /// <summary>
        /// Registers every drawing, view and print tool with its toolbar button. The context menu
        /// is set first, and the select tool is added before ToolFromButton looks it up to become
        /// the default. Setting CurrentTool to the default makes the editor start in select mode.
        /// </summary>
        private void SetAllTools()
        {
            _ToolManager.ContextMenu = popupMenuTools;

            CustomProfileSelectTool selectTool = new CustomProfileSelectTool(mnuEVSelectTool);
            // The select tool's use-as-profile action goes to the same handler as the menu
            // command.
            selectTool.UseSelectedAsTunnelLineHandler = mnuToolsUseSelectedAsProfile_ItemClick;
            _ToolManager.AddTool(selectTool);

            _ToolManager.AddTool(MakePrintMgrTool());

            _ToolManager.AddTool(new PointTool(mnuPointTool));
            _ToolManager.AddTool(new SimpleTextTool(mnuTextTool));
            _ToolManager.AddTool(new CircleTool(mnuCircleTool, true));
            _ToolManager.AddTool(new SimpleLineTool(mnuSimpleLineTool));
            _ToolManager.AddTool(new ImageTool(mnuToolsImageTool));
            var polylineTool = new PolylineTool(mnuPolyLineTool);
            // The tool on mnuPolyLineTool produces polygons, while mnuPolyGonTool is bound to the
            // profile-specific SPTCustomProfileTool.
            polylineTool.PolylineType = PolylineClassType.Polygon;
            _ToolManager.AddTool(polylineTool);
            _ToolManager.AddTool(new SPTCustomProfileTool(mnuPolyGonTool));
            _ToolManager.AddTool(new SPTProfileRadiusTool(mnuRadiusTool));
            // The two MeasurementTool instances differ only in their button and the boolean flag:
            // false here, true for the dimension button.
            _ToolManager.AddTool(new MeasurementTool(mnuMeasureTool, false));
            _ToolManager.AddTool(new MeasurementTool(mnuDimensionTool, true));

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

            _ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuEVSelectTool);
            _ToolManager.CurrentTool = _ToolManager.DefaultTool;
        }

        /// <summary>
        /// Builds the print tool on mnuFilePrintView with three callbacks that run before, during
        /// and after rendering. Title takes the caption as it is when this runs, so a later
        /// SetFormCaption call does not update that property.
        /// </summary>
        private SPPrintMgrTool MakePrintMgrTool()
        {
            var result = new SPPrintMgrTool(
                    mnuFilePrintView,
                    BeforePrintRenderBeta,
                    PrintRenderBeta,
                    AfterPrintRenderBeta,
                    this)
            { Title = Text, HideTitles=true};

            return result;
        }

        /// <summary>
        /// Maps true to Always and false to Never.
        /// </summary>
        private DevExpress.XtraBars.BarItemVisibility FromBool(bool b)
        {
            return b ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        /// <summary>
        /// Hides the grid, axes and report menu items first, so the VisibleLinks counts that follow
        /// already leave them out. A toolbar left with no visible links is hidden completely.
        /// </summary>
        private void HideUnwantedOptions()
        {
            mnuViewGrid.Visibility = BarItemVisibility.Never;
            mnuViewAxes.Visibility = BarItemVisibility.Never;
            mnuPrintReports.Visibility = BarItemVisibility.Never;

            barDrawingTools.Visible = barDrawingTools.VisibleLinks.Count > 0;
            barViewTools.Visible = barViewTools.VisibleLinks.Count > 0;
        }

        /// <summary>
        /// Marks the loaded profile as changed and refreshes the status-bar indicator. A loaded
        /// profile is required.
        /// </summary>
        public void ProjectDataChanged()
        {
            _Project.IsDirty = true;
            SetModified();
        }
        /// <summary>
        /// Sets the dirty flag to the given value; for example, passing false clears the Modified
        /// indicator.
        /// </summary>
        public void ProjectDataChanged(bool isDirty)
        {
            _Project.IsDirty = isDirty;
            SetModified();
        }

        /// <summary>
        /// Returns true when there is no tool manager; otherwise returns whatever the manager
        /// reports after finishing in-progress edits. A false result makes CheckSave stop.
        /// </summary>
        private bool FinishAllEdits()
        {
            return (_ToolManager == null) || _ToolManager.FinishAllEdits();
        }

        /// <summary>
        /// With no file name the caption is just the editor title; with a name f it becomes
        /// "&lt;title&gt; - f".
        /// </summary>
        private void SetFormCaption()
        {
            Version version = new System.Version(Application.ProductVersion);
            if (_FileName == "")
            {
                this.Text = string.Format("{0}", strResources.stProfileEditorTitle);
                return;
            }
            this.Text = string.Format("{0} - {1}", strResources.stProfileEditorTitle, _FileName);
        }

        /// <summary>
        /// The caption shows the modified text only when a profile is loaded and dirty; in every
        /// other case it is empty.
        /// </summary>
        private void SetModified()
        {
            if (_Project == null)
                barStaticItemModified.Caption = "";
            else
            {
                if (_Project.IsDirty)
                    barStaticItemModified.Caption = strResources.stModified;
                else
                    barStaticItemModified.Caption = "";
            }
        }

        /// <summary>
        /// Rebuilds the layer combo from the profile's visible layers, wrapping each one in a
        /// ListItemHelper under its name, then selects the entry that matches the default layer.
        /// With no profile the combo stays empty.
        /// </summary>
        private void PopulateLayerCombo()
        {
            _PopulatingLayers = true;
            repositoryItemComboLayers.Items.Clear();
            if (_Project != null)
            {
                foreach (ILayer item in _Project.LayerManager.VisibleLayers)
                {
                    repositoryItemComboLayers.Items.Add(new ListItemHelper<ILayer>(item.Name, item));
                }
                barLayerCombo.EditValue = ListItemHelper<ILayer>.FindHelperInList(repositoryItemComboLayers.Items, _Project.LayerManager.DefaultLayer);
            }
            _PopulatingLayers = false;
        }

        /// <summary>
        /// Reselects the default layer without rebuilding the list; it needs a loaded profile.
        /// </summary>
        private void SelectDefaultLayer()
        {
            _PopulatingLayers = true;
            barLayerCombo.EditValue = ListItemHelper<ILayer>.FindHelperInList(repositoryItemComboLayers.Items, _Project.LayerManager.DefaultLayer);
            _PopulatingLayers = false;
        }

        /// <summary>
        /// Returns true when the caller may go on and discard or replace the current profile.
        /// Pending tool edits are finished first, so they count toward the dirty state, and a tool
        /// that cannot finish blocks the caller. With unsaved changes, Yes runs the save handler
        /// and returns _ValidProfile, No returns true, Cancel returns false, and any other result
        /// returns true.
        /// </summary>
        private bool CheckSave()
        {
            if (!FinishAllEdits())
                return false;
            if (_Project != null && _Project.IsDirty)
            {
                switch (MessageBoxEnh.Show(strResources.stWishToSave, strResources.stConfirmation, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:
                        mnuFileSave_ItemClick(null, null);
                        return _ValidProfile;
                    case DialogResult.No:
                        return true;
                    case DialogResult.Cancel:
                        return false;
                    default:
                        return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Undoes everything NewFile and OpenFile linked to the profile: notification registration,
        /// data modules, the profile's own resources, the tool manager's owner and tools, and the
        /// global context. It does nothing when no profile is loaded.
        /// </summary>
        private void ReleaseProject()
        {
            if (_Project == null)
                return;

            NotificationMgr.UnRegisterObserver(_Project);
            AppSettingsMgr.DeRegisterDataModules();
            _Project.ReleaseAll();
            _Project = null;
            _ToolManager.EntityOwner = null;
            _ToolManager.CurrentViewTool = null;
            _ToolManager.CurrentTool = null;
            BlastContext.Context = null;
            _ToolManager.ClearProject();
            Invalidate();
        }
        /// <summary>
        /// Returns true when nothing is open or when CheckSave lets the profile go; it returns
        /// false and changes nothing when the user cancels or an edit cannot be finished.
        /// </summary>
        private bool CloseFile()
        {
            if (_Project == null)
                return true;
            if (CheckSave())
            {
                AppUtils.LogInfo("Begin CloseFile()");
                ReleaseProject();
                _FileName = "";
                Invalidate();
                SetStatus("File closed");
                SetFormCaption();
                SetModified();
                // The toolbar arrangement is saved on every successful close, after the caption
                // and status have been reset.
                SaveBarLayout();
                UpdateEnableState();
                // With _Project now null, this empties the layer combo.
                PopulateLayerCombo();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks for the header title, author and description first; cancelling leaves _FileName
        /// empty and creates no profile. Views, notifications and the tool manager are connected
        /// before RefreshViews, and the profile becomes the BlastContext.
        /// </summary>
        private void NewFile()
        {
            AppUtils.LogInfo("Begin NewFile()");
            string title = "";
            string description = "";
            string author = "";
            if (!frmEditCutHeader.Execute(this, strResources.stEditProfileDetails, true, ref title, ref author, ref description))
            {
                _FileName = "";
                return;
            }
            _Project = new SPTProfileOwner();
            _Project.FileHeader.Title = title;
            _Project.FileHeader.Description = description;
            _Project.FileHeader.Author = author;

            _Project.AttachView(frmLayerManager1);
            _Project.AttachView(glControl1);
            // The thumbnail viewer is attached as a view as well, alongside the layer manager and
            // the OpenGL control.
            _Project.AttachView(ThumbnailWindow.Viewer);
            NotificationMgr.RegisterObserver(_Project);
            glControl1.ToolManager = _ToolManager;

            AppUtils.LogInfo(string.Format("Created Profile template, Author: {0} Title: {1}", _Project.FileHeader.Author, _Project.FileHeader.Title));
            _ToolManager.EntityOwner = _Project;
            _Project.RefreshViews();
            glControl1.ShowGrid = true;

            BlastContext.Context = _Project;

            // The file name stays empty, so the caption shows only the editor title.
            _FileName = "";
            SetFormCaption();
            // Resets the view with the perspective setting, fits it to the content, and then sets
            // the mouse reference for the fitted view.
            glControl1.ResetView(START_IN_PERSPECTIVE);
            glControl1.ZoomAll();
            glControl1.InitialiseMouseReference();
            glControl1.Invalidate();
            PopulateLayerCombo();
            SetStatus(strResources.stCreatedNewFile);
            SetModified();
            UpdateEnableState();
            glControl1.Invalidate();
        }

        /// <summary>
        /// Expects _FileName to be set before the call. It releases any loaded profile, records the
        /// name in the recent-files list and reads the file before attaching views, so the views
        /// first see the loaded content.
        /// </summary>
        private void OpenFile()
        {
            AppUtils.LogSession(string.Format("Begin OpenFile() file name: {0}", _FileName));
            ReleaseProject();
            AddToMostRecentFiles(_FileName);
            AppSettingsMgr.DeRegisterDataModules();
            _Project = new SPTProfileOwner();

            _Project.FileName = _FileName;
            _Project.ReadFile(true);

            _Project.AttachView(frmLayerManager1);
            _Project.AttachView(glControl1);
            _Project.AttachView(ThumbnailWindow.Viewer);
            glControl1.ToolManager = _ToolManager;
            NotificationMgr.RegisterObserver(_Project);
            AppUtils.LogInfo(string.Format("Opened Profile: Author: {0} Title: {1}", _Project.FileHeader.Author, _Project.FileHeader.Title));
            _ToolManager.EntityOwner = _Project;
            glControl1.ShowGrid = true;

            BlastContext.Context = _Project;

            _Project.FileName = _FileName;
            SetFormCaption();
            SetModified();
            SetStatusSimple(String.Format(strResources.stOpenedFile, Path.GetFileName(_FileName)));
            UpdateEnableState();

            // A viewport saved by SaveFile is reapplied, and the projection and viewport are then
            // recomputed from it; with no saved viewport the view switches to plan-down and zooms
            // to fit.
            if (_Project.UIDefaults.MainWindowState != null)
            {
                glControl1.Viewport.AssignData(_Project.UIDefaults.MainWindowState);
                glControl1.ProjectionChanged();
                glControl1.SetupViewport();
            }
            else
            {
                glControl1.SetViewPlanDown();
                glControl1.ZoomAll();
            }

            // The saved grade line is applied only when the file holds one and the control's grade
            // line is active, and it is assigned with the Clone data type.
            if ((_Project.UIDefaults.GradeLineObject != null) && glControl1.GradeLineActive)
            {
                glControl1.GradeLineObject.AssignData(_Project.UIDefaults.GradeLineObject, QuateLio.UndoManager.AssignDataType.Clone);
            }

            glControl1.InitialiseMouseReference();
            glControl1.Invalidate();

            // Views are refreshed only after the viewport has been fully set up.
            _Project.RefreshViews();
            PopulateLayerCombo();
        }

        /// <summary>
        /// Serialises the toolbar layout into memory and rewinds the stream to its start so the
        /// reader gets the whole layout, then stores the text under "ProfileEditorBarLayout".
        /// Disposing the reader also closes the memory stream.
        /// </summary>
        private void SaveBarLayout()
        {
            System.IO.MemoryStream memStream = new System.IO.MemoryStream();
            barManager1.SaveLayoutToStream(memStream);
            memStream.Position = 0;
            using (System.IO.StreamReader reader = new System.IO.StreamReader(memStream))
            {
                string newLayout = reader.ReadToEnd();
                AppUtils.UserData.SetValue("ProfileEditorBarLayout", newLayout);
            }
        }

        /// <summary>
        /// Reapplies the stored toolbar layout as UTF-8 bytes. An empty value skips the restore,
        /// and any exception is swallowed, which leaves the current layout unchanged.
        /// </summary>
        private void RestoreBarLayout()
        {
            string barLayout = AppUtils.UserData.asString("ProfileEditorBarLayout", "");
            if (barLayout != "")
            {
                try
                {
                    barManager1.RestoreLayoutFromStream(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(barLayout)));
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Does the same as SaveBarLayout for the dock panels, using the key
        /// "ProfileEditorDockLayout".
        /// </summary>
        private void SaveDockLayout()
        {
            System.IO.MemoryStream memStream = new System.IO.MemoryStream();
            dockManager1.SaveLayoutToStream(memStream);
            memStream.Position = 0;
            using (System.IO.StreamReader reader = new System.IO.StreamReader(memStream))
            {
                string newLayout = reader.ReadToEnd();
                AppUtils.UserData.SetValue("ProfileEditorDockLayout", newLayout);
            }
        }

        /// <summary>
        /// Restores the dock layout with the same empty-value and exception handling as
        /// RestoreBarLayout.
        /// </summary>
        private void RestoreDockLayout()
        {
            string dockLayout = AppUtils.UserData.asString("ProfileEditorDockLayout", "");
            if (dockLayout != "")
            {
                try
                {
                    dockManager1.RestoreLayoutFromStream(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(dockLayout)));
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Returns without writing anything when ValidProfile() fails. Otherwise it stores the
        /// viewport, a new SPHoleVisibility and the grade line in the UI defaults that OpenFile
        /// reads back, clears the selection before the thumbnail is taken from glControl1, writes
        /// the file, and then clears the dirty flag and status indicator.
        /// </summary>
        private void SaveFile()
        {
            if (!ValidProfile())
                return;

            AppUtils.LogInfo("Begin saveFile() file name: " + _FileName);
            AppUtils.LogSession("Begin save file name: " + _FileName);
            _Project.FileName = _FileName;
            _Project.UIDefaults.MainWindowState = glControl1.Viewport;
            _Project.UIDefaults.HoleVisibility = new SPHoleVisibility();
            _Project.UIDefaults.GradeLineObject = glControl1.GradeLineObject;
            _Project.SelectNone();
            _Project.DataFileMgr.Thumbnail = Galmevo.EVLibrary.Forms.ThumbnailWindow.GetThumbnail(glControl1);
            _Project.SaveFile();
            _Project.IsDirty = false;
            SetModified();
            SetStatus(strResources.stFileSaved);
        }
    }
}
