/*
 * Lets the user pick a blast from a project tree and compare two scan profile types of that
 * blast's scan, shown both as a 2D heat map and as a textured 3D mesh in an OpenGL view. Execute
 * assigns the project before the modal dialog opens, because the Load handler does nothing without
 * it. Load wires the tool manager and OpenGL viewer, sets the tunnel baseline, then fills the tree
 * and the metrics combo. A change of tree focus goes through ChangeBlast, and a change of combo
 * selection goes through its handler; both recompute the shared heat map data and then call
 * SetScan3D. SetScan3D rebuilds the 3D entities and renders the heat map into a bitmap used as the
 * mesh texture.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Controls;
using Galmevo.SPTunnels.Entities;
using QuateLio;

namespace Galmevo.SPTunnels.Forms
{
    public partial class frmScanContourPlot : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Show the dialog box
        /// </summary>
        /// <param name="parent">parent window (can be null)</param>
        /// <param name="project">Project</param>
        /// <returns>True if OK was pressed</returns>
        public static bool Execute(IWin32Window parent, SPTProject project)
        {
            // The using block disposes the form once the modal dialog returns, whatever its
            // result.
            using (frmScanContourPlot form = new frmScanContourPlot())
            {
                // This must be set before ShowDialog, because the Load handler returns early when
                // the project is null.
                form._Project = project;

                DialogResult result = form.ShowDialog(parent);
                // Only an OK result gives true; Cancel, closing the window or any other result
                // gives false.
                if (result == DialogResult.OK)
                    return true;

                return false;
            }
        }

        #region Private Fields

        /// <summary>
        /// The root and folder tags are negative so they can never match a blast tag, since blast
        /// tags are list indices starting at 0.
        /// </summary>
        private const int ROOT_NODE = -1;
        private const int BLASTS_NODE = -2;
        /// <summary>
        /// This is the fixed pixel size of the texture bitmap rendered from the heat map for the 3D
        /// mesh, whatever the size of the on-screen control.
        /// </summary>
        private const int BITMAP_WIDTH = 256;
        private const int BITMAP_HEIGHT = 256;

        private SPTProject _Project;
        private BlastSummary _SelectedBlast;
        private SPTTunnelScan _SelectedScan;
        /// <summary>
        /// One object is shared three ways: it is the heat map control's Data, it is the source for
        /// the texture bitmap, and it answers the mesh's texture-coordinate callback.
        /// </summary>
        private SPTScanContourPlotOwner _HeatMapControlData = new SPTScanContourPlotOwner();
        /// <summary>
        /// The form owns this bitmap. It is disposed before each replacement and again when the
        /// form closes.
        /// </summary>
        private Bitmap _HeatmapImage;
        private ToolManager _ToolManager = new ToolManager();
        private ScanContourOpenGLOwner _DataOwner = new ScanContourOpenGLOwner();
        private PolylineClass _TrackingLine;
        /// <summary>
        /// This is the distance along the tracking line where the 3D view is centred. It comes from
        /// the selected blast's coordinates, or is 0 when no blast is selected.
        /// </summary>
        private double _AtDistance = 0;
        /// <summary>
        /// This guard stops the combo's SelectedIndexChanged handler from rebuilding anything while
        /// the code itself sets the selection.
        /// </summary>
        private bool _ThisChangeValue = false;
        /// <summary>
        /// GetNumTranslationViews sets this, so Load skips all setup when the form is shown only
        /// for string extraction.
        /// </summary>
        private bool _TransCheck = false;
        /// <summary>
        /// The GL control's Paint and Resize handlers do nothing until its Load has run, or once
        /// closing has begun.
        /// </summary>
        private bool _FormLoaded;
        private bool _FormClosing;
        private UserInterfacePrefsMgr _UIPrefs;

        #endregion

        #region Constructor and Events

        /// <summary>
        /// Constructor
        /// </summary>
        public frmScanContourPlot()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Window loading - set up everything
        /// </summary>
        private void frmScanContourPlot_Load(object sender, EventArgs e)
        {
            // For stringtable generation - don't run the dialog, just return
            if (_TransCheck || _Project == null)
                return;

            // Only the window position is restored and saved, not its size.
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionOnly);

            // Need to do this to size the tab pages properly
            for (int idx = 0; idx < xtraTabControl1.TabPages.Count; idx++)
                xtraTabControl1.SelectedTabPageIndex = idx;
            // Selecting each page in turn forces every page to lay out. Returning to index 0
            // leaves the heat map tab showing.
            xtraTabControl1.SelectedTabPageIndex = 0;

            // Setup for localisation
            heatMapControl1.YAxisText = string.Format(Properties.strResources.stScanContourYAxis, UnitsMgr.UnitStr(UnitType.Length));

            // Initialise the tools
            NotificationMgr.RegisterObserver(_ToolManager);
            // The tool manager needs the view, bar manager, form and entity owner before the tools
            // are added and their button states are set.
            _ToolManager.EditView = glControl1;
            _ToolManager._BarManager = barManager1;
            _ToolManager._ParentForm = this;
            glControl1.ToolManager = _ToolManager;
            _ToolManager.EntityOwner = _DataOwner;
            SetAllTools();
            _ToolManager.SetStates();

            glControl1.Perspective = false;
            glControl1.TunnelsMode = false;
            glControl1.Zoomable = ZoomMode.Full;

            // Setup the OpenGL viewer
            glControl1.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");
            glControl1.Origin = new T3DVector(0, 0, 0);
            // The owner and the view are linked both ways: the control gets its data owner, and
            // the owner registers the control as a view to refresh.
            glControl1.DataOwner = _DataOwner;
            _DataOwner.AttachView(glControl1);

            // Setup the tunnel baseline
            SetBaseline(_Project.TunnelLineEntity);

            // The tree only lists blasts here. No blast is selected until a blast node gets focus,
            // which runs ChangeBlast.
            FillTree();
            // FillCombo selects the first pair with its guard set, so no surface is built before
            // heat map data exists.
            FillCombo();

            // This sets the property on the heat map
            heatMapControl1.Data = _HeatMapControlData;

            UpdateEnableState();
        }

        /// <summary>
        /// Form closing - clean up
        /// </summary>
        private void frmScanContourPlot_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The flag is set first so that Paint and Resize events raised during teardown no
            // longer call into the GL control.
            _FormClosing = true;

            if (_HeatmapImage != null)
                _HeatmapImage.Dispose();

            _UIPrefs.Save();
        }

        /// <summary>
        /// Setups the tools for the gl control 
        /// </summary>
        private void SetAllTools()
        {
            // The popup menu is given to the tool manager before the tools are added.
            _ToolManager.ContextMenu = popupMenuTools;

            // Each tool is bound to its bar button. The dimension tool also gets the owner's
            // dimensions layer, while the plain measurement tool does not.
            _ToolManager.AddTool(new SelectTool(mnuEVSelectTool));
            _ToolManager.AddTool(new MeasurementTool(mnuMeasureTool, false));
            _ToolManager.AddTool(new MeasurementTool(mnuDimensionTool, true, _DataOwner.LayerManager.LayerByID(ScanContourOpenGLOwner.LAYER_DIMENSIONS)));
            _ToolManager.AddTool(new EVZoomTool(mnuZoomTool));
            _ToolManager.AddTool(new EVRotate3DTool(mnu3DRotateTool));
            _ToolManager.AddTool(new EVPanTool(mnuPanTool));
            _ToolManager.AddTool(new EVRotateViewsTool(mnuRotateViewsTool));
            _ToolManager.AddTool(new EVZoomInTool(mnuZoomInTool));
            _ToolManager.AddTool(new EVZoomOutTool(mnuZoomOutTool));
            _ToolManager.AddTool(new EVUndoZoomTool(mnuUndoZoomTool));
            _ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));

            // The select tool is both the fallback tool and the active tool when the form opens.
            _ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuEVSelectTool);
            _ToolManager.CurrentTool = _ToolManager.DefaultTool;
        }

        /// <summary>
        /// Updates the enabled state of the buttons (and the OpenGL control)
        /// </summary>
        private void UpdateEnableState()
        {
        }

        /// <summary>
        /// Assumes that the viewport has already been set up once before. This function sets up the OpenGL viewport at the tracking position
        /// </summary>
        private void SetupViewport()
        {
            //  Don't do anything if not setup yet
            if (glControl1.Viewport == null || _SelectedScan == null)
                return;

            // The view is re-aimed at the point _AtDistance along the baseline before the viewport
            // is rebuilt.
            SetTrackingAngles();

            // This forces an update rather than just fit all
            glControl1.Viewport.WorldOrigin = glControl1.Viewport.WorldOrigin;

            // The viewport is rebuilt and the projection recomputed so the new centre, eye angles
            // and up vector take effect.
            glControl1.SetupViewport();
            glControl1.ProjectionChanged();
        }
        #endregion

        #region Combo box

        /// <summary>
        /// A fresh menu is built on each right-click, so its check marks reflect the current colour
        /// provider. Either item regenerates the 3D texture through SetScan3D.
        /// </summary>
        private DevExpress.Utils.Menu.DXPopupMenu MakeHeatmapMenu()
        {
            DevExpress.Utils.Menu.DXPopupMenu popup = new DevExpress.Utils.Menu.DXPopupMenu();

            popup.Items.Add(new DevExpress.Utils.Menu.DXMenuCheckItem(
                        Properties.strResources.stHeatmapRainbow,
                        heatMapControl1.ColourProvider == ColourProviderType.Rainbow,
                        null,
                        RainbowColoursClick));
            popup.Items.Add(new DevExpress.Utils.Menu.DXMenuCheckItem(
                        Properties.strResources.stHeatmapSaturation,
                        heatMapControl1.ColourProvider == ColourProviderType.Saturation,
                        null,
                        SaturationLevelsClick));

            return popup;
        }

        /// <summary>
        /// Get the selected left type
        /// </summary>
        /// <returns></returns>
        private SPTTunnelScanProfileType GetLeftType()
        {
            // Combo items wrap a ProfileTypePair. With no selection this returns None instead of
            // throwing.
            ListItemHelper<ProfileTypePair> helper = comboMetrics.SelectedItem as ListItemHelper<ProfileTypePair>;
            if (helper == null)
                return SPTTunnelScanProfileType.None;

            return helper.Payload._Left;
        }

        /// <summary>
        /// Get the selected right type
        /// </summary>
        private SPTTunnelScanProfileType GetRightType()
        {
            ListItemHelper<ProfileTypePair> helper = comboMetrics.SelectedItem as ListItemHelper<ProfileTypePair>;
            if (helper == null)
                return SPTTunnelScanProfileType.None;

            // The right type of the pair only feeds ResetSurface. Only the left type picks the 3D
            // geometry in SetScan3D.
            return helper.Payload._Right;
        }

        private void comboMetrics_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This returns while FillCombo sets the initial index.
            if (_ThisChangeValue)
                return;

            // Without a scan the heat map data is left as it was. The control is still refreshed
            // and the 3D view rebuilt.
            if (_SelectedScan != null)
                _HeatMapControlData.ResetSurface(_SelectedScan, GetLeftType(), GetRightType(), _SelectedBlast);

            heatMapControl1.Refresh();
            SetScan3D();
        }

        private void RainbowColoursClick(object sender, EventArgs e)
        {
            // SetScan3D renders a new texture bitmap, so the 3D mesh picks up the new colour
            // scheme as well.
            heatMapControl1.ColourProvider = ColourProviderType.Rainbow;
            SetScan3D();
        }

        private void SaturationLevelsClick(object sender, EventArgs e)
        {
            heatMapControl1.ColourProvider = ColourProviderType.Saturation;
            SetScan3D();
        }

        /// <summary>
        /// Fills the metrics combo box
        /// </summary>
        private void FillCombo()
        {
            // The order of this array fixes which type of each pair is on the left and which is on
            // the right.
            SPTTunnelScanProfileType[] comboTypes = new SPTTunnelScanProfileType[]
            {
                SPTTunnelScanProfileType.Extruded,
                SPTTunnelScanProfileType.Designed,
                SPTTunnelScanProfileType.AsDrilled,
                SPTTunnelScanProfileType.Blasted,
                SPTTunnelScanProfileType.Shotcrete
            };


            // Each type is paired with every later type, so five types give 4+3+2+1 = 10 entries.
            // The first entry is Extruded against Designed, and the earlier type is always the
            // left one.
            for (int idx = 0; idx < comboTypes.Length - 1; idx++)
            {
                for (int idx2 = idx + 1; idx2 < comboTypes.Length; idx2++)
                {
                    comboMetrics.Properties.Items.Add(new ListItemHelper<ProfileTypePair>(
                        string.Format("{0} v. {1}", ProfileTypePair.SPTTunnelScanProfileTypeToString(comboTypes[idx]),
                        ProfileTypePair.SPTTunnelScanProfileTypeToString(comboTypes[idx2])),
                        new ProfileTypePair(comboTypes[idx], comboTypes[idx2])));
                }
            }

            // The guard keeps the handler from building a surface during setup, before the heat
            // map data has been attached.
            _ThisChangeValue = true;
            comboMetrics.SelectedIndex = 0;
            _ThisChangeValue = false;
        }
        #endregion

        #region Tree
        /// <summary>
        /// Fills the project tree view
        /// </summary>
        private void FillTree()
        {
            // Both loading calls are paired through finally, so the early return for a null
            // project still ends the unbound load.
            treeList1.BeginUnboundLoad();
            try
            {
                treeList1.ClearNodes();

                if (_Project == null)
                    return;

                string sProject = string.IsNullOrEmpty(_Project.FileHeader.Title) ? Properties.strResources.stProject : _Project.FileHeader.Title;
                // The tree has three levels. Level 0 is the project, tagged -1. Level 1 is the
                // blasts folder, tagged -2. Level 2 holds one node per blast, tagged with its
                // index in _Project.Blasts.
                DevExpress.XtraTreeList.Nodes.TreeListNode node1 = treeList1.AppendNode(new string[] { sProject }, null, ROOT_NODE);
                DevExpress.XtraTreeList.Nodes.TreeListNode node2 = treeList1.AppendNode(new string[] { Properties.strResources.stProjectBlasts }, node1, BLASTS_NODE);

                int idx = 0;
                foreach (BlastSummary blast in _Project.Blasts)
                {
                    DevExpress.XtraTreeList.Nodes.TreeListNode node3 = treeList1.AppendNode(new string[] { blast._Name }, node2, idx);
                    idx++;
                }

                node1.Expanded = true;
                node2.Expanded = true;
            }
            finally
            {
                treeList1.EndUnboundLoad();
            }
        }

        /// <summary>
        /// The current item on the tree was changed. We use the level 2 selections (blasts)
        /// </summary>
        private void treeList1_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            // A level 2 node is a blast node
            if (e.Node.Level == 2)
            {
                // The tag is read back as an index into _Project.Blasts. The range check skips any
                // tag that falls outside the current list.
                int id = (int)e.Node.Tag;

                if (id >= 0 && id < _Project.Blasts.Count)
                    ChangeBlast(_Project.Blasts[id]);
            }
            else
                ChangeBlast(null);

            UpdateEnableState();
        }

        /// <summary>
        /// Sets the current blast to a new one 
        /// </summary>
        /// <param name="blast"></param>
        private void ChangeBlast(BlastSummary blast)
        {
            // If the same blast object is focused again, nothing is rebuilt.
            if (_SelectedBlast == blast)
                return;
            _SelectedBlast = blast;

            // Get the scan and apply the tunnel and Blast coordinates
            if (_SelectedBlast == null)
                _SelectedScan = null;
            else
            {
                // The scan is looked up by the blast's GUID. If no entity is found, the selected
                // scan is null.
                SPTTunnelScanEntity entity = _Project.GetScan(_SelectedBlast._Guid);
                _SelectedScan = entity == null ? null : entity.Scan;

                if (_SelectedScan != null)
                    _SelectedScan.SetCoordinates(_Project.TunnelCoordinates, _SelectedBlast._Coordinates);
            }

            // This runs even when the scan is null, so the heat map data follows every change of
            // selection.
            _HeatMapControlData.ResetSurface(_SelectedScan, GetLeftType(), GetRightType(), _SelectedBlast);
            heatMapControl1.Refresh();

            // This distance is what later centres the 3D view on the blast's position along the
            // tunnel.
            _AtDistance = _SelectedBlast == null ? 0 : _SelectedBlast._Coordinates.DistanceAlongLine;

            SetScan3D();

            // The legend panel is repainted so it matches the refreshed heat map.
            panelControl2.Refresh();
        }

        /// <summary>
        /// The mesh calls this back for each vertex to map a 3D point to texture coordinates in the
        /// heat map bitmap. The bool result comes straight from the heat map data.
        /// </summary>
        private bool GetTextureCoords(T3DVector p, out float x, out float y)
        {
            return _HeatMapControlData.GetTextureCoords(p, out x, out y);
        }

        /// <summary>
        /// Set up the 3D surface mesh and wireframe
        /// </summary>
        private void SetScan3D()
        {
            // Old entities are cleared before any early return, and empty starts true. A missing
            // scan, invalid data or an empty collection therefore ends in the finally block with
            // the no-data flag set.
            _DataOwner.ClearEntities();
            bool empty = true;

            try
            {
                if (_SelectedScan == null || !_HeatMapControlData.ValidData)
                    return;

                // Get the left profile collection based on the metric type
                List<SPTTunnelScanProfile> collection = _SelectedScan.GetCollection(GetLeftType());
                if (collection == null || collection.Count == 0)
                    return;

                // A transaction is opened before the entities are added and aborted afterwards,
                // rather than committed.
                _DataOwner.UndoManager.BeginTransaction("");

                // Create the surface from all of the collection
                EVConnectedMesh surfaceTri = _SelectedScan.MakeSurface(collection);

                if (surfaceTri != null)
                {
                    // The previous mesh was already removed by ClearEntities, so the old bitmap is
                    // disposed before it is replaced.
                    if (_HeatmapImage != null)
                        _HeatmapImage.Dispose();

                    // The texture is taken from the heat map control's current colour provider and
                    // the shared data, at 256 by 256 pixels.
                    _HeatmapImage = heatMapControl1.GetBitmap(new Size(BITMAP_WIDTH, BITMAP_HEIGHT), _HeatMapControlData);
                    surfaceTri.Layer = _DataOwner.LayerManager.LayerByID(ScanContourOpenGLOwner.LAYER_SHELL);
                    surfaceTri.DisplayMode = EVConnectedMesh.MeshDisplayMode.Rendered | EVConnectedMesh.MeshDisplayMode.Texture;
                    surfaceTri.TextureImage = _HeatmapImage;
                    surfaceTri.GetTextureFunction = GetTextureCoords;
                    _DataOwner.AddEntity(surfaceTri, false);
                    empty = false;
                }

                // Just for the extruded profile, add the profile for reference
                if (GetLeftType() == SPTTunnelScanProfileType.Extruded && collection.Count > 0)
                {
                    PolylineClass desPG = new PolylineClass(PolylineClassType.Polygon,
                                    _DataOwner.LayerManager.LayerByID(ScanContourOpenGLOwner.LAYER_PROFILES));
                    desPG.CoordsList.AddRange(collection[0].Profile);
                    _DataOwner.AddEntity(desPG, false);

                    empty = false;
                }

                _DataOwner.UndoManager.AbortTransaction();
            }
            finally
            {
                // When no data, we show the 'no data to display' in the middle of the screen
                glControl1.NoDataToDisplay = empty;
                // This always runs, even after an early return. It re-aims the view, invalidates
                // and refreshes the owner's views, fits everything with ZoomAll and repaints at
                // once.
                SetupViewport();
                _DataOwner.Invalidate(SPInvalidationSet.INVLD_ALL);
                _DataOwner.RefreshViews();
                glControl1.ZoomAll();
                glControl1.RefreshViewImmediate();
            }
        }
        #endregion

        /// <summary>
        /// Called from translation dump program to get the number of views available in this dialog box
        /// </summary>
        public int GetNumTranslationViews()
        {
            // Setting the flag makes a later Load skip all setup. The dialog offers a single view
            // for translation.
            _TransCheck = true;
            return 1;
        }

        /// <summary>
        /// Called from stringtable program to show a designated view, then dump translation strings
        /// </summary>
        public void ShowTranslationView(int view)
        {
            // The form is shown modelessly so its strings can be dumped.
            Show();
        }

        private void heatMapControl1_Paint(object sender, PaintEventArgs e)
        {
            if (_HeatMapControlData == null || !_HeatMapControlData.ValidData)
                return;

            using (Pen pen = new Pen(Color.Black))
            {
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

                // A dashed vertical line marks x = 0. It is drawn only when that position lies
                // strictly inside the graph rectangle.
                int ccX = heatMapControl1.XToScreen(0, _HeatMapControlData);
                if (ccX > heatMapControl1.GraphRect.Left && ccX < heatMapControl1.GraphRect.Right)
                    e.Graphics.DrawLine(pen, ccX, heatMapControl1.GraphRect.Top, ccX, heatMapControl1.GraphRect.Bottom);

                // A dashed horizontal line is drawn for each offset. Offsets that land on or
                // beyond the top or bottom edge of the graph are skipped.
                foreach (double offset in _HeatMapControlData.Offsets())
                {
                    int rightY = heatMapControl1.YToScreen(offset, _HeatMapControlData);

                    if (rightY <= heatMapControl1.GraphRect.Top)
                        continue;

                    if (rightY >= heatMapControl1.GraphRect.Bottom)
                        continue;

                    e.Graphics.DrawLine(pen, heatMapControl1.GraphRect.Left, rightY, heatMapControl1.GraphRect.Right, rightY);
                }
            }
        }

        private void heatMapControl1_MouseUp(object sender, MouseEventArgs e)
        {
            // Only the right button opens the colour menu, placed at the click point in the heat
            // map's own coordinates.
            if (e.Button == MouseButtons.Right)
                MakeHeatmapMenu().Show(new DevExpress.Utils.Menu.SkinMenuManager(DevExpress.LookAndFeel.UserLookAndFeel.Default),
                    sender as Control, e.Location);
        }

        private void evOpenGLControl1_Load(object sender, EventArgs e)
        {
            // This flag is set here, not in the form's Load. The GL control's own Load is what
            // turns on its Paint and Resize handling.
            _FormLoaded = true;

            glControl1.Perspective = false;

            glControl1.SetupViewport();
        }

        private void evOpenGLControl1_Paint(object sender, PaintEventArgs e)
        {
            if (!_FormLoaded || _FormClosing)
                return;

            glControl1.DoPaint();
        }

        /// <summary>
        /// Normal resize window event. When the size changes, the view must be redrawn
        /// </summary>
        private void evOpenGLControl1_Resize(object sender, EventArgs e)
        {
            if (!_FormLoaded || _FormClosing)
                return;

            glControl1.ResizeWindow();
            glControl1.Invalidate();
        }

        private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
        }

        #region Distance along line

        private void SetTrackingAngles()
        {
            if (_TrackingLine == null)
                return;

            // The result gives the point on the baseline at _AtDistance, held in StartPt, together
            // with a direction vector there.
            PolarVector atPoint = _TrackingLine.FindPointAlong(_AtDistance);

            glControl1.Viewport.WorldCentre = atPoint.StartPt;
            // The eye is placed from the direction's vertical angle less 90 degrees and its
            // horizontal angle plus 180 degrees.
            glControl1.UpdateEyePosition(atPoint.VertAngle() - Math.PI / 2, Math.PI + atPoint.HorzAngle());

            // toRight is the horizontal unit vector perpendicular to the direction's XY
            // projection. Up is the direction crossed with it. For a direction of (1,0,0), dist is
            // 1, toRight is (0,1,0) and up is (0,0,1).
            double dist = Math.Sqrt(atPoint.X * atPoint.X + atPoint.Y * atPoint.Y);
            T3DVector toRight = new T3DVector(-atPoint.Y / dist, atPoint.X / dist, 0);
            T3DVector up = atPoint.CrossProduct(toRight);
            up.Normalize();
            glControl1.UpVector = up;
        }

        /// <summary>
        /// Change the tunnel baseline line
        /// </summary>
        /// <param name="polyline"></param>
        private void SetBaseline(StaticPolylineClass polyline)
        {
            // A null baseline shows the no-data state and leaves the eye as it was. Later
            // SetTrackingAngles calls then do nothing.
            _TrackingLine = polyline;

            if (_TrackingLine == null)
            {
                glControl1.NoDataToDisplay = true;
                return;
            }

            glControl1.NoDataToDisplay = false;

            SetTrackingAngles();
        }
        #endregion

        private void panelControl2_Paint(object sender, PaintEventArgs e)
        {
            // The legend rectangle starts 20 pixels in from the panel's top-left corner and takes
            // the panel's full client size. It is drawn from the heat map control's current
            // settings.
            HeatMapControl.DrawLegend(e.Graphics, new Rectangle(new Point(20, 20), panelControl2.ClientRectangle.Size), heatMapControl1);
        }
    }
}
