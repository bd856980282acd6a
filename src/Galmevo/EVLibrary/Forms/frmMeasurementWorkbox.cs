using System;
using System.Drawing;
using System.Windows.Forms;
using Galmevo.WinForms;

namespace Galmevo.EVLibrary.Forms
{
    /// <summary>
    /// The floating readout of the measurement tool: both ends of the tape, the differences
    /// along each axis, the slope and plan lengths, and the bearing and dip from start to end.
    /// Closing it hides it; the tool shows it again when chosen.
    /// </summary>
    public class frmMeasurementWorkbox : Form
    {
        private readonly MeasurementTool _Tool;
        private readonly Label _Readout = new Label();

        public frmMeasurementWorkbox(MeasurementTool tool)
        {
            _Tool = tool;
            Text = Properties.strResources.stMeasurementToolCaption;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(300, 150);
            _Readout.Dock = DockStyle.Fill;
            _Readout.Font = new Font(FontFamily.GenericMonospace, 9f);
            Controls.Add(_Readout);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }

        /// <summary>Shows the tape from start to end.</summary>
        public void SetCoordinates(T3DVector start, T3DVector end)
        {
            double dx = end.X - start.X, dy = end.Y - start.Y, dz = end.Z - start.Z;
            PolarVector v = new PolarVector(start, end);
            _Readout.Text = string.Join(Environment.NewLine,
                UIEditControlsMgr.ShowCoords(null, start.X, start.Y, start.Z),
                UIEditControlsMgr.ShowCoords(null, end.X, end.Y, end.Z),
                "dX " + UIEditControlsMgr.ShowMeasure(null, dx),
                "dY " + UIEditControlsMgr.ShowMeasure(null, dy),
                "dZ " + UIEditControlsMgr.ShowMeasure(null, dz),
                "L  " + UIEditControlsMgr.ShowMeasure(null, v.Length),
                "H  " + UIEditControlsMgr.ShowMeasure(null, Math.Sqrt(dx * dx + dy * dy)),
                UIEditControlsMgr.ShowVector("", v.Length, v.HorzAngle(), v.VertAngle() - (Math.PI / 2)));
        }
    }
}
