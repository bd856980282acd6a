/*
 * Selection tool that allows multiple selection and, when activated, opens the surface manager
 * window owned by the main form. While that window has an active surface, each mouse move converts
 * the cursor to world coordinates, drapes the point onto the surface, sets it as the view's
 * reference point and posts it as a notification. Closing closes and forgets the window.
 */
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    public class SPSurfaceTool : EVBaseSelectTool
    {
        private frmSurfaceMgr _WorkBox = null;

        public SPSurfaceTool()
            : base()
        {
            _ToolName = StrResources.stSurfaceTool;
            _ToolHint = StrResources.stSurfaceToolHint;
            _AllowMultipleSelect = true;
        }

        public SPSurfaceTool(DevExpress.XtraBars.BarButtonItem button)
            : base(button)
        {
            _ToolName = StrResources.stSurfaceTool;
            _ToolHint = StrResources.stSurfaceToolHint;
            _AllowMultipleSelect = true;
        }

        public override void OnClick()
        {
            _WorkBox = new frmSurfaceMgr(Manager.EntityOwner as SPBlast, (BaseTool)this);
            _WorkBox.Owner = AppUtils.MainForm;
            _WorkBox.Show();
        }

        public override void Closing()
        {
            if (_WorkBox != null)
            {
                _WorkBox.Close();
                _WorkBox = null;
            }
            base.Closing();
        }

        public override void MouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            base.MouseMove(e);
            // The window check means nothing is draped or posted after Closing has cleared
            // _WorkBox.
            if ((_Manager != null) && (_Manager.EditView != null) && (_Manager.EntityOwner != null) && (_WorkBox != null))
            {
                ISurface surface = _WorkBox.ActiveSurface;
                if (surface != null)
                {
                    T3DVector MouseRealCoords = new T3DVector();
                    _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, MouseRealCoords);
                    // The same vector goes to the surface, then to the view and the notification,
                    // so what the surface leaves in it is what is shown and posted.
                    surface.DrapePointOnSurface(MouseRealCoords);
                    _Manager.EditView.SetMouseRefPoint(MouseRealCoords, false);
                    NotificationMgr.PostNotification(new NotifyMouseRealCoords(MouseRealCoords.X, MouseRealCoords.Y, MouseRealCoords.Z));
                }
            }
        }
    }
}
