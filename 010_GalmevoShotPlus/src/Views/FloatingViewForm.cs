using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// What the main window's floating view windows share: an own 3D view of the blast, set up from
    /// the main view, listed by the floating window manager. A user close only hides the window; the
    /// main window closes it for good with ForceClose.
    /// </summary>
    public abstract class FloatingViewForm : XtraForm, IFloatingWindow
    {
        protected readonly EVOpenGLControl glControl = new EVOpenGLControl { Dock = DockStyle.Fill };
        private bool _ForcedClose;

        /// <summary>The main window's view.</summary>
        public EVOpenGLControl _ParentWindow;

        protected FloatingViewForm(string caption)
        {
            Text = caption;
            ShowInTaskbar = false;
            ClientSize = new Size(640, 420);
            Controls.Add(glControl);
        }

        /// <summary>The blast shown.</summary>
        public IEntityOwner DataOwner
        {
            get => glControl.DataOwner;
            set => glControl.DataOwner = value;
        }

        /// <summary>The view to attach to the blast.</summary>
        public virtual IDataView Viewer => glControl;

        /// <summary>The view to attach to the blast.</summary>
        public virtual IDataView DataViewer => glControl;

        /// <summary>Sets the view up from the main view, then turns it as this window looks.</summary>
        public void InitialiseView()
        {
            if (_ParentWindow != null)
                glControl.SetViewportFromOther(_ParentWindow);
            SetViewDirection();
            glControl.SetupViewport();
        }

        /// <summary>Turns the view as this window looks at the blast.</summary>
        protected abstract void SetViewDirection();

        public void ZoomAll() => glControl.ZoomAll();

        public void InvalidateView() => glControl.InvalidateView();

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            if (glControl.DataOwner != null)
            {
                InitialiseView();
                glControl.ZoomAll();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.UserClosing && !_ForcedClose)
            {
                e.Cancel = true;
                Hide();
                Owner?.Focus();
            }
        }

        #region IFloatingWindow Members

        public string Caption => Text;
        public virtual string SubCaption => "";
        public Bitmap SmallImage => null;
        public Bitmap LargeImage => null;

        public void ForceClose()
        {
            _ForcedClose = true;
            Close();
        }

        #endregion
    }
}
