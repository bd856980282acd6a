/*
 * A state tool that toggles the edit view's axes display on each click and mirrors that setting in
 * its check button; its popup menu is left empty.
 */
using System.Windows.Forms;


using DevExpress.XtraBars;
using Galmevo.EVLibrary.Properties;

namespace Galmevo.EVLibrary
{
    public class EVAxesTool : BaseTool
    {
        public EVAxesTool() : base()
        {
            _ToolType = ToolMode.State;
            _ToolName = strResources.stEVAxesTool;
            _ToolHint = strResources.stEVAxesToolHint;
        }

        public EVAxesTool(BarCheckItem button)
            : base((BarBaseButtonItem)button)
        {
            _ToolType = ToolMode.State;
            _ToolName = strResources.stEVAxesTool;
            _ToolHint = strResources.stEVAxesToolHint;
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();
        }

        public override void OnClick()
        {
            _Manager.EditView.ShowAxes = ! _Manager.EditView.ShowAxes;
            _Manager.EditView.RefreshViewImmediate();
            SetState();
        }

        public override void SetState()
        {
            // Only a BarCheckItem button is updated; any other button type is left unchanged.
            if (_Button is BarCheckItem) (_Button as BarCheckItem).Checked = _Manager.EditView.ShowAxes;
        }
    }
}
