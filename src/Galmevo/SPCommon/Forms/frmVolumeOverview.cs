using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The volume overview window: an own 3D view of the blast (its volumes with the holes), set up
    /// from the main view. It is a view the blast updates; a user close only hides it.
    /// </summary>
    public class frmVolumeOverview : XtraForm, IFloatingWindow, IDataView
    {
        private readonly EVOpenGLControl glControl = new EVOpenGLControl { Dock = DockStyle.Fill };
        private bool _ForcedClose;

        /// <summary>The main window's view.</summary>
        public EVOpenGLControl _ParentWindow;

        public frmVolumeOverview()
        {
            Text = "Volumes";
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(640, 420);
            Controls.Add(glControl);
        }

        /// <summary>The blast shown.</summary>
        public IEntityOwner DataOwner
        {
            get { return glControl.DataOwner; }
            set { glControl.DataOwner = value; }
        }

        /// <summary>The view the blast draws into.</summary>
        public IDataView Viewer { get { return glControl; } }

        public ToolManager ToolManager
        {
            get { return glControl.ToolManager; }
            set { glControl.ToolManager = value; }
        }

        public void Update(IInvalidationSet mask)
        {
            glControl.Update(mask);
        }

        public void RefreshView()
        {
            glControl.RefreshView();
        }

        public void ZoomAll()
        {
            glControl.ZoomAll();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (_ParentWindow != null)
                glControl.SetViewportFromOther(_ParentWindow);
            glControl.SetupViewport();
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

        public string Caption { get { return Text; } }
        public string SubCaption { get { return string.Empty; } }
        public System.Drawing.Bitmap SmallImage { get { return null; } }
        public System.Drawing.Bitmap LargeImage { get { return null; } }

        public void ForceClose()
        {
            _ForcedClose = true;
            Close();
        }
    }
}
