/*
 * Design tool that attaches EBS lead-ins to nodes picked in the view. OnClick opens a dialog that
 * fills the ID, two descriptions, logger type and sub-ms flag kept in fields, and closes the tool
 * if the dialog returns false. Each left click tries to attach a lead-in with those values to the
 * nearest node, then asks the blast for the next unused ID. A result of -1 closes the tool. The
 * popup menu can reopen the same dialog during use.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraBars;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    public class SPEBSLeadinTool : BaseTool
    {

        /// <summary>
        /// Starts at 1 and advances after every click on a node, whether or not the lead-in was
        /// added.
        /// </summary>
        private int _ID = 1;

        private string _Descr1 = "";
        private string _Descr2 = "";
        private CDDefinitions.EBSLoggerType _LoggerType;
        private bool _IsSubMSMode;

        public SPEBSLeadinTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stEBSLeadinTool;
            _ToolHint = StrResources.stEBSLeadinToolHint;
        }
        public SPEBSLeadinTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stEBSLeadinTool;
            _ToolHint = StrResources.stEBSLeadinToolHint;
        }

        public override Cursor Cursor
        {

            // Builds a new Cursor from the resource bytes each time the getter is read.
            get
            {
                Stream s = new MemoryStream(Resources.SPEBSLeadin);
                return new Cursor(s);
            }
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();
            BarItem item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool);
            item.ItemClick += mnuClose_Click;
            popup.AddItem(item);

            item = new BarButtonItem(_Manager._BarManager, StrResources.stSetLeadinID);
            item.ItemClick += mnuID_Click;
            popup.AddItem(item);

            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");

            item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
            popup.AddItem(item);
        }

        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                BaseNode node = SPLeadinTool.FindNearestNode(_Manager, e.Location.X, e.Location.Y, false, false);
                if (node != null)
                {
                    // Views are refreshed only when the lead-in was actually added.
                    if (SPEBSLeadin.AddToNode(_Manager.EntityOwner as SPBaseBlast, node, _ID, _Descr1, _Descr2, _LoggerType, _IsSubMSMode))
                    {
                        _Manager.EntityOwner.RefreshViews();
                    }
                    // Passes the current ID to the blast and takes back the next unused one; this
                    // cast requires the owner to be an SPBaseBlast.
                    _ID = ((SPBaseBlast)_Manager.EntityOwner).GetUnusedEBSLeadinID(_ID);

                    if (_ID == -1)
                    {
                        _Manager.CloseTool(this);
                    }

                }
            }
        }

        public override void OnClick()
        {
            if (!frmEditEBSLeadinDlg.ExecuteTool(AppUtils.MainForm, ref _ID, ref _Descr1, ref _Descr2, ref _LoggerType, ref _IsSubMSMode))
            {
                _Manager.CloseTool(this);
                return;
            }
            // These layer visibility calls run only after the dialog is accepted.
            EnsureLayerVisible(13, false);
            EnsureLayerVisible(2, true);    
            EnsureLayerVisible(91, true);           

        }

        /// <summary>
        /// The dialog's result is ignored here, so unlike OnClick, a false result does not close
        /// the tool.
        /// </summary>
        private void mnuID_Click(object sender, EventArgs e)
        {
            frmEditEBSLeadinDlg.ExecuteTool(AppUtils.MainForm, ref _ID, ref _Descr1, ref _Descr2, ref _LoggerType, ref _IsSubMSMode);
        }
    }
}
