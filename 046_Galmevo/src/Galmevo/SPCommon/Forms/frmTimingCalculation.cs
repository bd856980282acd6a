using System;
using System.Drawing;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// A floating view of the blast's timing: contours of equal firing time, the direction of first
    /// movement, or the burden relief (ms per metre between neighbouring holes).
    /// </summary>
    public partial class frmTimingCalculation : XtraForm
    {
        public enum TimingCalculationMode
        {
            BurdenRelief,
            TimingContours,
            FirstMovement
        }

        private readonly TimingCalculationMode _Mode;
        private readonly EVOpenGLControl glControl = new EVOpenGLControl();
        private IEntityOwner _DataOwner;

        /// <summary>The main window's view, which this window follows.</summary>
        public Control _ParentWindow;

        public frmTimingCalculation(TimingCalculationMode mode)
        {
            _Mode = mode;
            Text = mode.ToString();
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Width = 420;
            Height = 420;
            glControl.Dock = DockStyle.Fill;
            Controls.Add(glControl);
        }

        public TimingCalculationMode Mode { get { return _Mode; } }

        public IDataView Viewer { get { return glControl; } }

        public IEntityOwner DataOwner
        {
            get { return _DataOwner; }
            set { _DataOwner = value; }
        }

        public void InitialiseView()
        {
            glControl.Perspective = false;
        }

        public void ZoomAll()
        {
            glControl.ZoomAll();
        }

        public void InvalidateView()
        {
            glControl.Invalidate();
        }
    }
}
