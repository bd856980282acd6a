/*
 * On a click, asks the edit view, when it is an EVOpenGLControl, to step to its next preset view,
 * then redraws it at once.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace Galmevo.EVLibrary
{
    /// <summary>Toolbar action that steps the view to the next preset view (plan, elevations).</summary>
    public class EVRotateViewsTool : BaseTool
    {
        public EVRotateViewsTool()
        {
            _ToolType = ToolMode.Action;
            _ToolName = "Rotate Views";
            _ToolHint = "Show the next preset view";
        }

        public EVRotateViewsTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.Action;
            _ToolName = "Rotate Views";
            _ToolHint = "Show the next preset view";
        }

        public override void OnClick()
        {
            (_Manager.EditView as EVOpenGLControl)?.RotateViews();
            // The redraw runs even when the view is not an EVOpenGLControl and nothing changed.
            _Manager.EditView.RefreshViewImmediate();
        }
    }
}
