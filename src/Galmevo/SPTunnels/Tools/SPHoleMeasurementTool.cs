/*
 * Design-mode tool that shows a measurement workbox window and forwards each hole picked in the
 * view to it. The workbox is created on the first OnClick, owned by the main form and linked back
 * to this tool. Later clicks reuse it, and closing the tool only hides it. ClearProject drops the
 * reference without closing the window, so the next OnClick builds a fresh one.
 */
using Galmevo.EVLibrary;
using DevExpress.XtraBars;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.Properties;
using System.Windows.Forms;
using Calnoza.WinForms;

namespace Galmevo.SPTunnels.Tools
{
    public class SPHoleMeasurementTool : EVBaseSelectTool
    {
        private frmHoleMeasurementToolWorkbox _Workbox = null;

        public Form Workbox
        {
            get { return _Workbox; }
        }

        public SPHoleMeasurementTool()
            : base()
        {
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stHoleMeasurementTool;
            _ToolHint = strResources.stHoleMeasurementToolHint;
        }

        public SPHoleMeasurementTool(BarButtonItem button)
            : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stHoleMeasurementTool;
            _ToolHint = strResources.stHoleMeasurementToolHint;
        }

        #region BaseTool members

        public override void OnClick()
        {
            if (_Workbox == null)
            {
                _Workbox = new frmHoleMeasurementToolWorkbox();
                _Workbox.Owner = AppUtils.MainForm;
                _Workbox.Tool = this;
            }
            // The data is reinitialised on every activation, not only when the window is first
            // created.
            _Workbox.Show();
            _Workbox.InitialiseData();
        }

        public override void Closing()
        {
            if (_Workbox != null)
            {
                _Workbox.Hide();
            }
        }
        #endregion

        public override void OnSingleObjectSelect(BaseEntity entity)
        {
            base.OnSingleObjectSelect(entity);

            SPTHole hole = entity as SPTHole;
            if (hole != null)
            {
                // Depends on OnClick having created the workbox before any selection reaches this
                // tool.
                _Workbox.SelectedHole = hole;
            }
        }

        public override void ClearProject()
        {
            _Workbox = null;
        }
    }
}
