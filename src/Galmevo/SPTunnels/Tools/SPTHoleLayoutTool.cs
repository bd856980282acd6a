/*
 * Shows a hole layout workbox for the current blast. The window is created on the first click and
 * reused on later clicks while the tool stays open. AppUtils.AppTestConfiguration picks the form:
 * None gives frmHoleToolWorkbox, and any other value gives frmHoleToolWorkboxOld. Either form gets
 * the main form as owner and gets the entity owner cast to SPTBlast, which is null when the owner
 * is not a blast.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using QuateLio;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPCommon;
using Calnoza.WinForms;
using Calnoza.Utils;
using Galmevo.SPReporting;

namespace Galmevo.SPTunnels.Tools
{
    public class SPTHoleLayoutTool : BaseTool
    {
        private Form _Workbox;

        public SPTHoleLayoutTool(BarButtonItem button)
            : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stHoleTool;
            _ToolHint = Properties.strResources.stHoleToolHint;
        }

        public override Cursor Cursor => base.Cursor;

        public override void OnClick()
        {
            if (_Workbox == null)
            {
                if (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.None)
                {
                    _Workbox = new frmHoleToolWorkbox();
                    _Workbox.Owner = AppUtils.MainForm;
                    ((frmHoleToolWorkbox)_Workbox).Blast = _Manager.EntityOwner as SPTBlast;
                }
                else
                {
                    _Workbox = new frmHoleToolWorkboxOld();
                    _Workbox.Owner = AppUtils.MainForm;
                    ((frmHoleToolWorkboxOld)_Workbox).Blast = _Manager.EntityOwner as SPTBlast;
                }
            }
            _Workbox.Show(AppUtils.MainForm);
        }

        public override void Closing()
        {
            if (_Workbox != null)
                _Workbox.Hide();
            // Clearing the field after hiding means the next OnClick builds and wires a fresh
            // window.
            _Workbox = null;
        }
    }
}
