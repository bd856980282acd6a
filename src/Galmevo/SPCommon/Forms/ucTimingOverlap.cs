using System;
using System.Collections.Generic;
using System.Linq;
using Calnoza.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The timing overlap graph: how many charges (or how much charge weight, or the PPV that weight
    /// gives at a monitor point) are vibrating at once through the firing, when each charge
    /// vibrates for the time envelope from its firing (plus its travel time to the monitor point).
    /// </summary>
    public class ucTimingOverlap : XtraUserControl
    {
        /// <summary>Speed of sound in air (m/s), the travel speed when the air velocity is chosen.</summary>
        private const double AIR_VELOCITY = 343.0;

        /// <summary>
        /// Draws the graph of blast into chart (its series are replaced). maxCharge is the peak
        /// count (Charges) or weight (Weight and PPV: the caller turns it into PPV); holeList gets the
        /// firing events of the charges vibrating at the first peak; moreThanOnePeak tells whether
        /// the peak is reached again later.
        /// </summary>
        public static void DrawGraph(ChartControl chart, SPBaseBlast blast, TimingOverlapSettings settings, SPMonitorPointClass monitorPoint,
                                     out double maxCharge, List<SPFiringEvent> holeList, out bool moreThanOnePeak)
        {
            var events = new List<SPFiringEvent>();
            foreach (BaseHole h in blast.Nodes.OfType<BaseHole>().Where(h => h.HasInHoleFiringEvent() && h.MeanTime >= 0))
            {
                foreach (var charge in h.Charges)
                {
                    double time = charge.MeanTime >= 0 && charge.MeanTime < 9000000 ? charge.MeanTime : (charge.EBS ? h.MeanTime : -1);
                    if (time < 0) continue;
                    if (monitorPoint != null)
                        time = settings.UseAirVelocity
                            ? time + h.Coords.Sub(monitorPoint.Coords).Magnitude() / AIR_VELOCITY * 1000.0
                            : SPEBSUtils.AdjustForPathDelay(h.Coords, time, monitorPoint);
                    double weight = settings.GraphMode == TimingOverlapSettings.GraphModeType.Charges ? 1.0 : charge.ExplWeight.Convert(UnitType.ProductWeight);
                    events.Add(new SPFiringEvent(FiringEventType.DeckBang, time) { Node = h, Weight = weight });
                    events.Add(new SPFiringEvent(FiringEventType.VibrationEnd, time + settings.TimeEnvelope) { Node = h, Weight = weight });
                }
            }
            // At equal times an end goes first, so a charge that stops as the next fires is not counted with it.
            events.Sort((a, b) => a.Time != b.Time ? a.Time.CompareTo(b.Time) : b.EventType.CompareTo(a.EventType));

            var series = new Series(settings.GraphMode.ToString(), ViewType.ScatterLine);
            var active = new List<SPFiringEvent>();
            double current = 0;
            maxCharge = 0;
            moreThanOnePeak = false;
            holeList.Clear();
            foreach (var ev in events)
            {
                series.Points.Add(new SeriesPoint(ev.Time, Plotted(current, settings, monitorPoint)));
                if (ev.EventType == FiringEventType.DeckBang)
                {
                    current += ev.Weight;
                    active.Add(ev);
                }
                else
                {
                    current = Math.Max(0, current - ev.Weight);
                    active.RemoveAt(active.FindIndex(a => a.Node == ev.Node && a.Time + settings.TimeEnvelope == ev.Time));
                }
                series.Points.Add(new SeriesPoint(ev.Time, Plotted(current, settings, monitorPoint)));
                if (current > maxCharge + 1e-9)
                {
                    maxCharge = current;
                    moreThanOnePeak = false;
                    holeList.Clear();
                    holeList.AddRange(active);
                }
                else if (ev.EventType == FiringEventType.DeckBang && Math.Abs(current - maxCharge) <= 1e-9)
                    moreThanOnePeak = true;
            }
            chart.Series.Clear();
            chart.Series.Add(series);
        }

        /// <summary>The value drawn for a running total: the total itself, or in PPV mode A * sqrt(weight)^B at the monitor point.</summary>
        private static double Plotted(double total, TimingOverlapSettings settings, SPMonitorPointClass monitorPoint)
        {
            if (settings.GraphMode != TimingOverlapSettings.GraphModeType.PPV) return total;
            if (monitorPoint == null) return 0;
            return UnitsMgr.Convert(monitorPoint.VibModelData.VIB_ScaleA, UnitType.PPV) * Math.Pow(Math.Sqrt(total), monitorPoint.VibModelData.VIB_ScaleB);
        }
    }
}
