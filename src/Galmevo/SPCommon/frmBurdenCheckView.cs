/*
 * Shows the holes of one blast, with a surface coloured by burden limits, in an OpenGL view, plus
 * a side panel for the limits and the hole track choice. A new blast, an Update call or any
 * side-panel change goes through RedrawScreen: PrepareScreenObjects empties _DataOwner, adds
 * clones of the blast's holes whose HoleType is 0, then adds the cached threshold surface, and the
 * layers are invalidated and the views refreshed. The surface is cached in _FrontFace and is
 * rebuilt only after it has been set to null. When the user closes the form it is only hidden;
 * ForceClose really closes it. Printing runs through the print tool's callbacks, PrintRenderBeta
 * and AfterPrintRenderBeta.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

using Calnoza.WinForms;

using Galmevo.EVLibrary;
using Galmevo.SPCommon.Tools;
using Galmevo.SPCommon.Properties;
using SHOTPlus.Services;
using Galmevo.WinForms;
using QuateLio;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// The Front Row View
    /// </summary>
    public partial class frmBurdenCheckView : DevExpress.XtraEditors.XtraForm, IFloatingWindow, INotifyObserver, IFormTranslationCheck, IDataView
    {
        /// <summary>
        /// Source of the holes and the FrontRows surface; while null, PrepareScreenObjects draws
        /// nothing and SetBlast falls back to limits of 3 and 5.
        /// </summary>
        private SPBlast _Blast;
        /// <summary>
        /// Cached threshold surface; null means PrepareScreenObjects rebuilds it. SetBlast, Update,
        /// Shown and a hole track change reset it.
        /// </summary>
        private SPThresholdSurfaceClass _FrontFace;
        /// <summary>
        /// Set by GetNumTranslationViews; once true, the Load, Shown and FormClosing handlers
        /// return at once, so no data, observers or saved prefs are wired up.
        /// </summary>
        private bool _TransCheck;
        public EVOpenGLControl _ParentWindow;
        /// <summary>
        /// Set by the GL control's Load event; until then Paint and Resize are ignored so the
        /// control is not drawn before its viewport is set up.
        /// </summary>
        private bool _FormLoaded = false;
        /// <summary>
        /// Set only by ForceClose, so FormClosing can tell an owner-driven close from a user close,
        /// which is turned into a hide.
        /// </summary>
        private bool _ForcedClose;

        /// <summary>
        /// Remembers the form's position and size; it is saved on every FormClosing, including a
        /// user close that only hides the form.
        /// </summary>
        private readonly UserInterfacePrefsMgr _UIPrefs;

        /// <summary>
        /// Constructor
        /// </summary>
        public frmBurdenCheckView()
        {
            InitializeComponent();

            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// The view inplementing the IDataView interface
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public IDataView Viewer
        {
            get
            {
                // Returns the GL control rather than the form, so callers work directly on the 3D
                // view.
                return glControl;
            }
        }

        /// <summary>
        /// Get/Set the Blast instance
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public SPBlast Blast
        {
            get
            {
                return _Blast;
            }
            set
            {
                // Goes through SetBlast so the limits, viewport and entities are reset, not just
                // the field.
                SetBlast(value);
            }
        }

        /// <summary>
        /// Wires the view, its tool manager and its data owner together; it must run before Shown,
        /// which adds tools to the same manager.
        /// </summary>
        private void frmFrontRowView_Load(object sender, EventArgs e)
        {
            if (_TransCheck)
                return;

            _UIPrefs.RememberForm(Calnoza.WinForms.UIPrefsFormResize.PositionAndSize);

            UIEditControlsMgr.SetUIEditors(this);

            NotificationMgr.RegisterObserver(this);

            // The tool manager needs the view, the entity owner, this form and the bar manager. It
            // is registered as an observer in its own right and is unregistered with the form on a
            // real close.
            glControl.ToolManager = _ToolManager;
            _ToolManager.EntityOwner = _DataOwner;
            _ToolManager._ParentForm = this;
            NotificationMgr.RegisterObserver(_ToolManager);
            _ToolManager.EditView = glControl;
            _ToolManager._BarManager = barManager1;

            // Attaching the view lets _DataOwner.RefreshViews in RedrawScreen reach glControl.
            _DataOwner.AttachView(glControl);

            // Orthographic view with polar zoom, looking down from the origin; AfterRender draws
            // the colour legend after every frame.
            glControl.Perspective = false;
            glControl.Zoomable = ZoomMode.Polar;
            glControl.AfterRender += AfterRender;

            glControl.Origin = new T3DVector(0, 0, 0);
            glControl.SetViewPlanDown();

            //Set the zoom scale initially
            glControl.Viewport.OrthoScale = 1.0;
            // SetupViewport later replaces this scale once, with the box diagonal, the first time
            // a blast with more than one source hole is shown.
            glControl.SetupViewport();

            glControl.DataOwner = _DataOwner;
            glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");

            // Unit labels for both spins; Notification sets them again when preferences change.
            labelUnitStr2.Text = UnitsMgr.UnitStr(UnitType.Depth);
            labelUnitStr3.Text = UnitsMgr.UnitStr(UnitType.Depth);

            // Pushes _HoleTrackSelection, BestAvailable by default, into the radio group, which
            // makes index 1 the default.
            SetControls();
        }

        private void frmFrontRowView_Shown(object sender, EventArgs e)
        {
            if (_TransCheck)
                return;

            AnalyticsService.Instance.TrackFormView(this);

            // WinForms raises Shown only the first time the form is displayed, so the tools are
            // added once even though a user close only hides the form.
            SetAllTools();
            SetControls();
            // Forces the surface to be rebuilt on the redraw below.
            _FrontFace = null;

            SetupViewport();
            RedrawScreen();
            UpdateEnableState();

        }

        private void frmRowView_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_TransCheck) return;

            _UIPrefs.Save();

            // A user close is cancelled: tools are closed, the form is hidden and focus goes back
            // to the owner, so the same instance can be shown again with its state intact.
            if (e.CloseReason == CloseReason.UserClosing && !_ForcedClose)
            {
                e.Cancel = true;
                _ToolManager?.CloseAllTools();

                this.Hide();
                Owner.Focus();
            }
            else
            {
                // Any other close, ForceClose included, stops both observers from receiving
                // notifications.
                NotificationMgr.UnRegisterObserver(this);
                NotificationMgr.UnRegisterObserver(_ToolManager);
            }
        }

        private void frmFrontRowView_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs only when the close was not cancelled, so the GL resources live as long as the
            // form can be shown again.
            glControl.FreeGlResources();
        }

        /// <summary>
        /// The limits come from the first entry of the blast's HoleDefaults, which must exist, or 3
        /// and 5 internal units when there is no blast. They are converted to display units for the
        /// spins.
        /// </summary>
        private void SetBlast(SPBlast blast)
        {
            _Blast = blast;
            _FrontFace = null;

            var minBurden = _Blast?.SPDesignData.HoleDefaults[0].MinBurden ?? 3;
            var maxBurden = _Blast?.SPDesignData.HoleDefaults[0].MaxBurden ?? 5;

            // Setting a spin value raises its EditValueChanged handler, which redraws; the calls
            // below then redraw once more with the viewport set up.
            spinMinSpacing.Value = (decimal)UnitsMgr.Convert(minBurden, UnitType.Depth);
            spinMaxSpacing.Value = (decimal)UnitsMgr.Convert(maxBurden, UnitType.Depth);
            
            SetupViewport();
            RedrawScreen();
            UpdateEnableState();
        }

        private void SetControls()
        {
            // The cast relies on Design = 0 and BestAvailable = 1 matching the order of the radio
            // items.
            radioGroupHoleTrack.SelectedIndex = (int)_HoleTrackSelection;
        }

        private void GetControls()
        {
            // Reads the radio index back into the enum, which PrepareScreenObjects and
            // PrintRenderHole check.
            _HoleTrackSelection = (HoleTrackSelection)radioGroupHoleTrack.SelectedIndex;
        }

        /// <summary>
        /// While hole type thresholds are checked, the manual limit controls are disabled. The
        /// spins turn red whenever ValidThreshold fails.
        /// </summary>
        private void UpdateEnableState()
        {
            labelControl2.Enabled = !checkUseHoleTypeThresholds.Checked;
            labelControl4.Enabled = !checkUseHoleTypeThresholds.Checked;
            spinMinSpacing.Enabled = !checkUseHoleTypeThresholds.Checked;
            spinMaxSpacing.Enabled = !checkUseHoleTypeThresholds.Checked;
            labelUnitStr2.Enabled = !checkUseHoleTypeThresholds.Checked;
            labelUnitStr3.Enabled = !checkUseHoleTypeThresholds.Checked;

            spinMinSpacing.BackColor = ValidThreshold() ? Color.White : Color.Red;
            spinMaxSpacing.BackColor = ValidThreshold() ? Color.White : Color.Red;
        }

        /// <summary>
        /// Entities are rebuilt before the layers are invalidated, so the refresh draws the new
        /// set.
        /// </summary>
        private void RedrawScreen()
        {
            PrepareScreenObjects();
            _DataOwner.LayerManager.Invalidate(SPInvalidationSet.INVLD_LAYERS);
            _DataOwner.RefreshViews(false);
        }

        /// <summary>
        /// The checkbox short-circuits to true. Otherwise both spins are converted back to internal
        /// units and the maximum must be strictly greater, e.g. 4 and 4 fail, 4 and 4.5 pass.
        /// </summary>
        private bool ValidThreshold()
        {
            if (checkUseHoleTypeThresholds.Checked)
                return true;

            var lowerThreshold = UnitsMgr.ConvertExternal((double)spinMinSpacing.Value, UnitType.Depth);
            var upperThreshold = UnitsMgr.ConvertExternal((double)spinMaxSpacing.Value, UnitType.Depth);

            return upperThreshold > lowerThreshold;
        }

        private void PrepareScreenObjects()
        {
            // Clearing comes first so old entities vanish even when the blast is null or the
            // limits are invalid.
            _DataOwner.ClearEntities();
            if (_Blast == null) return;

            // Passes true only for the Design choice, so the owner can choose which hole layers to
            // show.
            _DataOwner.SetVisibilities(_HoleTrackSelection == HoleTrackSelection.Design);

            // With no HoleType 0 holes or invalid limits, the view is flagged as empty and neither
            // holes nor surface are added.
            if (_Blast == null || SourceHoles.Count() == 0 || !ValidThreshold())
            {
                glControl.NoDataToDisplay = true;
                return;
            }

            glControl.NoDataToDisplay = false;

            foreach (var hole in SourceHoles)
            {
                //Work with a clone
                SPHole holeClone = (SPHole)hole.Clone();

                // Each clone is detached from its layer and placed on the hole track layer, so the
                // blast's own holes are never changed.
                holeClone.Layer = null;
                holeClone.Layer = _DataOwner.LayerManager.LayerByID(BurdenCheckViewEntityOwner.LAYER_HOLETRACK_DATA);
                _DataOwner.AddEntity(holeClone, false);
            }

            // The front face is costly to build, so it is cached. Update, a new blast, a change of
            // hole track and Shown set it to null to force a rebuild. A change to a limit keeps the cached
            // face and only refreshes its limits below.
            if (_FrontFace == null)
            {
                // May leave _FrontFace null when the blast has no FrontRows surface; only holes
                // are then shown, and every redraw tries to build it again.
                BuildFrontFace(SourceHoles);
            }

            if (_FrontFace != null)
            {
                // Limits and colours are copied from the spins on every redraw, so a cached
                // surface still follows spin edits.
                _FrontFace.LowerThreshold = UnitsMgr.ConvertExternal((double)spinMinSpacing.Value, UnitType.Depth);
                _FrontFace.UpperThreshold = UnitsMgr.ConvertExternal((double)spinMaxSpacing.Value, UnitType.Depth);
                _FrontFace.ThresholdUnderColor = _ThresholdUnderColor;
                _FrontFace.ThresholdWithinColor = _ThresholdWithinColor;
                _FrontFace.ThresholdOverColor = _ThresholdOverColor;
                _DataOwner.AddEntity(_FrontFace, false);
            }

        }

        /// <summary>
        /// Evaluated again on each use, needs a non-null _Blast and keeps only holes whose HoleType
        /// is 0.
        /// </summary>
        private IEnumerable<SPHole> SourceHoles => _Blast.Holes().OfType<SPHole>().Where(x=> x.HoleType == 0);

        /// <summary>
        /// Needs more than one source hole. It fits a box around every collar and toe, centres the
        /// view on it and sets the eye distance and clip range.
        /// </summary>
        private void SetupViewport()
        {
            //Fit to the display
            if (_Blast != null && SourceHoles.Count() > 1)
            {
                T3DRectPrism rect = new T3DRectPrism();

                foreach (SPHole h in SourceHoles)
                {
                    rect.Include(h.Coords);
                    rect.Include(h.ToePt);
                }

                var centre = rect.Centre();

                //Adjust the screen viewport scale and clipping parameters to suit everything displayed
                glControl.Viewport.EyeDistance = 5000.0;
                glControl.Viewport.NearClipOrtho = 1.0;
                glControl.Viewport.FarClipOrtho = 9999.0;
                glControl.Viewport.WorldCentre = centre;
                glControl.Viewport.WorldOrigin = glControl.Viewport.WorldOrigin;
                // The slice direction is the horizontal angle of the normal of a plane fitted
                // through the collars and toes.
                glControl.SetViewElevSliceDir(GetLineThroughHoles(SourceHoles).HorzAngle());

                // The scale is set only once, to the box diagonal, e.g. corners (0,0,0) and
                // (30,40,0) give 50; later calls keep the user's zoom.
                if (_FirstScale)
                {
                    // Far from ideal, but the best we have at this time.
                    glControl.Viewport.OrthoScale = T3DVector.Distance3D(rect.MinPt, rect.MaxPt);
                    _FirstScale = false;
                }

                //Update the orientation and scales
                glControl.SetupViewport();
                glControl.ProjectionChanged();
            }
        }

        private void AfterRender(EVOpenGLControl gl)
        {
            // Start row for the legend, passed by reference so DrawLegend can move it down.
            var y = 30;
            
            // The colours go in under, within, over order, as in the surface.
            SPThresholdSurfaceClass.DrawLegend(_Blast, gl, new Color[]{_ThresholdUnderColor, _ThresholdWithinColor, _ThresholdOverColor}, ref y);
        }

        private PolarVector GetLineThroughHoles(IEnumerable<SPHole> holes)
        {
            // Fits a plane through all collar and toe points. The vector returned runs from a
            // point on that plane one normal length along the normal.
            EVGeometricAlgor.OrthogonalPlaneFit(holes.Select(x => x.Coords).Concat(holes.Select(x => x.ToePt)).ToList(), out var normal, out var pointOnPlane);
            return new PolarVector(pointOnPlane, pointOnPlane + normal); 
        }

        #region IFloatingWindow Members

        /// <summary>
        /// The window caption
        /// </summary>
        public string Caption
        {
            get
            {
                // The getter returns a fixed resource string; the setter changes the form Text, so
                // the getter does not echo what was set.
                return StrResources.stFrontRowView;
            }
            set
            {
                Text = value;
            }
        }

        /// <summary>
        /// Subtitle for the window
        /// </summary>
        public string SubCaption
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// The small image associated with this window
        /// </summary>
        public Bitmap SmallImage
        {
            get
            {
                return Resources.OR2746_Icons_Frontrow_16;
            }
        }
        /// <summary>
        /// The large image associated with this window
        /// </summary>
        public Bitmap LargeImage
        {
            get
            {
                return Resources.OR2746_Icons_Frontrow_32;
            }
        }

        /// <summary>
        /// Called by owner when it is about to close to force this window to close.
        /// </summary>
        public void ForceClose()
        {
            // Both flags are set before Close so that FormClosing takes the real-close branch and
            // the tool manager can react.
            _ForcedClose = true;
            _ToolManager.OwnerForceClose = true;
            Close();
        }

        /// <summary>
        /// This function is called when a message is sent out by the NotificationMgr
        /// </summary>
        /// <param name="anObject">The object representing the message</param>
        public void Notification(NotificationMessage anObject)
        {
            // A preference change re-reads the background setting, repaints at once and updates
            // the unit labels.
            if (anObject is NotifyPreferencesUpdated)
            {
                glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");
                this.glControl.Invalidate();
                this.glControl.Refresh();
                labelUnitStr2.Text = UnitsMgr.UnitStr(UnitType.Depth);
                labelUnitStr3.Text = UnitsMgr.UnitStr(UnitType.Depth);
            }
            if (anObject is NotifyImmediateRefreshGLControl)
            {
                (anObject as NotifyImmediateRefreshGLControl)._glControl?.Refresh();
            }
        }

        #endregion

        private void BuildFrontFace(IEnumerable<SPHole> holes)
        {
            // Without a FrontRows surface of this class, _FrontFace ends up null.
            if (_Blast.SurfaceMgr.SurfaceByID(SPSurfaceType.FrontRows) is SPSurfaceClass surfaceClass)
            {
                //Construct a delaunay that equates to the projected hole positions
                EVDelaunay d = null;

                if (surfaceClass.Delaunay is EVRotatedDelaunay rotatedDelaunay)
                {
                    // A rotated triangulation is copied with the same transformer so the new one
                    // keeps the source's orientation; without a triangulation, d stays null.
                    d = new EVRotatedDelaunay(rotatedDelaunay.Transformer, ((EVDelaunay)rotatedDelaunay).WorldPoints().OfType<T3DVector>().ToList());
                }
                else if (surfaceClass.Delaunay != null)
                {
                    d = new EVDelaunay(surfaceClass.Delaunay.WorldPoints());
                }

                // These clones are separate from the ones PrepareScreenObjects adds for display;
                // the surface holds its own list.
                var clonedHoles = new List<SPHole>();

                foreach (var hole in holes)
                {
                    var holeClone = (SPHole)hole.Clone();
                    holeClone.Layer = null;
                    holeClone.Layer = _DataOwner.LayerManager.LayerByID(BurdenCheckViewEntityOwner.LAYER_HOLETRACK_DATA);
                    clonedHoles.Add(holeClone);
                }

                // UseBestAvailable is fixed at build time from the radio index, which is why a
                // hole track change must drop the cache.
                _FrontFace = new SPThresholdSurfaceClass(_DataOwner.LayerManager.LayerByID(BurdenCheckViewEntityOwner.LAYER_FRONT_FACE))
                {
                    Delaunay = d,
                    Holes = clonedHoles,
                    LowerThreshold = UnitsMgr.ConvertExternal((double)spinMinSpacing.Value, UnitType.Depth),
                    UpperThreshold = UnitsMgr.ConvertExternal((double)spinMaxSpacing.Value, UnitType.Depth),
                    ThresholdUnderColor = _ThresholdUnderColor,
                    ThresholdWithinColor = _ThresholdWithinColor,
                    ThresholdOverColor = _ThresholdOverColor,
                    UseBestAvailable = radioGroupHoleTrack.SelectedIndex == 1,
                };
            }
            else
                _FrontFace = null;
        }

        /// <summary>
        /// Set up all the tools for this dialog
        /// </summary>
        private void SetAllTools()
        {
            // Tool buttons are tied to their tools here; the context menu and viewport changes
            // also go to the tool manager.
            _ToolManager.ContextMenu = popupMenuTools;
            glControl._ViewportChanged += _ToolManager.ViewportChanged;
            _ToolManager.AddTool(MakePrintMgrTool());
            _ToolManager.AddTool(new SelectTool(mnuSelectTool));
            _ToolManager.AddTool(new EVZoomTool(mnuZoomTool));
            _ToolManager.AddTool(new EVPanTool(mnuPanTool));
            _ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));
            _ToolManager.AddTool(new EVZoomInTool(mnuZoomInTool));
            _ToolManager.AddTool(new EVZoomOutTool(mnuZoomOutTool));
            _ToolManager.AddTool(new EVRotate3DTool(mnu3DRotateTool));
            _ToolManager.AddTool(new EVUndoZoomTool(mnuUndoZoomTool));
            _ToolManager.AddTool(new MeasurementTool(mnuMeasureTool));

            // ToolFromButton finds the tool registered for the select button, so it has to run
            // after the AddTool calls.
            _ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuSelectTool);
            _ToolManager.CurrentTool = _ToolManager.DefaultTool;
        }

        private SPPrintMgrTool MakePrintMgrTool()
        {
            // The title is taken from Text when the tool is made; the two callbacks draw the
            // entities and then the grid.
            SPPrintMgrTool tool = new SPPrintMgrTool(mnuMainPrint, null, PrintRenderBeta, AfterPrintRenderBeta, this)
            {
                Title = this.Text
            };
            return tool;
        }

        private void mnuMainCopy_ItemClick_1(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            glControl.CopyToClipboard();
        }

        private void evOpenGLControl1_Load(object sender, EventArgs e)
        {
            // Enables the Paint and Resize handlers from this point on.
            _FormLoaded = true;
            glControl.SetupViewport();
        }

        private void evOpenGLControl1_Paint(object sender, PaintEventArgs e)
        {
            if (!_FormLoaded)
                return;

            glControl.DoPaint();
        }

        private void evOpenGLControl1_Resize(object sender, EventArgs e)
        {
            if (!_FormLoaded)
                return;

            glControl.ResizeWindow();
            glControl.Invalidate();
        }

        #region IFormTranslationCheck Members

        public int GetNumTranslationViews()
        {
            // Besides returning the count, this sets _TransCheck, which disables the normal Load,
            // Shown and close handling.
            _TransCheck = true;
            return 1; //Just one or we'd have to make multiple frmBlast classes.
        }

        public void ShowTranslationView(int view)
        {
            // The view index is ignored; there is only one view.
            Show();
        }

        #endregion //IFormTranslationCheck Members

        private void mnuViewPlanView_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            glControl.SetViewPlanDown();
        }

        private void mnuTextBigger_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            glControl.IncreaseFontSize();
        }

        private void mnuTextSmaller_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            glControl.DecreaseFontSize();
        }

        #region IDataView Members

        public string UniqueID
        {
            get
            {
                return _UniqueID;
            }
            set
            {
                _UniqueID = value;
            }
        }

        public IEntityOwner DataOwner
        {
            get
            {
                return _DataOwner;
            }
            // The setter ignores its value; _DataOwner is readonly and fixed for the form's life.
            set
            {
            }
        }

        public ToolManager ToolManager
        {
            get
            {
                return _ToolManager;
            }
            set
            {
                _ToolManager = value;
            }
        }

        /// <summary>
        /// Any invalidation drops the cached surface, so it is rebuilt from the current blast
        /// before the mask goes to glControl.
        /// </summary>
        public void Update(IInvalidationSet mask)
        {
            _FrontFace = null;
            RedrawScreen();
            glControl.Update(mask);
        }

        public void RefreshView()
        {
            glControl.RefreshView();
        }

        #endregion

        private void mnuViewResetOrientation_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Reuses SetupViewport; the user's scale is kept once _FirstScale has been cleared.
            SetupViewport();
        }

        private void radioGroupHoleTrack_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The surface is dropped because its UseBestAvailable flag depends on the radio
            // choice. GetControls runs before the redraw so SetVisibilities sees the new choice.
            _FrontFace = null;
            GetControls();
            RedrawScreen();
            UpdateEnableState();
        }

        private void checkUseHoleTypeThresholds_CheckedChanged(object sender, EventArgs e)
        {
            // Checking loads the limits from the first hole default, or 3 and 5 without a blast.
            // Unchecking keeps whatever values the spins hold.
            if (checkUseHoleTypeThresholds.Checked)
            {
                var minBurden = _Blast?.SPDesignData.HoleDefaults[0].MinBurden ?? 3;
                var maxBurden = _Blast?.SPDesignData.HoleDefaults[0].MaxBurden ?? 5;

                spinMinSpacing.Value = (decimal)UnitsMgr.Convert(minBurden, UnitType.Depth);
                spinMaxSpacing.Value = (decimal)UnitsMgr.Convert(maxBurden, UnitType.Depth);
            }

            GetControls();
            RedrawScreen();
            UpdateEnableState();
        }

        private void spinMinSpacing_EditValueChanged(object sender, EventArgs e)
        {
            // Limit edits keep the cached surface; PrepareScreenObjects only refreshes its limits.
            GetControls();
            RedrawScreen();
            UpdateEnableState();
        }

        private void spinMaxSpacing_EditValueChanged(object sender, EventArgs e)
        {
            GetControls();
            RedrawScreen();
            UpdateEnableState();
        }

        private void spinMinSpacing_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // Colours the spin while its value is changing; EditValueChanged later sets both spins
            // through UpdateEnableState.
            spinMinSpacing.BackColor = ValidThreshold() ? Color.White : Color.Red;
        }

        private void spinMaxSpacing_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            spinMaxSpacing.BackColor = ValidThreshold() ? Color.White : Color.Red;
        }

        /// <summary>
        /// Collar as a 5-pixel circle, grade as a cross 5 pixels each side. Design draws a dashed
        /// collar-to-toe line using design points where present; otherwise it uses the boretrack
        /// polyline when it has more than one point, or a straight collar-to-toe line.
        /// </summary>
        private void PrintRenderHole(SPHole hole, System.Drawing.Graphics gr, Rectangle rect, IScalePrintViewport viewport)
        {
            using (Pen newPen = new Pen(hole.Layer.LayerColor))
            {
                Point p = viewport.WorldToRect(hole.Coords, rect);
                gr.DrawEllipse(newPen, p.X - 2, p.Y - 2, 5, 5);

                p = viewport.WorldToRect(hole.GradePt, rect);
                gr.DrawLine(newPen, p.X - 5, p.Y, p.X + 5, p.Y);
                gr.DrawLine(newPen, p.X, p.Y - 5, p.X, p.Y + 5);

                if (_HoleTrackSelection == HoleTrackSelection.Design)
                {
                    newPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    gr.DrawLine(newPen, viewport.WorldToRect(hole.DesignCoords ?? hole.Coords, rect), viewport.WorldToRect(hole.DesignToe ?? hole.ToePt, rect));
                }
                else
                {
                    if (hole.HasBoretrakData() && hole.Boretrack.TrakPolyline.Count > 1)
                    {
                        gr.DrawLines(newPen, hole.Boretrack.TrakPolyline.Select(x => viewport.WorldToRect(x, rect)).ToArray());
                    }
                    else
                    {
                        gr.DrawLine(newPen, viewport.WorldToRect(hole.Coords, rect), viewport.WorldToRect(hole.ToePt, rect));
                    }
                }

                // Charges are drawn in red, 2 pixels wide, for non-design tracks only, one segment
                // per charge from start to end depth.
                if (_HoleTrackSelection != HoleTrackSelection.Design && hole.Charges.Length != 0)
                {
                    newPen.Color = Color.Red;
                    newPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    newPen.Width = 2;

                    for (int i = 0; i < hole.Charges.Length; i++)
                    {
                        T3DVector chargeStart = hole.GetPointDownHole(hole.Charges[i].StartDepth, true);
                        T3DVector chargeEnd = hole.GetPointDownHole(hole.Charges[i].EndDepth, true);
                        gr.DrawLine(newPen, viewport.WorldToRect(chargeStart, rect), viewport.WorldToRect(chargeEnd, rect));
                    }
                }
            }


            // Label with hole ID and length in depth units, anchored at the collar.
            Color clr = Color.Blue;
            var text = TextBlock.CreateRightBlock();
            text.Add(hole.HoleID, clr, Color.White);
            text.Add(string.Format(StrResources.stFrontRowDepthFormat, @UnitsMgr.Convert(hole.Length, UnitType.Depth), UnitsMgr.UnitStr(UnitType.Depth)), clr, Color.White);
            Point pt = viewport.WorldToRect(hole.Coords, rect);

            text.PrintRender(gr, viewport, pt, 0, 0, 0, 0);
        }

        public void PrintRenderBeta(System.Drawing.Graphics gr, Rectangle marginBounds, IScalePrintViewport viewport, IEntityOwner entityOwner, float pixelPerM)
        {
            // Holes get the custom print drawing above; every other entity, such as the surface,
            // prints itself.
            foreach (BaseEntity entity in entityOwner.Entities())
            {
                if (entity is SPHole hole)
                {
                    PrintRenderHole(hole, gr, marginBounds, viewport);
                }
                else
                {
                    entity.PrintRender(gr, marginBounds, viewport, pixelPerM);
                }
            }
        }

        public void AfterPrintRenderBeta(System.Drawing.Graphics gr,
                                        RectangleF rect,
                                        IScalePrintViewport viewport,
                                        float textSize,
                                        int logoHeight,
                                        bool screenPrint,
                                        int startY)
        {
            // The grid is printed after the entities and only when it is shown on screen.
            if (glControl.ShowGrid)
                glControl.GridObject.PrintPlanar(gr, rect, glControl, glControl);
        }

        private void chkShowGrid_CheckedChanged(object sender, EventArgs e)
        {
            // Flips the current grid flag and repaints.
            glControl.ShowGrid = !glControl.ShowGrid;
            glControl.Refresh();
        }

        private void chkShowInStemming_CheckedChanged(object sender, EventArgs e)
        {
            // Same read, redraw and enable sequence as the spin handlers.
            GetControls();
            RedrawScreen();
            UpdateEnableState();
        }
    }
}
