/*
 * Implements a rubber-band zoom view tool. A left-button press starts a drag, mouse moves stretch
 * a screen rectangle that AfterRender draws as a selection box, and mouse-up zooms the edit view
 * to that rectangle. The drag state in _Dragging, _MouseStart and _DragRect is shared between the
 * mouse handlers and AfterRender, so the box is drawn only between press and release.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using OpenTK;

namespace Galmevo.EVLibrary
{
    public class EVZoomTool : BaseTool
    {
        /// <summary>
        /// True only between a left-button press and the next mouse-up or tool close; it gates both
        /// the rectangle updates and the drawing.
        /// </summary>
        private bool _Dragging = false;
        private Point _MouseStart;
        private Rectangle _DragRect;

        public EVZoomTool()
        {
            _ToolType = ToolMode.View;
            _ToolName = Galmevo.EVLibrary.Properties.strResources.stEVZoomTool;
            _ToolHint = Galmevo.EVLibrary.Properties.strResources.stEVZoomToolHint;
        }

        public EVZoomTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.View;
            _ToolName = Galmevo.EVLibrary.Properties.strResources.stEVZoomTool;
            _ToolHint = Galmevo.EVLibrary.Properties.strResources.stEVZoomToolHint;
        }

        /// <summary>
        /// Builds a new cursor from the embedded Zoom resource on every read.
        /// </summary>
        public override Cursor Cursor
        {
            get
            {
                Stream ms = new MemoryStream(Properties.Resources.Zoom);
                return new Cursor(ms);
            }
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();

            BarItem m = new BarButtonItem(_Manager._BarManager, Properties.strResources.stCloseTool);
            m.ItemClick += new ItemClickEventHandler(mnuClose_Click);
            popup.AddItem(m);

            // The shared zoom and plan-view commands are looked up by name in the bar manager's
            // item collection.
            popup.AddItem(_Manager._BarManager.Items["mnuZoomAllTool"]);
            popup.AddItem(_Manager._BarManager.Items["mnuZoomInTool"]);
            popup.AddItem(_Manager._BarManager.Items["mnuZoomOutTool"]);
            popup.AddItem(_Manager._BarManager.Items["mnuUndoZoomTool"]);
            popup.AddItem(_Manager._BarManager.Items["mnuViewPlanView"]);
        }

        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _Dragging = true;
                _MouseStart = e.Location;
                _DragRect.Location = e.Location;
            }
        }

        public override void MouseMove(MouseEventArgs e)
        {
            if (_Dragging)
            {
                // Width and height go negative when dragging up or left, and NormaliseRect fixes
                // this on release. Example: a start of (100,80) with the mouse at (60,120) gives
                // width -40 and height 40.
                _DragRect.Width = (e.Location.X - _MouseStart.X);
                _DragRect.Height = (e.Location.Y - _MouseStart.Y);
                _Manager.EditView.RefreshViewImmediate();
            }
        }

        public override void MouseUp(MouseEventArgs e)
        {
            // Every mouse-up ends the drag, zooms to the normalised rectangle, and then resets it
            // to empty so the next drag starts clean.
            _Dragging = false;
            NormaliseRect(ref _DragRect);
            _Manager.EditView.ZoomToRect(_DragRect);
            _DragRect = new Rectangle();
            _Manager.EditView.RefreshViewImmediate();
        }

        public override void Closing()
        {
            _Dragging = false;
        }

        public override void AfterRender(EVOpenGLControl control)
        {
            if (_Dragging)
                _Manager.EditView.DrawSelectRectangle(_DragRect);
        }

        /// <summary>
        /// Turns a rectangle with a negative size into the same area with a positive size by moving
        /// its origin. Example: X=100 with Width=-30 becomes X=70 with Width=30. A rectangle
        /// located at (-1,-1) is returned unchanged.
        /// </summary>
        private void NormaliseRect(ref Rectangle r)
        {
            if (r.X == -1 && r.Y == -1)
                return;
            if (r.Width < 0)
            {
                r.Width = -r.Width;
                r.X = r.Left - r.Width;
            }
            if (r.Height < 0)
            {
                r.Height = -r.Height;
                r.Y = r.Top - r.Height;
            }
        }
    }
}
