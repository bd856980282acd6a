using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window showing the blast in plan, so the firing order of its holes can be followed:
    /// "Play" runs the time from the first hole's firing to the last one's, and each hole fired by
    /// the time shown is ringed in red (the slider picks a time by hand).
    /// </summary>
    public class frmVisualiseTiming : FloatingViewForm
    {
        private readonly TrackBar trackTime = new TrackBar { Dock = DockStyle.Fill, TickStyle = TickStyle.None };
        private readonly Button btnPlay = new Button { Text = "Play", Dock = DockStyle.Left, Width = 70 };
        private readonly Label lblTime = new Label { Dock = DockStyle.Right, Width = 110, TextAlign = ContentAlignment.MiddleRight };
        private readonly Timer _Timer = new Timer { Interval = 50 };

        public frmVisualiseTiming() : base("Visualise Timing")
        {
            var bar = new Panel { Dock = DockStyle.Bottom, Height = 32 };
            bar.Controls.Add(trackTime);
            bar.Controls.Add(btnPlay);
            bar.Controls.Add(lblTime);
            Controls.Add(bar);
            glControl.AfterRender += RenderFired;
            trackTime.ValueChanged += (s, e) => ShowTime();
            btnPlay.Click += (s, e) =>
            {
                SetRange();
                if (!_Timer.Enabled && trackTime.Value >= trackTime.Maximum)
                    trackTime.Value = trackTime.Minimum;
                _Timer.Enabled = !_Timer.Enabled;
                btnPlay.Text = _Timer.Enabled ? "Stop" : "Play";
            };
            // The firing is played in about a hundred steps, whatever its length.
            _Timer.Tick += (s, e) =>
            {
                trackTime.Value = Math.Max(trackTime.Minimum, Math.Min(trackTime.Maximum, trackTime.Value + Math.Max(1, (trackTime.Maximum - trackTime.Minimum) / 100)));
                if (trackTime.Value >= trackTime.Maximum)
                {
                    _Timer.Stop();
                    btnPlay.Text = "Play";
                }
            };
        }

        protected override void SetViewDirection()
        {
            glControl.Perspective = false;
            glControl.SetViewPlanDown();
        }

        /// <summary>The holes of the blast that fire, with their first firing times (ms).</summary>
        private BaseHole[] FiringHoles()
        {
            return DataOwner is SPBlast blast ? blast.Holes().Where(h => h.FirstFiringTime >= 0 && h.FirstFiringTime < BaseNode.MAX_FIRING_TIME).ToArray() : new BaseHole[0];
        }

        /// <summary>The slider runs from the first firing to the last (whole ms).</summary>
        private void SetRange()
        {
            var holes = FiringHoles();
            int first = holes.Length > 0 ? (int)Math.Floor(holes.Min(h => h.FirstFiringTime)) : 0;
            int last = holes.Length > 0 ? (int)Math.Ceiling(holes.Max(h => h.FirstFiringTime)) : 0;
            trackTime.Minimum = 0;
            trackTime.Maximum = Math.Max(first, last);
            trackTime.Minimum = first;
            ShowTime();
        }

        private void ShowTime()
        {
            lblTime.Text = string.Format("{0} ms: {1} fired", trackTime.Value, FiringHoles().Count(h => h.FirstFiringTime <= trackTime.Value));
            glControl.Invalidate();
        }

        private void RenderFired(EVOpenGLControl gl)
        {
            foreach (BaseHole hole in FiringHoles().Where(h => h.FirstFiringTime <= trackTime.Value))
                gl.DrawCircle(gl.WorldToScreen(hole.Coords), 8, Color.Red, 3);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            SetRange();
        }
    }
}
