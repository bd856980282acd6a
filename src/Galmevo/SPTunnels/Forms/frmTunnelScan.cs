/*
 * Runs a modal tunnel-scan dialog for one blast. Execute loads the blast's scan into the form's
 * own SPTTunnelScan, and the Load handler wires the tool manager, the entity owner, the OpenGL
 * view and the layer manager together, then builds every screen entity. Import handlers add point
 * clouds to the blasted or shotcrete ScanData. The public Get...Sections methods, called by the
 * tools and results controls, rebuild one kind of profile and its layers inside an undo
 * transaction and refresh the volume and metric displays. On OK, Execute writes the edited scan
 * back into the blast.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.EVLibrary.FileImport3D;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Imports;
using Galmevo.SPTunnels.Imports.DXF;
using Galmevo.SPTunnels.Properties;
using Galmevo.SPTunnels.ViewObjects;
using QuateLio;
using Galmevo.WinForms;
using SHOTPlus.Services;
using SPnetDxfReader = Galmevo.SPCommon.Imports.DXF.SPnetDxfReader;

namespace Galmevo.SPTunnels.Forms
{
    using Value = Galmevo.EVLibrary.T3DVector;
    
    
    public partial class frmTunnelScan : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck, INotifyObserver
    {

        /// <summary>
        /// Identifies the section-building buttons whose enabled state GetEnableState decides.
        /// </summary>
        public enum ScanButton { AsDrilledSection, ProcessSection, DesignSection, ShotcreteSection };

        /// <summary>
        /// Blast being edited; Execute sets it before ShowDialog, and the Load handler and almost
        /// every other method read it, so the form cannot be shown on its own.
        /// </summary>
        private SPTBlast _Blast;
        /// <summary>
        /// Design profile drawn in the view, placed on the profile layer and moved into tunnel-line
        /// space in the Load handler; it also drives the floor line's width and the viewport
        /// extents.
        /// </summary>
        private TunnelProfileObject _Profile;
        /// <summary>
        /// Set once the OpenGL control has raised its Load event; until then the paint and resize
        /// handlers do nothing.
        /// </summary>
        private bool _FormLoaded;

        /// <summary>
        /// Working scan edited by the form; Execute fills it from the blast, and on OK the blast
        /// takes it over or gets its data assigned back.
        /// </summary>
        private SPTTunnelScan _TunnelScan = new SPTTunnelScan();
        /// <summary>
        /// Owns the layers and entities shown in the OpenGL view and layer manager, plus the undo
        /// manager used by the section builders.
        /// </summary>
        private TunnelScanEntityOwner _DataOwner = new TunnelScanEntityOwner();
        /// <summary>
        /// Routes mouse input from the OpenGL view to the active tool; the tools are registered in
        /// SetAllTools.
        /// </summary>
        private ToolManager _ToolManager = new ToolManager();
        /// <summary>
        /// Set by GetNumTranslationViews; once true, the Load and FormClosing handlers return at
        /// once, so a form opened only for a translation check builds no scene and writes back
        /// nothing.
        /// </summary>
        private bool _TransCheck;
        /// <summary>
        /// Remembers the form's size between sessions; restored in the Load handler and saved in
        /// FormClosing.
        /// </summary>
        private UserInterfacePrefsMgr _UIPrefs;

        /// <summary>
        /// Returns true only when the dialog closes with OK, and only then is the blast changed.
        /// Edits are made on the dialog's own _TunnelScan, so closing with Cancel leaves
        /// blast.TunnelScan as it was.
        /// </summary>
        public static bool Execute(IWin32Window parent, SPTBlast blast)
        {
            SPTTunnelScan scan;
            bool result = false;

            using (var dlg = new frmTunnelScan())
            {
                scan = blast.TunnelScan;

                // A blast without a scan gets a new one keyed to its header Guid; the flag also
                // decides below how the result is stored back.
                bool primaryCreated = scan == null;

                if (primaryCreated)
                    scan = new SPTTunnelScan(blast.BlastHeader.Guid);

                dlg._Blast = blast;
                // Coordinates must be set before AssignData and SetLinks so the assigned data is
                // linked against this blast's tunnel line.
                dlg._TunnelScan.SetCoordinates(blast.Project.TunnelCoordinates, blast.BlastCoordinates);

                dlg._TunnelScan.AssignData(scan);
                dlg._TunnelScan.SetLinks();
                // Clears the dirty flag raised by loading, so the "modified" indicator and the
                // save prompt react only to the user's own changes.
                dlg._TunnelScan.IsDirty = false;

                dlg.ucTunnelScanResults1.TunnelScanForm = dlg;

                // The FormClosing handler sets DialogResult to OK or Cancel when the scan is
                // dirty, so the save prompt's answer decides this test.
                if (dlg.ShowDialog(parent) == DialogResult.OK)
                {
                    // For a new scan the dialog's object itself is handed to the blast; for an
                    // existing one its data is assigned into the blast's object and the links are
                    // rebuilt.
                    if (primaryCreated)
                        blast.TunnelScan = dlg._TunnelScan;
                    else
                    {
                        blast.TunnelScan.AssignData(dlg._TunnelScan);
                        blast.TunnelScan.SetLinks();
                    }

                    // The blast is marked dirty on every OK, even when nothing in the scan
                    // changed.
                    blast.IsDirty = true;
                    result = true;
                }
            }

            return result;
        }

        public frmTunnelScan()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the prefs manager is given the fully built
            // form.
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        [Browsable(false)]
        public SPTBlast Blast {
            get {
                return _Blast;
            }
        }

        /// <summary>
        /// Read by the tools and results controls, which get this form through their TunnelScanForm
        /// property.
        /// </summary>
        public SPTTunnelScan TunnelScan {
            get {
                return _TunnelScan;
            }
        }


        /// <summary>
        /// Builds the whole scene in a fixed order. Tools and views are wired first, then the
        /// profile is prepared, since SetupViewport and MakeFloor read _Profile. Next the viewport
        /// is set, extruded sections are derived from the blast profile, the volume lists are
        /// filled, the Extruded/Designed metrics are computed, and the screen is drawn.
        /// </summary>
        private void frmEndPlaneGenerator_Load(object sender, EventArgs e) {
            if (_TransCheck)
                return;

            try {
                // Restores only the stored size; the position is left to the dialog.
                _UIPrefs.RememberForm(UIPrefsFormResize.SizeOnly);

                // Configure extra bits
                ucTunnelScanTools1.TunnelScanForm = this;
                ucTunnelScanTools1.UserSettings = _Blast.UserSettings;
                ucTunnelScanResults1.TunnelScanForm = this;

                // Registered so that Notification receives mouse-coordinate messages for the
                // status bar; FormClosing unregisters it.
                NotificationMgr.RegisterObserver(this);

                // Setup the tool mgmt
                glControl.ToolManager = _ToolManager;
                // The tool manager needs the entity owner, the parent form, the edit view and the
                // bar manager before SetAllTools registers tools and picks the default.
                _ToolManager.EntityOwner = _DataOwner;
                _ToolManager._ParentForm = this;
                NotificationMgr.RegisterObserver(_ToolManager);
                _ToolManager.EditView = glControl;

                _ToolManager._BarManager = barManager1;

                // Attach data controls
                _DataOwner.AttachView(glControl);
                // Both views are attached here and released in FormClosing; the owner refreshes
                // every attached view on RefreshViews.
                _DataOwner.AttachView(ucLayerManager1);

                // Setup the control
                glControl.Perspective = false;
                // Orthographic, non-tunnel mode with a 2-unit simple grid; Zoomable only allows
                // positive zoom.
                glControl.TunnelsMode = false;
                glControl.ShowGrid = true;
                glControl.SimpleGridSpacing = 2;
                glControl.GridMode = EVGridMode.Simple;
                glControl.Zoomable = ZoomMode.OnlyPositiveZoom;
                // After every render, the colour legend is drawn on top of the scene.
                glControl.AfterRender += AfterRender;

                // Get a profile
                _Profile = (_Blast.Profile == null) ? null : (TunnelProfileObject)_Blast.Profile.Clone();

                // Falls back to a 5 by 5 square profile when the blast has none, so MakeFloor and
                // SetupViewport always have a profile to measure.
                if (_Profile == null)
                    _Profile = new TunnelProfileSquare(5, 5);

                // Assign to a layer
                _Profile.Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_PROFILE);
                // Transform the line to the start
                foreach (T3DVector v in _Profile.CoordsList)
                    TunnelLine.Transform.ApplyTransform(v);

                // Setup the viewport
                glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");

                // Tools must exist before SetupViewport and the first redraw, because the default
                // Select tool is made current in SetAllTools.
                SetAllTools();

                // The origin is fixed at 0,0,0 before SetupViewport centres the view on the
                // extents of the profile and scan.
                glControl.Origin = new Value(0, 0, 0);

                SetupViewport();

                // The calculation window runs from ScanCalcStart to ScanCalcEnd along the tunnel
                // line, the same settings MakeFloor uses for the floor line's length.
                _TunnelScan.SetupLineVector(_Blast.UserSettings.ScanCalcStart, _Blast.UserSettings.ScanCalcEnd);

                // Extruded sections depend only on the blast profile and slice width, so they are
                // rebuilt every time the form loads and are not taken from stored data.
                _TunnelScan.GetExtrudedSections(_Blast.Profile, _Blast.UserSettings.ScanSliceWidth);

                // Fills the volume list for each of the five profile types, whether or not that
                // type has any sections yet.
                ucTunnelScanResults1.RefreshVolumes(_TunnelScan, SPTTunnelScanProfileType.AsDrilled);
                ucTunnelScanResults1.RefreshVolumes(_TunnelScan, SPTTunnelScanProfileType.Blasted);
                ucTunnelScanResults1.RefreshVolumes(_TunnelScan, SPTTunnelScanProfileType.Designed); 
                ucTunnelScanResults1.RefreshVolumes(_TunnelScan, SPTTunnelScanProfileType.Extruded);
                ucTunnelScanResults1.RefreshVolumes(_TunnelScan, SPTTunnelScanProfileType.Shotcrete);

                // The first metrics shown compare Extruded with Designed; the results control may
                // later choose other pairs through RecalculateMetrics.
                RecalculateMetrics(SPTTunnelScanProfileType.Extruded, SPTTunnelScanProfileType.Designed);

                RedrawScreen();

                UpdateEnableState();

                // Runs again after UpdateEnableState, which already calls it; the caption stays
                // empty because Execute cleared the dirty flag.
                SetModified();
                
            } catch (Exception ex) {
                // Any failure while setting up is shown as a generic message and logged with its
                // full exception text; the form stays open with whatever was built.
                XtraMessageBox.Show(strResources.StAnErrorHasOccurred);
                AppUtils.LogError("Error showing frmTunnelScan");
                AppUtils.LogError(ex.ToString());
            }
        }

        /// <summary>
        /// When the scan is dirty, the user chooses between save (button id 1, setting DialogResult
        /// to OK) and discard (anything else, setting Cancel). A clean scan leaves DialogResult as
        /// it is. Views, prefs and observers are always released afterwards.
        /// </summary>
        private void frmEndPlaneGenerator_FormClosing(object sender, FormClosingEventArgs e) {
            if (_TransCheck)
                return;

            if (_TunnelScan.IsDirty) {
                int result = MessageBoxEnh.Show(this, strResources.stEndPlaneConfirmExit, strResources.stConfirmation, null, MessageBoxIcon.Exclamation,
                        new MessageBoxEnhButton[] {
                        new MessageBoxEnhButton(strResources.stEndPlaneSave, 1, strResources.stEndPlaneSaveHint, true, false),
                        new MessageBoxEnhButton(strResources.stEndPlaneDiscard, 2, strResources.stEndPlaneDiscardHint, false, true),
                        });

                // Closing the prompt without pressing save also returns something other than 1, so
                // it is treated as discard.
                if (result == 1)
                    this.DialogResult = DialogResult.OK;
                else
                    this.DialogResult = DialogResult.Cancel;
            }

            // Releases the views attached in the Load handler, so the owner no longer refreshes
            // controls that are being disposed.
            _DataOwner.ReleaseView(glControl);
            _DataOwner.ReleaseView(ucLayerManager1);

            _UIPrefs.Save();

            // Pairs with the registrations in the Load handler; without it, the notification
            // manager would keep references to the closed form and its tool manager.
            NotificationMgr.UnRegisterObserver(this);
            NotificationMgr.UnRegisterObserver(_ToolManager);
        }

        /// <summary>
        /// Tunnel coordinate system of the blast's project, used to move points between tunnel-line
        /// space and the space of the view.
        /// </summary>
        private SPTTunnelCoordinates TunnelLine {
            get {
                return _Blast.Project.TunnelCoordinates;
            }
        }

        #region Tools

        /// <summary>
        /// Registers every tool with its bar button so a button click can select its tool. Two
        /// MeasurementTool instances share one class: the measure button passes false, while the
        /// dimension button passes true along with the dimensions layer. Select is both the default
        /// and the starting tool.
        /// </summary>
        private void SetAllTools() {
            _ToolManager.ContextMenu = popupMenuTools;

            _ToolManager.AddTool(new SelectTool(mnuSelectTool));
            _ToolManager.AddTool(new EVZoomTool(mnuZoomTool));
            _ToolManager.AddTool(new EVPanTool(mnuPanTool));
            _ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));
            _ToolManager.AddTool(new EVZoomInTool(mnuZoomInTool));
            _ToolManager.AddTool(new EVZoomOutTool(mnuZoomOutTool));
            _ToolManager.AddTool(new EVRotate3DTool(mnu3DRotateTool));
            _ToolManager.AddTool(new EVUndoZoomTool(mnuUndoZoomTool));
            _ToolManager.AddTool(new MeasurementTool(mnuMeasureTool, false));
            _ToolManager.AddTool(new MeasurementTool(mnuDimensionTool, true,
                _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_DIMENSIONS)));
            _ToolManager.AddTool(new EVRotateViewsTool(mnuRotateViewsTool));

            // ToolFromButton finds the tool through its button, so this has to come after the
            // AddTool calls.
            _ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuSelectTool);
            _ToolManager.CurrentTool = _ToolManager.DefaultTool;
        }

        #endregion

        /// <summary>
        /// Rebuilds every entity from _Profile, the floor, the tunnel line, the scan faces,
        /// sections and shells, and the blast's holes. Unlike the Get...Sections methods, it marks
        /// nothing for undo and ends with AbortTransaction instead of CommitTransaction.
        /// </summary>
        private void PrepareScreenObjects() {
            _DataOwner.UndoManager.BeginTransaction(string.Empty);

            // Clears everything first, so calling this again does not leave duplicate entities.
            _DataOwner.ClearEntities();

            _DataOwner.AddEntity(_Profile, false);
            _DataOwner.AddEntity(MakeFloor(), false);

            // The tunnel line is drawn only when the project has one, and only the part near the
            // blast: 2 units before its start through 2 units past its required advance. At
            // distance 100 with an advance of 4, that is 98 to 106.
            if (TunnelLine.ProjectLine.Count != 0) {
                var PLine = new PolylineClass(PolylineClassType.Polyline)
                    { Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_TUNNEL_LINE) };
                PLine.CoordsList.AddRange(TunnelLine.PartialLine(_Blast.BlastCoordinates.DistanceAlongLine - 2, 
                    _Blast.BlastCoordinates.DistanceAlongLine + _Blast.RequiredAdvance + 2));
                _DataOwner.AddEntity(PLine, false);
            }

            // A face surface is added only when the scan produced a triangulation; a scan with no
            // points leaves Face null and adds nothing.
            if (_TunnelScan.BlastedScan.Face != null) {
                var SurfaceLayer = new SPSurfaceClass(_DataOwner.LayerManager.LayerByID(
                    TunnelScanEntityOwner.LAYER_BLASTED_FACE))
                    { Delaunay = _TunnelScan.BlastedScan.Face, DisplayMode = SPSurfaceDisplayMode.Triangles };
                _DataOwner.AddEntity(SurfaceLayer, false);
            }

            if (_TunnelScan.ShotcreteScan.Face != null) {
                var SurfaceLayer = new SPSurfaceClass(_DataOwner.LayerManager.LayerByID(
                    TunnelScanEntityOwner.LAYER_SHOTCRETE_FACE))
                    { Delaunay = _TunnelScan.ShotcreteScan.Face, DisplayMode = SPSurfaceDisplayMode.Triangles };
                _DataOwner.AddEntity(SurfaceLayer, false);
            }

            foreach (SPTTunnelScanProfile s in _TunnelScan.BlastedSections) {
                PolylineClass PLine = new PolylineClass(PolylineClassType.Polyline) { Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_BLASTED_PROFILE) };
                PLine.CoordsList.AddRange(s.Profile);
                
                _DataOwner.AddEntity(PLine, false);
            }

            foreach (SPTTunnelScanProfile s in _TunnelScan.ShotcreteSections) {
                PolylineClass PLine = new PolylineClass(PolylineClassType.Polyline) { Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_SHOTCRETE_PROFILE) };
                PLine.CoordsList.AddRange(s.Profile);

                _DataOwner.AddEntity(PLine, false);
            }

            // MakeSurface returns null when there is nothing to build a shell from, so each shell
            // is added only when one exists.
            var block = _TunnelScan.MakeSurface(_TunnelScan.BlastedSections);

            if (block != null) {
                block.DisplayMode = EVConnectedMesh.MeshDisplayMode.Rendered;
                block.Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_BLASTED_SHELL);
                _DataOwner.AddEntity(block, false);
            }

            block = _TunnelScan.MakeSurface(_TunnelScan.ShotcreteSections);

            if (block != null) {
                block.DisplayMode = EVConnectedMesh.MeshDisplayMode.Rendered;
                block.Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_SHOTCRETE_SHELL);
                _DataOwner.AddEntity(block, false);
            }

            foreach (SPTTunnelScanProfile s in _TunnelScan.DesignedSections) {
                PolylineClass PLine = new PolylineClass(PolylineClassType.Polyline) { Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_DESIGN_PROFILE) };
                PLine.CoordsList.AddRange(s.Profile);

                _DataOwner.AddEntity(PLine, false);
            }

            foreach (SPTTunnelScanProfile s in _TunnelScan.AsDrilledSections) {
                PolylineClass PLine = new PolylineClass(PolylineClassType.Polyline) { Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_AS_DRILLED_PROFILE) };
                PLine.CoordsList.AddRange(s.Profile);

                _DataOwner.AddEntity(PLine, false);
            }

            // Each hole is drawn as a two-point line from its collar to its toe, transformed into
            // view space. An SPTHole with as-drilled data gets a second line on the as-drilled
            // layer.
            foreach (BaseHole bHole in _Blast.Holes()) {
                PolylineClass hole = new PolylineClass(PolylineClassType.Polyline) { Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_DESIGN_HOLES) };
                hole.CoordsList.Add(TunnelLine.TransformPoint(bHole.Coords));
                hole.CoordsList.Add(TunnelLine.TransformPoint(bHole.ToePt));
                _DataOwner.AddEntity(hole, false);

                if (bHole is SPTHole && (bHole as SPTHole).AsDrilled != null) {
                    hole = new PolylineClass(PolylineClassType.Polyline) { Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_AS_DRILLED_HOLES) };
                    hole.CoordsList.Add(TunnelLine.TransformPoint((bHole as SPTHole).AsDrilled.Coords));
                    hole.CoordsList.Add(TunnelLine.TransformPoint((bHole as SPTHole).AsDrilled.ToePt));
                    _DataOwner.AddEntity(hole, false);
                }
            }

            // As-drilled records kept on the blast itself are drawn on the same layer as those
            // attached to holes.
            foreach (SPTAsDrilled a in _Blast.AsDrilled) {
                PolylineClass hole = new PolylineClass(PolylineClassType.Polyline) { Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_AS_DRILLED_HOLES) };
                hole.CoordsList.Add(TunnelLine.TransformPoint(a.Coords));
                hole.CoordsList.Add(TunnelLine.TransformPoint(a.ToePt));
                _DataOwner.AddEntity(hole, false);
            }

            _DataOwner.UndoManager.AbortTransaction();
        }

        /// <summary>
        /// Writes a CSV with one header row, then one row for each profile pair from
        /// GetProfileTypePairs. Each row calls CalculateMetrics, which updates the metric values
        /// held by _TunnelScan. When the export ends, those values belong to the last pair rather
        /// than the pair chosen in the results panel.
        /// </summary>
        internal void ExportMetrics() {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(string.Format("{0},{1},{2},{3},{4},{5},{6},{7}", 
                strResources.stShell1, strResources.stShell2, strResources.stOverbreak, strResources.stUnderbreak,
                strResources.stSmoothness, strResources.stLongitudinal, strResources.stVolumeDifference, strResources.stVolumeDifferencePercent));

            foreach (ProfileTypePair p in GetProfileTypePairs()) {
                _TunnelScan.CalculateMetrics(p._Left, p._Right, _Blast);

                // Lengths are converted to the display unit and written to 2 decimals, the volume
                // difference to 1 decimal; the percentage is written without unit conversion.
                sb.AppendLine(string.Format("{0},{1},{2},{3},{4},{5},{6},{7}",
                    ProfileTypePair.SPTTunnelScanProfileTypeToString(p._Left), ProfileTypePair.SPTTunnelScanProfileTypeToString(p._Right),
                    UnitsMgr.Convert(_TunnelScan.OverbreakMetric, UnitType.Length).ToString("f2"),
                    UnitsMgr.Convert(_TunnelScan.UnderbreakMetric, UnitType.Length).ToString("f2"),
                    UnitsMgr.Convert(_TunnelScan.SmoothnessMetric, UnitType.Length).ToString("f2"),
                    UnitsMgr.Convert(_TunnelScan.LongitudinalVariation, UnitType.Length).ToString("f2"),
                    UnitsMgr.Convert(_TunnelScan.DeltaVolume, UnitType.Volume).ToString("f1"),
                    _TunnelScan.DeltaVolumePercent.ToString("f1")
                ));
            }

            // The rows are built before the save dialog is shown; when the user cancels, nothing
            // is written.
            using (SaveFileDialog fileDlg = new SaveFileDialog()) {
                fileDlg.DefaultExt = ".csv";
                fileDlg.Filter = Utilities.BuildFilter(strResources.stCsvFiles, "*.csv");

                if (fileDlg.ShowDialog(this) == DialogResult.OK)
                    System.IO.File.WriteAllText(fileDlg.FileName, sb.ToString());
            }
        }

        /// <summary>
        /// Builds a closed-looking four-point floor cutoff line. Its width is the profile's
        /// horizontal extent plus 1 on each side, its height is ScanHeightFromFloor plus the
        /// blast's tunnel-line Y offset, and its length runs from ScanCalcStart forward to minus
        /// ScanCalcEnd along the line's Z.
        /// </summary>
        private PolylineClass MakeFloor() {
            PolylineClass floor = new PolylineClass(PolylineClassType.Polyline) { Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_FLOOR_CUTOFF) };

            T3DRectPrism lineExtents = new T3DRectPrism();

            _Profile.GetExtents(lineExtents);

            // The extents are measured in view space, so they are first taken back into
            // tunnel-line space. Min and Max are used because the inverse transform may swap which
            // corner has the smaller X.
            Value minPt = TunnelLine.InvTransformPoint(lineExtents.MinPt);
            Value maxPt = TunnelLine.InvTransformPoint(lineExtents.MaxPt);

            // With X extents of -2.5 and 2.5, the floor runs from -3.5 to 3.5.
            double minX = Math.Min(minPt.X, maxPt.X) - 1;
            double maxX = Math.Max(minPt.X, maxPt.X) + 1;
            // With a scan height of 1.0 and a tunnel-line Y offset of 0.5, the floor sits at Y =
            // 1.5 in tunnel-line space.
            double offset = _Blast.UserSettings.ScanHeightFromFloor + _Blast.BlastCoordinates.TunnelLineOffset.Y;

            // The corners are built in tunnel-line space and transformed into view space, matching
            // the profile that was transformed in the Load handler.
            floor.CoordsList.AddRange(new T3DVector[] {
                TunnelLine.TransformPoint(new T3DVector(minX, offset, _Blast.UserSettings.ScanCalcStart)),
                TunnelLine.TransformPoint(new T3DVector(maxX, offset, _Blast.UserSettings.ScanCalcStart)),
                TunnelLine.TransformPoint(new T3DVector(maxX, offset, -_Blast.UserSettings.ScanCalcEnd)),
                TunnelLine.TransformPoint(new T3DVector(minX, offset, -_Blast.UserSettings.ScanCalcEnd))
            });

            return floor;
        }

        /// <summary>
        /// Syncs every enabled and checked state after a change: the grid button, the modified
        /// caption, and the tools and results controls, including the results combo that lists the
        /// pairs.
        /// </summary>
        private void UpdateEnableState() {
            // The grid button is a check button, so its Down state has to follow ShowGrid whenever
            // the grid is toggled.
            mnuViewGrid.Down = _DataOwner != null && glControl.ShowGrid;

            SetModified();

            ucTunnelScanTools1.UpdateEnableState();
            ucTunnelScanResults1.FillCombo();
            ucTunnelScanResults1.UpdateEnableState();
        }

        /// <summary>
        /// Used by the tools control to enable its section buttons. Design and As-drilled sections
        /// need at least one hole, while processing the blasted or shotcrete scan needs points
        /// imported into that scan.
        /// </summary>
        public bool GetEnableState(ScanButton btn) {
            switch (btn) {
                case ScanButton.AsDrilledSection:
                    return _Blast.HoleCount > 0;
                case ScanButton.DesignSection:
                    return _Blast.HoleCount > 0;
                case ScanButton.ProcessSection:
                    return _TunnelScan.BlastedScan.PointCount() > 0;
                case ScanButton.ShotcreteSection:
                    return _TunnelScan.ShotcreteScan.PointCount() > 0;
                default:
                    return true;
            }
        }

        /// <summary>
        /// A profile type takes part in comparisons only when the scan holds sections of that type.
        /// </summary>
        private bool CanShow(SPTTunnelScanProfileType profile) {
            return _TunnelScan.HasProfiles(profile);
        }

        /// <summary>
        /// Yields each unordered pair of profile types that both have sections. The earlier type in
        /// the fixed order below is always the left one. With Extruded, Designed and Blasted
        /// present, it yields Extruded/Designed, Extruded/Blasted and Designed/Blasted. As an
        /// iterator, it checks CanShow only when enumerated.
        /// </summary>
        internal IEnumerable<ProfileTypePair> GetProfileTypePairs() {

            SPTTunnelScanProfileType[] sorted = new SPTTunnelScanProfileType[] {
                SPTTunnelScanProfileType.Extruded,
                SPTTunnelScanProfileType.Designed,
                SPTTunnelScanProfileType.AsDrilled,
                SPTTunnelScanProfileType.Blasted,
                SPTTunnelScanProfileType.Shotcrete
            };

            // The outer loop stops one short of the end, because the last type can only ever be a
            // right-hand partner.
            for (int i = 0; i < sorted.Length - 1; i++)
                if (CanShow(sorted[i]))
                    for (int j = i + 1; j < sorted.Length; j++)
                        if (CanShow(sorted[j]))
                            yield return new ProfileTypePair(sorted[i], sorted[j]);
        }

        /// <summary>
        /// Redo the whole graphical output of the scan
        /// </summary>
        private void RedrawScreen() {
            PrepareScreenObjects();

            // Invalidating the layers before refreshing makes every attached view redraw the
            // rebuilt entity set.
            _DataOwner.LayerManager.Invalidate(SPInvalidationSet.INVLD_LAYERS);
            _DataOwner.RefreshViews();
        }

        /// <summary>
        /// Centres the orthographic plan view on the combined extents of the profile and the scan,
        /// and scales it to their diagonal. Reset orientation reuses it.
        /// </summary>
        private void SetupViewport() {
            T3DRectPrism lineExtents = new T3DRectPrism();

            // Both calls grow the same prism, so the view covers whichever is larger, the profile
            // or the scan data.
            _Profile.GetExtents(lineExtents);
            _TunnelScan.GetExtents(lineExtents);

            Value c = new Value();

            lineExtents.SetVectorToCentre(c);

            // An eye distance of 5000 lies well inside the 1 to 9999 clip range, so the scene is
            // not clipped in the orthographic view.
            glControl.Viewport.EyeDistance = 5000;
            glControl.Viewport.NearClipOrtho = 1;     //Z near
            glControl.Viewport.FarClipOrtho = 9999;     //Z far
            glControl.Z_COMPRESSION = 1;
            glControl.Viewport.WorldCentre = c;
            glControl.Viewport.WorldOrigin = glControl.Viewport.WorldOrigin;
            glControl.Viewport.SetViewPlanDown();
            // Extents running from 0,0,0 to 6,8,0 give an ortho scale of 10.
            glControl.Viewport.OrthoScale = T3DVector.Distance3D(lineExtents.MinPt, lineExtents.MaxPt);

            // After the viewport values change, the control has to rebuild its projection before
            // they take effect.
            glControl.SetupViewport();
            glControl.ProjectionChanged();
        }

        /// <summary>
        /// Hooked to AfterRender in the Load handler, so the legend is drawn over each finished
        /// frame.
        /// </summary>
        private void AfterRender(EVOpenGLControl gl) {
            SPTTunnelScanViewObj.DrawColourLegend(gl);
        }

        /// <summary>
        /// Sets the modified indictor correctly.
        /// </summary>
        private void SetModified() {
            // A null scan is treated as unmodified, which empties the caption.
            if (_TunnelScan != null && _TunnelScan.IsDirty)
                mnuStatusModified.Caption = strResources.stModified;
            else
                mnuStatusModified.Caption = "";
        }

        /// <summary>
        /// Sets the status line message.
        ///</summary>
        /// <param name="s">Status message text</param>
        private void SetStatus(string s) {
            mnuStatusStatus.Caption = s;
        }

        /// <summary>
        /// Sets the cursor position.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public void SetCoordinates(double x, double y, double z) {
            // ShowCoords gets a null first argument here; x, y and z are the real-world
            // coordinates passed from Notification.
            barLocationLabel.Caption = UIEditControlsMgr.ShowCoords(null, x, y, z);
            // Processes pending messages so the status bar repaints with the new coordinates while
            // the mouse is still moving.
            Application.DoEvents();
        }

        /// <summary>
        /// Sets _TransCheck as a side effect, so the Load and FormClosing handlers are skipped for
        /// the translation view; the form offers exactly one view.
        /// </summary>
        public int GetNumTranslationViews() {
            _TransCheck = true;
            return 1;
        }

        /// <summary>
        /// Shows the form without Execute; with _TransCheck set, no blast data is needed.
        /// </summary>
        public void ShowTranslationView(int view) {
            Show();
        }

        /// <summary>
        /// Only mouse real-coordinate messages are handled; every other notification is ignored.
        /// </summary>
        public void Notification(NotificationMessage anObject) {
            if (anObject is NotifyMouseRealCoords)
                SetCoordinates((anObject as NotifyMouseRealCoords).X, (anObject as NotifyMouseRealCoords).Y, (anObject as NotifyMouseRealCoords).Z);
        }

        /// <summary>
        /// Turns the camera to plan view but keeps the current centre and scale, unlike reset
        /// orientation.
        /// </summary>
        private void mnuViewPlanView_ItemClick(object sender, ItemClickEventArgs e) {
            glControl.SetViewPlanDown();
        }

        #region Displays

        /// <summary>
        /// Recentres and rescales through SetupViewport, then repaints at once instead of waiting
        /// for the next paint.
        /// </summary>
        private void mnuViewResetOrientation_ItemClick(object sender, ItemClickEventArgs e) {
            SetupViewport();
            glControl.RefreshViewImmediate();
        }

        #endregion

        #region Paint events

        /// <summary>
        /// The OpenGL control must have raised Load before painting or resizing; this flag opens
        /// those handlers.
        /// </summary>
        private void glControl_Load(object sender, EventArgs e) {
            _FormLoaded = true;

            glControl.SetupViewport();
        }

        /// <summary>
        /// Paint events that arrive before the GL control has loaded are dropped.
        /// </summary>
        private void glControl_Paint(object sender, PaintEventArgs e) {
            if (!_FormLoaded)
                return;

            glControl.DoPaint();
        }

        /// <summary>
        /// Resize events that arrive before the GL control has loaded are dropped; after that, the
        /// GL viewport is resized and a repaint is queued.
        /// </summary>
        private void glControl_Resize(object sender, EventArgs e) {
            if (!_FormLoaded)
                return;

            glControl.ResizeWindow();
            glControl.Invalidate();
        }

        #endregion

        private void MakeConnectedFacets(PolylineClass poly) {
            MakeConnectedFacets(poly.CoordsList);
        }

        private void MakeConnectedFacets(List<T3DVector> points) {
        }

        /// <summary>
        /// Common point importer.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="scan">Data object to place points in</param>
        /// <param name="pointLayer">Layer to place points onto</param>
        private void ImportDxf(string filename, ScanData scan, ILayer pointLayer) {
            bool doFacets;
            double tolerance;

            // Cancelling the options dialog ends the import with no change to the scan or the
            // entities.
            if (!frmDXFImportOptions.Execute(this, out doFacets, out tolerance))
                return;

            // Snapshot of the entities already present, so the loop below can tell which point
            // polylines the reader added.
            var existing = new List<BaseEntity>(_DataOwner.Entities());
            if (doFacets)
                SPDxfReader.ReadDXF(filename, _DataOwner, true, null, tolerance);
            else
                SPnetDxfReader.ReadDXF(filename, _DataOwner, true, false, null, out _, out _, out _, out _, tolerance);

            // Only the first points-only polyline the reader added is moved to the scan layer and
            // added to the scan. Any further point sets in the file stay where the reader placed
            // them and are not part of the scan.
            foreach (BaseEntity o in _DataOwner.Entities()) {
                if (o is PolylineClass && (o as PolylineClass).PolylineType == PolylineClassType.Points && !existing.Contains(o)) {
                    o.Layer = pointLayer;
                    scan.AddPoints((o as PolylineClass).CoordsList);
                    MakeConnectedFacets(o as PolylineClass);
                    break;
                }
            }

            // Refreshes the views even when no new point polyline was found, and updates enabled
            // states so the process buttons reflect the new point count.
            _DataOwner.RefreshViews();
            UpdateEnableState();
        }

        /// <summary>
        /// Same detection as the DXF import: entities present beforehand are snapshotted, and the
        /// first new points-only polyline is moved to pointLayer and added to the scan.
        /// </summary>
        private void ImportLAS(string filename, ScanData scan, ILayer pointLayer) {
            var existing = new List<BaseEntity>(_DataOwner.Entities());
            // The LAS importer opens its own dialog and adds entities straight to _DataOwner; when
            // it returns false, nothing is taken into the scan.
            if (SPImportLasFile.Execute(this, _DataOwner, "")) {
                foreach (BaseEntity o in _DataOwner.Entities()) {
                    if (o is PolylineClass && (o as PolylineClass).PolylineType == PolylineClassType.Points && !existing.Contains(o)) {
                        o.Layer = pointLayer;
                        scan.AddPoints((o as PolylineClass).CoordsList);
                        MakeConnectedFacets(o as PolylineClass);
                        break;
                    }
                }

                _DataOwner.RefreshViews();
            }

            // Runs whether or not the import succeeded.
            UpdateEnableState();
        }

        private void ImportE57(string filename, ScanData scan, ILayer pointLayer) {
            // As with the other imports, only the first points-only polyline the import added is
            // taken into the scan.
            var existing = new List<BaseEntity>(_DataOwner.Entities());
            // The E57 importer is given the chosen file name and adds its entities to _DataOwner;
            // when it returns false, nothing is taken into the scan.
            if (SPImportE57File.Execute(this, _DataOwner, filename)) {
                foreach (BaseEntity o in _DataOwner.Entities()) {
                    if (o is PolylineClass && (o as PolylineClass).PolylineType == PolylineClassType.Points && !existing.Contains(o)) {
                        o.Layer = pointLayer;
                        scan.AddPoints((o as PolylineClass).CoordsList);
                        MakeConnectedFacets(o as PolylineClass);
                        break;
                    }
                }

                _DataOwner.RefreshViews();
            }

            // Runs whether or not the import succeeded.
            UpdateEnableState();
        }

        /// <summary>
        /// Reads points through the text import dialog, then adds them as a single points polyline
        /// on pointLayer inside an undo transaction and appends them to the scan. Unlike the other
        /// importers, it zooms the view to fit everything afterwards.
        /// </summary>
        private void ImportTextFile(string filename, ScanData scan, ILayer pointLayer) {
            List<T3DVector> pts;

            // When the dialog is cancelled, nothing happens, not even an enabled-state update.
            if (frmTextImportDialog.ExecuteFile(this, filename, out pts)) {
                // The new polyline is marked for undo inside the transaction, so undoing the
                // import removes it from the view.
                _DataOwner.UndoManager.BeginTransaction(strResources.stImportPoints);

                PolylineClass p = new PolylineClass(PolylineClassType.Points) { Layer = pointLayer };
                p.CoordsList.AddRange(pts);
                _DataOwner.AddEntity(p, false);
                _DataOwner.UndoManager.MarkForAddUndo(p);
                MakeConnectedFacets(pts);

                _DataOwner.UndoManager.CommitTransaction();
                // The points are added to the scan after the commit and outside the undo
                // transaction.
                scan.AddPoints(p.CoordsList);

                _DataOwner.Invalidate(SPInvalidationSet.INVLD_ALL);
                _DataOwner.RefreshViews();
                glControl.ZoomAll();
                UpdateEnableState();
            }
        }

        #region Displays

        /// <summary>
        /// Toggles the grid, repaints at once, and re-syncs the grid check button through
        /// UpdateEnableState.
        /// </summary>
        private void mnuViewGrid_ItemClick(object sender, ItemClickEventArgs e) {
            glControl.ShowGrid = !glControl.ShowGrid;
            glControl.RefreshViewImmediate();
            UpdateEnableState();
        }

        #endregion

        #region Help

        /// <summary>
        /// Cancels the event so the default handling of the caption help button does not go ahead.
        /// </summary>
        private void frmEndPlaneGenerator_HelpButtonClicked(object sender, CancelEventArgs e) {
            e.Cancel = true;
        }

        private void frmEndPlaneGenerator_HelpRequested(object sender, HelpEventArgs hlpevent) {
        }

        #endregion Help

        #region Scan processing

        // Scan containing the section of the blast that has been blasted
        public void GetBlastedSections() {
            // Rebuilds the blasted face, profiles and shell as one undo transaction. The old
            // entities on the three blasted layers are deleted first, so a rerun replaces them
            // instead of adding to them.
            _DataOwner.UndoManager.BeginTransaction(strResources.stTunnelScanProcessScan);

            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_BLASTED_FACE).DeleteEntities(true);
            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_BLASTED_PROFILE).DeleteEntities(true);
            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_BLASTED_SHELL).DeleteEntities(true);

            // Slices the imported blasted points into profiles at the configured slice width and
            // fills BlastedScan.Face and BlastedSections, which are read below.
            _TunnelScan.GetScanData(_TunnelScan.BlastedScan, SPTTunnelScanProfileType.Blasted, _Blast.UserSettings.ScanSliceWidth);

            // A null Face means no triangulation was produced, and only then is the face surface
            // skipped.
            if (_TunnelScan.BlastedScan.Face != null) {
                var SurfaceLayer = new SPSurfaceClass(_DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_BLASTED_FACE))
                    { Delaunay = _TunnelScan.BlastedScan.Face, DisplayMode = SPSurfaceDisplayMode.Triangles };
                _DataOwner.AddEntity(SurfaceLayer, false);
                _DataOwner.UndoManager.MarkForAddUndo(SurfaceLayer);
            }

            foreach (SPTTunnelScanProfile s in _TunnelScan.BlastedSections) {
                
                PolylineClass PLine = new PolylineClass(PolylineClassType.Polyline) { Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_BLASTED_PROFILE) };
                PLine.CoordsList.AddRange(s.Profile);

                _DataOwner.AddEntity(PLine, false);
                _DataOwner.UndoManager.MarkForAddUndo(PLine);
            }

            var block = _TunnelScan.MakeSurface(_TunnelScan.BlastedSections);

            if (block != null) {
                block.DisplayMode = EVConnectedMesh.MeshDisplayMode.Rendered;
                block.Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_BLASTED_SHELL);
                _DataOwner.AddEntity(block, false);
                _DataOwner.UndoManager.MarkForAddUndo(block);
            }

            // Each added entity was marked for undo, so undoing this transaction removes the
            // rebuilt face, profiles and shell together.
            _DataOwner.UndoManager.CommitTransaction();
            _DataOwner.RefreshViews();

            ucTunnelScanResults1.RefreshVolumes(_TunnelScan, SPTTunnelScanProfileType.Blasted);
            // SetMetrics is called without CalculateMetrics first, so it shows whatever metric
            // values _TunnelScan holds at this point.
            ucTunnelScanResults1.SetMetrics(_TunnelScan);

            UpdateEnableState();
        }

        // Scan containing the section of the blast that has been shotcreted
        public void GetShotcreteSections() {
            // Mirrors GetBlastedSections for the shotcrete scan: old shotcrete face, profile and
            // shell entities are deleted, then rebuilt as one undo transaction.
            _DataOwner.UndoManager.BeginTransaction(strResources.stTunnelScanProcessShotcrete);

            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_SHOTCRETE_FACE).DeleteEntities(true);
            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_SHOTCRETE_PROFILE).DeleteEntities(true);
            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_SHOTCRETE_SHELL).DeleteEntities(true);

            // Slices the imported shotcrete points at the configured slice width and fills
            // ShotcreteScan.Face and ShotcreteSections.
            _TunnelScan.GetScanData(_TunnelScan.ShotcreteScan, SPTTunnelScanProfileType.Shotcrete, _Blast.UserSettings.ScanSliceWidth);

            if (_TunnelScan.ShotcreteScan.Face != null) {
                var SurfaceLayer = new SPSurfaceClass(_DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_SHOTCRETE_FACE))
                    { Delaunay = _TunnelScan.ShotcreteScan.Face, DisplayMode = SPSurfaceDisplayMode.Triangles };
                _DataOwner.AddEntity(SurfaceLayer, false);
                _DataOwner.UndoManager.MarkForAddUndo(SurfaceLayer);
            }

            foreach (SPTTunnelScanProfile s in _TunnelScan.ShotcreteSections) {

                PolylineClass PLine = new PolylineClass(PolylineClassType.Polyline) { Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_SHOTCRETE_PROFILE) };
                PLine.CoordsList.AddRange(s.Profile);

                _DataOwner.AddEntity(PLine, false);
                _DataOwner.UndoManager.MarkForAddUndo(PLine);
            }

            var block = _TunnelScan.MakeSurface(_TunnelScan.ShotcreteSections);

            if (block != null) {
                block.DisplayMode = EVConnectedMesh.MeshDisplayMode.Rendered;
                block.Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_SHOTCRETE_SHELL);
                _DataOwner.AddEntity(block, false);
                _DataOwner.UndoManager.MarkForAddUndo(block);
            }

            _DataOwner.UndoManager.CommitTransaction();
            _DataOwner.RefreshViews();

            ucTunnelScanResults1.RefreshVolumes(_TunnelScan, SPTTunnelScanProfileType.Shotcrete);
            ucTunnelScanResults1.SetMetrics(_TunnelScan);

            UpdateEnableState();
        }

        // Scan containing the section of the blast as it was designed
        public void GetDesignSections() {
            // Rebuilds both the extruded sections, taken from the blast profile, and the designed
            // sections, taken from the holes, and draws their profiles and shells in one undo
            // transaction.
            _DataOwner.UndoManager.BeginTransaction(strResources.stScanCreateDesigned);

            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_DESIGN_PROFILE).DeleteEntities(true);
            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_DESIGN_SHELL).DeleteEntities(true);

            // Extruded sections depend only on the blast profile and slice width, and they are
            // computed first, before the designed sections.
            _TunnelScan.GetExtrudedSections(Blast.Profile, _Blast.UserSettings.ScanSliceWidth);
            // Designed sections are derived from the blast's holes at the same slice width.
            _TunnelScan.GetDesignSections(_Blast.Holes(), _Blast.UserSettings.ScanSliceWidth);

            foreach (SPTTunnelScanProfile s in _TunnelScan.ExtrudedSections) {

                PolylineClass PLine = new PolylineClass(PolylineClassType.Polyline) { Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_EXTRUDED_PROFILE) };
                PLine.CoordsList.AddRange(s.Profile);

                _DataOwner.AddEntity(PLine, false);
                _DataOwner.UndoManager.MarkForAddUndo(PLine);
            }

            foreach (SPTTunnelScanProfile s in _TunnelScan.DesignedSections) {

                PolylineClass PLine = new PolylineClass(PolylineClassType.Polyline) { Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_DESIGN_PROFILE) };
                PLine.CoordsList.AddRange(s.Profile);

                _DataOwner.AddEntity(PLine, false);
                _DataOwner.UndoManager.MarkForAddUndo(PLine);
            }

            // The extruded shell goes on its own layer, separate from the designed shell built
            // next.
            var block = _TunnelScan.MakeSurface(_TunnelScan.ExtrudedSections);

            if (block != null) {
                block.Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_EXTRUDED_SHELL);
                block.DisplayMode = EVConnectedMesh.MeshDisplayMode.Rendered;
                _DataOwner.AddEntity(block, false);
                _DataOwner.UndoManager.MarkForAddUndo(block);
            }
            // Reuses the variable for the designed shell; it stays null when there are no designed
            // sections.
            block = _TunnelScan.MakeSurface(_TunnelScan.DesignedSections);


            if (block != null) {
                block.Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_DESIGN_SHELL);
                block.DisplayMode = EVConnectedMesh.MeshDisplayMode.Rendered;
                _DataOwner.AddEntity(block, false);
                _DataOwner.UndoManager.MarkForAddUndo(block);
            }

            _DataOwner.UndoManager.CommitTransaction();
            _DataOwner.RefreshViews();

            // Both affected volume lists are refreshed; metrics are not recalculated here.
            ucTunnelScanResults1.RefreshVolumes(_TunnelScan, SPTTunnelScanProfileType.Designed);
            ucTunnelScanResults1.RefreshVolumes(_TunnelScan, SPTTunnelScanProfileType.Extruded);

            UpdateEnableState();
        }

        // Scan containing the sections as they were drilled
        public void GetAsDrilledSections() {
            // Rebuilds the as-drilled sections, profiles and shell in one undo transaction, after
            // deleting the old as-drilled profile and shell entities.
            _DataOwner.UndoManager.BeginTransaction(strResources.stScanCreateDrilled);

            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_AS_DRILLED_PROFILE).DeleteEntities(true);
            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_AS_DRILLED_SHELL).DeleteEntities(true);

            // Uses the blast's as-drilled hole set, the slice width and the section smoothness
            // setting.
            _TunnelScan.GetAsDrilledSections(_Blast.TunnelScanAsDrilledHoles(), _Blast.UserSettings.ScanSliceWidth, _Blast.UserSettings.ScanSectionSmoothness);

            foreach (SPTTunnelScanProfile s in _TunnelScan.AsDrilledSections) {
                PolylineClass PLine = new PolylineClass(PolylineClassType.Polyline) { Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_AS_DRILLED_PROFILE) };
                PLine.CoordsList.AddRange(s.Profile);

                _DataOwner.AddEntity(PLine, false);
                _DataOwner.UndoManager.MarkForAddUndo(PLine);
            }

            var block = _TunnelScan.MakeSurface(_TunnelScan.AsDrilledSections);

            if (block != null) {
                block.DisplayMode = EVConnectedMesh.MeshDisplayMode.Rendered;
                block.Layer = _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_AS_DRILLED_SHELL);
                _DataOwner.AddEntity(block, false);
                _DataOwner.UndoManager.MarkForAddUndo(block);
            }

            _DataOwner.UndoManager.CommitTransaction();
            _DataOwner.RefreshViews();

            ucTunnelScanResults1.RefreshVolumes(_TunnelScan, SPTTunnelScanProfileType.AsDrilled);

            UpdateEnableState();
        }

        /// <summary>
        /// Drops every computed section, then deletes the profile, face and shell entities of all
        /// five types. This happens outside any undo transaction, and imported point layers are
        /// kept. Extruded sections are then regenerated, because they depend only on the blast
        /// profile and slice width, so the design reference stays available.
        /// </summary>
        public void ClearSections() {
            _TunnelScan.ClearSections();

            // These deletions pass false, unlike the true passed by the Get...Sections methods
            // inside their undo transactions.
            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_EXTRUDED_PROFILE).DeleteEntities(false);
            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_DESIGN_PROFILE).DeleteEntities(false);
            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_AS_DRILLED_PROFILE).DeleteEntities(false);
            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_BLASTED_PROFILE).DeleteEntities(false);
            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_SHOTCRETE_PROFILE).DeleteEntities(false);

            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_BLASTED_FACE).DeleteEntities(false);
            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_SHOTCRETE_FACE).DeleteEntities(false);

            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_EXTRUDED_SHELL).DeleteEntities(false);
            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_DESIGN_SHELL).DeleteEntities(false);
            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_AS_DRILLED_SHELL).DeleteEntities(false);
            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_BLASTED_SHELL).DeleteEntities(false);
            _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_SHOTCRETE_SHELL).DeleteEntities(false);

            // Marks the entity owner dirty; the scan's own flag, which drives the modified caption
            // and the save prompt, is not set here.
            _DataOwner.IsDirty = true;
            _DataOwner.RefreshViews();

            ucTunnelScanResults1.ClearVolumes();
            // Rebuilt straight after the clear, so the extruded volume list is never left empty.
            _TunnelScan.GetExtrudedSections(_Blast.Profile, _Blast.UserSettings.ScanSliceWidth);
            ucTunnelScanResults1.RefreshVolumes(_TunnelScan, SPTTunnelScanProfileType.Extruded);

            UpdateEnableState();
        }

        /// <summary>
        /// Applies the settings dialog's answers in a fixed order: clear, reprocess, recalculate,
        /// redraw. Reprocessing also clears, because both depend on the calculation window, which
        /// is reset after the clear.
        /// </summary>
        private void mnuMainSettings_ItemClick(object sender, ItemClickEventArgs e) {

            bool shouldClear, shouldReprocess, shouldReclaculate, shouldRedraw;

            // The dialog reports through four flags what the settings change needs; when it is
            // cancelled, nothing is done.
            if (frmTunnelScanSettings.Execute(this, _Blast, out shouldClear, out shouldReclaculate, out shouldReprocess, out shouldRedraw)) {
                // After a clear, the scan's calculation endpoints are reset from the new
                // ScanCalcStart and ScanCalcEnd settings.
                if (shouldClear || shouldReprocess) {
                    ClearSections();
                    _TunnelScan.SetCalcEndpoints(_Blast.UserSettings.ScanCalcStart, _Blast.UserSettings.ScanCalcEnd);
                }

                // Also drops the blasted section data and its profile and face entities, so the
                // blasted scan has to be processed again with the new settings.
                if (shouldReprocess) {
                    _TunnelScan.ClearSection(SPTTunnelScanProfileType.Blasted);
                    _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_BLASTED_PROFILE).DeleteEntities(false);
                    _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_BLASTED_FACE).DeleteEntities(false);
                    ucTunnelScanResults1.RefreshVolumes(_TunnelScan, SPTTunnelScanProfileType.Blasted);
                    // Refreshes the BlastedTotal list as well, which only this path updates.
                    ucTunnelScanResults1.RefreshVolumes(_TunnelScan, SPTTunnelScanProfileType.BlastedTotal);
                }

                // Recalculates for the pair currently selected in the results panel, then rebuilds
                // every screen entity, since PrepareScreenObjects clears and re-adds them all.
                if (shouldReclaculate) {
                    _TunnelScan.CalculateMetrics(ucTunnelScanResults1.GetLeftType(), ucTunnelScanResults1.GetRightType(), _Blast);
                    ucTunnelScanResults1.SetMetrics(_TunnelScan);
                    PrepareScreenObjects();
                }

                // Refreshes the volume lists for all five profile types.
                if (shouldRedraw) {
                    ucTunnelScanResults1.RefreshVolumes(_TunnelScan, SPTTunnelScanProfileType.AsDrilled);
                    ucTunnelScanResults1.RefreshVolumes(_TunnelScan, SPTTunnelScanProfileType.Blasted);
                    ucTunnelScanResults1.RefreshVolumes(_TunnelScan, SPTTunnelScanProfileType.Designed);
                    ucTunnelScanResults1.RefreshVolumes(_TunnelScan, SPTTunnelScanProfileType.Extruded);
                    ucTunnelScanResults1.RefreshVolumes(_TunnelScan, SPTTunnelScanProfileType.Shotcrete);
                }

                // Runs on every accepted settings change, even when every flag is false.
                _DataOwner.IsDirty = true;
                _DataOwner.RefreshViews();
            }
        }

        #endregion

        /// <summary>
        /// Builds the report from the scan's report data under the scan's fixed report name.
        /// </summary>
        private void mnuMainPrintReport_ItemClick(object sender, ItemClickEventArgs e) {
            SPTReporting reporter = new SPTReporting();
            reporter.DoTunnelScanReport(_Blast, _TunnelScan.ReportData(), SPTTunnelScan.REPORT_NAME);
        }

        /// <summary>
        /// Computes the metrics for the given pair, then shows them; the Load handler uses Extruded
        /// against Designed.
        /// </summary>
        public void RecalculateMetrics(SPTTunnelScanProfileType type1, SPTTunnelScanProfileType type2) {
            _TunnelScan.CalculateMetrics(type1, type2, _Blast);
            ucTunnelScanResults1.SetMetrics(_TunnelScan);
        }

        /// <summary>
        /// Shows the layer manager panel again after it has been closed or hidden.
        /// </summary>
        private void mnuViewLayerManager_ItemClick(object sender, ItemClickEventArgs e) {
            dockLayerManager.Visibility = DockVisibility.Visible;
        }

        /// <summary>
        /// Shows the volumes panel, which holds the results and tools controls, again after it has
        /// been closed or hidden.
        /// </summary>
        private void mnuViewVolumes_ItemClick(object sender, ItemClickEventArgs e) {
            dockVolumes.Visibility = DockVisibility.Visible;
        }

        /// <summary>
        /// Imports a point file into the blasted scan on the blasted points layer. The importer is
        /// picked by file extension.
        /// </summary>
        private void mnuImportTunnelScan_ItemClick(object sender, ItemClickEventArgs e) {
            string filename, ext;

            using (OpenFileDialog fileDlg = new OpenFileDialog()) {
                fileDlg.Filter = Utilities.BuildFilterAllFiles(strResources.st3DFile, new string[] { "*.TXT", "*.CSV", "*.LAS", "*.DXF", "*.E57" });
                fileDlg.InitialDirectory = AppUtils.UserData.asString("Files/LastFilePath", "");
                fileDlg.RestoreDirectory = true;

                if (fileDlg.ShowDialog(this) != DialogResult.OK)
                    return;

                filename = fileDlg.FileName;
            }

            // The extension is lower-cased and matched with Contains in the order e57, dxf, las.
            // Anything else, including .txt and .csv, goes to the text importer.
            ext = System.IO.Path.GetExtension(filename).ToLower();

            // The chosen importer gets the target scan and layer, so the same code serves both the
            // blasted and the shotcrete import.
            if (ext.Contains("e57"))
                ImportE57(filename, _TunnelScan.BlastedScan, _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_BLASTED_POINTS));
            else if (ext.Contains("dxf"))
                ImportDxf(filename, _TunnelScan.BlastedScan, _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_BLASTED_POINTS));
            else if (ext.Contains("las"))
                ImportLAS(filename, _TunnelScan.BlastedScan, _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_BLASTED_POINTS));
            else
                ImportTextFile(filename, _TunnelScan.BlastedScan, _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_BLASTED_POINTS));
        }

        /// <summary>
        /// Same as the blasted import, but the points go into the shotcrete scan and onto the
        /// shotcrete points layer.
        /// </summary>
        private void mnuImportAfterShotcrete_ItemClick(object sender, ItemClickEventArgs e) {
            string filename, ext;

            using (OpenFileDialog fileDlg = new OpenFileDialog()) {
                fileDlg.Filter = Utilities.BuildFilterAllFiles(strResources.st3DFile, new string[] { "*.TXT", "*.CSV", "*.LAS", "*.DXF", "*.E57" });
                fileDlg.InitialDirectory = AppUtils.UserData.asString("Files/LastFilePath", "");
                fileDlg.RestoreDirectory = true;

                if (fileDlg.ShowDialog(this) != DialogResult.OK)
                    return;

                filename = fileDlg.FileName;
            }

            ext = System.IO.Path.GetExtension(filename).ToLower();

            if (ext.Contains("e57"))
                ImportE57(filename, _TunnelScan.ShotcreteScan, _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_SHOTCRETE_POINTS));
            else if (ext.Contains("dxf"))
                ImportDxf(filename, _TunnelScan.ShotcreteScan, _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_SHOTCRETE_POINTS));
            else if (ext.Contains("las"))
                ImportLAS(filename, _TunnelScan.ShotcreteScan, _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_SHOTCRETE_POINTS));
            else
                ImportTextFile(filename, _TunnelScan.ShotcreteScan, _DataOwner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_SHOTCRETE_POINTS));
        }

        /// <summary>
        /// Records analytics and a session log line for every click on a named plain BarButtonItem
        /// in the bar manager.
        /// </summary>
        private void barManager1_ItemClick(object sender, ItemClickEventArgs e) {
            // The exact-type test leaves out sub-menus, static status items and any class derived
            // from BarButtonItem; items with an empty name are skipped too.
            if (e.Item.GetType() == typeof(BarButtonItem) && !string.IsNullOrEmpty(e.Item.Name))
            {
                // The tracking key combines the form name and item name, for example
                // "frmTunnelScan.mnuViewGrid".
                AnalyticsService.Instance.TrackItemClick(this, $"frmTunnelScan.{e.Item.Name}", typeof(BarButtonItem));
                AppUtils.LogSession("Menu item: " + e.Item.Name);
            }
        }
    }
}
