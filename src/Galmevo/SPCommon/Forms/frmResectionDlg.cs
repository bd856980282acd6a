using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Locates the laser's station by resection: the station's readings to known survey stations
    /// (codes 17 to 59, the known station's ID) give station estimates; the user keeps the ones
    /// to use and the station takes their mean, the mean horizontal correction and the readings.
    /// The distance method (pairs of readings) or the new method (pairs of circles) may be used.
    /// </summary>
    public class frmResectionDlg : XtraForm
    {
        private readonly CheckedListBox listEstimates = new CheckedListBox { CheckOnClick = true, Height = 160 };
        private readonly Label lblMean = new Label();
        private readonly List<T3DVector> _Estimates;

        private frmResectionDlg(List<(string Name, T3DVector Estimate)> estimates)
        {
            _Estimates = estimates.Select(e => e.Estimate).ToList();
            foreach (var (name, estimate) in estimates)
                listEstimates.Items.Add(string.Format("{0}: {1:0.000}, {2:0.000}, {3:0.000}", name, estimate.X, estimate.Y, estimate.Z), true);
            listEstimates.ItemCheck += (s, e) => BeginInvoke(new MethodInvoker(ShowMean));
            DialogRows.Build(this, "Resection", ("Station estimates", listEstimates), ("Station", lblMean));
            ShowMean();
        }

        private T3DVector Mean()
        {
            var kept = listEstimates.CheckedIndices.Cast<int>().Select(i => _Estimates[i]).ToList();
            if (kept.Count == 0) return null;
            return new T3DVector(kept.Average(p => p.X), kept.Average(p => p.Y), kept.Average(p => p.Z));
        }

        private void ShowMean()
        {
            var mean = Mean();
            lblMean.Text = mean == null ? "" : string.Format("{0:0.000}, {1:0.000}, {2:0.000}", mean.X, mean.Y, mean.Z);
            (AcceptButton as Button).Enabled = mean != null;
        }

        /// <summary>The station's readings to the known stations, as resection primitives.</summary>
        private static List<SPResectionPrimitive> Primitives(IEnumerable<SPSurveyStationClass> known, SPSurveyStationClass station)
        {
            var primitives = new List<SPResectionPrimitive>();
            foreach (SurveyReading reading in station.RawData.Where(SPSurveyStationClass.IsExistingStation))
            {
                var target = known.FirstOrDefault(s => s.ID == reading.Profile && s != station);
                if (target != null)
                    primitives.Add(new SPResectionPrimitive(target.Coords, target.Name, reading, target.TargetHeight3));
            }
            return primitives;
        }

        /// <summary>Runs the resection and, when the user accepts it, moves the station (and its copy on the blast).</summary>
        internal static bool Resect(IWin32Window owner, IEnumerable<SPSurveyStationClass> known, SPSurveyStationClass station,
                                    SPSurveyStationClass blastCopy, bool newMethod)
        {
            var primitives = Primitives(known, station);
            var calculator = new SPResectionCalculator(primitives, station.InstrumentHeight);
            var estimates = newMethod
                ? calculator.CalculateReportDataFromResection().Select(t => (t.Item1.ToString(), t.Item2)).ToList()
                : calculator.CalculateReportDataFromDistance().Select(t => (t.Item1.ToString(), t.Item2)).ToList();
            if (estimates.Count == 0)
            {
                XtraMessageBox.Show(owner, "No station position can be worked out from these readings.");
                return false;
            }
            using (var dlg = new frmResectionDlg(estimates))
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK) return false;
                var mean = dlg.Mean();
                foreach (var s in new[] { station, blastCopy }.Where(s => s != null))
                {
                    s.Coords.AssignData(mean);
                    s.Correction = calculator.MeanHorizCorrection();
                    s.AddResectionData(primitives);
                }
                return true;
            }
        }

        public static bool Execute(IWin32Window owner, SPBlast blast, SPSurveyStationClass station, SPSurveyStationClass blastCopy, int readings)
        {
            return Resect(owner, blast.SurveyStations, station, blastCopy, false);
        }
    }
}
