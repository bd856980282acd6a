/*
 * Selection tool that allows multiple selection and, when activated, opens a modeless time-set
 * workbox bound to the current blast and this tool and owned by the main form. It also shows layer
 * 2 and the nominal in-hole display. Closing hides the workbox without disposing it, and
 * ClearProject only drops the reference.
 */
using System.IO;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraBars;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon
{
    public class SPEBSTimeSetTool : EVBaseSelectTool
    {
        private Form _Workbox;

        public SPEBSTimeSetTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stEBSTimeSetTool;
            _ToolHint = StrResources.stEBSTimeSetToolHint;
            _AllowMultipleSelect = true;
        }

        public override Cursor Cursor
        {
            get
            {
                var stream = new MemoryStream(Resources.SPEBSTimeSetTool);
                return new Cursor(stream);
            }
        }

        public override void OnClick()
        {
            // A new workbox is created on each activation and assigned over any earlier reference.
            _Workbox = new frmEBSTimeSetToolWorkbox(_Manager.EntityOwner as SPBaseBlast, this);
            _Workbox.Owner = AppUtils.MainForm;
            _Workbox.Show();

            EnsureLayerVisible(2, true);
            var blast = _Manager.EntityOwner as SPBlast;
            blast.HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.InholeNominal, true);
        }

        public override void Closing()
        {
            if (_Workbox != null)
                _Workbox.Hide();
        }

        /// <summary>
        /// After this, Closing finds no workbox to hide.
        /// </summary>
        public override void ClearProject()
        {
            _Workbox = null;
        }
    }
}
