/*
 * A one-shot design tool: a click runs the profile workbox for the current blast against the main
 * form, zooms the edit view to fit, and then closes itself.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Forms;
using Calnoza.WinForms;
using Calnoza.Utils;
using QuateLio;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;

namespace Galmevo.SPTunnels.Tools
{
    public class SPTProfileTool : BaseTool
    {
        public SPTProfileTool(BarButtonItem button)
            : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stProfileTool;
            _ToolHint = Properties.strResources.stProfileToolHint;
        }

        public override Cursor Cursor => Cursors.Arrow;

        public override void OnClick()
        {
            frmProfileToolWorkbox.Execute(AppUtils.MainForm, Manager.EntityOwner as SPTBlast);
            _Manager.EditView.ZoomAll();
            // Zooming happens before the tool closes itself, within the same click.
            _Manager.CloseTool(this);
        }
    }
}
