/*
 * Turns the view in 3D by the mouse's step between move events while the left button is held,
 * redrawing after each step. MouseDown starts the drag and stores the position, MouseMove sends
 * the step since then, and MouseUp, for any button, or Closing ends it.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace Galmevo.EVLibrary
{
    /// <summary>View tool that turns the view in 3D while the left button is dragged.</summary>
    public class EVRotate3DTool : BaseTool
    {
        public EVRotate3DTool()
        {
            _ToolType = ToolMode.View;
            _ToolName = "3D Rotate";
            _ToolHint = "Drag to turn the view";
        }

        public EVRotate3DTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.View;
            _ToolName = "3D Rotate";
            _ToolHint = "Drag to turn the view";
        }

        private bool _Dragging;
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
            _Dragging = false;
        }

        public override void Closing()
        {
            _Dragging = false;
        }

        public override void MouseMove(MouseEventArgs e)
        {
            if (!_Dragging) return;
            int dx = e.X - _Last.X, dy = e.Y - _Last.Y;
            // Each call gets only the step since the last event; a move from (5,5) to (5,9) sends
            // Rotate(0, 4).
            _Last = e.Location;
            (_Manager.EditView as EVOpenGLControl)?.Rotate(dx, dy);
            _Manager.EditView.RefreshViewImmediate();
        }
    }
}
