/*
 * Defines an action tool that fits the whole drawing into the edit view. Clicking it forwards
 * straight to ZoomAll on the manager's current view, and its context popup is left empty.
 */
using System;
using System.Windows.Forms;
using OpenTK;
using DevExpress.XtraBars;

namespace Galmevo.EVLibrary
{
    public class EVZoomAllTool : BaseTool
    {
        public EVZoomAllTool()
        {
            _ToolType = ToolMode.Action;
            _ToolName = Galmevo.EVLibrary.Properties.strResources.stEVZoomAllTool;
            _ToolHint = Galmevo.EVLibrary.Properties.strResources.stEVZoomAllToolHint;
        }

        public EVZoomAllTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.Action;
            // Matches the parameterless constructor, except that the toolbar button is also handed
            // to the base class.
            _ToolName = Galmevo.EVLibrary.Properties.strResources.stEVZoomAllTool;
            _ToolHint = Galmevo.EVLibrary.Properties.strResources.stEVZoomAllToolHint;
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();
        }

        public override void OnClick()
        {
            _Manager.EditView.ZoomAll();
        }

    }
}
