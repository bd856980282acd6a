/*
 * Opens a void calculator workbox bound to the entity owner as IVoidCalculatorOwner, which is null
 * if the owner does not implement it. The window also gets the tool manager and this tool, and
 * each post-render callback is passed on to it. It is built on the first click and reused, shown
 * again on each click with snap-to-grid switched off. Closing hides it and forgets it.
 */
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galmevo.SPTunnels.Forms;
using Galmevo.EVLibrary;
using Calnoza.WinForms;

namespace Galmevo.SPTunnels.Tools
{
    public class SPTVoidCalculatorTool : EVBaseSelectTool
    {
        private Form _Workbox;

        public SPTVoidCalculatorTool() : base()
        {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stVoidCalculatorTool;
            _ToolHint = Properties.strResources.stVoidCalculatorToolHint;
        }

        public SPTVoidCalculatorTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stVoidCalculatorTool;
            _ToolHint = Properties.strResources.stVoidCalculatorToolHint;
        }

        public override Cursor Cursor
        {
            get
            {
                // A fresh MemoryStream and Cursor are made from the embedded resource on every
                // read of this property.
                Stream ms = new MemoryStream(Galmevo.SPTunnels.Properties.Resources.VoidCalculator);
                return new Cursor(ms);
            }
        }

        public override void OnClick()
        {
            if (_Workbox == null)
            {
                _Workbox = new frmVoidCalculatorWorkbox();
                // Parent form of the manager when present, else the main form, both here and when
                // showing.
                _Workbox.Owner = (_Manager._ParentForm != null) ? _Manager._ParentForm : AppUtils.MainForm;
                ((frmVoidCalculatorWorkbox)_Workbox).Blast = _Manager.EntityOwner as IVoidCalculatorOwner;
                ((frmVoidCalculatorWorkbox)_Workbox).ToolManager = _Manager;
                ((frmVoidCalculatorWorkbox)_Workbox).Tool = this;
            }
            _Workbox.Show(_Manager._ParentForm != null ? _Manager._ParentForm : AppUtils.MainForm);
            NotificationMgr.PostNotification(new NotificationSnapToGrid(false));
        }

        public override void Closing()
        {
            if (_Workbox != null)
                _Workbox.Hide();
            _Workbox = null;
        }

        /// <summary>
        /// The workbox must exist, meaning OnClick ran and Closing has not run since.
        /// </summary>
        public override void AfterRender(EVOpenGLControl glControl)
        {
            ((frmVoidCalculatorWorkbox)_Workbox).AfterRender(glControl);
        }
    }
}
