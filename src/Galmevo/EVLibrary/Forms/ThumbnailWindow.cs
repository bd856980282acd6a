using System.Drawing;
using System.Windows.Forms;

namespace Galmevo.EVLibrary.Forms
{
    /// <summary>
    /// A hidden window holding one 3D view that designs attach to, so a thumbnail of the whole
    /// model can be taken whatever the user's own view shows (zoomed, panned, rotated).
    /// </summary>
    public static class ThumbnailWindow
    {
        private const int ThumbnailSize = 256;

        private static Form _Window;
        private static EVOpenGLControl _Viewer;

        /// <summary>Makes the hidden window, owned by the main window.</summary>
        public static void Initialise(Form owner)
        {
            if (_Window != null) return;
            _Window = new Form
            {
                ShowInTaskbar = false,
                FormBorderStyle = FormBorderStyle.None,
                StartPosition = FormStartPosition.Manual,
                Location = new Point(-2 * ThumbnailSize, -2 * ThumbnailSize),
                ClientSize = new Size(ThumbnailSize, ThumbnailSize),
                Owner = owner,
            };
            _Viewer = new EVOpenGLControl { Dock = DockStyle.Fill };
            _Window.Controls.Add(_Viewer);
        }

        /// <summary>The thumbnail view (made on first use when Initialise was not called).</summary>
        public static EVOpenGLControl Viewer
        {
            get
            {
                if (_Viewer == null) Initialise(null);
                return _Viewer;
            }
        }

        /// <summary>
        /// The thumbnail of the model: drawn whole in the hidden view when it can draw (its window
        /// has a handle), else taken from the given view as it stands.
        /// </summary>
        public static Image GetThumbnail(EVOpenGLControl view)
        {
            if (_Viewer != null && _Viewer.IsHandleCreated)
            {
                _Viewer.ZoomAll();
                Image image = _Viewer.GetThumbnail();
                if (image != null) return image;
            }
            return view?.GetThumbnail();
        }
    }
}
