/*
 * Places a SimpleText entity where the user left-clicks. The point is converted to world space and
 * snapped to the grid, and a dialog opened next to the click asks for the text. A confirmed,
 * non-empty text is put on layer ID 7 and added as one undoable step. The popup menu offers only
 * closing the tool.
 */
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using QuateLio;

namespace Galmevo.EVLibrary
{
    public class SimpleTextTool : BaseTool
    {
        public SimpleTextTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stTextTool;
            _ToolHint = Properties.strResources.stTextToolHint;
        }

        public SimpleTextTool(BarButtonItem button)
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
                // This tool has no target snapping and no V or H axis lock, only grid snapping.
                _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, coords);
                _Manager.EditView.SnapPointToGrid(coords);
                SimpleText txt = new SimpleText(coords, null);
                // Both a confirmed dialog and non-empty text are required; otherwise the text
                // object is discarded.
                if (Forms.frmEnterSimpleTextDlg.EnterNewText(txt, (_Manager.EditView as EVOpenGLControl).PointToScreen(e.Location)) && (!(txt.Text == "")))
                {
                    // The layer is assigned only after confirmation, and that layer is made
                    // visible.
                    txt.Layer = _Manager.EntityOwner.LayerManager.LayerByID(7);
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
