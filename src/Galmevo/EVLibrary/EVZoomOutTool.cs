/*
 * Defines an action tool that zooms the current edit view out. The click calls ZoomOut on the
 * manager's edit view, and the popup menu is emptied rather than filled.
 */
using System;
using System.Windows.Forms;
using OpenTK;
using DevExpress.XtraBars;

namespace Galmevo.EVLibrary
{
    public class EVZoomOutTool : BaseTool
    {
        public EVZoomOutTool()
        {
            _ToolType = ToolMode.Action;
            _ToolName = Galmevo.EVLibrary.Properties.strResources.stEVZoomOutTool;
            _ToolHint = Galmevo.EVLibrary.Properties.strResources.stEVZoomOutToolHint;
        }

        public EVZoomOutTool(BarButtonItem button) : base(button)
        {
            // Duplicates the parameterless setup so that a tool bound to a toolbar button gets the
            // same type, name and hint.
            _ToolType = ToolMode.Action;
            _ToolName = Galmevo.EVLibrary.Properties.strResources.stEVZoomOutTool;
            _ToolHint = Galmevo.EVLibrary.Properties.strResources.stEVZoomOutToolHint;
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();
        }

        public override void OnClick()
        {
            _Manager.EditView.ZoomOut();
        }

    }
}
