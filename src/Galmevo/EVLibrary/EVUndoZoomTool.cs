/*
 * Defines a one-shot action tool that reverts the edit view's last zoom. Clicking it calls
 * UndoZoom on the manager's current edit view, and its popup menu is cleared so it offers no
 * context items.
 */
using System;
using System.Windows.Forms;
using OpenTK;
using DevExpress.XtraBars;

namespace Galmevo.EVLibrary
{
    public class EVUndoZoomTool : BaseTool
    {
        public EVUndoZoomTool()
        {
            // Both constructors set the same type, name and hint; the button overload also passes
            // the button to the base class.
            _ToolType = ToolMode.Action;
            _ToolName = Galmevo.EVLibrary.Properties.strResources.stEVUndoZoomTool;
            _ToolHint = Galmevo.EVLibrary.Properties.strResources.stEVUndoZoomToolHint;
        }

        public EVUndoZoomTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.Action;
            _ToolName = Galmevo.EVLibrary.Properties.strResources.stEVUndoZoomTool;
            _ToolHint = Galmevo.EVLibrary.Properties.strResources.stEVUndoZoomToolHint;
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();
        }

        public override void OnClick()
        {
            _Manager.EditView.UndoZoom();
        }

    }
}
