/*
 * Builds the tunnel summary report rows from totals per hole type. SumHolesByType makes one pass
 * over the SPTHole nodes, optionally only the selected ones, and adds each hole to bin 0 and to
 * its type's bin. MakeBlastSummaryData fills one blast row from those bins by property name and
 * adds the explosive consumption totals. MakeHoleSummaryData adds one row per hole type that has
 * holes. Sums stay in internal units and are converted with UnitsMgr only when written to a row.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Classes;
using Galmevo.SPReporting.Classes;
using Galmevo.SPTunnels.Entities;
using QuateLio;

namespace Galmevo.SPTunnels
{
    public partial class SPTBlast
    {
        /// <summary>Per-type figures of the holes: bin 0 holds all holes, bin k+1 hole type k.</summary>
        private class HoleTypeSums
        {
            /// <summary>
            /// Parallel arrays indexed by bin, all with the length given to the constructor.
            /// </summary>
            public int[] Count;
            public double[] Length, Drilled, Volume, Mass;

            public HoleTypeSums(int n)
            {
                Count = new int[n];
                Length = new double[n]; Drilled = new double[n]; Volume = new double[n]; Mass = new double[n];
            }

            public void Add(int bin, SPTHole hole)
            {
                // CalcVolume runs on every Add, so each hole's volume is computed once for bin 0
                // and again for its type bin.
                hole.CalcVolume(out double volume);
                Count[bin]++;
                Length[bin] += hole.DesignLength ?? 0;
                Drilled[bin] += hole.DesignLength ?? 0;
                Volume[bin] += volume;
                Mass[bin] += hole.Loading.ExplosiveWeight;
            }

            // Average design length, in display units.
            public double AverageLength(int bin) => UnitsMgr.Convert(Count[bin] == 0 ? 0 : Length[bin] / Count[bin], UnitType.Length);
            /// <summary>
            /// Mass over volume for the bin, and zero when the bin has no volume. For example, 120
            /// of explosive over 60 of volume gives 2 before conversion to PF units.
            /// </summary>
            public double PF(int bin) => UnitsMgr.Convert(Volume[bin] == 0 ? 0 : Mass[bin] / Volume[bin], UnitType.PF);
        }

        private HoleTypeSums SumHolesByType(bool selectedOnly)
        {
            // One bin per hole type name plus the all-holes bin 0. For example, three names give
            // four bins, and hole type 2 lands in bin 3.
            var sums = new HoleTypeSums(_SPTHoleTypeNames.Count + 1);
            foreach (SPTHole hole in _Nodes.OfType<SPTHole>().Where(x => !selectedOnly || x.Selected))
            {
                sums.Add(0, hole);
                sums.Add(hole.HoleType + 1, hole);
            }
            return sums;
        }

        /// <summary>
        /// One row of totals for the blast, with the numbered fields per hole type (field n is
        /// hole type n-1); the consumption totals as the open-pit blast summary takes them.
        /// </summary>
        private void MakeBlastSummaryData(List<RPTTunBlastSummary> dataItems, bool selectedOnly)
        {
            HoleTypeSums sums = SumHolesByType(selectedOnly);
            var summary = new RPTTunBlastSummary();
            // Properties are looked up by name so the numbered fields can be filled in a loop. A
            // bin with no NoOfHoles field is skipped, and when that field exists the four others
            // with the same suffix are expected alongside it.
            Dictionary<string, PropertyInfo> props = typeof(RPTTunBlastSummary).GetProperties(BindingFlags.Public | BindingFlags.Instance).ToDictionary(x => x.Name, x => x);
            for (int i = 0; i < sums.Count.Length; i++)
            {
                // Bin 0 fills the unnumbered fields and bin i the fields ending in i; for example,
                // NoOfHoles3 holds hole type 2.
                string suffix = i == 0 ? "" : i.ToString();
                if (!props.ContainsKey("NoOfHoles" + suffix))
                    continue;
                props["NoOfHoles" + suffix].SetValue(summary, sums.Count[i]);
                props["BlastholeLength" + suffix].SetValue(summary, sums.AverageLength(i));
                props["DrillingMeters" + suffix].SetValue(summary, UnitsMgr.Convert(sums.Drilled[i], UnitType.Length));
                props["BlastHoleVolumeBlasted" + suffix].SetValue(summary, UnitsMgr.Convert(sums.Volume[i], UnitType.Volume));
                props["PFBlasted" + suffix].SetValue(summary, sums.PF(i));
            }

            RMConsumption consumption = new RMConsumption();
            // Consumption is gathered over the same hole selection as the sums.
            UpdateConsumption(consumption, selectedOnly);
            foreach (ConsumptionItem item in consumption.Consumption.Values)
            {
                ExplResource explRes = item.Resource as ExplResource;
                // Resources that are not explosive resources, and air, are left out of every
                // total.
                if (explRes == null || explRes.GetGRID() == ExplResource.GRID_AIR)
                    continue;
                // Each item goes to the first total that matches. Stemming adds its quantity as a
                // volume, primers and packaged products add pack weight times quantity, and
                // anything else adds its quantity as a weight. For example, 10 packs of 2.5 add 25
                // before conversion.
                if (explRes.Stemming)
                    summary.TotalStemming += UnitsMgr.Convert(item.Quantity, UnitType.Volume);
                else if (explRes.Primer)
                    summary.TotalExplandPrimers += UnitsMgr.Convert(item.PackWeight * (double)item.Quantity, UnitType.ProductWeight);
                else if (explRes.Packaged)
                    summary.TotalExplosives += UnitsMgr.Convert(item.PackWeight * (double)item.Quantity, UnitType.ProductWeight);
                else
                    summary.TotalExplosives += UnitsMgr.Convert((double)item.Quantity, UnitType.ProductWeight);
            }
            dataItems.Add(summary);
        }

        /// <summary>One row a hole type that has holes, in hole type order.</summary>
        private void MakeHoleSummaryData(List<RPTTunHoleSummary> dataItems, bool selectedOnly)
        {
            HoleTypeSums sums = SumHolesByType(selectedOnly);
            // Starting at 1 leaves out the all-holes bin, and bin i takes its name from
            // _SPTHoleTypeNames[i - 1].
            for (int i = 1; i < sums.Count.Length; i++)
            {
                if (sums.Count[i] == 0)
                    continue;
                dataItems.Add(new RPTTunHoleSummary
                {
                    HoleType = _SPTHoleTypeNames[i - 1],
                    NoOfHoles = sums.Count[i],
                    BlastholeLength = sums.AverageLength(i),
                    DrillingMeters = UnitsMgr.Convert(sums.Drilled[i], UnitType.Length),
                    BlastHoleVolumeBlasted = UnitsMgr.Convert(sums.Volume[i], UnitType.Volume),
                    ExplosiveMass = UnitsMgr.Convert(sums.Mass[i], UnitType.ProductWeight),
                    PFBlasted = sums.PF(i)
                });
            }
        }
    }
}
