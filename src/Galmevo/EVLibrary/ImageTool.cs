/*
 * Places a picture into the drawing as a design tool. Clicking the tool opens a file dialog and
 * loads the chosen image into _Bitmap; the next left click in the view then creates an image
 * entity at that world point. Cancelling the dialog closes the tool, and placing an image closes
 * it too, so each activation places at most one image.
 */
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraBars;
using OpenTK;
using Calnoza;
using QuateLio;

namespace Galmevo.EVLibrary
{
    public class ImageTool : BaseTool
    {
        /// <summary>
        /// Loaded in OnClick and handed to the new image entity in MouseDown; set to null when the
        /// dialog is cancelled.
        /// </summary>
        private Bitmap _Bitmap;

        public ImageTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = Galmevo.EVLibrary.Properties.strResources.stImageTool;
            _ToolHint = Galmevo.EVLibrary.Properties.strResources.stImageToolHint;
        }

        public ImageTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = Galmevo.EVLibrary.Properties.strResources.stImageTool;
            _ToolHint = Galmevo.EVLibrary.Properties.strResources.stImageToolHint;
        }

        public override Cursor Cursor
        {
            get
            {
                Stream ms = new MemoryStream(Properties.Resources.ImageTool);
                return new Cursor(ms);
            }
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();

            BarItem m = new BarButtonItem(_Manager._BarManager, Properties.strResources.stCloseTool);
            m.ItemClick += new ItemClickEventHandler(mnuClose_Click);
            popup.AddItem(m);
        }

        public override void OnClick()
        {
            using (OpenFileDialog ofDialog = new OpenFileDialog())
            {
                ofDialog.DefaultExt = "JPG";
                // The filter accepts JPEG, BMP and PNG files under a single description.
                ofDialog.Filter = Utilities.BuildFilter(Properties.strResources.stImageFiles,
                                                       "*.jpg", "*.jpeg", "*.bmp", "*.png");
                if (ofDialog.ShowDialog() == DialogResult.OK)
                {
                    _Bitmap = new Bitmap(ofDialog.FileName);
                    // Makes the layer with ID 42 visible; MouseDown puts the image on that same
                    // layer.
                    EnsureLayerVisible(42, true);

                }
                else
                {
                    _Bitmap = null;
                    _Manager.CloseTool(this);
                }
            }
        }

        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The image is anchored at the clicked point snapped to the grid, and faces the
                // screen using the view's normal and up vector.
                T3DVector p = new T3DVector();
                _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, p);
                _Manager.EditView.SnapPointToGrid(p);
                ImageClass i = new ImageClass(p, _Manager.EditView.ScreenNormal, _Manager.EditView.UpVector, _Manager.EntityOwner.LayerManager.LayerByID(42));
                i.Layer.Visible = true;
                i.Image = _Bitmap;
                // Adding the image inside a transaction with MarkForAddUndo lets a single undo
                // step remove it.
                _Manager.EntityOwner.UndoManager.BeginTransaction(Properties.strResources.stAddImageUndo);
                _Manager.EntityOwner.AddEntity(i, false);
                _Manager.EntityOwner.UndoManager.MarkForAddUndo(i);
                _Manager.EntityOwner.UndoManager.CommitTransaction();
                _Manager.EntityOwner.RefreshViews();
                // Closing the tool right after placement ends the activation, so another image
                // needs a new click on the tool.
                _Manager.CloseTool(this);
            }
        }
    }
}
