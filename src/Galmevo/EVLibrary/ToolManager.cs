/*
 * Sits between an edit view and its tools. Setting EditView hooks the view's mouse and key events,
 * and each handler passes the event on to ActiveTool, which is the running view tool if there is
 * one, otherwise the current tool. CurrentTool and CurrentViewTool always close the outgoing tool
 * before opening the new one and keep the tool buttons' checked state and the view cursor in step.
 * A timer restarted by every mouse move reports a resting mouse as MouseStill, and MouseDown works
 * out the double-click flag itself before passing the press on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Calnoza.WinForms;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Runs the tools of an edit view: holds the tools and their buttons, makes one tool current
    /// (a view tool such as a zoom may run over it for a while), passes the view's mouse and key
    /// events to the running tool, fills the view's popup menu from it, and tells a resting mouse
    /// apart (MouseStill) and double clicks.
    /// </summary>
    public partial class ToolManager
    {
        private readonly List<BaseTool> _Tools = new List<BaseTool>();
        private IEditView _EditView;
        private BaseTool _CurrentTool;
        private BaseTool _CurrentViewTool;
        /// <summary>
        /// Fires 300 ms after the last mouse move inside the view.
        /// </summary>
        private readonly Timer _StillTimer = new Timer();
        /// <summary>
        /// The last move event, passed on to MouseStill when the timer fires.
        /// </summary>
        private MouseEventArgs _LastMouse;
        /// <summary>
        /// MinValue makes the first press too far from any earlier one to count as a double click.
        /// </summary>
        private DateTime _LastMouseDownTime = DateTime.MinValue;
        private Point _LastMouseDownPoint;
        private bool _IsDoubleClick;

        public BarManager _BarManager;
        public Form _ParentForm;

        public ToolManager()
        {
            // The mouse must rest for 300 ms before the tool gets MouseStill.
            _StillTimer.Interval = 300;
            _StillTimer.Tick += StillTimer_Tick;
        }

        public IEntityOwner EntityOwner { get; set; }

        public PopupMenu ContextMenu { get; set; }

        public BaseTool DefaultTool { get; set; }

        public bool ShowCoordinates { get; set; } = true;

        public bool ShowHints { get; set; } = true;

        /// <summary>When set, the tools are closed without asking them whether they may close.</summary>
        public bool OwnerForceClose { get; set; }

        /// <summary>The tool that gets the view's input: the view tool when one runs, else the current tool.</summary>
        public BaseTool ActiveTool { get { return _CurrentViewTool ?? _CurrentTool; } }

        public Cursor CurrentCursor { get { return ActiveTool == null ? Cursors.Default : ActiveTool.Cursor; } }

        public IEnumerable<BaseTool> Tools { get { return _Tools; } }

        public IEditView EditView
        {
            get { return _EditView; }
            set
            {
                // Setting the same view again returns early, so the handlers are never attached
                // twice.
                if (_EditView == value) return;
                if (_EditView != null)
                {
                    _EditView.MouseDown -= View_MouseDown;
                    _EditView.MouseMove -= View_MouseMove;
                    _EditView.MouseUp -= View_MouseUp;
                    _EditView.MouseClick -= View_MouseClick;
                    _EditView.MouseWheel -= View_MouseWheel;
                    _EditView.MouseLeave -= View_MouseLeave;
                    _EditView.DoubleClick -= View_DoubleClick;
                    _EditView.KeyDown -= KeyDown;
                    _EditView.KeyUp -= View_KeyUp;
                    _EditView.KeyPress -= View_KeyPress;
                }
                _EditView = value;
                if (_EditView != null)
                {
                    _EditView.MouseDown += View_MouseDown;
                    _EditView.MouseMove += View_MouseMove;
                    _EditView.MouseUp += View_MouseUp;
                    _EditView.MouseClick += View_MouseClick;
                    _EditView.MouseWheel += View_MouseWheel;
                    _EditView.MouseLeave += View_MouseLeave;
                    _EditView.DoubleClick += View_DoubleClick;
                    _EditView.KeyDown += KeyDown;
                    _EditView.KeyUp += View_KeyUp;
                    _EditView.KeyPress += View_KeyPress;
                    // The cursor of the tool already running shows on the new view at once.
                    _EditView.ViewCursor = CurrentCursor;
                }
            }
        }

        public BaseTool CurrentTool
        {
            get { return _CurrentTool; }
            set
            {
                // Setting the same tool again does not reopen it.
                if (_CurrentTool == value) return;
                // A running view tool is closed first, then the old tool is closed, the new one
                // opened, and the change announced through NotificationMgr. Setting null leaves no
                // tool current.
                CloseViewTool();
                if (_CurrentTool != null) Close(_CurrentTool);
                _CurrentTool = value;
                if (_CurrentTool != null) Open(_CurrentTool);
                NotificationMgr.PostNotification(new NotifyToolChanged(this, _CurrentTool));
            }
        }

        /// <summary>A view tool (zoom, pan) running over the current tool; null when none runs.</summary>
        public BaseTool CurrentViewTool
        {
            get { return _CurrentViewTool; }
            set
            {
                // Setting the same view tool again does not reopen it.
                if (_CurrentViewTool == value) return;
                // A view tool that is already running is closed before another takes its place.
                CloseViewTool();
                _CurrentViewTool = value;
                if (_CurrentViewTool != null) Open(_CurrentViewTool);
                else if (_CurrentTool != null && _EditView != null) _EditView.ViewCursor = _CurrentTool.Cursor;
            }
        }

        private void CloseViewTool()
        {
            if (_CurrentViewTool == null) return;
            // The field is cleared before Closing runs, so anything the tool calls while closing
            // sees no view tool and the tool is not closed twice.
            BaseTool tool = _CurrentViewTool;
            _CurrentViewTool = null;
            Close(tool);
        }

        private void Open(BaseTool tool)
        {
            // Only check-style buttons show which tool runs.
            if (tool.Button is BarCheckItem) ((BarCheckItem)tool.Button).Checked = true;
            tool.OnClick();
            if (_EditView != null) _EditView.ViewCursor = tool.Cursor;
            // The tool's hint goes to the status line only when hints are on and it has one.
            if (ShowHints && !string.IsNullOrEmpty(tool.ToolHint))
                BaseTool.SetProgressStatus(0, tool.ToolHint);
        }

        private void Close(BaseTool tool)
        {
            // IsClosing is true only while Closing runs, and it is reset even if Closing throws.
            tool.IsClosing = true;
            try
            {
                tool.Closing();
            }
            finally
            {
                tool.IsClosing = false;
            }
            if (tool.Button is BarCheckItem) ((BarCheckItem)tool.Button).Checked = false;
        }

        public void AddTool(BaseTool tool)
        {
            // Null and tools already added are ignored, so a button never gets the click handler
            // twice.
            if (tool == null || _Tools.Contains(tool)) return;
            _Tools.Add(tool);
            tool.Manager = this;
            if (tool.Button != null)
                tool.Button.ItemClick += ClickButton;
        }

        public BaseTool ToolFromButton(BarItem button)
        {
            return _Tools.Find(t => t.Button == button);
        }

        public BaseTool ToolFromType(Type toolType)
        {
            // Only an exact type matches, not a subclass.
            return _Tools.Find(t => t.GetType() == toolType);
        }

        /// <summary>A tool's button was clicked: a view tool runs over the current tool, any other becomes current.</summary>
        public void ClickButton(object sender, ItemClickEventArgs e)
        {
            BaseTool tool = ToolFromButton(e.Item);
            // A click on a button with no tool or a disabled tool does nothing.
            if (tool == null || !tool.Enabled) return;
            // A view tool runs over the current tool. Clicking the current tool's button again
            // closes it, unless it is the default tool, and a click on any other tool makes that
            // tool current.
            if (tool.ToolType == ToolMode.View)
                CurrentViewTool = tool;
            else if (tool == _CurrentTool && tool != DefaultTool)
                CloseTool(tool);
            else
                CurrentTool = tool;
        }

        /// <summary>Ends a tool: a view tool gives the input back to the current tool, the current tool makes way for the default tool.</summary>
        public void CloseTool(BaseTool tool)
        {
            if (tool == null) return;
            // A tool that is neither running nor current is left alone.
            if (tool == _CurrentViewTool)
                CurrentViewTool = null;
            else if (tool == _CurrentTool)
                CurrentTool = tool == DefaultTool ? null : DefaultTool;
        }

        public void CloseAllTools()
        {
            CurrentViewTool = null;
            CurrentTool = DefaultTool;
        }

        /// <summary>Asks the running tools to finish; false when one is busy and may not close now.</summary>
        public bool FinishAllEdits()
        {
            // The view tool is asked first, then the current tool. A tool holds up the close only
            // when it is busy and refuses; with OwnerForceClose set, neither is asked.
            foreach (BaseTool tool in new[] { _CurrentViewTool, _CurrentTool })
            {
                if (tool != null && !OwnerForceClose && tool.ToolBusy() && !tool.CanClose())
                    return false;
            }
            // Everything is closed only after both tools have agreed.
            CloseAllTools();
            return true;
        }

        public void ClearProject()
        {
            foreach (BaseTool tool in _Tools)
                tool.ClearProject();
        }

        public void SetStates()
        {
            foreach (BaseTool tool in _Tools)
            {
                tool.SetState();
                if (tool.Button is BarCheckItem)
                    ((BarCheckItem)tool.Button).Checked = tool == _CurrentTool || tool == _CurrentViewTool;
            }
        }

        public void SetEnableAllTools(bool enabled)
        {
            foreach (BaseTool tool in _Tools)
                tool.Enabled = enabled;
        }

        public void AllowSnapAll()
        {
            foreach (BaseTool tool in _Tools)
                tool.AllowSnap = true;
        }

        public void SetSnapSelectedOnly(bool selectedOnly)
        {
            foreach (BaseTool tool in _Tools)
                tool.SnapSelectedOnly = selectedOnly;
        }

        public void RepopulateMenu()
        {
            // Does nothing without a context menu or a running tool.
            if (ContextMenu != null && ActiveTool != null)
                ActiveTool.PopulatePopupMenu(ContextMenu);
        }

        public bool SetMouseRefPoint(T3DVector refPoint, bool moveCursor)
        {
            // Gives false when no view is set.
            return _EditView != null && _EditView.SetMouseRefPoint(refPoint, moveCursor);
        }

        /// <summary>True when the last mouse press came soon after the one before, at about the same place.</summary>
        public bool IsDoubleClick()
        {
            return _IsDoubleClick;
        }

        public void AfterRender(EVOpenGLControl glControl)
        {
            _CurrentTool?.AfterRender(glControl);
            // The check keeps one tool from getting AfterRender twice when it is both the view
            // tool and the current tool.
            if (_CurrentViewTool != null && _CurrentViewTool != _CurrentTool)
                _CurrentViewTool.AfterRender(glControl);
        }

        /// <summary>The view moved or zoomed: the running tool's cursor stays on the view.</summary>
        public void ViewportChanged(EVOpenGLControl glControl)
        {
            // glControl is compared by reference with the hooked view, so only that view's changes
            // reset the cursor.
            if (ActiveTool != null && glControl != null && glControl == _EditView)
                _EditView.ViewCursor = ActiveTool.Cursor;
        }

        public void KeyDown(object sender, KeyEventArgs e)
        {
            BaseTool tool = ActiveTool;
            if (tool == null) return;
            // Escape cancels the tool's entry instead of reaching its KeyDown.
            if (e.KeyCode == Keys.Escape)
                tool.OnCancelEntry(true);
            else
                tool.KeyDown(e);
        }

        private void View_KeyUp(object sender, KeyEventArgs e) { ActiveTool?.KeyUp(e); }
        private void View_KeyPress(object sender, KeyPressEventArgs e) { ActiveTool?.KeyPress(e); }

        private void View_MouseDown(object sender, MouseEventArgs e)
        {
            Size dbl = SystemInformation.DoubleClickSize;
            // A press counts as a double click when it comes within the system double-click time
            // and size of the previous press. For example, with 500 ms and a 4×4 area, presses at
            // 0 ms and 250 ms that are 2 pixels apart make a double click.
            _IsDoubleClick = (DateTime.Now - _LastMouseDownTime).TotalMilliseconds <= SystemInformation.DoubleClickTime
                && Math.Abs(e.X - _LastMouseDownPoint.X) <= dbl.Width && Math.Abs(e.Y - _LastMouseDownPoint.Y) <= dbl.Height;
            // After a double click, the last time is reset to MinValue, so a third quick press
            // starts over instead of making another double click.
            _LastMouseDownTime = _IsDoubleClick ? DateTime.MinValue : DateTime.Now;
            _LastMouseDownPoint = e.Location;
            BaseTool tool = ActiveTool;
            if (tool == null) return;
            // MouseDown is called first, then DelayedMouseDown with the double-click flag.
            tool.MouseDown(e);
            tool.DelayedMouseDown(e, _IsDoubleClick);
        }

        private void View_MouseMove(object sender, MouseEventArgs e)
        {
            _LastMouse = e;
            // Stopping and starting restarts the 300 ms wait, so MouseStill fires only after the
            // mouse rests.
            _StillTimer.Stop();
            _StillTimer.Start();
            ActiveTool?.MouseMove(e);
        }

        private void View_MouseUp(object sender, MouseEventArgs e)
        {
            BaseTool tool = ActiveTool;
            if (tool == null) return;
            tool.MouseUp(e);
            // A right release fills and shows the context menu from the tool, at the screen point
            // of the mouse, but only when the view is a WinForms Control.
            if (e.Button == MouseButtons.Right && ContextMenu != null && _EditView is Control)
            {
                tool.PopulatePopupMenu(ContextMenu);
                tool.BeforePopup(ContextMenu);
                ContextMenu.ShowPopup(((Control)_EditView).PointToScreen(e.Location));
            }
        }

        private void View_MouseClick(object sender, MouseEventArgs e) { ActiveTool?.MouseClick(e); }
        private void View_MouseWheel(object sender, MouseEventArgs e) { ActiveTool?.MouseWheel(e); }
        private void View_DoubleClick(object sender, EventArgs e) { ActiveTool?.DoubleClick(e); }

        private void View_MouseLeave(object sender, EventArgs e)
        {
            // No MouseStill arrives after the mouse has left the view.
            _StillTimer.Stop();
            ActiveTool?.MouseLeave(e);
        }

        private void StillTimer_Tick(object sender, EventArgs e)
        {
            // The timer stops after one tick, so each rest gives a single MouseStill until the
            // mouse moves again.
            _StillTimer.Stop();
            if (_LastMouse != null)
                ActiveTool?.MouseStill(_LastMouse);
        }
    }
}
