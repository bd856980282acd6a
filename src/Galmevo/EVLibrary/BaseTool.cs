using System;
using System.Drawing;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraBars;
using QuateLio;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Base of the tools a ToolManager runs in an edit view: the tool's button, name and hint,
    /// the mouse and key handlers the manager passes on while the tool is current (all empty
    /// here), its popup menu, and the snapping to objects under the mouse the drawing tools share.
    /// </summary>
    public abstract class BaseTool
    {
        protected ToolManager _Manager;
        protected BarItem _Button;
        protected ToolMode _ToolType = ToolMode.Action;
        protected string _ToolName = "";
        protected string _ToolHint = "";
        protected BarCheckItem _mnuCoords;

        /// <summary>The view object under the mouse found by the last SnapToTarget, and its grip (-1: none).</summary>
        protected EVBaseViewObject _TargetObject;
        protected int _TargetGrip = -1;

        /// <summary>Whether the tool may hold more than one entity selected (select all, like, exact, control-click, lasso).</summary>
        protected bool _AllowMultipleSelect;
        /// <summary>Whether shift-click starts a tape measurement.</summary>
        protected bool _AllowMeasure = true;

        private bool _IsClosing;

        protected BaseTool()
        {
        }

        protected BaseTool(BarItem button)
        {
            _Button = button;
            if (_Button != null)
                _Button.Visibility = BarItemVisibility.Always;
        }

        public BarItem Button { get { return _Button; } set { _Button = value; } }
        public ToolManager Manager { get { return _Manager; } set { _Manager = value; } }
        public string ToolName { get { return _ToolName; } }
        public string ToolHint { get { return _ToolHint; } }
        public ToolMode ToolType { get { return _ToolType; } }

        /// <summary>True while the manager is closing the tool.</summary>
        public bool IsClosing { get { return _IsClosing; } internal set { _IsClosing = value; } }

        /// <summary>Whether points snap to the grips and lines of objects under the mouse.</summary>
        public bool AllowSnap { get; set; } = true;

        /// <summary>Whether only selected objects are picked for snapping.</summary>
        public bool SnapSelectedOnly { get; set; }

        public bool Enabled
        {
            get { return _Button == null || _Button.Enabled; }
            set { if (_Button != null) _Button.Enabled = value; }
        }

        public bool Visible
        {
            get { return _Button == null || _Button.Visibility != BarItemVisibility.Never; }
            set { if (_Button != null) _Button.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never; }
        }

        public virtual Cursor Cursor { get { return Cursors.Default; } }

        // called by the manager
        /// <summary>The screen place (pixels) of a world point in the edit view.</summary>
        protected void WorldToScreen(T3DVector world, ref int x, ref int y)
        {
            System.Drawing.Point p = _Manager.EditView.WorldToScreen(world);
            x = p.X;
            y = p.Y;
        }

        public virtual void OnClick() { }
        public virtual void Closing() { }
        public virtual bool CanClose() { return true; }
        public virtual bool ToolBusy() { return false; }
        public virtual void OnCancelEntry(bool esc = false) { }
        public virtual void ClearProject() { }
        public virtual void SetState() { }
        public virtual void NotifyPrefsUpdate() { }
        public virtual void NotifyOwnerRefreshed() { }
        public virtual void MarkPoint(T3DVector coords) { }
        public virtual void AfterRender(EVOpenGLControl glcontrol) { }

        public virtual void MouseDown(MouseEventArgs e) { }
        public virtual void DelayedMouseDown(MouseEventArgs e, bool doubleClick) { }
        public virtual void MouseMove(MouseEventArgs e) { }
        public virtual void MouseUp(MouseEventArgs e) { }
        public virtual void MouseClick(MouseEventArgs e) { }
        public virtual void MouseWheel(MouseEventArgs e) { }
        public virtual void MouseLeave(EventArgs e) { }
        public virtual void DoubleClick(EventArgs e) { }
        public virtual void KeyDown(KeyEventArgs e) { }
        public virtual void KeyUp(KeyEventArgs e) { }
        public virtual void KeyPress(KeyPressEventArgs e) { }

        /// <summary>The mouse has rested at one place; shows the point under it in the status bar when coordinates are on.</summary>
        public virtual void MouseStill(MouseEventArgs e)
        {
            if (_Manager == null || _Manager.EditView == null || !_Manager.ShowCoordinates)
                return;
            T3DVector p = _Manager.EditView.ScreenToWorld(e.Location);
            SetProgressStatus(0, Galmevo.WinForms.UIEditControlsMgr.ShowCoords(null, p.X, p.Y, p.Z));
        }

        // popup menu
        public virtual void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();
            BarItem m = new BarButtonItem(_Manager._BarManager, Properties.strResources.stCloseTool);
            m.ItemClick += new ItemClickEventHandler(mnuClose_Click);
            popup.AddItem(m);
        }

        public virtual void BeforePopup(PopupMenu menu) { }

        /// <summary>Asks the tool manager to end this tool (its window closing, say).</summary>
        public void Close()
        {
            _Manager?.CloseTool(this);
        }

        protected virtual void mnuClose_Click(object sender, EventArgs e)
        {
            _Manager?.CloseTool(this);
        }

        protected void mnuClose(object sender, EventArgs e)
        {
            mnuClose_Click(sender, e);
        }

        protected void mnuViewLast_Click(object sender, ItemClickEventArgs e)
        {
            _Manager?.EditView?.UndoZoom();
        }

        protected void mnuViewAll_Click(object sender, ItemClickEventArgs e)
        {
            _Manager?.EditView?.ZoomAll();
        }

        /// <summary>Draws the view's objects in the other order (which one lies on top).</summary>
        protected void mnuReverseDraw_Click(object sender, ItemClickEventArgs e)
        {
            if (_Manager?.EditView is EVOpenGLControl view)
                view.ReverseDrawOrder = !view.ReverseDrawOrder;
        }

        protected virtual void mnuCoords_Click(object sender, ItemClickEventArgs e)
        {
            if (_Manager != null)
                _Manager.ShowCoordinates = !_Manager.ShowCoordinates;
        }

        /// <summary>Adds the bar manager's items of the given names to the popup, skipping names it does not hold.</summary>
        protected void SafeAddPopupItem(PopupMenu popup, params string[] itemNames)
        {
            if (_Manager == null || _Manager._BarManager == null) return;
            foreach (string name in itemNames)
            {
                foreach (BarItem item in _Manager._BarManager.Items)
                {
                    if (item.Name == name)
                    {
                        popup.AddItem(item);
                        break;
                    }
                }
            }
        }

        // snapping
        protected void ToggleSnapToObject()
        {
            AllowSnap = !AllowSnap;
        }

        /// <summary>Finds the view object and grip under the mouse (into _TargetObject and _TargetGrip).</summary>
        protected void SnapToTarget(Point location)
        {
            _TargetObject = null;
            _TargetGrip = -1;
            if (_Manager == null || _Manager.EditView == null) return;
            if (_Manager.EditView.TestPickObject(location.X, location.Y, out object picked, out object data, SnapSelectedOnly))
            {
                _TargetObject = picked as EVBaseViewObject;
                if (_TargetObject != null)
                    _TargetGrip = _TargetObject.CheckGrips(location.X, location.Y);
            }
        }

        /// <summary>
        /// The world point for the mouse: the object's grip or nearest point when the mouse is on
        /// an object that can be joined (and snapping is on, Ctrl up), else the point in the view.
        /// </summary>
        protected void SnapToTarget(Point location, T3DVector coords)
        {
            SnapToTarget(location.X, location.Y, coords);
        }

        protected void SnapToTarget(int x, int y, T3DVector coords)
        {
            SnapToTarget(new Point(x, y));
            if (_Manager == null || _Manager.EditView == null) return;
            if (AllowSnap && !IsControlDown() && _TargetObject != null && _TargetObject.CanJoin(_TargetGrip))
            {
                if (_TargetGrip == -1)
                {
                    _Manager.EditView.ScreenToWorld(x, y, coords);
                    _TargetObject.Join(x, y, _TargetGrip, ref coords);
                }
                else
                {
                    coords.AssignValues(_TargetObject.Entity.GetGrip(_TargetGrip));
                }
                return;
            }
            _Manager.EditView.ScreenToWorld(x, y, coords);
        }

        // layers
        protected void EnsureLayerVisible(int layerId, bool refresh)
        {
            ILayer layer = _Manager?.EntityOwner?.LayerManager?.LayerByID(layerId);
            if (layer == null || layer.Visible) return;
            layer.Visible = true;
            if (refresh) _Manager.EntityOwner.RefreshViews();
        }

        protected void EnsureLayerLocked(int layerId, bool locked)
        {
            ILayer layer = _Manager?.EntityOwner?.LayerManager?.LayerByID(layerId);
            if (layer != null) layer.Locked = locked;
        }

        // keys
        protected static bool IsKeyPressed(Keys key)
        {
            return (Control.ModifierKeys & key) == key;
        }

        protected static bool IsControlDown() { return IsKeyPressed(Keys.Control); }
        protected static bool IsShiftDown() { return IsKeyPressed(Keys.Shift); }

        /// <summary>Shows progress (0..100) and a message in the program's status bar.</summary>
        public static void SetProgressStatus(double progress, string status)
        {
            NotificationMgr.PostNotification(new NotificationStatusProgress(progress, status));
        }
    }
}
