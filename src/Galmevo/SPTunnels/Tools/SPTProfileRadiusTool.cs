/*
 * A design tool that adds arcs of a chosen radius to a tunnel profile by clicking in the edit
 * view. OnClick shows a radius dialog owned by the edit view's parent form. Each left click reads
 * the radius from that dialog, snaps the clicked point and asks the profile owner to add the arc.
 * Views are redrawn only if the owner reports success. The tool also builds its own right-click
 * menu.
 */
using System.IO;
using DevExpress.XtraBars;
using System.Windows.Forms;
using Calnoza.WinForms;
using Calnoza.Utils;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Forms;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPTunnels.Tools
{
    public class SPTProfileRadiusTool : BaseTool
    {
        private Form _Workbox;

        public SPTProfileRadiusTool() : base()
        {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stProfileRadiusTool;
            _ToolHint = Properties.strResources.stProfileRadiusToolHint;
        }

        public SPTProfileRadiusTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stProfileRadiusTool;
            _ToolHint = Properties.strResources.stProfileRadiusToolHint;
        }

        public override Cursor Cursor
        {
            get
            {
                Stream ms = new MemoryStream(Galmevo.SPTunnels.Properties.Resources.ProfileRadiusTool);
                return new Cursor(ms);
            }
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            // The menu is rebuilt from scratch each time, so links from an earlier popup do not
            // pile up.
            popup.ClearLinks();

            BarItem item = new BarButtonItem(_Manager._BarManager, Properties.strResources.stCloseTool);
            item.ItemClick += new ItemClickEventHandler(mnuClose_Click);
            popup.AddItem(item);

            // Standard view commands are fetched from the bar manager by item name and grouped
            // after the close entry.
            popup.AddItem(_Manager._BarManager.Items["mnuZoomAllTool"]).BeginGroup = true;
            popup.AddItem(_Manager._BarManager.Items["mnuZoomInTool"]);
            popup.AddItem(_Manager._BarManager.Items["mnuZoomOutTool"]);
            popup.AddItem(_Manager._BarManager.Items["mnuViewResetOrientation"]);
            popup.AddItem(_Manager._BarManager.Items["mnuUndoZoomTool"]);

            // A new check item is created for every popup and stored in _mnuCoords, replacing the
            // previous one.
            _mnuCoords = new BarCheckItem(_Manager._BarManager);
            _mnuCoords.Caption = Properties.strResources.stCoordsBox;
            _mnuCoords.ItemClick += new ItemClickEventHandler(mnuCoords_Click);
            popup.AddItem(_mnuCoords);

            popup.AddItem(new BarButtonItem(_Manager._BarManager, Properties.strResources.stCloseMenu)).BeginGroup = true;
        }

        public override void OnClick()
        {
            if (_Workbox == null)
                _Workbox = new frmProfileRadiusArcDlg();
            // Assumes EditView is a UserControl; the dialog is owned by the form hosting it.
            _Workbox.Show((Manager.EditView as UserControl).ParentForm);
            NotificationMgr.PostNotification(new NotificationSnapToGrid(false));
        }

        public override void Closing()
        {
            if (_Workbox != null)
                _Workbox.Hide();
            _Workbox = null;
        }
        
        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Relies on OnClick having created the dialog before any click arrives.
                double Radius = ((frmProfileRadiusArcDlg)_Workbox).Radius;

                T3DVector coords = new T3DVector();
                // Snapping to a target runs before grid snapping, and only X and Y of the result
                // become the arc position.
                SnapToTarget(e.Location, coords);
                _Manager.EditView.SnapPointToGrid(coords);

                if((_Manager.EntityOwner as SPTProfileOwner).AddArcToProfile(coords.X, coords.Y, Radius))
                {
                    _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_ALL);
                    _Manager.EntityOwner.RefreshViews();

                    NotificationMgr.PostNotification(new NotificationStatusProgress(0.0, Properties.strResources.stArcComplete));
                }
            }
        }
    }
}
