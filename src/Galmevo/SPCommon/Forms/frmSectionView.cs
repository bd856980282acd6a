using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Floating window with its own 3D view of the blast, looking square onto a section line: the
    /// view is centred on the section's midpoint and turned to the section's direction. A user
    /// close only hides it.
    /// </summary>
    public class frmSectionView : XtraForm, IFloatingWindow
    {
        private readonly EVOpenGLControl glControl = new EVOpenGLControl { Dock = DockStyle.Fill };
        private bool _ForcedClose;

        /// <summary>The main window's view.</summary>
        public EVOpenGLControl _ParentWindow;

        /// <summary>The blast shown.</summary>
        public IEntityOwner DataOwner { get; set; }

        public frmSectionView()
        {
            Text = "Section View";
            ShowInTaskbar = false;
            ClientSize = new Size(640, 420);
            Controls.Add(glControl);
        }

        /// <summary>The view to attach to the blast.</summary>
        public IDataView Viewer => glControl;

        /// <summary>Sets the view up from the main view: orthographic, same owner, plan view until a section is shown.</summary>
        public void InitialiseView()
        {
            glControl.DataOwner = DataOwner;
            if (_ParentWindow != null)
                glControl.SetViewportFromOther(_ParentWindow);
            glControl.Perspective = false;
            glControl.SetViewPlanDown();
            glControl.SetupViewport();
            glControl.ZoomAll();
        }

        /// <summary>Turns the view square onto section and centres it on the section's midpoint.</summary>
        public void ViewSection(SPSectionClass section)
        {
            if (section == null)
                return;
            Text = "Section View - " + section.ID;
            // The section transform puts the origin at the line's midpoint.
            glControl.Origin = section.MakeSectionTransform().Transform(new T3DVector(0, 0, 0));
            glControl.SetViewElevSliceDir(Math.PI / 2.0 - section.HorizontalAngle);
            glControl.SetupViewport();
            glControl.RefreshViewImmediate(null);
            if (!Visible)
                Show();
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

        public string Caption
        {
            get => "Section View";
            set => Text = value;
        }

        public string SubCaption => "";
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
