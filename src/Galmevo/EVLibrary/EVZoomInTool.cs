/*
 * Defines an action tool that zooms the current edit view in by one step. OnClick delegates to
 * EditView.ZoomIn, and PopulatePopupMenu only clears the popup, so the tool has no menu items.
 */
using System;
using System.Windows.Forms;
using OpenTK;
using DevExpress.XtraBars;

namespace Galmevo.EVLibrary
{
    public class EVZoomInTool : BaseTool
    {
        public EVZoomInTool()
        {
            _ToolType = ToolMode.Action;
            _ToolName = Galmevo.EVLibrary.Properties.strResources.stEVZoomInTool;
            _ToolHint = Galmevo.EVLibrary.Properties.strResources.stEVZoomInToolHint;
        }

        public EVZoomInTool(BarButtonItem button) : base(button)
        {
            // Sets the same type, name and hint as the parameterless constructor, after the base
            // class takes the button.
            _ToolType = ToolMode.Action;
            _ToolName = Galmevo.EVLibrary.Properties.strResources.stEVZoomInTool;
            _ToolHint = Galmevo.EVLibrary.Properties.strResources.stEVZoomInToolHint;
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();
        }

        public override void OnClick()
        {
            _Manager.EditView.ZoomIn();
        }

    }
}
