using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraBars;

using Galmevo.EVLibrary;
using QuateLio;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// The Blasthole creation tool
    /// </summary>
    public class SPHoleTool : BaseTool
    {
        /// <summary>
        /// Stays null until the default hole properties dialog fills it in; MarkPoint passes it
        /// straight to the SPHole constructor.
        /// </summary>
        HoleDesignData _HoleData=null;
        protected BarButtonItem _mnuAddToRow;
        /// <summary>
        /// Only set when exactly one row of the blast is selected at activation; it gates the Add
        /// To Row menu item.
        /// </summary>
        private BaseRow _SelectedRow = null;

        /// <summary>
        /// Default constructor
        /// </summary>
        public SPHoleTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stHoleTool;
            _ToolHint = StrResources.stHoleToolHint;
        }

        /// <summary>
        /// Constructor for global tools
        /// </summary>
        public SPHoleTool(BarButtonItem button)
            : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stHoleTool;
            _ToolHint = StrResources.stHoleToolHint;
        }

        /// <summary>
        /// Cursor used with this tool
        /// </summary>
        public override Cursor Cursor
        {
            get
            {
                // A new Cursor is built from the embedded resource on every read of this property.
                Stream cursorStream = new MemoryStream(Properties.Resources.HoleTool);
                return new Cursor(cursorStream);
            }
        }

        /// <summary>
        /// Populate the popup menu with options specific to this tool
        /// </summary>
        /// <param name="popup">The popup menu to write into</param>
        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();
            BarItem item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool);
            item.ItemClick += new ItemClickEventHandler(this.mnuClose_Click);
            popup.AddItem(item);
            _mnuCoords = new BarCheckItem(_Manager._BarManager);
            _mnuCoords.Caption = StrResources.stCoordsBox;
            _mnuCoords.ItemClick += new ItemClickEventHandler(this.mnuCoords_Click);
            popup.AddItem(_mnuCoords);
            _mnuAddToRow = new BarButtonItem(_Manager._BarManager, StrResources.stAddToRow);
            _mnuAddToRow.ItemClick += new ItemClickEventHandler(mnuAddToRow_Click);
            popup.AddItem(_mnuAddToRow);
            item = new BarButtonItem(_Manager._BarManager, StrResources.stSetHoleProps);
            item.ItemClick += new ItemClickEventHandler(mnuData_Click);
            popup.AddItem(item);
            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");
            item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
            popup.AddItem(item);
        }


        /// <summary>
        /// Prepare the payload for the popup menu
        /// </summary>
        /// <param name="menu">The popup menu</param>
        public override void BeforePopup(PopupMenu menu)
        {
            _mnuCoords.Checked = _Manager.ShowCoordinates;
            // Add To Row is offered only when OnClick found exactly one selected row.
            _mnuAddToRow.Enabled = _SelectedRow != null;
        }

        /// <summary>
        /// MouseDown handler
        /// </summary>
        /// <param name="e">Mouse event data</param>
        public override void MouseDown(MouseEventArgs e)
        {

            if (e.Button == MouseButtons.Left)
            {
                T3DVector vecEntity = new T3DVector();
                // The click is converted to world coordinates, then snapped to a target, then to
                // the grid; grid snapping runs last, so it wins over the target snap.
                _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, vecEntity);
                SnapToTarget(e.Location, vecEntity);
                _Manager.EditView.SnapPointToGrid(vecEntity);
                MarkPoint(vecEntity);
            }
        }

        /// <summary>
        /// Show coordinates box, for example
        /// </summary>
        /// <param name="e">Mouse event args</param>
        public override void MouseStill(MouseEventArgs e)
        {
            // Any of these can be cleared while a MouseStill event is still pending, so bail out
            // before touching the view.
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
            {
                return; //object cleared during play, can happen very rarely but is an absolute pain to debug (manifestation of a race condition I think within some Stratum code) so catching it this way for now.
            }

            base.MouseStill(e);
            SnapToTarget(e.Location);
        }

        /// <summary>
        /// Handle MouseMove events
        /// </summary>
        /// <param name="e">Mouse event data</param>
        public override void MouseMove(MouseEventArgs e)
        {
        }

        /// <summary>
        /// Handle MouseUp events
        /// </summary>
        /// <param name="e">Mouse event data</param>
        public override void MouseUp(MouseEventArgs e)
        {
        }

        /// <summary>
        /// Handle MouseClick events
        /// </summary>
        /// <param name="e">Mouse event data</param>
        public override void MouseClick(MouseEventArgs e)
        {
        }


        /// <summary>
        /// Open the default hole settings box when the hole drop button is clicked
        /// </summary>
        public override void OnClick()
        {
            // Cleared before the dialog so a cancelled dialog leaves no stale hole data; on cancel
            // the tool closes at once.
            _HoleData = null;
                if (!Forms.frmDefaultHoleProps.ExecuteTool(Calnoza.WinForms.AppUtils.MainForm, ref _HoleData))
                    _Manager.CloseTool(this);
                else
                {
                    // The reference point is taken from the top-left of the view, with Z taken
                    // from the bench surface or the design RL.
                    T3DVector v = _Manager.EditView.ScreenToWorld(new Point(0, 0));
                    // if we are drilling from the bench surface put it at the average height of the surface
                    if (_HoleData.DrillFromBench && BlastContext.Context.SurfaceMgr.BenchSurfaceAvailable)
                    {
                        var surface = BlastContext.Context.SurfaceMgr.SurfaceByID(SPSurfaceType.DrillBench) as SPSurfaceClass;
                        // The bench height is the plain mean of the Z of every surface vertex,
                        // e.g. vertices at 100, 102 and 104 give 102.
                        if (surface != null) v.Z = surface.Delaunay.WorldPoints().Average(x => x.Z);
                        else v.Z = _HoleData.RL;
                    }
                    else v.Z = _HoleData.RL;
                    // SetMouseRefPoint may move the pointer, so the screen cursor position is
                    // saved and put back around it.
                    Point p = Cursor.Position;
                    _Manager.EditView.SetMouseRefPoint(v);
                    Cursor.Position = p;
                    // now see how many of the rows are selected
                    int n = 0;
                    _SelectedRow = null;
                    SPBlast blast = _Manager.EntityOwner as SPBlast;
                    if (blast != null)
                    {
                        foreach (SPRow r in blast.Rows)
                        {
                            if (r.Selected)
                            {
                                n++;
                                _SelectedRow = r;
                            }
                        }
                    }
                    // more than 1 selected - set selected row to null
                    if (n > 1) _SelectedRow = null;
                    // Holes go onto layer 2, so that layer must be unlocked and visible for new
                    // holes to show and be editable.
                    EnsureLayerLocked(2, false);
                    EnsureLayerVisible(2, true);
            }
        }

        private void mnuData_Click(object sender, System.EventArgs e)
        {
            Forms.frmDefaultHoleProps.ExecuteTool(Calnoza.WinForms.AppUtils.MainForm, ref _HoleData);
        }


        /// <summary>
        /// Add holes into the selected rows based on the last row
        /// </summary>
        /// <param name="sender">Who called</param>
        /// <param name="e">Event Params</param>
        private void mnuAddToRow_Click(object sender, System.EventArgs e)
        {
            SPBlast blast = _Manager.EntityOwner as SPBlast;
            if (blast != null)
            {
                blast.AddHolesToRow();
                blast.RefreshViews();
            }
        }

        public override void MarkPoint(T3DVector coords)
        {
            // Every step from here to CommitTransaction forms one undo unit, so a single undo
            // removes the hole together with its derived data.
            _Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stAddHole);
            SPHole hole = new SPHole(coords, _HoleData);
            hole.HoleID = BlastContext.Context.SPDesignData.NextHoleID;
            // The stored next ID is moved on by one after use, and the trailing comment notes this
            // may cause renumbering.
            BlastContext.Context.SPDesignData.NextHoleID = BaseHole.ChangeHoleIDHole(BlastContext.Context.SPDesignData.NextHoleID, 1);	// Prepare for another - this may cause renumbering
            hole.Layer = _Manager.EntityOwner.LayerManager.LayerByID(2);
            _Manager.EntityOwner.AddEntity(hole, false);
            // Grade is the collar Z less the vertical drop over the hole length without subdrill,
            // e.g. Z 100, length 12, subdrill 1, angle 0 gives 89. A null subdrill counts as 0.
            // Math.Min keeps the grade at or below the collar. Push holes keep their grade as it
            // is.
            if (hole.DrillMethod != DrillingMethodType.DrillMethod_Push) hole.DesignGradeRL = Math.Min(hole.Coords.Z, hole.Coords.Z - Math.Cos(hole.Angle) * (hole.Length - (hole.DesignSubDrill ?? 0)));
            hole.DrillHole();
            hole.Invalidate(UndoOperation.UndoOperationType.Edit);
            // The design snapshot is taken after DrillHole, so it records the drilled state.
            hole.MakeSnapshot(HoleUpdateSource.User, null);
            _Manager.EntityOwner.UndoManager.MarkForAddUndo(hole);
            _Manager.EntityOwner.UndoManager.CommitTransaction();
            _Manager.EditView.SetMouseRefPoint(coords);
            // A new hole changes the markout data, so that cached data is invalidated before the
            // views refresh.
            _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
            _Manager.EntityOwner.RefreshViews();
        }
    }
}
