/*
 * A selection-based design tool that opens a powder factor workbox and hands it the blast, the
 * tool manager and the tool itself, then forwards each post-render callback to that window. The
 * window is created once and kept until Closing hides it and clears the field. Every click shows
 * it again and turns snap-to-grid off.
 */
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galmevo.SPTunnels.Forms;
using Galmevo.EVLibrary;
using Calnoza.WinForms;

namespace Galmevo.SPTunnels.Tools
{
    public class SPTPowderFactorTool : EVBaseSelectTool
    {
        private Form _Workbox;

        public SPTPowderFactorTool() : base()
        {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stPowderFactorTool;
            _ToolHint = Properties.strResources.stPowderFactorToolHint;
        }

        public SPTPowderFactorTool(BarButtonItem button) : base(button)
        {
           _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stPowderFactorTool;
            _ToolHint = Properties.strResources.stPowderFactorToolHint;
        }

        public override Cursor Cursor
        {
            get
            {
                // Each read of Cursor builds a new stream and cursor from the embedded resource.
                Stream ms = new MemoryStream(Galmevo.SPTunnels.Properties.Resources.PowderFactor);
                return new Cursor(ms);
            }
        }

        public override void OnClick()
        {
            if (_Workbox == null)
            {
                _Workbox = new frmPowderFactorWorkbox();
                // The manager's parent form is the owner when set, otherwise the main form; Show
                // makes the same choice.
                _Workbox.Owner = (_Manager._ParentForm != null) ? _Manager._ParentForm : AppUtils.MainForm;
                ((frmPowderFactorWorkbox)_Workbox).Blast = _Manager.EntityOwner as IPowderFactorOwner;
                ((frmPowderFactorWorkbox)_Workbox).ToolManager = _Manager;
                ((frmPowderFactorWorkbox)_Workbox).Tool = this;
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
        /// Needs OnClick to have created the workbox and Closing not to have cleared it, since the
        /// field is cast and used directly.
        /// </summary>
        public override void AfterRender(EVOpenGLControl glControl)
        {
            ((frmPowderFactorWorkbox)_Workbox).AfterRender(glControl);
        }
    }
}
