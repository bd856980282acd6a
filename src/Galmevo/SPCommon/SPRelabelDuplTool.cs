/*
 * A design-mode tool that opens a modeless dialog for relabelling duplicate holes on the current
 * blast, and switches on hole labels and the new layer so the result can be seen. The tool does no
 * work with the mouse; its mouse handlers are empty and the dialog does the relabelling. Closing
 * the tool or clearing the project closes the dialog and drops the reference. Owner refresh
 * notifications are passed on to the dialog while it exists. The popup menu offers close, zoom and
 * orientation items.
 */
using System.IO;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.WinForms;
using QuateLio;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using Galmevo.SPReporting;
using Galmevo.SPCommon.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Summary description for SPRelabelDuplTool.
    /// </summary>
    public class SPRelabelDuplTool : BaseTool
    {
        //** Private Data Fields
        private frmRelabelDuplsDlg _WorkBox;

        //*** Constructors
        public SPRelabelDuplTool() : base()
        {
            // Both constructors set the same mode, name and hint; the button overload also hands
            // the bar button to the base class.
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stRelabelDuplTool;
            _ToolHint = StrResources.stRelabelDuplToolHint;
        }
        //
        public SPRelabelDuplTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stRelabelDuplTool;
            _ToolHint = StrResources.stRelabelDuplToolHint;
        }
        // 
        /// <summary>
        /// OnClick Event Handler: called when tool is marked as active
        /// </summary>
        public override void OnClick()
        {
            //* Create a new relabel duplicates dialog
            _WorkBox = new frmRelabelDuplsDlg(Manager.EntityOwner as SPBlast, this);
            // Show with the main form as owner leaves the dialog modeless, so the user can still
            // work in the view while it is open.
            _WorkBox.Show(AppUtils.MainForm);
            (_Manager.EntityOwner as SPBaseBlast).HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.HoleLabels, true);
            EnsureLayerVisible((int)SPLayerID.LAYER_NEW, true);
        }

        /// <summary>
        /// Closing Event Handler: called when tool is shut down
        /// </summary>
        public override void Closing()
        {
            // Closing and ClearProject tear down the dialog the same way; nulling the field stops
            // NotifyOwnerRefreshed from calling a closed dialog.
            if (_WorkBox != null)
            {
                _WorkBox.Close();
                _WorkBox = null;
            }
        }

        //*** Tool Management
        public override Cursor Cursor   // watch for :cursor
        {
            get
            {
                // The cursor is built from an embedded resource byte array each time the property
                // is read.
                System.IO.Stream cursorStream = new System.IO.MemoryStream(Galmevo.SPCommon.Properties.Resources.HoleLabel);
                return new Cursor(cursorStream);
            }
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            // Existing links are cleared first so that repeated popups do not pile up items.
            popup.ClearLinks();
            // Add own items
            BarItem menuItem = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool);
            menuItem.ItemClick += new ItemClickEventHandler(mnuClose_Click);
            popup.AddItem(menuItem);
            // The zoom items are looked up by name in the shared bar manager, so these names must
            // be registered there.
            popup.AddItem(_Manager._BarManager.Items["mnuZoomAllTool"]);
            popup.AddItem(_Manager._BarManager.Items["mnuZoomInTool"]);
            popup.AddItem(_Manager._BarManager.Items["mnuZoomOutTool"]);
            popup.AddItem(_Manager._BarManager.Items["mnuUndoZoomTool"]);
            // see whether we can add the set orientation item
            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");
            // Close Menu item
            menuItem = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
            // The Close Menu item starts a new group and has no click handler attached here.
            popup.AddItem(menuItem).BeginGroup = true;
        }
        /// <see cref="Galmevo.EVLibrary.BaseTool.BeforePopup"/>
        public override void  BeforePopup(PopupMenu menu)
        {}
        //
        public override void MouseClick(MouseEventArgs e)
        {
        }
        public override void MouseDown(MouseEventArgs e)
        {
        }
        public override void MouseMove(MouseEventArgs e)
        {
        }
        public override void MouseUp(MouseEventArgs e)
        {
        }
        public override void AfterRender(EVOpenGLControl glcontrol)
        {
            if (_Manager != null)
            {
                IEditView view = _Manager.EditView;
            }
        }
        /// <summary>
        /// Handles the OwnerRefreshed notification
        /// </summary>
        public override void NotifyOwnerRefreshed()
        {
            // The owner-refreshed notice is forwarded only while the dialog is open.
            if (_WorkBox != null)
                _WorkBox.OwnerRefreshed();
        }
        /// <see cref="BaseTool.ClearProject"/>
        public override void ClearProject()
        {
            if (_WorkBox != null)
            {
                _WorkBox.Close();
                _WorkBox = null;
            }
        }
    }
}
