/*
 * Two-click design tool that draws a baseline segment in the view and adds it to the current blast
 * as an undoable entity. OnClick resets state and picks a default name: the main name when the
 * blast has no baselines yet, otherwise the secondary name. It then lets the user confirm the data
 * in a dialog, and cancelling closes the tool. The first left click stores a snapped start point,
 * mouse moves redraw a rubber-band line from it, and the second click passes the end point to
 * MarkPoint. MarkPoint builds the baseline on layer 12 inside an undo transaction and posts change
 * notifications.
 */
using System;
using Galmevo.EVLibrary;
using DevExpress.XtraBars;
using System.Windows.Forms;
using System.Drawing;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.Properties;
using Galmevo.SPCommon;
using QuateLio;
using Calnoza.WinForms;

namespace Galmevo.SPTunnels.Tools
{
    /// <summary>
    /// Carries the name chosen in the baseline dialog to the new baseline. A fresh instance starts
    /// with the main baseline name.
    /// </summary>
    public class SPTBaselineDesignData
    {
        public string Name { get; set; }

        public SPTBaselineDesignData()
        {
            Name = strResources.stMainBaselineName;
        }
    }

    public class SPTBaselineTool : BaseTool
    {
        /// <summary>
        /// One instance lives as long as the tool, so dialog edits persist between uses until
        /// OnClick or MarkPoint overwrite the name.
        /// </summary>
        private SPTBaselineDesignData _BaselineData = new SPTBaselineDesignData();

        /// <summary>
        /// True between the first and second click. It controls rubber-band drawing, the cancel
        /// menu item and ToolBusy.
        /// </summary>
        private bool _Started;
        /// <summary>
        /// Screen position of the first click after V/H locking, used as the fixed end of the
        /// rubber-band line.
        /// </summary>
        private int _XStart;
        private int _YStart;
        /// <summary>
        /// Latest constrained mouse position, updated by MouseMove only while a start point is
        /// pending.
        /// </summary>
        private int _X;
        private int _Y;
        /// <summary>
        /// Raw location of the most recent click, used as the reference for V/H axis locking.
        /// </summary>
        private Point _MouseStart;
        /// <summary>
        /// World start point, snapped to target and grid at the first click.
        /// </summary>
        private T3DVector _Point1 = new T3DVector();

        protected BarButtonItem _mnuCancel;

        public SPTBaselineTool()
            : base()
        {
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stBaselineTool;
            _ToolHint = strResources.stBaselineToolHint;

        }

        public SPTBaselineTool(BarButtonItem button)
            : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stBaselineTool;
            _ToolHint = strResources.stBaselineToolHint;
       }

        #region BaseTool_Members
        
        /// <summary>
        /// A new cursor is built from the embedded resource each time this is read.
        /// </summary>
        public override System.Windows.Forms.Cursor Cursor
        {
            get
            {
                System.IO.Stream myStream = new System.IO.MemoryStream(Properties.Resources.SPBaselineTool);
                return new System.Windows.Forms.Cursor(myStream);
            }
        }
        
        public override void PopulatePopupMenu(PopupMenu popup)
        {
            // Discards the base menu so only this tool's items appear. _mnuCoords and _mnuCancel
            // are kept in fields because BeforePopup updates them each time the menu opens.
            popup.ClearLinks();

            BarItem menuItem = new BarButtonItem(_Manager._BarManager, strResources.stCloseTool);
            menuItem.ItemClick += new ItemClickEventHandler(mnuClose_Click);
            popup.AddItem(menuItem);

            _mnuCoords = new BarCheckItem(_Manager._BarManager, false);
            _mnuCoords.Caption = strResources.stCoordsBox;
            _mnuCoords.ItemClick += new ItemClickEventHandler(mnuCoords_Click);
            popup.AddItem(_mnuCoords);

            menuItem = new BarButtonItem(_Manager._BarManager, strResources.stSetBaselineProps);
            menuItem.ItemClick += new ItemClickEventHandler(mnuData_Click);
            popup.AddItem(menuItem);

            _mnuCancel = new BarButtonItem(_Manager._BarManager, strResources.stCancelEntry);
            _mnuCancel.ItemClick += new ItemClickEventHandler(mnuCancelEntry_Click);
            popup.AddItem(_mnuCancel);

            // This item has no click handler, so choosing it just dismisses the menu.
            menuItem = new BarButtonItem(_Manager._BarManager, strResources.stCloseMenu);
            popup.AddItem(menuItem);
        }

        /// <summary>
        /// Depends on PopulatePopupMenu having created both items. Cancel is enabled only while a
        /// start point is pending.
        /// </summary>
        public override void BeforePopup(PopupMenu menu)
        {
            _mnuCoords.Checked = _Manager.ShowCoordinates;
            _mnuCancel.Enabled = _Started;
        }

        private void mnuCancelEntry_Click(object sender, EventArgs e)
        {
            OnCancelEntry(false);
        }

        /// <summary>
        /// Does nothing when no start point is pending. Otherwise it drops the start point and
        /// repaints at once so the rubber-band line disappears.
        /// </summary>
        public override void OnCancelEntry(bool esc)
        {
            if (_Started)
            {
                _Started = false;
                SetProgressStatus(0, "");

                _Manager.EditView.RefreshViewImmediate(null);
            }
        }

        public override void OnClick()
        {
            _Started = false;
            SetProgressStatus(0, strResources.stSelBaselineStart);
            
            // Assumes the entity owner is a blast. With no baselines yet the dialog opens with the
            // main name; with one or more it opens with the secondary name.
            if ((_Manager.EntityOwner as SPTBlast).Baselines.Count > 0)
            {
                _BaselineData.Name = strResources.stSecondaryBaselineName;
            }
            else
            {
                _BaselineData.Name = strResources.stMainBaselineName;
            }
            #region Collect DATA
            // Cancelling the dialog closes the tool and returns before layer 12 is made visible.
            if (!frmAddBaselineDlg.Execute(AppUtils.MainForm, ref _BaselineData))
            {
                _Manager.CloseTool(this);
                return;
            }
            #endregion

            EnsureLayerVisible(12, true);
        }

        /// <summary>
        /// Lets the name be edited while the tool is in use. The dialog's return value is ignored
        /// here.
        /// </summary>
        private void mnuData_Click(object sender, EventArgs e)
        {
            frmAddBaselineDlg.Execute(AppUtils.MainForm, ref _BaselineData);
        }

        public override void Closing()
        {
            _Started = false;
            SetProgressStatus(0, "");
        }

        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                //Set up constraints
                int X = e.X;
                int Y = e.Y;
                // With V held the X is locked to the last click, and with H held the Y is, so the
                // line stays vertical or horizontal. The stored point comes from snapping the
                // constrained location.
                if (_Started && IsKeyPressed(Keys.V))
                {
                    X = _MouseStart.X;
                }
                if (_Started && IsKeyPressed(Keys.H))
                {
                    Y = _MouseStart.Y;
                }
                T3DVector coords = new T3DVector();
                SnapToTarget(new Point(X, Y), coords);
                _Manager.EditView.SnapPointToGrid(coords);
                // The unconstrained click location is stored, so later V/H locking refers to the
                // real last click rather than the locked one.
                _MouseStart = e.Location;

                // The first click records the start in both world and screen coordinates. The
                // second click completes the line through MarkPoint.
                if (!_Started)
                {
                    _Started = true;
                    SetProgressStatus(0, strResources.stSelBaselineEnd);
                    _Point1.AssignData(coords);
                    _XStart = X;
                    _YStart = Y;
                }
                else
                {
                    MarkPoint(coords);
                    _Started = false;
                }
            }
        }

        /// <summary>
        /// Draws the pending line in screen coordinates from the first click to the latest mouse
        /// position. Nothing is drawn until a start point exists.
        /// </summary>
        public override void AfterRender(EVOpenGLControl control)
        {
            if (!_Started)
            {
                return;
            }

            System.Collections.Generic.List<Point> points = new System.Collections.Generic.List<Point>();
            points.Add(new Point(_XStart, _YStart));
            points.Add(new Point(_X, _Y));

            _Manager.EditView.DrawPolyline(points, 1);
        }

        /// <summary>
        /// Returns early while no view or owner is attached. Otherwise the base handles hovering
        /// and the cursor location is snapped to the target under it.
        /// </summary>
        public override void MouseStill(MouseEventArgs e)
        {
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
            {
                return;
            }
            base.MouseStill(e);

            SnapToTarget(e.Location);
        }

        /// <summary>
        /// Applies the same V/H locking as MouseDown, so the preview follows the axis a click would
        /// lock to, then repaints immediately.
        /// </summary>
        public override void MouseMove(MouseEventArgs e)
        {
            if (_Started)
            {
                //Set up constraints
                int X = e.X;
                int Y = e.Y;
                if (_Started && IsKeyPressed(Keys.V))
                {
                    X = _MouseStart.X;
                }
                if (_Started && IsKeyPressed(Keys.H))
                {
                    Y = _MouseStart.Y;
                }

                _X = X;
                _Y = Y;

                _Manager.EditView.RefreshViewImmediate(null);
            }
        }

        /// <summary>
        /// MouseUp and MouseClick are empty overrides; all click handling happens in MouseDown.
        /// </summary>
        public override void MouseUp(MouseEventArgs e)
        {
        }

        public override void MouseClick(MouseEventArgs e)
        {
        }
        #endregion

       /// <summary>
       /// Creates the baseline from the stored start point and the given end point as one undo
       /// transaction. If an exception occurs, the transaction is aborted and the exception
       /// rethrown. Otherwise the finally block commits it, provided it is still open. When
       /// baselines already exist, the name is forced to the secondary one, overriding any dialog
       /// edit.
       /// </summary>
       public override void MarkPoint(T3DVector coords)
        {
            _Manager.EntityOwner.UndoManager.BeginTransaction(strResources.stUndoAddBaseline);
            try
            {
                if ((_Manager.EntityOwner as SPTBlast).Baselines.Count > 0)
                {
                    _BaselineData.Name = strResources.stSecondaryBaselineName;
                }
               
                SPTBaseline baseline = new SPTBaseline(_Point1, coords, _BaselineData);
                // Layer 12 is the one OnClick makes visible. It is forced visible again here so
                // the new baseline shows.
                baseline.Layer = _Manager.EntityOwner.LayerManager.LayerByID(12);
                baseline.Layer.Visible = true;
                _Manager.EntityOwner.AddEntity(baseline);
                baseline.Invalidate(UndoOperation.UndoOperationType.Add);
                _Manager.EntityOwner.UndoManager.MarkForAddUndo(baseline);
                
                // Posts one notification for the added entity and a second saying that baselines
                // or monitors changed.
                NotificationMgr.PostNotification(
                    new NotificationAddDeleteEntity(baseline));
                NotificationMgr.PostNotification(
                    new NotifyBaselineOrMonitorChanged());
            }
            catch
            {
                _Manager.EntityOwner.UndoManager.AbortTransaction();
                throw;
            }
            finally
            {
                if (_Manager.EntityOwner.UndoManager.InTransaction())
                    _Manager.EntityOwner.UndoManager.CommitTransaction();
            }
            // Clears the pending state and moves the mouse reference point to the end point, so
            // relative coordinates continue from there.
            _Started = false;
            _Manager.EditView.SetMouseRefPoint(coords);
            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Reports busy only while a start point is pending.
        /// </summary>
        public override bool ToolBusy()
        {
            return _Started;
        }
    }
}
