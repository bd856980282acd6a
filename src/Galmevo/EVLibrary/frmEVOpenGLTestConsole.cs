/*
 * Keeps a list of connected OpenGL views and rebuilds a list box of their names and pixel sizes
 * whenever a view is connected, disconnected or resized, or the primary view changes. FillList is
 * the only place the box is written, so every change path ends by calling it.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A tool window that lists the OpenGL views connected to it (the primary view first) with
    /// their names and sizes. Closing it only hides it, so the one window is shown again later.
    /// </summary>
    public class frmEVOpenGLTestConsole : Form
    {
        private readonly ListBox _List = new ListBox();
        /// <summary>
        /// Views in the order they were connected. Disconnect takes from the end, so the list works
        /// as a stack.
        /// </summary>
        private readonly List<EVOpenGLControl> _Connected = new List<EVOpenGLControl>();
        private EVOpenGLControl _PrimaryControl;

        public frmEVOpenGLTestConsole()
        {
            Text = "OpenGL";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            _List.Dock = DockStyle.Fill;
            Controls.Add(_List);
        }

        public EVOpenGLControl PrimaryControl
        {
            get { return _PrimaryControl; }
            set { _PrimaryControl = value; FillList(); }
        }

        public void Connect(EVOpenGLControl glControl)
        {
            // Null and already connected views are skipped, so each view gets one Resize handler,
            // yet the list is still refreshed.
            if (glControl != null && !_Connected.Contains(glControl))
            {
                _Connected.Add(glControl);
                glControl.Resize += (s, e) => FillList();
            }
            FillList();
        }

        /// <summary>Disconnects the view connected last.</summary>
        public void Disconnect()
        {
            if (_Connected.Count > 0)
                _Connected.RemoveAt(_Connected.Count - 1);
            FillList();
        }

        public void DisconnectAll()
        {
            _Connected.Clear();
            FillList();
        }

        private void FillList()
        {
            _List.Items.Clear();
            var all = new List<EVOpenGLControl>();
            if (_PrimaryControl != null) all.Add(_PrimaryControl);
            // The primary view is left out here so it is listed once, at the top. With primary A
            // and connected A, B the box shows A then B.
            all.AddRange(_Connected.FindAll(c => c != _PrimaryControl));
            foreach (EVOpenGLControl c in all)
                _List.Items.Add($"{c.Name} {c.Width}x{c.Height}");
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a close by the user becomes a hide; other reasons, such as the application
            // exiting, close the form.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
