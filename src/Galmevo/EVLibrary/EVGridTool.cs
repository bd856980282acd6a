using DevExpress.XtraBars;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// State tool. Each click shows or hides the grid of the edit view, and the check button is
    /// kept in step.
    /// </summary>
    public class EVGridTool : BaseTool
    {
        public EVGridTool() : base()
        {
            _ToolType = ToolMode.State;
            _ToolName = "Grid";
            _ToolHint = "Show or hide the grid";
        }

        public EVGridTool(BarCheckItem button)
            : base((BarBaseButtonItem)button)
        {
            _ToolType = ToolMode.State;
            _ToolName = "Grid";
            _ToolHint = "Show or hide the grid";
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();
        }

        public override void OnClick()
        {
            if (_Manager.EditView is EVOpenGLControl gl)
                gl.ToggleGrid();
            _Manager.EditView.RefreshViewImmediate();
            SetState();
        }

        public override void SetState()
        {
            if (_Button is BarCheckItem && _Manager.EditView is EVOpenGLControl gl)
                (_Button as BarCheckItem).Checked = gl.ShowGrid;
        }
    }
}
