using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window showing the vibration trace recorded at the monitoring point (the blast's
    /// vibration data, its vector sum against time, moved by the blast's offset) under the firing
    /// times of the blast's charges, as the tunnel vibration trace shows them. The window is itself
    /// the view the blast updates.
    /// </summary>
    public class frmVibrationTraceSwift : FloatingViewForm, IDataView
    {
        private readonly Panel _Trace = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };

        public frmVibrationTraceSwift() : base("Vibration Trace")
        {
            Controls.Remove(glControl);
            Controls.Add(_Trace);
            _Trace.Paint += Trace_Paint;
            _Trace.Resize += (s, e) => _Trace.Invalidate();
        }

        private SPBaseBlast Blast => DataOwner as SPBaseBlast;

        /// <summary>
        /// The firing time (ms) of each charge of the blast's holes, earliest first: an electronic
        /// charge at its own time, else its hole's; a non-electronic one at its own time where it has one.
        /// </summary>
        public List<KeyValuePair<string, double>> FiringTimes()
        {
            var times = new List<KeyValuePair<string, double>>();
            if (Blast == null)
                return times;
            foreach (BaseHole hole in Blast.Holes())
            {
                foreach (ChargeInfo charge in hole.Charges ?? new ChargeInfo[0])
                {
                    if (charge.EBS ? charge.MeanTime >= 0 || hole.MeanTime >= 0 : charge.MeanTime < 9e6 && hole.MeanTime >= 0)
                        times.Add(new KeyValuePair<string, double>(hole.HoleID == "" ? "X" : hole.HoleID, charge.EBS && charge.MeanTime < 0 ? hole.MeanTime : charge.MeanTime));
                }
            }
            return times.OrderBy(x => x.Value).ToList();
        }

        private void Trace_Paint(object sender, PaintEventArgs e)
        {
            List<KeyValuePair<string, double>> firing = FiringTimes();
            var samples = Blast?.VibrationData?.Data.Select(x => new PointF((float)(x.SampleTime + Blast.VibrationDataOffset), (float)x.VectorSum)).ToList() ?? new List<PointF>();
            var times = firing.Select(x => x.Value).Concat(samples.Select(x => (double)x.X)).ToList();
            if (times.Count == 0)
            {
                e.Graphics.DrawString("No firing times or vibration data", Font, Brushes.Black, 4, 4);
                return;
            }
            double start = times.Min(), end = Math.Max(times.Max(), start + 1.0);
            double top = samples.Count == 0 ? 1.0 : Math.Max(samples.Max(x => x.Y), 1e-6);
            float left = 40, right = _Trace.Width - 20, bottom = _Trace.Height - 30, height = bottom - 40;
            float X(double t) => (float)(left + (t - start) / (end - start) * (right - left));
            e.Graphics.DrawLine(Pens.Black, left, bottom, right, bottom);
            e.Graphics.DrawString(start.ToString("f0") + " ms", Font, Brushes.Black, left, bottom + 4);
            e.Graphics.DrawString(end.ToString("f0") + " ms", Font, Brushes.Black, right - 50, bottom + 4);
            foreach (var fire in firing)
            {
                e.Graphics.DrawLine(Pens.Red, X(fire.Value), bottom, X(fire.Value), 40);
                e.Graphics.DrawString(fire.Key, Font, Brushes.Red, X(fire.Value) + 2, 24);
            }
            if (samples.Count > 1)
                e.Graphics.DrawLines(Pens.Blue, samples.Select(p => new PointF(X(p.X), (float)(bottom - p.Y / top * height))).ToArray());
        }

        public override IDataView DataViewer => this;

        protected override void SetViewDirection()
        {
            glControl.Perspective = false;
            glControl.SetViewPlanDown();
        }

        #region IDataView Members

        public ToolManager ToolManager { get; set; }

        public void Update(IInvalidationSet mask)
        {
        }

        public void RefreshView() => _Trace.Invalidate();

        #endregion
    }
}
