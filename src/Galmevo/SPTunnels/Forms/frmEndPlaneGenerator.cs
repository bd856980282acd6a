/*
 * Edits a copy of an end plane in a 3D OpenGL view with a docked properties panel, and writes it
 * back to the caller's plane only when the dialog ends with OK. Execute creates the form, copies
 * the plane into _EndPlane and shows it modally. The Load handler wires the tool manager, data
 * owner and view together, takes the blast's profile (or a default square) and draws the scene.
 * While the form is open, each NotificationEndPlaneChanged rebuilds every scene entity from
 * _Profile and _EndPlane. On closing with unsaved changes, the user's save, apply or discard
 * choice sets DialogResult and _ApplyResult, which Execute then acts on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Calnoza.Utils;
using QuateLio;
using Calnoza.WinForms;
using Galmevo.SPTunnels.Entities;
using Galmevo.CommonDesign;
using Galmevo.SPTunnels.Classes;
using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels.Forms
   {
   public partial class frmEndPlaneGenerator : XtraForm, IFormTranslationCheck, INotifyObserver
      {
      /// <summary>
      /// Supplied by Execute before the form is shown; Load reads its Profile and Project, so it
      /// must be set first.
      /// </summary>
      private         SPTBlast _Blast;
      /// <summary>
      /// Working copy that all edits go to; the caller's plane receives it only on OK.
      /// </summary>
      private SPTEndPlane _EndPlane = new SPTEndPlane();
      /// <summary>
      /// Holds the scene entities and layers, and is shared by the view, the tool manager and the
      /// properties panel.
      /// </summary>
      private EndPlaneGeneratorEntityOwner _DataOwner = new EndPlaneGeneratorEntityOwner();
      private ToolManager _ToolManager = new ToolManager();
      /// <summary>
      /// The profile whose coordinates define the plane outline and the grid lines drawn to the
      /// plane.
      /// </summary>
      private TunnelProfileObject _Profile;
      /// <summary>
      /// Set in FormClosing when the user picks the Apply button; Execute then redrills the blast's
      /// holes.
      /// </summary>
      private         bool     _ApplyResult;
      /// <summary>
      /// Set by the GL control's Load; paint and resize events arriving earlier are ignored.
      /// </summary>
      private bool _FormLoaded;
      /// <summary>
      /// Set by GetNumTranslationViews so that Load and FormClosing return at once, letting the
      /// form be shown without a blast.
      /// </summary>
      private bool _TransCheck;
      private readonly UserInterfacePrefsMgr _UIPrefs;

      public frmEndPlaneGenerator()
         {
         InitializeComponent();
         _UIPrefs = new UserInterfacePrefsMgr(this);
         }

      /// <summary>
      /// Returns true only when the dialog ends with OK. The caller's plane is copied into the
      /// form's own _EndPlane, so a cancelled dialog leaves it unchanged.
      /// </summary>
      public static bool Execute(IWin32Window parent, SPTBlast blast, SPTEndPlane plane)
         {
         using (frmEndPlaneGenerator frm = new frmEndPlaneGenerator())
            {
            frm._Blast = blast;
            frm._EndPlane.AssignData(plane);
            frm.ucEndPlaneControls1.EndPlane = frm._EndPlane;

            if (frm.ShowDialog(parent) == DialogResult.OK)
               {
               // Load moves the working copy onto the generator's own end-plane layer, so the
               // caller's layer is kept aside and restored after AssignData.
               ILayer Layer = plane.Layer;
               plane.AssignData(frm._EndPlane);
               plane.Layer = Layer;
               plane.RecalculateElevations();

               if (frm._ApplyResult)
                  {
                  // After redrilling, the first drilled hole longer than the blast's maximum drill
                  // length raises one warning and the loop stops, so at most one message appears.
                  blast.RedrillHolesToEndPlane();

                  foreach (BaseHole hole in blast.Holes())
                     {
                     if (hole.DrillMethod != DrillingMethodType.dmtNotDrilled && hole.Length > blast.BlastHeader.MaxDrillLength)
                        {
                        var stAlert = Properties.strResources.stEndPlaneHoleLengthExceedance;
                        var value = UnitsMgr.DisplayStrWithUnits(blast.BlastHeader.MaxDrillLength, UnitType.Length, "f1");

                        XtraMessageBox.Show(string.Format(stAlert, value));
                        break;
                        }
                     }
                  }
               
               // Posted on both the save and apply paths so observers refresh after the plane
               // changes.
               NotificationMgr.PostNotification(new NotificationUpdate());
               return true;
               }
            else
               return false;
            }
         }

      /// <summary>
      /// Order matters: the tool manager and data owner are wired before tools are added, the
      /// profile is set on the plane before extents are taken in SetupViewport, and RedrawScreen
      /// builds the entities last.
      /// </summary>
      private void frmEndPlaneGenerator_Load(object sender, EventArgs e)
         {
            if(_TransCheck)
               return;

            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

            if(_EndPlane.IsFace)
               this.Text = Properties.strResources.stFacePlaneGenerator;  
  
            NotificationMgr.RegisterObserver(this);
         
            glControl.ToolManager                = _ToolManager;
            _ToolManager.EntityOwner             = _DataOwner;
            _ToolManager._ParentForm             = this;
            NotificationMgr.RegisterObserver(_ToolManager);
            _ToolManager.EditView                = glControl;
            _ToolManager._BarManager             = barManager1;
            
            _DataOwner.AttachView(glControl);

            glControl.Perspective                = false;
            glControl.ShowGrid                   = true;
            glControl.SimpleGridSpacing          = 1;
            glControl.GridMode                   = EVGridMode.Simple;
            glControl.Zoomable                   = ZoomMode.V;
            glControl.AfterRender                += AfterRender;

            // The profile is cloned before its Layer is reassigned below, so the reassignment
            // applies to the clone rather than to the blast's own profile object.
            _Profile = _Blast.Profile is null ? null : (TunnelProfileObject)_Blast.Profile.Clone();

            if(_Profile is null)
               {
               // Fallback when the blast has no profile: a 5.0 by 5.0 square.
               _Profile = new TunnelProfileSquare(5.0, 5.0);
               }

            _Profile.Layer = _DataOwner.LayerManager.LayerByID(EndPlaneGeneratorEntityOwner.LAYER_PROFILE);

            _EndPlane.SetProfile(_Profile.CoordsList);

            _EndPlane.Layer = _DataOwner.LayerManager.LayerByID(EndPlaneGeneratorEntityOwner.LAYER_END_PLANE);
            glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");

            ucEndPlaneControls1.DataOwner = _DataOwner;

            // The previous scan is looked up only when the current context is an SPTBlast, using
            // that context's distance along the line but searching _Blast's project.
            if(BlastContext.Context is SPTBlast)
               {
               ucEndPlaneControls1.PreviousTunnelScan =_Blast.Project.FindPreviousTunnelScan((BlastContext.Context as SPTBlast).BlastCoordinates.DistanceAlongLine);
               }

            SetAllTools();

            glControl.Origin = new T3DVector(0.0, 0.0, 0.0);
            glControl.DataOwner = _DataOwner;

            // Places the floating properties panel at the screen position of the view's top-left
            // corner.
            dockPanelProperties.FloatLocation = glControl.PointToScreen(new Point(0, 0));

            SetupViewport();

            RedrawScreen();
            UpdateEnableState();
            SetModified();
         }

      /// <summary>
      /// Undoes both observer registrations made in Load. If nothing is dirty, DialogResult is left
      /// as it was.
      /// </summary>
      private void frmEndPlaneGenerator_FormClosing(object sender, FormClosingEventArgs e)
         {
         if(_TransCheck)
            return;

         NotificationMgr.UnRegisterObserver(this);
         NotificationMgr.UnRegisterObserver(_ToolManager);

         if(ucEndPlaneControls1.IsDirty)
            {
            int Result = MessageBoxEnh.Show(this, Properties.strResources.stEndPlaneConfirmExit, Properties.strResources.stConfirmation, null, MessageBoxIcon.Exclamation, new MessageBoxEnhButton[] {
            new MessageBoxEnhButton(Properties.strResources.stEndPlaneSave, (int)DialogResult.OK, Properties.strResources.stEndPlaneSaveHint, true, false),
            new MessageBoxEnhButton(Properties.strResources.stEndPlaneApply, (int)DialogResult.OK + 1, Properties.strResources.stEndPlaneApplyHint, false, false),
            new MessageBoxEnhButton(Properties.strResources.stEndPlaneDiscard, (int)DialogResult.OK + 2, Properties.strResources.stEndPlaneDiscardHint, false, true)
            });

            // Save and Apply both give OK; for example Apply returns OK + 1 = 2, so DialogResult
            // becomes OK and _ApplyResult becomes true, while Discard returns 3 and cancels.
            if(Result == (int)DialogResult.OK || Result == (int)DialogResult.OK + 1)
               DialogResult = DialogResult.OK;
            else
               DialogResult = DialogResult.Cancel;

            _ApplyResult = Result == (int)DialogResult.OK + 1;
            }

         // Only save preferences when the dialog was not cancelled
         if(DialogResult != DialogResult.Cancel)
            _UIPrefs.Save();
         }

      /// <summary>
      /// Each tool is bound to its toolbar button; ToolFromButton finds the tool registered for
      /// mnuSelectTool, so it must run after the AddTool calls.
      /// </summary>
      private void SetAllTools()
         {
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
         _ToolManager.AddTool(new EVRotateViewsTool(mnuRotateViewsTool));

         // Default to the Select tool
         _ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuSelectTool);
         _ToolManager.CurrentTool = _ToolManager.DefaultTool;
         }

      /// <summary>
      /// Clears and rebuilds every entity on each call. The origin lines are a vertical line from
      /// the origin down to z = -ZOffset plus two-unit crosses at both ends; with ZOffset 3 the
      /// vertical runs from (0,0,0) to (0,0,-3) and the crosses sit at z = 0 and z = -3.
      /// </summary>
      private void PrepareScreenObjects()
         {
         _DataOwner.ClearEntities();

         _DataOwner.AddEntity(_Profile, false);

         PolylineClass Line = new PolylineClass(PolylineClassType.Polyline);

         Line.Layer = _DataOwner.LayerManager.LayerByID(EndPlaneGeneratorEntityOwner.LAYER_LINES_ORIGIN);
         Line.CoordsList.Add(new T3DVector(0, 0, 0));
         Line.CoordsList.Add(new T3DVector(0, 0, -_EndPlane.ZOffset));
         _DataOwner.AddEntity(Line, false);

         Line = new PolylineClass(PolylineClassType.Polyline);
         Line.Layer = _DataOwner.LayerManager.LayerByID(EndPlaneGeneratorEntityOwner.LAYER_LINES_ORIGIN);
         Line.CoordsList.Add(new T3DVector(-1.0, 0, 0));
         Line.CoordsList.Add(new T3DVector(1.0, 0, 0));
         _DataOwner.AddEntity(Line, false);

         Line = new PolylineClass(PolylineClassType.Polyline);
         Line.Layer = _DataOwner.LayerManager.LayerByID(EndPlaneGeneratorEntityOwner.LAYER_LINES_ORIGIN);
         Line.CoordsList.Add(new T3DVector(0, -1.0, 0));
         Line.CoordsList.Add(new T3DVector(0, 1.0, 0));
         _DataOwner.AddEntity(Line, false);

         Line = new PolylineClass(PolylineClassType.Polyline);
         Line.Layer = _DataOwner.LayerManager.LayerByID(EndPlaneGeneratorEntityOwner.LAYER_LINES_ORIGIN);
         Line.CoordsList.Add(new T3DVector(-1.0, 0, -_EndPlane.ZOffset));
         Line.CoordsList.Add(new T3DVector(1.0, 0, -_EndPlane.ZOffset));
         _DataOwner.AddEntity(Line, false);

         Line = new PolylineClass(PolylineClassType.Polyline);
         Line.Layer = _DataOwner.LayerManager.LayerByID(EndPlaneGeneratorEntityOwner.LAYER_LINES_ORIGIN);
         Line.CoordsList.Add(new T3DVector(0, -1.0, -_EndPlane.ZOffset));
         Line.CoordsList.Add(new T3DVector(0, 1.0, -_EndPlane.ZOffset));
         _DataOwner.AddEntity(Line, false);

         // Each profile vertex is joined by a grid line to the point DrapePointOnSurface gives for
         // a new vector built from that vertex.
         foreach(T3DVector ProfilePoint in _Profile.CoordsList)
            {
            Line = new PolylineClass(PolylineClassType.Polyline);
            Line.Layer = _DataOwner.LayerManager.LayerByID(EndPlaneGeneratorEntityOwner.LAYER_LINES_GRID);
            T3DVector EndPoint = new T3DVector(ProfilePoint);
            _EndPlane.DrapePointOnSurface(EndPoint);
            Line.CoordsList.Add(ProfilePoint);
            Line.CoordsList.Add(EndPoint);

            _DataOwner.AddEntity(Line, false);
            }

         // A 20-unit line along x at z = 0, from -10 to 10.
         Line = new PolylineClass(PolylineClassType.Polyline);
         Line.Layer = _DataOwner.LayerManager.LayerByID(EndPlaneGeneratorEntityOwner.LAYER_LINES_GRID);
         Line.CoordsList.Add(new T3DVector(-10.0, 0.0, 0.0));
         Line.CoordsList.Add(new T3DVector(10.0, 0.0, 0.0));
         _DataOwner.AddEntity(Line, false);

         // The draped profile points form a closed polygon outlining the plane on the end-plane
         // layer.
         PolylineClass Boundry = new PolylineClass(PolylineClassType.Polygon);
         Boundry.Layer = _DataOwner.LayerManager.LayerByID(EndPlaneGeneratorEntityOwner.LAYER_END_PLANE);
         foreach(T3DVector ProfilePoint in _Profile.CoordsList)
            {
            T3DVector EndPoint = new T3DVector(ProfilePoint);
            _EndPlane.DrapePointOnSurface(EndPoint);
            Boundry.CoordsList.Add(EndPoint);
            }

         _DataOwner.AddEntity(Boundry, false);

         // Elevations are recalculated and the display invalidated before the plane is added as
         // the last entity.
         _EndPlane.RecalculateElevations();
         _EndPlane.InvalidateDisplay();
         _DataOwner.AddEntity(_EndPlane, false);
         }

      /// <summary>
      /// Keeps the grid button's pressed state in step with the view's ShowGrid.
      /// </summary>
      private void UpdateEnableState()
         {
         mnuViewGrid.Down = _DataOwner != null && glControl.ShowGrid;
         }

      /// <summary>
      /// Entities are rebuilt first, then layers are invalidated and views refreshed so the new
      /// entities are drawn.
      /// </summary>
      private void RedrawScreen()
         {
         PrepareScreenObjects();

         _DataOwner.LayerManager.Invalidate(SPInvalidationSet.INVLD_LAYERS);
         _DataOwner.RefreshViews();
         }

      /// <summary>
      /// Extents are accumulated from both the profile and the plane; the view centres on them and
      /// the ortho scale is their diagonal, so extents from (0,0,0) to (3,4,0) give a scale of 5.
      /// </summary>
      private void SetupViewport()
         {
         T3DRectPrism Extents = new T3DRectPrism();

         _Profile.GetExtents(Extents);
         _EndPlane.GetExtents(Extents);

         T3DVector ViewCentre = new T3DVector();
         Extents.SetVectorToCentre(ViewCentre);

         glControl.Viewport.EyeDistance = 5000.0;
         glControl.Viewport.NearClipOrtho = 1.0;
         glControl.Viewport.FarClipOrtho = 9999.0;
         glControl.Viewport.WorldCentre = ViewCentre;
         glControl.Viewport.WorldOrigin = glControl.Viewport.WorldOrigin;
         glControl.Viewport.SetViewTunnelLookDown();
         glControl.Viewport.OrthoScale = T3DVector.Distance3D(Extents.MinPt, Extents.MaxPt);
         glControl.SetupViewport();
         glControl.ProjectionChanged();
         }

             private void AfterRender(EVOpenGLControl gl)
         {
         }

      /// <summary>
      /// The status item is shown only while the properties panel reports unsaved changes.
      /// </summary>
      private void SetModified()
         {
         mnuStatusModified.Visibility = ucEndPlaneControls1.IsDirty ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
         }

      /// <summary>
      /// Marks the form as a translation check and reports a single view.
      /// </summary>
      public int GetNumTranslationViews()
         {
         _TransCheck = true;
         return 1;
         }

      public void ShowTranslationView(int view)
         {
         base.Show();
         }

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
         get {return base.Location;}
         set {base.Location = value;}
         }

      /// <summary>
      /// Only NotificationEndPlaneChanged is handled; every other message is ignored.
      /// </summary>
      public void Notification(NotificationMessage anObject)
         {
         if(anObject is NotificationEndPlaneChanged)
            {
            RedrawScreen();
            UpdateEnableState();
            SetModified();
            }
         }

      private void mnuViewPlanView_ItemClick(object sender, ItemClickEventArgs e)
         {
         glControl.SetViewPlanDown();
         }

      private void mnuViewResetOrientation_ItemClick(object sender, ItemClickEventArgs e)
         {
         SetupViewport();
         glControl.RefreshViewImmediate();
         }

      private void glControl_Load(object sender, EventArgs e)
         {
         _FormLoaded = true;
         glControl.SetupViewport();
         }

      private void glControl_Paint(object sender, PaintEventArgs e)
         {
         if(!_FormLoaded)
            return;

         glControl.DoPaint();
         }   

      private void glControl_Resize(object sender, EventArgs e)
         {
         if(!_FormLoaded)
            return;

         glControl.ResizeWindow();
         glControl.Invalidate();
         }

      /// <summary>
      /// Toggles the grid, redraws at once and syncs the button state.
      /// </summary>
      private void mnuViewGrid_ItemClick(object sender, ItemClickEventArgs e)
         {
         glControl.ShowGrid = !glControl.ShowGrid;
         glControl.RefreshViewImmediate();
         UpdateEnableState();
         }

      private void ucEndPlaneControls1_Load(object sender, EventArgs e)
         {

         }

        /// <summary>
        /// Shows the face or end plane help topic according to IsFace; e.Cancel is set in every
        /// case, so the form never enters the default help mode.
        /// </summary>
        private void frmEndPlaneGenerator_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            if (AppUtils.Help_Provider != null)
            {
                if (_EndPlane.IsFace)
                {
                    Help.ShowHelp(this, AppUtils.Help_Provider.HelpNamespace, HelpNavigator.TopicId, ((int)Classes.HelpMethods.FACE_PLANE_GENERATOR).ToString());
                }
                else
                {
                    Help.ShowHelp(this, AppUtils.Help_Provider.HelpNamespace, HelpNavigator.TopicId, ((int)Classes.HelpMethods.END_PLANE_GENERATOR).ToString());
                }
            }
            e.Cancel = true;
        }

        /// <summary>
        /// Picks the same topic as the help button, for F1 requests.
        /// </summary>
        private void frmEndPlaneGenerator_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (AppUtils.Help_Provider != null)
            {
                if (_EndPlane.IsFace)
                {
                    Help.ShowHelp(this, AppUtils.Help_Provider.HelpNamespace, HelpNavigator.TopicId, ((int)Classes.HelpMethods.FACE_PLANE_GENERATOR).ToString());
                }
                else
                {
                    Help.ShowHelp(this, AppUtils.Help_Provider.HelpNamespace, HelpNavigator.TopicId, ((int)Classes.HelpMethods.END_PLANE_GENERATOR).ToString());
                }
            }
        }
    }

      }
