/*
 * Hosts a modal overview of one tunnel project: a 3D OpenGL view, docked layer and project-manager
 * panels, menus, toolbars and a status bar. Execute binds the project before the dialog shows. The
 * Load handler then wires the tool manager, notification observers, grid, viewport and visibility
 * check boxes, and the FormClosing handler undoes that wiring and stores the viewport and dock
 * layout. Menu clicks and requests from the project-manager panel act on the shared project, then
 * refresh the views and re-run UpdateEnableState, so enablement, undo hints and status captions
 * follow the project. Once the translation-check interface sets _TransCheck, load, shown and
 * closing skip all project work.
 */
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.FileImport3D;
using Galmevo.EVLibrary.Forms;
using Galmevo.SPCommon;
using Galmevo.SPCommon.MSW;
using Galmevo.SPCommon.Tools;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Imports;
using Galmevo.SPTunnels.Properties;
using Galmevo.SPTunnels.Tools;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Galmevo.SPCommon.Forms;
using Galmevo.SPTunnels.Imports.DXF;
using QuateLio;
using Galmevo.WinForms;
using Calnoza.WinForms;
using SHOTPlus.Services;
using System.Text;
using System.Collections.Generic;
using SPnetDxfReader = Galmevo.SPCommon.Imports.DXF.SPnetDxfReader;


namespace Galmevo.SPTunnels.Forms
{
    public partial class frmProjectOverviewWindow : DevExpress.XtraEditors.XtraForm, INotifyObserver, IFormTranslationCheck, ISPTProjectMessageHandler
    {
        /// <summary>
        /// Key under which SaveDockLayout stores the serialized dock layout in the user data and
        /// RestoreDockLayout reads it back.
        /// </summary>
        private const string ProjectManagerDockLayout = "ProjectManagerDockLayout";

        /// <summary>
        /// Project shown by the window; assigned by Execute before the dialog opens, so Load
        /// returns early if it is still null.
        /// </summary>
        private SPTProject _Project;
        /// <summary>
        /// Becomes true only in the GL control's Load handler; Paint and Resize do nothing until
        /// then.
        /// </summary>
        private bool _FormLoaded;
        /// <summary>
        /// Set by GetNumTranslationViews; when true, the form's Load, Shown and FormClosing
        /// handlers return without touching the project.
        /// </summary>
        private bool _TransCheck;
        private readonly UserInterfacePrefsMgr _UIPrefs;

        /// <summary>
        /// Shows the window modally for the given project and returns true only when the dialog
        /// closes with DialogResult.OK; the using block disposes the window in every case.
        /// </summary>
        public static bool Execute(IWin32Window parent, SPTProject project)
        {
            using (frmProjectOverviewWindow window = new frmProjectOverviewWindow())
            {
                // AppUtils.ActiveForm points at this window while it is open, and the finally
                // block clears it even if ShowDialog throws.
                AppUtils.ActiveForm = window;
                try
                {
                    window._Project = project;
                    // Selection is cleared and CurrentRound is set before ShowDialog, because the
                    // Load handler ends with SelectBlast(CurrentRound).
                    window._Project.SelectNone();
                    window._Project.CurrentRound = project.IndexOfCurrentBlast();
                    if (window.ShowDialog(parent) == DialogResult.OK)
                        return true;
                    return false;
                }
                finally
                {
                    AppUtils.ActiveForm = null;
                }
            }
        }

        /// <summary>
        /// One tool manager per window; Load attaches it to the GL control, the project and the
        /// notification manager, and SetAllTools fills it.
        /// </summary>
        private readonly ToolManager _ToolManager = new ToolManager();
        public frmProjectOverviewWindow()
        {
            InitializeComponent();
            glControl.Perspective = false;
            // The preferences manager is built after InitializeComponent so that it works on a
            // form whose controls already exist.
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Exposes the GL control through the IDataView interface; hidden from the property grid.
        /// </summary>
        [Browsable(false)]
        public IDataView Viewer
        {
            get
            {
                return glControl;
            }
        }

        /// <summary>
        /// Last point kept by ImportDxfPointFilter; null means the next point offered is always
        /// kept.
        /// </summary>
        T3DVector _DxfImportLastPoint;
        /// <summary>
        /// Minimum spacing for ImportDxfPointFilter, copied from the DXF options dialog by
        /// ImportDXF.
        /// </summary>
        double _DxfImportMinDist;

        /// <summary>
        /// Runs the one-time setup once the project is known. The order matters: the tool manager
        /// is wired before SetAllTools adds tools, and the views are attached before the viewport
        /// is restored or built.
        /// </summary>
        private void frmOverviewWindow_Load(object sender, EventArgs e)
        {
            if (DesignMode || _Project == null)
                return;
            if (_TransCheck)
                return;
            // Remembers position and size here; the GL control's Load handler later calls
            // RememberForm again with PositionOnly.
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
            RestoreDockLayout();

            // Handler is set before ViewModes and Project, so the panel can call back into this
            // form as soon as it is populated.
            ucProjectManager1.Handler = this;
            ucProjectManager1.ViewModes = new Calnoza.Utils.Set<ucProjectManager.ViewMode>(ucProjectManager.ViewMode.Blasts, ucProjectManager.ViewMode.Coordinates, ucProjectManager.ViewMode.Section, ucProjectManager.ViewMode.Contour, ucProjectManager.ViewMode.Header, ucProjectManager.ViewMode.Monitors);


            NotificationMgr.RegisterObserver(this);
            glControl.ToolManager = _ToolManager;
            // The tool manager edits entities of this project and also listens for notifications,
            // like the form itself.
            _ToolManager.EntityOwner = _Project;
            NotificationMgr.RegisterObserver(_ToolManager);
            _ToolManager.EditView = glControl;
            _ToolManager._BarManager = barManager1;
            _ToolManager._ParentForm = this;

            glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");

            glControl.ShowGrid = true;
            // Grid spacing is picked from the 3D length of the project line; for example, a 340 m
            // line gives a spacing of 50.
            glControl.SimpleGridSpacing = FindNiceGridScale(EVGeometricAlgor.Get3DLength(_Project.TunnelCoordinates.ProjectLine));
            glControl.GridMode = EVGridMode.Simple;

            glControl.Perspective = false;
            glControl.TunnelsMode = false;
            glControl.Z_COMPRESSION = (float)0.1;

            SetAllTools();

            // The vibration calculation item is shown only when the MSW feature is on; otherwise
            // it is hidden entirely rather than disabled.
            mnuCalculationsMswVibration.Visibility = SPFeatures.UseMSW ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
            _Project.AttachView(glControl);
            _Project.AttachView(ucLayerManager1);
            ucProjectManager1.Project = _Project;
            // A viewport saved by a previous FormClosing is restored as is; without one,
            // SetupViewport fits the view to the extents and ZoomAll runs below.
            if (_Project.UIDefaults.MainWindowState != null)
            {
                glControl.Viewport.AssignData(_Project.UIDefaults.MainWindowState);
                glControl.ProjectionChanged();
                glControl.SetupViewport();
            }
            else
                SetupViewport();

            AttachVisibilityItems(_Project);

            if (_Project.UIDefaults.MainWindowState == null)
                glControl.ZoomAll();

            // Selecting the current round fills the status captions and highlights that round's
            // profile when the window opens.
            SelectBlast(_Project.CurrentRound);
        }

        /// <summary>
        /// After the form is visible, refreshes every visibility check item, invalidates the whole
        /// project and redraws, then sets menu states.
        /// </summary>
        private void frmProjectOverviewWindow_Shown(object sender, EventArgs e)
        {
            if (_TransCheck || _Project == null)
                return;
            _Project.ProjectVisibilityMgr.SetAllCheckItems();
            _Project.Invalidate(SPInvalidationSet.INVLD_ALL);
            _Project.RefreshViews();
            UpdateEnableState();
        }

        /// <summary>
        /// Reverses Load: stores the viewport so the next Load can restore it, detaches visibility
        /// and views, saves layout and preferences, and unregisters both observers.
        /// </summary>
        private void frmOverviewWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_TransCheck)
                return;
            _Project.UIDefaults.MainWindowState = glControl.Viewport;
            _Project.ProjectVisibilityMgr.DetachProject();
            _Project.ReleaseView(glControl);
            _Project.ReleaseView(ucLayerManager1);
            SaveDockLayout();
            _UIPrefs.Save();
            NotificationMgr.UnRegisterObserver(this);
            NotificationMgr.UnRegisterObserver(_ToolManager);
        }

        public void InvalidateView()
        {
            glControl.InvalidateView();
        }

        /// <summary>
        /// Registers every interactive tool with the tool manager, each bound to the toolbar button
        /// that activates it, and makes the select tool the default and current tool.
        /// </summary>
        private void SetAllTools()
        {
            _ToolManager.ContextMenu = popupMenuTools;

            OverviewSelectTool tool = new OverviewSelectTool(mnuEVSelectTool);
            // The select tool gets the same handler as the Tools menu item, so it can trigger "use
            // selected as tunnel line" itself.
            tool.UseSelectedAsTunnelLineHandler = new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsUseSelectedAsTunnelLine_ItemClick);
            _ToolManager.AddTool(tool);

            // The print tool takes PrintRenderBeta and AfterPrintRenderBeta as callbacks for
            // drawing a printed page.
            _ToolManager.AddTool(new SPPrintMgrTool(mnuMainPrint, null, PrintRenderBeta, AfterPrintRenderBeta, this));
            _ToolManager.AddTool(new PointTool(mnuPointTool));
            _ToolManager.AddTool(new TextTool(mnuTextTool));
            // The same PolylineTool class serves both the polyline and the polygon buttons,
            // differing only in the class type passed in.
            _ToolManager.AddTool(new PolylineTool(mnuPolylineTool, PolylineClassType.Polyline));
            _ToolManager.AddTool(new PolylineTool(mnuPolygonTool, PolylineClassType.Polygon));
            _ToolManager.AddTool(new CircleTool(mnuCircleTool, true));
            // The measure and dimension buttons share MeasurementTool; only the boolean flag
            // differs between them.
            _ToolManager.AddTool(new MeasurementTool(mnuMeasureTool, false));
            _ToolManager.AddTool(new MeasurementTool(mnuDimensionTool, true));
            _ToolManager.AddTool(new EVZoomTool(mnuZoomTool));
            _ToolManager.AddTool(new EVRotate3DTool(mnu3DRotateTool));
            _ToolManager.AddTool(new EVNorthTool(mnuNorthTool));
            _ToolManager.AddTool(new EVPanTool(mnuPanTool));
            _ToolManager.AddTool(new EVRotateViewsTool(mnuRotateViewsTool));
            _ToolManager.AddTool(new EVZoomInTool(mnuZoomInTool));
            _ToolManager.AddTool(new EVZoomOutTool(mnuZoomOutTool));
            _ToolManager.AddTool(new EVUndoZoomTool(mnuUndoZoomTool));
            _ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));
            _ToolManager.AddTool(new SPMonitorPointTool(mnuMonitorTool));
            // ToolFromButton finds the tool registered for the select button; it must run after
            // the AddTool calls above.
            _ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuEVSelectTool);
            _ToolManager.CurrentTool = _ToolManager.DefaultTool;
        }

        /// <summary>
        /// Writes the project line length and the current round's chainage to the status bar,
        /// converted to the user's length unit and shown to one decimal.
        /// </summary>
        private void SetStatusCaptions()
        {
            mnuStatusProjectLine.Caption = string.Format(strResources.stProjectLineFormat,
                UnitsMgr.Convert(EVGeometricAlgor.Get3DLength(_Project.TunnelCoordinates.ProjectLine), UnitType.Length).ToString("f1"),
                UnitsMgr.UnitStr(UnitType.Length));

            // CurrentRound is range-checked against Blasts; for example, -1 or an index equal to
            // Blasts.Count gives null, and the chainage caption then shows the not-applicable
            // text.
            BlastSummary blast = _Project.CurrentRound >= 0 && _Project.CurrentRound < _Project.Blasts.Count ?
                _Project.Blasts[_Project.CurrentRound] : null;

            if (blast == null)
                mnuStatusChainage.Caption = string.Format(strResources.stChainageFormat, strResources.stNotApplicable, "");
            else
            {
                // Chainage is measured along the tunnel coordinates at the round's stored
                // coordinates.
                double chainage = _Project.TunnelCoordinates.Chainage(blast._Coordinates);
                mnuStatusChainage.Caption = string.Format(strResources.stChainageFormat,
                    UnitsMgr.Convert(chainage, UnitType.Length).ToString("f1"),
                    UnitsMgr.UnitStr(UnitType.Length));
            }

        }

        /// <summary>
        /// Builds a plan-down orthographic view that fits every entity and the tunnel coordinates.
        /// </summary>
        private void SetupViewport()
        {
            glControl.Perspective = false;
            T3DRectPrism extents = new T3DRectPrism();
            foreach (BaseEntity entity in _Project.Entities())
                entity.GetExtents(extents);
            _Project.TunnelCoordinates.GetExtents(extents);
            // With nothing to measure, the extents fall back to a cube from (-1,-1,-1) to (1,1,1),
            // so the scale below stays finite.
            if (!extents.Valid)
            {
                extents.Include(new T3DVector(-1, -1, -1));
                extents.Include(new T3DVector(1, 1, 1));
            }

            T3DVector centre = new T3DVector();
            extents.SetVectorToCentre(centre);

            glControl.Viewport.EyeDistance = 5000f;
            glControl.Viewport.NearClipOrtho = 1;
            glControl.Viewport.FarClipOrtho = 9999;
            glControl.Viewport.WorldCentre = centre;
            glControl.SetViewPlanDown();
            // The scale is the extents' diagonal plus 10 percent; for the fallback cube, sqrt(12)
            // ≈ 3.46 becomes ≈ 3.81.
            glControl.Viewport.OrthoScale = T3DVector.Distance3D(extents.MinPt, extents.MaxPt) * 1.1;
            // SetupViewport and ProjectionChanged run after all viewport fields are set so the new
            // values take effect together.
            glControl.SetupViewport();
            glControl.ProjectionChanged();
        }

        /// <summary>
        /// Recomputes enablement and toggle state of menu items from the project and the GL
        /// control, then updates undo and redo.
        /// </summary>
        private void UpdateEnableState()
        {
            mnuFileImport.Enabled = _Project != null;

            mnuEdit.Enabled = _Project != null;
            // Coordinate editing also needs a current blast, which mnuEditCoordinates_ItemClick
            // checks again.
            mnuEditCoordinates.Enabled = _Project != null && _Project.CurrentBlast != null;

            mnuView.Enabled = _Project != null;
            mnuTools.Enabled = _Project != null;

            // Down mirrors the GL control's grid and snap flags, so the check buttons stay in step
            // after the handlers toggle them.
            mnuViewGridButton.Down = _Project != null && glControl.ShowGrid;
            mnuViewSnapToGrid.Down = _Project != null && glControl.SnapToGrid;
            mnuCalculationsMswVibration.Enabled = _Project != null;

            // Tunnel section view is off while the project uses local coordinates, matching the
            // guard in ViewTunnelSectionWindow.
            mnuViewTunnelSection.Enabled = _Project != null && !_Project.TunnelCoordinates.UseLocalCoordinates;
            UndoStateChanged();
        }

        /// <summary>
        /// Both buttons are disabled first, so with no project they stay off; otherwise enablement
        /// and hints come from the undo manager.
        /// </summary>
        private void UndoStateChanged()
        {
            mnuEditUndo.Enabled = false;
            mnuEditRedo.Enabled = false;
            if (_Project == null)
                return;
            mnuEditUndo.Enabled = _Project.UndoManager.CanUndo();
            // The hint joins the localized verb with the description of the step that would be
            // undone next.
            mnuEditUndo.Hint = strResources.stUndo + " " + _Project.UndoManager.NextUndoDescription();
            mnuEditRedo.Enabled = _Project.UndoManager.CanRedo();
            mnuEditRedo.Hint = strResources.stRedo + " " + _Project.UndoManager.NextRedoDescription();
        }

        /// <summary>
        /// Updates only the status bar caption from the project's dirty flag, so callers run it
        /// after _Project.SetModified.
        /// </summary>
        private void SetModified()
        {
            if (_Project != null && _Project.IsDirty)
            {
                mnuStatusModified.Caption = strResources.stModified;
            }
            else
            {
                mnuStatusModified.Caption = "";
            }
        }

        /// <summary>
        /// Print callback: draws the project into the page rectangle with the print viewport and
        /// pixel-per-metre scale from the print tool.
        /// </summary>
        public void PrintRenderBeta(Graphics gr, Rectangle marginBounds, IScalePrintViewport viewport, IEntityOwner entityOwner, float pixelPerM)
        {
            _Project.PrintRender(gr, marginBounds, viewport, pixelPerM);
        }

        public void AfterPrintRenderBeta(Graphics gr, RectangleF rect, IScalePrintViewport viewport, float textSize, int logoHeight, bool screenPrint, int startY)
        {
        }

        /// <summary>
        /// The GL control is ready here; setting _FormLoaded lets Paint and Resize act, and the
        /// viewport is set up once for the new surface.
        /// </summary>
        private void evOpenGLControl1_Load(object sender, EventArgs e)
        {
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionOnly);
            _FormLoaded = true;
            glControl.SetupViewport();
        }

        /// <summary>
        /// Painting before the GL control has loaded is skipped.
        /// </summary>
        private void evOpenGLControl1_Paint(object sender, PaintEventArgs e)
        {
            if (!_FormLoaded)
                return;
            glControl.DoPaint();
        }

        /// <summary>
        /// Resizes the GL surface and queues a repaint, but only after the control has loaded.
        /// </summary>
        private void evOpenGLControl1_Resize(object sender, EventArgs e)
        {
            if (!_FormLoaded)
                return;
            glControl.ResizeWindow();
            glControl.Invalidate();
        }

        /// <summary>
        /// Formats the world coordinates into the status bar, then pumps pending messages so the
        /// caption repaints while the mouse moves.
        /// </summary>
        public void SetCoordinates(double x, double y, double z)
        {
            mnuStatusCoords.Caption = UIEditControlsMgr.ShowCoords(null, x, y, z);
            Application.DoEvents();
        }

        #region IFormTranslationCheck Members

        void IFormTranslationCheck.Hide()
        {
            base.Hide();
        }

        void IFormTranslationCheck.Close()
        {
            base.Close();
        }

        Point IFormTranslationCheck.Location
        {
            get { return base.Location; }
            set { base.Location = value; }
        }

        /// <summary>
        /// Calling this marks the form as a translation-check instance, which makes its Load, Shown
        /// and FormClosing handlers skip project work; it reports one view.
        /// </summary>
        public int GetNumTranslationViews()
        {
            _TransCheck = true;
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            Show();
        }
        #endregion

        #region INotifyObserver Members

        /// <summary>
        /// Dispatches application notifications to the form. The mouse-coordinate check stands
        /// alone, and the remaining types form one else-if chain.
        /// </summary>
        public void Notification(NotificationMessage anObject)
        {
            if (anObject is NotifyMouseRealCoords)
                SetCoordinates((anObject as NotifyMouseRealCoords).X, (anObject as NotifyMouseRealCoords).Y, (anObject as NotifyMouseRealCoords).Z);

            if (anObject is NotifyPreferencesUpdated)
            {
                // The background colour preference is read again, messages are pumped, then the GL
                // control is invalidated and repainted at once.
                glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");
                Application.DoEvents();
                glControl.Invalidate();
                glControl.Refresh();
            }
            else if (anObject is NotifyOwnerRefreshed)
            {
                UpdateEnableState();
            }
            else if (anObject is NotificationUpdateProjectManager)
            {
                ucProjectManager1.RefreshView(true);
            }
            else if (anObject is NotifyBaselineOrMonitorChanged)
            {
                ucProjectManager1.RefreshView(true);
            }
            else if (anObject is NotifyProjectVisibilityChanged)
            {
                // A visibility change invalidates only layer properties before the views redraw.
                _Project.Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);
                _Project.RefreshViews();
            }

        }
        #endregion

        private void mnuMainPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

        }

        private void mnuMainCopy_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            glControl.CopyToClipboard();
        }

        /// <summary>
        /// Resets the view to plan-down and redraws at once.
        /// </summary>
        private void mnuViewResetOrientation_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            glControl.SetViewPlanDown();
            glControl.RefreshViewImmediate(null);
        }

        /// <summary>
        /// Maps a line length to a grid spacing, going up in 1-2-5 steps. For example, 75 gives 10
        /// and 4200 gives 500. An empty line, length 0, gives 5, and lengths of 50000 or more
        /// return 1000.
        /// </summary>
        private static double FindNiceGridScale(double lineLength)
        {
            if (lineLength < 50)
                return 5;
            else if (lineLength < 100)
                return 10;
            else if (lineLength < 200)
                return 20;
            else if (lineLength < 500)
                return 50;
            else if (lineLength < 1000)
                return 100;
            else if (lineLength < 2000)
                return 200;
            else if (lineLength < 5000)
                return 500;
            else if (lineLength < 10000)
                return 1000;
            else if (lineLength < 20000)
                return 2000;
            else if (lineLength < 50000)
                return 5000;
            else return 1000;

        }

        /// <summary>
        /// Asks for a DXF file, imports it, zooms to everything, and updates the undo buttons; a
        /// cancelled dialog changes nothing.
        /// </summary>
        private void mnuImportDxf_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = strResources.stDXFImportCaption;
                dlg.DefaultExt = "dxf";
                dlg.Filter = Utilities.BuildFilter(strResources.stDXFExportDXFFiles, "*.dxf");
                dlg.FilterIndex = 0;

                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                ImportDXF(dlg.FileName);
                glControl.ZoomAll();
                UndoStateChanged();

            }
        }

        /// <summary>
        /// Imports a Surpac file chosen by extension: a .str name, compared without case, uses
        /// ImportFile, and any other name uses the DTM import.
        /// </summary>
        private void mnuFileImportSurpac_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.DefaultExt = "str";
                dlg.Filter = Utilities.BuildFilter(strResources.stSurpacFiles, "*.str", "*.dtm");
                dlg.FilterIndex = 0;

                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                var sf = new SPSurpacFiles();
                bool rc;
                string err;
                if (Path.GetExtension(dlg.FileName).ToLower() == ".str")
                    rc = sf.ImportFile(dlg.FileName, _Project, out err);
                else
                    rc = sf.ImportDTMFile(dlg.FileName, _Project, out err);

                // On success the project is marked modified and redrawn; on failure the reader's
                // error text is shown and the project is not marked.
                if (rc)
                {
                    _Project.SetModified();
                    _Project.RefreshViews();
                    UndoStateChanged();
                }
                else
                    DevExpress.XtraEditors.XtraMessageBox.Show(err);
            }
        }

        /// <summary>
        /// Point filter for DXF import: a point is kept only if it lies at least _DxfImportMinDist
        /// from the last kept point. For example, with spacing 0.5 and points at 0, 0.3 and 0.7
        /// along a line, 0 is kept, 0.3 is dropped, and 0.7 is kept because it is measured from 0.
        /// </summary>
        private bool ImportDxfPointFilter(T3DVector p)
        {
            if (_DxfImportLastPoint == null)
            {
                _DxfImportLastPoint = p;
                return true;
            }

            if (p.MagnOfDifference(_DxfImportLastPoint) < _DxfImportMinDist)
                return false;
            _DxfImportLastPoint = p;
            return true;
        }

        private void ImportDXF(string fileName)
        {
            bool useSPDxfReader;
            double minDist;
            bool keepSeparateLayers;
            double scale;

            // Cancelling the options dialog aborts before any project change.
            if (!frmDXFImportOptions.Execute(this, out useSPDxfReader, out minDist, out keepSeparateLayers, out scale))
                return;

            Cursor.Current = Cursors.WaitCursor;

            int numSelected, numLayerEntities;
            int numAdded;
            try
            {
                // The selection is cleared first, so the reader's selected count refers to
                // imported entities only.
                _Project.SelectNone();
                _DxfImportMinDist = minDist;
                // A minimum distance of 0 passes no filter, so every point is read; otherwise
                // ImportDxfPointFilter is used. Negating keepSeparateLayers tells the reader
                // whether to merge layers.
                if (useSPDxfReader)
                    SPDxfReader.ReadDXF(fileName, _Project, !keepSeparateLayers, minDist == 0 ? null : new SPDxfReader.DxfPointFilter(ImportDxfPointFilter), out numAdded, out numLayerEntities, out numSelected, scale);
                else
                {
                    SPnetDxfReader.ReadDXF(fileName, _Project, !keepSeparateLayers, !keepSeparateLayers, minDist == 0 ? null : new Galmevo.SPCommon.Imports.DXF.SPDxfReader.DxfPointFilter(ImportDxfPointFilter), out numAdded, out numLayerEntities, out numSelected, out string text, scale);
                }
                // After more than 1000 added entities the imported selection is dropped; any
                // addition marks the project modified.
                if (numAdded > 1000)
                    _Project.SelectNone();
                if (numAdded > 0)
                    _Project.SetModified();
            }
            finally
            {
                // The wait cursor is restored even if the reader throws; the refresh and result
                // message below run only on a normal return.
                Cursor.Current = Cursors.Default;
            }
            _Project.RefreshViews();
            MessageBoxEnh.Show(string.Format(strResources.stDXFImportResult, Path.GetFileName(fileName), numLayerEntities.ToString(), numAdded.ToString(), numSelected.ToString()));
        }

        /// <summary>
        /// Edits the world coordinates, with an extra check that a current blast exists; on OK it
        /// recomputes blast coordinates and hole tracks, rebuilds the status captions and viewport,
        /// and redraws.
        /// </summary>
        private void mnuEditCoordinates_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            if (_Project.CurrentBlast == null)
                return;
            if (frmEditWorldCoordinates.Execute(this, _Project))
            {
                _Project.UpdateBlastCoordindates();
                _Project.UpdateHoleTracks();
                SetStatusCaptions();
                SetupViewport();
                _Project.Invalidate(SPInvalidationSet.INVLD_ALL);
                _Project.RefreshViews();
                _Project.SetModified();
                SetModified();
            }
            UpdateEnableState();

        }

        /// <summary>
        /// Clears the selection, undoes one step, redraws and refreshes menu states; redo below
        /// follows the same sequence.
        /// </summary>
        private void mnuEditUndo_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.SelectNone();
            _Project.UndoManager.Undo();
            _Project.RefreshViews();
            UpdateEnableState();
        }

        private void mnuEditRedo_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.SelectNone();
            _Project.UndoManager.Redo();
            _Project.RefreshViews();
            UpdateEnableState();
        }

        /// <summary>
        /// Rebuilds the undo drop-down each time it opens: one item per undo description, each
        /// tagged with its position in the list.
        /// </summary>
        private void popupMenuUndoMenu_BeforePopup(object sender, CancelEventArgs e)
        {
            popupMenuUndoMenu.ClearLinks();
            int i = 0;
            foreach (String s in _Project.UndoManager.AllUndoDescriptions())
            {
                DevExpress.XtraBars.BarItem item;
                item = new DevExpress.XtraBars.BarButtonItem(barManager1, s);
                item.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(popupMenuUndo_ItemClick);
                item.Tag = i;
                ++i;
                popupMenuUndoMenu.AddItem(item);
            }
        }

        /// <summary>
        /// The item at position n undoes n+1 steps; for example, Tag 2 runs Undo three times before
        /// a single redraw.
        /// </summary>
        private void popupMenuUndo_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            for (int i = 0; i <= (int)e.Item.Tag; ++i)
            {
                _Project.UndoManager.Undo();
            }
            _Project.RefreshViews();
            UpdateEnableState();
        }


        /// <summary>
        /// Shows the layer manager dock panel again if the user closed it.
        /// </summary>
        private void mnuViewLayerManager_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            dockPanelLayerManager.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;

        }

        private void mnuViewProjectManager_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            dockPanelProjectManager.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;

        }

        private void mnuFileExit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens the tunnel section window, then re-attaches the visibility check boxes to the
        /// project.
        /// </summary>
        private void mnuViewTunnelSection_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            frmTunnelSectionView.Execute(this, _Project);
            AttachVisibilityItems(_Project);
        }

        private void mnuViewTunnelV_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            frmTunnelView.Execute(this, _Project);
            AttachVisibilityItems(_Project);
        }

        /// <summary>
        /// Each conversion works on the project's selection, then redraws and refreshes menu
        /// states.
        /// </summary>
        private void mnuToolsConvertObjectsToPoints_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ConvertToPoints(true);
            _Project.RefreshViews();
            UpdateEnableState();
        }

        private void mnuToolsConvertObjectsToGroupOfPoints_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.GroupPoints(true);
            _Project.RefreshViews();
            UpdateEnableState();
        }

        private void mnuToolsConvertObjectsToPolyline_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.FormPolyline(PolylineClassType.Polyline, true);
            _Project.RefreshViews();
            UpdateEnableState();
        }

        private void mnuToolsConvertObjectsToPolygon_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.FormPolyline(PolylineClassType.Polygon, true);
            _Project.RefreshViews();
            UpdateEnableState();
        }

        private void mnuToolsConvertCirclesToPolygons_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ConvertCirclesToPolygons(true);
            _Project.RefreshViews();
            UpdateEnableState();
        }

        private void mnuToolsConvertPolygonsToPolylines_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ConvertPolygonsToPolylines();
            _Project.RefreshViews();
            UpdateEnableState();
        }

        private void mnuToolsConvertPolylinesToPolygons_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ConvertPolylinesToPolygons();
            _Project.RefreshViews();
            UpdateEnableState();
        }

        private void mnuToolsGeneralClipPolylines_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Clipping gets the GL control's current transform.
            _Project.ClipPolylinesToPolygon(glControl.GetTransform());
            _Project.RefreshViews();
            UpdateEnableState();
        }

        private void mnuToolsGeneralExpandPolygon_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            double fromDistance;
            int numSteps;
            bool expandInwards;

            // Expansion runs only when the dialog returns OK; the menu state is refreshed either
            // way.
            if (frmExpandPolygonDlg.Execute(this, out fromDistance, out numSteps, out expandInwards))
                _Project.ExpandPolygon(fromDistance, numSteps, expandInwards);
            UpdateEnableState();
        }

        private void mnuToolsGeneralMoveCopyEntites_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            T3DVector adjust;
            bool copy;

            // Moves the selection by the given offset, or copies it when the copy flag is set,
            // only when the dialog is confirmed.
            if (frmMoveCopyEntitiesDlg.Execute(this, out adjust, out copy))
            {
                _Project.MoveCopyEntities(adjust, copy);
                UpdateEnableState();
            }
        }

        private void mnuView_Popup(object sender, EventArgs e)
        {

        }

        private void mnuViewSnapToGrid_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            glControl.SnapToGrid = !glControl.SnapToGrid;
            UpdateEnableState();
        }

        /// <summary>
        /// Toggles the grid on the GL control, redraws at once, and lets UpdateEnableState put the
        /// button's Down state in step.
        /// </summary>
        private void mnuViewGridButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            glControl.ShowGrid = !glControl.ShowGrid;
            glControl.RefreshViewImmediate(null);
            UpdateEnableState();

        }

        /// <summary>
        /// Toggles snapping on the GL control; UpdateEnableState then copies the new flag to the
        /// button.
        /// </summary>
        private void mnuViewSnapToGrid_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            glControl.SnapToGrid = !glControl.SnapToGrid;
            UpdateEnableState();
        }

        #region ISPTProjectMessageHandler Members

        /// <summary>
        /// Tells the project-manager panel which context-menu actions to offer for each target and
        /// tree level.
        /// </summary>
        public bool MenuVisible(int level, MainFormRequest request, MainFormRequestTarget target)
        {
            switch (target)
            {
                case MainFormRequestTarget.Blast:
                    // Blasts offer Open and Edit only at level 2.
                    return (level == 2) && ((request == MainFormRequest.Open) || (request == MainFormRequest.Edit));
                case MainFormRequestTarget.Coordinates:
                    return (request == MainFormRequest.Edit);
                case MainFormRequestTarget.Section:
                    return (request == MainFormRequest.Open);
                case MainFormRequestTarget.Contour:
                    return (request == MainFormRequest.Open);
                case MainFormRequestTarget.Header:
                    return (request == MainFormRequest.Edit);
                case MainFormRequestTarget.Monitor:
                    // Monitors offer Add at level 1, and Delete, Duplicate and Edit at level 2;
                    // anything else is hidden.
                    if ((level == 1) && (request == MainFormRequest.Add))
                        return true;
                    if (level == 2)
                        switch (request)
                        {
                            case MainFormRequest.Delete:
                            case MainFormRequest.Duplicate:
                                return true;
                            case MainFormRequest.Edit:
                                return true;
                            default:
                                return false;
                        }
                    return false;
                case MainFormRequestTarget.Project:
                    return request == MainFormRequest.Edit;
                default: return false;
            }
        }

        /// <summary>
        /// Lets the panel mark the row whose index equals the current round.
        /// </summary>
        public bool IsCurrentBlast(int n)
        {
            return n == _Project.CurrentRound;
        }

        /// <summary>
        /// Turns a double click into a request: level 0 edits project properties, level 1 opens or
        /// edits the header, coordinates, section or contour, and level 2 opens a blast or edits a
        /// monitor.
        /// </summary>
        public void HandleDoubleClick(int level, MainFormRequestTarget target, object data)
        {
            if (level == 0)
                HandleMainFormRequest(MainFormRequest.Edit, MainFormRequestTarget.Project, data);
            else if (level == 1)
            {
                if (target == MainFormRequestTarget.Header)
                    HandleMainFormRequest(MainFormRequest.Edit, target, null);
                else if (target == MainFormRequestTarget.Coordinates)
                    HandleMainFormRequest(MainFormRequest.Edit, target, null);
                else if (target == MainFormRequestTarget.Section)
                    HandleMainFormRequest(MainFormRequest.Open, target, null);
                else if (target == MainFormRequestTarget.Contour)
                    HandleMainFormRequest(MainFormRequest.Open, target, null);
            }
            else if (level == 2)
            {
                if (target == MainFormRequestTarget.Blast)
                    HandleMainFormRequest(MainFormRequest.Open, target, data);
                else if (target == MainFormRequestTarget.Monitor)
                    HandleMainFormRequest(MainFormRequest.Edit, target, data);
            }
        }

        /// <summary>
        /// Runs a panel request after logging it; for blasts and monitors, data is cast to the int
        /// index. Menu states are refreshed after every request.
        /// </summary>
        public void HandleMainFormRequest(MainFormRequest request, MainFormRequestTarget target, object data)
        {
            AppUtils.LogSession($"HandleMainFormRequest: request={request.ToString()}, target={target.ToString()}");
            switch (target)
            {
                case MainFormRequestTarget.Blast:
                    if (request == MainFormRequest.Open)
                        SelectBlast((int)data);
                    else if (request == MainFormRequest.Edit)
                        EditBlast((int)data);
                    break;
                case MainFormRequestTarget.Coordinates:
                    if (request == MainFormRequest.Edit)
                        EditProjectCoordinates();
                    break;
                case MainFormRequestTarget.Section:
                    if (request == MainFormRequest.Open)
                    {
                        ViewTunnelSectionWindow();
                    }
                    break;
                case MainFormRequestTarget.Contour:
                    if (request == MainFormRequest.Open)
                    {
                        ViewTunnelContourWindow();
                    }
                        break;
                case MainFormRequestTarget.Header:
                    if (request == MainFormRequest.Edit)
                        EditProjectHeader();
                    break;
                case MainFormRequestTarget.Monitor:
                    if (request == MainFormRequest.Add)
                        AddMonitor();
                    else if (request == MainFormRequest.Delete)
                        DeleteMonitor(_Project.GetVibrationMonitor((int)data));
                    else if (request == MainFormRequest.Duplicate)
                        DuplicateMonitor(_Project.GetVibrationMonitor((int)data));
                    else if (request == MainFormRequest.Edit)
                        EditMonitor(_Project.GetVibrationMonitor((int)data));
                    break;
                case MainFormRequestTarget.Project:
                    if (request == MainFormRequest.Edit)
                        EditProjectProperties();
                    break;
            }
            UpdateEnableState();
        }

        /// <summary>
        /// Edits one round's coordinates. If the opened round has the same Guid as the current
        /// blast, the current in-memory blast is edited instead.
        /// </summary>
        private void EditBlast(int n)
        {
            SPTBlast blastPrev = _Project.OpenBlast(n);
            SPTBlast blast = blastPrev;
            if (blast.BlastHeader.Guid == _Project.CurrentBlast.BlastHeader.Guid)
            {
                blast = _Project.CurrentBlast;
            }

            // On OK, the round's hole tracks, summary and profile are recomputed and its file is
            // saved before the panel and views refresh.
            if (frmEditBlastCoordinates.Execute(this, blast))
            {
                if (blast.BlastHeader.Guid == _Project.CurrentBlast.BlastHeader.Guid)
                    _Project.CurrentBlast.BlastCoordinates.AssignData(blast.BlastCoordinates);
                _Project.UpdateHoleTracks(blast);
                _Project.UpdateBlastSummary(blast);
                _Project.UpdateProfile(blast);
                blast.SaveFile();
                ucProjectManager1.RefreshView(false);
                _Project.RefreshViews();
            }
        }

        /// <summary>
        /// Makes round n current: selects its profile if one exists, and when the round actually
        /// changes, updates hole tracks for n before switching CurrentRound.
        /// </summary>
        private void SelectBlast(int n)
        {
            _Project.SelectNone();
            TunnelProfileObject obj = _Project.ProfileByBlastIndex(n);
            if (obj != null)
                obj.Selected = true;
            if (_Project.CurrentRound != n)
            {
                _Project.UpdateHoleTracks(n);
                _Project.SelectNone();
                _Project.CurrentRound = n;
                // delete the previous MSW Calc Window if it exists.
                _Project.frmMSWCalc = null;
                _Project._MswBlast = null;
            }

            SetStatusCaptions();
            ucProjectManager1.RefreshView(false);

            _Project.RefreshViews();
        }

        /// <summary>
        /// Adds a monitor point at the project centre inside one undo transaction; the point is
        /// added and marked for undo before its editor opens.
        /// </summary>
        private void AddMonitor()
        {
            _Project.UndoManager.BeginTransaction(strResources.stAddMonitorPoint);
            SPMonitorPointClass pt = new SPMonitorPointClass(_Project.ProjectCentre(), _Project.LayerManager.LayerByID(29));
            pt.ID = _Project.GetNextMonitorPtID();
            _Project.AddEntity(pt);
            _Project.UndoManager.MarkForAddUndo(pt);
            // Confirming the editor commits the transaction and refreshes the views; cancelling
            // aborts it. The status caption is updated either way.
            if (pt.Edit(_ToolManager, new List<BaseEntity> { pt }, null, -1))
            {
                _Project.UndoManager.CommitTransaction();
                _Project.SetModified();
                _Project.RefreshViews();
                ucProjectManager1.RefreshView(true);
            }
            else
                _Project.UndoManager.AbortTransaction();
            SetModified();
        }

        /// <summary>
        /// Deletes a monitor point after a Yes in the confirmation box, as one undo transaction.
        /// </summary>
        private void DeleteMonitor(SPMonitorPointClass pt)
        {
            if (DevExpress.XtraEditors.XtraMessageBox.Show(strResources.stConfirmDelete, strResources.stConfirmation, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                _Project.UndoManager.BeginTransaction(strResources.stDeleteMonitorPoint);
                pt.Delete(true, false);
                _Project.UndoManager.CommitTransaction();
                ucProjectManager1.RefreshView(true);
                _Project.SetModified();
                SetModified();
            }
        }

        /// <summary>
        /// Clones the given monitor point, gives it the next free ID, and then follows the same
        /// add, edit and commit-or-abort path as AddMonitor.
        /// </summary>
        private void DuplicateMonitor(SPMonitorPointClass pt1)
        {
            _Project.UndoManager.BeginTransaction(strResources.stAddMonitorPoint);
            SPMonitorPointClass pt = (SPMonitorPointClass)(pt1.Clone());
            pt.ID = _Project.GetNextMonitorPtID();
            _Project.AddEntity(pt);
            _Project.UndoManager.MarkForAddUndo(pt);
            if (pt.Edit(_ToolManager, new List<BaseEntity> { pt }, null, -1))
            {
                _Project.UndoManager.CommitTransaction();
                _Project.SetModified();
                _Project.RefreshViews();
                ucProjectManager1.RefreshView(true);
            }
            else
                _Project.UndoManager.AbortTransaction();
            SetModified();
        }

        /// <summary>
        /// Records the monitor's state for undo before the editor opens, so a confirmed edit can be
        /// undone and a cancelled one aborts the transaction.
        /// </summary>
        private void EditMonitor(SPMonitorPointClass pt)
        {
            _Project.UndoManager.BeginTransaction(strResources.stEditMonitorPoint);
            _Project.UndoManager.MarkForEditUndo(pt);
            if (pt.Edit(_ToolManager, new List<BaseEntity> { pt }, null, -1))
            {
                _Project.UndoManager.CommitTransaction();
                _Project.SetModified();
                ucProjectManager1.RefreshView(true);
            }
            else
                _Project.UndoManager.AbortTransaction();
            SetModified();
        }

        /// <summary>
        /// Same sequence as mnuEditCoordinates_ItemClick but with no current-blast check; used for
        /// the panel's coordinates request.
        /// </summary>
        private void EditProjectCoordinates()
        {
            if (frmEditWorldCoordinates.Execute(this, this._Project))
            {
                this._Project.UpdateBlastCoordindates();
                this._Project.UpdateHoleTracks();
                SetStatusCaptions();
                SetupViewport();
                this._Project.Invalidate(SPInvalidationSet.INVLD_ALL);
                this._Project.RefreshViews();
                this._Project.SetModified();
                SetModified();
            }
            UpdateEnableState();

        }

        /// <summary>
        /// Edits title, description, author and density through reference parameters; nothing in
        /// the project changes unless the dialog returns true.
        /// </summary>
        private void EditProjectHeader()
        {
            string title = _Project.FileHeader.Title;
            string description = _Project.FileHeader.Description;
            string author = _Project.FileHeader.Author;
            // Density starts from the project's current RockDensity, and the dialog result
            // overwrites the project value.
            double density = _Project.ProjectHeader.RockDensity;
            if (Forms.frmEditProjectHeader.Execute(this, ref title, ref description, ref author, ref density, false))
            {
                this._Project.FileHeader.Title = title;
                this._Project.FileHeader.Description = description;
                this._Project.FileHeader.Author = author;
                _Project.ProjectHeader.RockDensity = density;
                ucProjectManager1.RefreshView(true);
                this._Project.SetModified();
                SetModified();
            }
        }

        /// <summary>
        /// The project is registered with the settings manager only while the properties dialog is
        /// open and is deregistered whatever the result.
        /// </summary>
        private void EditProjectProperties()
        {
            AppSettingsMgr.RegisterModule(_Project);
            if (AppSettingsMgr.EditDataCaption(strResources.stProjectProperties, "", _Project) == DialogResult.OK)
            {
                this._Project.SetModified();
            }
            AppSettingsMgr.DeRegisterModule(_Project);

            SetModified();
        }
        #endregion

        /// <summary>
        /// Serializes the dock layout into memory and stores it as a string under
        /// ProjectManagerDockLayout.
        /// </summary>
        private void SaveDockLayout()
        {
            var stream = new MemoryStream();
            dockManager1.SaveLayoutToStream(stream);
            // The stream is rewound after saving; without this the reader would start at the end
            // and store an empty string.
            stream.Position = 0;
            using (var reader = new StreamReader(stream))
            {
                string strlayout = reader.ReadToEnd();
                AppUtils.UserData.SetValue(ProjectManagerDockLayout, strlayout);
            }
        }

        /// <summary>
        /// An empty stored string leaves the layout from the designer; a layout that fails to
        /// restore is ignored the same way.
        /// </summary>
        private void RestoreDockLayout()
        {
            var layout = AppUtils.UserData.asString(ProjectManagerDockLayout, "");
            if (layout != "")
            {
                try
                {
                    dockManager1.RestoreLayoutFromStream(new MemoryStream(Encoding.UTF8.GetBytes(layout)));
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Posts an error when nothing is selected, but that does not return: TransformCoordinates
        /// is called either way with a freshly constructed vector.
        /// </summary>
        private void mnuToolsTransformCoordinates_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            if (_Project.SelectionCount == 0)
                NotificationMgr.PostNotification(new NotificationInformError(strResources.stNoObjectsSelected));
            _Project.TransformCoordinates(new T3DVector());
            _Project.RefreshViews();
        }

        /// <summary>
        /// Replaces the project line with the one selected polyline. Exactly one entity must be
        /// selected, and it must be an open polyline with at least one coordinate.
        /// </summary>
        private void mnuToolsUseSelectedAsTunnelLine_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            if (_Project.SelectionCount != 1)
            {
                NotificationMgr.PostNotification(new NotificationInformError(strResources.stOnlySelectOneObject));
                return;
            }

            PolylineClass pline = null;
            foreach (BaseEntity entity in _Project.Selected())
                if ((entity is PolylineClass) && (((entity as PolylineClass).PolylineType == PolylineClassType.Polyline)) && ((entity as PolylineClass).CoordsList.Count > 0))
                {
                    pline = entity as PolylineClass;
                    break;
                }
            if (pline == null)
            {
                NotificationMgr.PostNotification(new NotificationInformError(strResources.stNoPolylineSelected));
                return;
            }
            // An existing project line is kept as a new unselected polyline on the default layer
            // before being replaced.
            if (_Project.TunnelCoordinates.ProjectLine.Count > 0)
            {
                PolylineClass oldPline = new PolylineClass(PolylineClassType.Polyline, _Project.LayerManager.DefaultLayer);
                oldPline.CoordsList.AddRange(_Project.TunnelCoordinates.ProjectLine);
                _Project.AddEntity(oldPline);
                oldPline.Selected = false;
            }

            // Local coordinates are switched off and the chosen polyline is removed once its
            // coordinates become the project line; blasts, hole tracks, captions and viewport are
            // then recomputed.
            _Project.TunnelCoordinates.UseLocalCoordinates = false;
            _Project.SetProjectLine(pline.CoordsList);
            pline.Delete(false, false);
            _Project.UpdateBlastCoordindates();
            _Project.UpdateHoleTracks();
            SetStatusCaptions();
            SetupViewport();
            _Project.Invalidate(SPInvalidationSet.INVLD_ALL);
            _Project.RefreshViews();
            _Project.SetModified();
            SetModified();
        }

        /// <summary>
        /// Forwards to the Tools menu handler with the same arguments.
        /// </summary>
        private void mnuUseSelectedAsTunnelLine_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            mnuToolsUseSelectedAsTunnelLine_ItemClick(sender, e);
        }

        /// <summary>
        /// Opens the help topic for this window when a help provider exists; cancelling the event
        /// stops the form from entering its help-cursor mode.
        /// </summary>
        private void frmProjectOverviewWindow_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (AppUtils.Help_Provider != null)
                Help.ShowHelp(AppUtils.MainForm, AppUtils.Help_Provider.HelpNamespace, HelpNavigator.TopicId, 1109.ToString());
            e.Cancel = true;
        }

        /// <summary>
        /// Same topic as the help button; Handled stops the request from going on to the parent.
        /// </summary>
        private void frmProjectOverviewWindow_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (AppUtils.Help_Provider != null)
                Help.ShowHelp(AppUtils.MainForm, AppUtils.Help_Provider.HelpNamespace, HelpNavigator.TopicId, 1109.ToString());
            hlpevent.Handled = true;
        }

        /// <summary>
        /// The LAS and E57 imports below redraw only when the import reports success.
        /// </summary>
        private void mnuImportLASFile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (SPImportLasFile.Execute(this, _Project, ""))
                _Project.RefreshViews();
        }

        private void mnuImportE57File_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (SPImportE57File.Execute(this, _Project, ""))
                _Project.RefreshViews();
        }

        /// <summary>
        /// Imports points from a text file into a blue cross-style layer inside the import layer
        /// group, as one undoable points entity, then zooms to everything.
        /// </summary>
        private void mnuFileImportTextFile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string filter = Utilities.BuildFilterAllFiles(strResources.stTextFiles, "*.csv", "*.txt", "*.dat", "*.tl8", "*.pts");
            List<T3DVector> pts;
            if (frmTextImportDialog.Execute(this, filter, out pts))
            {
                // EnsureGroupExists returns the import group, creating it if needed, and a new
                // layer is created in it for each import.
                ILayerGroup g = _Project.LayerManager.EnsureGroupExists(101, strResources.stImportLayerGroupName, 800);
                ILayer layer = g.CreateLayer(0, strResources.stTextFileLayer);
                layer.PointStyle = BaseLayer.LayerPointStyle.Cross;
                layer.LayerColor = System.Drawing.Color.Blue;
                layer.Visible = true;
                _Project.UndoManager.BeginTransaction(strResources.stImportPoints);
                PolylineClass p = new PolylineClass(PolylineClassType.Points, layer);
                p.CoordsList.AddRange(pts);
                _Project.AddEntity(p);
                _Project.UndoManager.MarkForAddUndo(p);
                _Project.UndoManager.CommitTransaction();
                _Project.Invalidate(SPInvalidationSet.INVLD_ALL);
                _Project.RefreshViews();
                glControl.ZoomAll();
                UpdateEnableState();
            }
        }

        /// <summary>
        /// Both view helpers open their window only when a project exists and it does not use local
        /// coordinates, then re-attach the visibility check boxes.
        /// </summary>
        private void ViewTunnelSectionWindow()
        {
            if (_Project != null && !_Project.TunnelCoordinates.UseLocalCoordinates)
            {
                frmTunnelSectionView.Execute(this, _Project);
                AttachVisibilityItems(_Project);
            }
        }

        private void ViewTunnelContourWindow()
        {
            if (_Project != null && !_Project.TunnelCoordinates.UseLocalCoordinates)
            {
                frmScanContourPlot.Execute(this, _Project);
                AttachVisibilityItems(_Project);
            }
        }
        /// <summary>
        /// Reuses a calculation form already cached on the project; otherwise builds one from the
        /// project's MSW model, created if absent, its monitor points, file name and the project
        /// itself.
        /// </summary>
        private void mnuCalculationsMswVibration_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project.frmMSWCalc != null)
            {
                _Project.frmMSWCalc.ShowDialog(this);
                return;
            }

            _Project.frmMSWCalc = new Galmevo.SPCommon.MSW.frmMSWAutoCalc();
            if (_Project.MSWModel == null)
                _Project.MSWModel = new SPMSWModel();
            _Project.frmMSWCalc._MSW = _Project.MSWModel;
            foreach (SPMonitorPointClass mon in _Project.MonitorPointsEnum)
                _Project.frmMSWCalc._Monitors.Add(mon);
            _Project.frmMSWCalc._Filename = _Project.FileName;
            _Project.frmMSWCalc._Blast = _Project;
            _Project.frmMSWCalc.ShowDialog(this);
            // The project is marked modified after a new calculation form closes, but not on the
            // reuse path above.
            _Project.SetModified();
        }

        /// <summary>
        /// Binds each section, face and shell check box on the layer panel to its visibility type
        /// in the project's visibility manager.
        /// </summary>
        private void AttachVisibilityItems()
        {
            if (_Project == null)
                return;
            _Project.ProjectVisibilityMgr.AttachCheckEdit(SPTProjectVisibilityType.SectionProfile, checkSectionProfile);
            _Project.ProjectVisibilityMgr.AttachCheckEdit(SPTProjectVisibilityType.SectionAsDrilled, checkSectionAsDrilled);
            _Project.ProjectVisibilityMgr.AttachCheckEdit(SPTProjectVisibilityType.SectionBlasted, checkSectionBlasted);
            _Project.ProjectVisibilityMgr.AttachCheckEdit(SPTProjectVisibilityType.SectionDesigned, checkSectionDesigned);
            _Project.ProjectVisibilityMgr.AttachCheckEdit(SPTProjectVisibilityType.SectionShotcrete, checkSectionShotcrete);
            _Project.ProjectVisibilityMgr.AttachCheckEdit(SPTProjectVisibilityType.Face, checkBlastedFace);
            _Project.ProjectVisibilityMgr.AttachCheckEdit(SPTProjectVisibilityType.Shell, checkShells);
        }

        /// <summary>
        /// Assigns the given project to _Project, binds the check boxes when it is non-null, and
        /// enables check boxes placed directly on the form only while a project is set.
        /// </summary>
        private void AttachVisibilityItems(SPTProject ablast)
        {
            if (DesignMode)
                return;
            _Project = ablast;
            if (_Project != null)
                AttachVisibilityItems();
            foreach (System.Windows.Forms.Control control in this.Controls)
            {
                if (control is DevExpress.XtraEditors.CheckEdit)
                    control.Enabled = (_Project != null);
            }
        }

        /// <summary>
        /// The toggle switch and the shells check box mirror each other: each handler copies its
        /// own state to the other control.
        /// </summary>
        private void toggleSwitch1_Toggled(object sender, EventArgs e)
        {
            checkShells.Checked = toggleSwitch1.IsOn;
        }

        private void checkShells_CheckedChanged(object sender, EventArgs e)
        {
            toggleSwitch1.IsOn = checkShells.Checked;
        }

        /// <summary>
        /// Logs clicks on plain BarButtonItem instances only, since the exact type is compared, and
        /// sends each named item to analytics under a key built from the form and item names.
        /// </summary>
        private void barManager1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (e.Item.GetType() == typeof(DevExpress.XtraBars.BarButtonItem))
            {
                if (!string.IsNullOrEmpty(e.Item.Name))
                {
                    AnalyticsService.Instance.TrackItemClick(this, $"frmProjectOverviewWindow.{e.Item.Name}", typeof(DevExpress.XtraBars.BarButtonItem));
                    AppUtils.LogSession("Menu item: " + e.Item.Name);
                }
            }
        }
    }
}
