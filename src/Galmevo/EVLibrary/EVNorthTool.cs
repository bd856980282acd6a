/*
 * Turns the design view about the vertical axis while the left button is dragged. MouseDown starts
 * a drag and records the cursor position. Each MouseMove rotates by the horizontal distance since
 * the previous event, and MouseUp or Closing ends the drag.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace Galmevo.EVLibrary
{
    /// <summary>View tool that turns the view about the vertical while the left button is dragged, keeping north in the plane of the screen.</summary>
    public class EVNorthTool : BaseTool
    {
        public EVNorthTool()
        {
            _ToolType = ToolMode.View;
            _ToolName = "Rotate North";
            _ToolHint = "Drag sideways to turn the view about the vertical";
        }

        public EVNorthTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.View;
            _ToolName = "Rotate North";
            _ToolHint = "Drag sideways to turn the view about the vertical";
        }

        private bool _Dragging;
        /// <summary>
        /// Updated on every move, so each rotation step is measured from the previous event, not
        /// from the start of the drag.
        /// </summary>
        private Point _Last;

        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _Dragging = true;
                _Last = e.Location;
            }
        }

        public override void MouseUp(MouseEventArgs e)
        {
            // Releasing any button ends the drag.
            _Dragging = false;
        }

        public override void Closing()
        {
            // Closing the tool during a drag stops later moves from rotating the view.
            _Dragging = false;
        }

        public override void MouseMove(MouseEventArgs e)
        {
            if (!_Dragging) return;
            int dx = e.X - _Last.X, dy = e.Y - _Last.Y;
            _Last = e.Location;
            (_Manager.EditView as EVOpenGLControl)?.RotateZ(dx);
            _Manager.EditView.RefreshViewImmediate();
        }
    }
}
