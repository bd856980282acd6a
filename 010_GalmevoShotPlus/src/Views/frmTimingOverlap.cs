using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using Galmevo.CommonDesign;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window of the timing overlap: the graph of how many charges vibrate at once through
    /// the firing (each for the time window from its firing, 046's ucTimingOverlap), and the charges
    /// firing within the window at its peak.
    /// </summary>
    public class frmTimingOverlap : FloatingDataForm
    {
        private readonly ChartControl _Chart = new ChartControl { Dock = DockStyle.Top, Height = 180 };
        private readonly NumericUpDown spinTimeWindow = new NumericUpDown { DecimalPlaces = 1, Maximum = 10000, Dock = DockStyle.Top };
        private readonly Label lblPeak = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 20 };

        public frmTimingOverlap() : base("Timing Overlap", "Hole", "Fires (ms)")
        {
            ClientSize = new System.Drawing.Size(480, 460);
            var lblWindow = new Label { Text = "Time window (ms)", Dock = DockStyle.Top, Height = 18 };
            // The table fills what the graph, the time window and the peak line leave.
            Controls.Add(lblPeak);
            Controls.Add(_Chart);
            Controls.Add(spinTimeWindow);
            Controls.Add(lblWindow);
            _Table.BringToFront();
            spinTimeWindow.Value = (decimal)new TimingOverlapSettings().TimeEnvelope;
            spinTimeWindow.ValueChanged += (s, e) => Fill();
        }

        protected override void FillRows()
        {
            if (!(DataOwner is SPBlast blast))
                return;
            var settings = new TimingOverlapSettings { GraphMode = TimingOverlapSettings.GraphModeType.Charges, TimeEnvelope = (double)spinTimeWindow.Value };
            var charges = new List<SPFiringEvent>();
            ucTimingOverlap.DrawGraph(_Chart, blast, settings, null, out double peak, charges, out bool again);
            lblPeak.Text = string.Format("At most {0} charges within {1} ms{2}", peak, settings.TimeEnvelope, again ? " (reached more than once)" : "");
            foreach (SPFiringEvent charge in charges.OrderBy(c => c.Time))
                AddRow((charge.Node as BaseHole)?.HoleID, charge.Time.ToString("0.#"));
        }
    }
}
