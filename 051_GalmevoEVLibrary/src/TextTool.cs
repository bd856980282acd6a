/*
 * Provides a design-mode tool that places a text entity where the user left-clicks, after the user
 * types the text into a dialog. Both constructors set the same mode, name and hint; the button
 * overload also passes the button to the base class. Escape closes the tool, and the popup menu
 * holds a close item plus two items taken from the designer.
 */
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary.Forms;
using Galmevo.EVLibrary.Properties;
using QuateLio;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Text entry tool for design views.
    /// </summary>
    public class TextTool : BaseTool
    {
        public TextTool()
        {
            _ToolType = ToolMode.Design;

            _ToolName = strResources.stTextTool;
            _ToolHint = strResources.stTextToolHint;
        }

        public TextTool(BarButtonItem button) : base(button, null, null)
        {
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stTextTool;
            _ToolHint = strResources.stTextToolHint;
        }

        /// <summary>
        /// Getter for the text cursor
        /// </summary>
        public override Cursor Cursor
        {
            get
            {
                // Each read builds a new Cursor from the embedded resource bytes, so every access
                // returns a separate Cursor object.
                Stream cursorStream = new MemoryStream(Resources.TextTool);
                return new Cursor(cursorStream);
            }
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            // Links are cleared first so that reopening the popup does not pile up duplicate
            // items.
            popup.ClearLinks();
            // default items
            BarItem item = new BarButtonItem(_Manager._BarManager, strResources.stCloseTool);
            item.ItemClick += mnuClose_Click;
            popup.AddItem(item);
            // any other items per the designer
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");
        }

        public override void OnCancelEntry(bool esc)
        {
            // Only an Escape cancel closes the tool and redraws the view; any other cancel leaves
            // the tool active.
            if (esc) {
                _Manager.CloseTool(this);
                _Manager.EditView.RefreshViewImmediate(null);
            }
        }

        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) {
                T3DVector clickPoint = new T3DVector();
                _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, clickPoint);
                // The world point filled by ScreenToWorld goes through grid snapping and then
                // anchors the text, which is oriented by the view's screen normal and up vector.
                _Manager.EditView.SnapPointToGrid(clickPoint);
                // add defaults
                ILayer layer = _Manager.EntityOwner.LayerManager.LayerByID(7);
                TextClass text = new TextClass(clickPoint, _Manager.EditView.ScreenNormal, _Manager.EditView.UpVector, layer);
                // The dialog opens at the click's screen position; nothing is added if it returns
                // false or the text is left empty.
                if (frmEnterTextDlg.EnterNewText(_Manager.EntityOwner, text,
                        ((Control) (_Manager.EditView as EVOpenGLControl)).PointToScreen(e.Location))) {
                    if (text.Text != "") {
                        // The layer is made visible so the new text shows, and the add and the
                        // undo marking share one transaction, so a single undo removes the text.
                        text.Layer.Visible = true;
                        _Manager.EntityOwner.UndoManager.BeginTransaction(strResources.stAddText);
                        _Manager.EntityOwner.AddEntity(text, false);
                        _Manager.EntityOwner.UndoManager.MarkForAddUndo(text);
                        _Manager.EntityOwner.UndoManager.CommitTransaction();
                        _Manager.EntityOwner.RefreshViews(false);
                    }
                }
            }
        }
    }
}
