/*
 * Places a TextClass entity at a left click. The grid-snapped world point, the view's screen
 * normal and up vector, and layer ID 7 go into the new text before a dialog opens at the click's
 * screen position to let the user fill it in. Only when the dialog confirms and the text is
 * non-empty is the text added inside an undo transaction and the views refreshed.
 */
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using QuateLio;
using DevExpress.Utils;
using DevExpress.Utils.Menu;

namespace Galmevo.EVLibrary
{
    public class TextTool : BaseTool
    {
        public TextTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stTextTool;
            _ToolHint = Properties.strResources.stTextToolHint;
        }

        public TextTool(BarButtonItem button)
          : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stTextTool;
            _ToolHint = Properties.strResources.stTextToolHint;
        }

        public override Cursor Cursor
        {
            get
            {
                MemoryStream stream = new MemoryStream(Properties.Resources.TextTool);
                return new Cursor(stream);
            }
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            // Only a close entry is offered.
            popup.ClearLinks();
            BarItem item = (BarItem)(new BarButtonItem(_Manager._BarManager, Properties.strResources.stCloseTool));
            ((BarButtonItem)item).ItemClick += new ItemClickEventHandler(mnuClose_Click);
            popup.AddItem(item);
        }

        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                T3DVector coords = new T3DVector();
                _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, coords);
                _Manager.EditView.SnapPointToGrid(coords);
                ILayer layer = _Manager.EntityOwner.LayerManager.LayerByID(7);
                // The text is oriented from the current view, so which way it faces depends on the
                // view at the moment of the click.
                TextClass txt = new TextClass(coords, _Manager.EditView.ScreenNormal, _Manager.EditView.UpVector, layer);
                // The entity owner is passed to the dialog along with the text; a cancelled or
                // empty entry adds nothing.
                if (Forms.frmEnterTextDlg.EnterNewText(_Manager.EntityOwner, 
                  txt, (_Manager.EditView as EVOpenGLControl).PointToScreen(e.Location)) && (!(txt.Text == "")))
                {
                    // The layer chosen before the dialog is made visible so that the new text
                    // shows.
                    txt.Layer.Visible = true;
                    _Manager.EntityOwner.UndoManager.BeginTransaction(Properties.strResources.stAddText);
                    _Manager.EntityOwner.AddEntity(txt, false);
                    _Manager.EntityOwner.UndoManager.MarkForAddUndo(txt);
                    _Manager.EntityOwner.UndoManager.CommitTransaction();
                    _Manager.EntityOwner.RefreshViews();
                }
            }
        }

    }
}
