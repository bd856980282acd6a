/*
 * Builds the report rows for a blast: an environmental summary, blast totals with per-hole-type
 * statistics, intercept depths, raw and summarised boretrack readings, and histogram bins. Each
 * Make method casts its untyped dataItems argument to one specific List<T> and appends to it, so
 * the caller must pass a list of that exact row type or the cast throws InvalidCastException. The
 * methods read shared blast state (_BlastOutcomes, _Nodes, Rows, Baselines, Consumption) and pass
 * most measurements through UnitsMgr.Convert, so the rows hold display units. Only the intercept
 * and boretrack methods act on selectedOnly; the two summary methods cover every hole.
 * OutputHistogram is separate: it counts an array of values into fixed-width bins and emits one
 * row per bin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using C5;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using QuateLio;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.CommonDesign;
using Galmevo.SPReporting;
using Galmevo.SPReporting.Classes;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Vibration;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Class to contain a blast in the StemPlus system.
    /// </summary>
    public partial class SPBlast : SPBaseBlast, ITieOwner, IBlastContext, Galmevo.RMLibrary.IBaseBlastContext, IModuleAppSettings, IReportDataGenerator, ITimingCalculation, IHoleVisibilityOwner, IMSWVibrationProvider
    {
        #region Printing / Reporting

        /// <summary>
        /// Create environmental summary report data
        /// </summary>
        /// <param name="dataItems">The data collection to which the data should be appended.</param>
        /// <param name="selectedOnly">Should report data be generated for selected nodes only.</param>
        protected void MakeEnvSummaryData(Object dataItems, bool selectedOnly)
        {
            // First holedefault row hold default design data
            HoleDesignData DefaultDesignData = _DesignData.HoleDefaults[0];
            HoleDesignData DesignData = _DesignData.HoleDefaults.PrimaryDesignData();
            // Arguments go to the constructor by position, and many are doubles of the same kind,
            // so swapping two of them still compiles but shows values under the wrong headings.
            // Measurements are converted by their unit type; KPI values, comments, class and fume
            // fields pass through as stored.
            RPTEnvSummary EnvSummaryData = new RPTEnvSummary(_BlastOutcomes.CloudCover,
                                                              UnitsMgr.Convert(_BlastOutcomes.WindSpeed, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.MIC, UnitType.ProductWeight),
                                                              _BlastOutcomes.Direction,
                                                              UnitsMgr.Convert(_BlastOutcomes.MaxDimLT, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.MaxDimBetween, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.MaxDimGT, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.MaxDimLTConstraint, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.MaxDimGTConstraint, UnitType.Length),
                                                              _BlastOutcomes.CustomerComment,
                                                              _BlastOutcomes.IntComment,
                                                              UnitsMgr.Convert(_BlastOutcomes.Throw, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.RockPileHeight, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.PowerTroughWidth, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.PowerTroughHeight, UnitType.Length),
                                                              _BlastOutcomes.ProfileComment,
                                                              UnitsMgr.Convert(_BlastOutcomes.SideBreak, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.BackBreak, UnitType.Length),
                                                              _BlastOutcomes.OverBreakComment,
                                                              _BlastOutcomes.KPIThrow,
                                                              _BlastOutcomes.KPIFragmentation,
                                                              _BlastOutcomes.KPIDigability,
                                                              _BlastOutcomes.KPIEnviromentals,
                                                              _BlastOutcomes.KPIScheduleFiring,
                                                              _BlastOutcomes.KPIThrowComment,
                                                              _BlastOutcomes.KPIFragmentationComment,
                                                              _BlastOutcomes.KPIDigabilityComment,
                                                              _BlastOutcomes.KPIEnviromentalsComment,
                                                              _BlastOutcomes.KPIScheduleFiringComment,
                                                              _BlastOutcomes.NoBlastholes,
                                                              UnitsMgr.Convert(_BlastOutcomes.Diameter, UnitType.Diameter),
                                                              UnitsMgr.Convert(_BlastOutcomes.BenchHeight, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.Burden, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.Spacing, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.Stemming, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.Subdrill, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.PowderFactor, UnitType.PF),
                                                              UnitsMgr.Convert(_BlastOutcomes.BlastVolume, UnitType.Volume),
                                                              UnitsMgr.Convert(_BlastOutcomes.DrillMetres, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.HoleAngle, UnitType.Angle),
                                                              _BlastOutcomes.NoBlastholesAct,
                                                              UnitsMgr.Convert(_BlastOutcomes.DiameterAct, UnitType.Diameter),
                                                              UnitsMgr.Convert(_BlastOutcomes.BenchHeightAct, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.BurdenAct, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.SpacingAct, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.StemmingAct, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.SubdrillAct, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.PowderFactorAct, UnitType.PF),
                                                              UnitsMgr.Convert(_BlastOutcomes.BlastVolumeAct, UnitType.Volume),
                                                              UnitsMgr.Convert(_BlastOutcomes.MICAct, UnitType.ProductWeight),
                                                              UnitsMgr.Convert(_BlastOutcomes.DrillMetresAct, UnitType.Length),
                                                              UnitsMgr.Convert(_BlastOutcomes.HoleAngleAct, UnitType.Angle),
                                                              _BlastOutcomes.BlastClass,
                                                              _BlastOutcomes.FumeLevel,
                                                              _BlastOutcomes.FumeExtent,
                                                              _BlastOutcomes.EvaluationComment,
                                                              _BlastOutcomes.CustomerEvaluationComment,
                                                              _BlastOutcomes.ProductNotReconcile,
                                                              _BlastOutcomes.ProductNotReconcileReason);
            // Each environment reading becomes one monitor row. PPV, Airblast and Distance are
            // copied as stored, with no unit conversion, unlike the outcome values above.
            foreach (VibrationRecord record in _BlastOutcomes.EnvironmentReadings)
                EnvSummaryData.Monitors.Add(new RPTMonitorPointActual(
                                                record.Location,
                                                record.PPV,
                                                record.Airblast,
                                                record.Distance,
                                                record.NoTrigger));
            ((List<RPTEnvSummary>)dataItems).Add(EnvSummaryData);
        }

        /// <summary>
        /// Create blast summary report data
        /// </summary>
        /// <param name="dataItems">The data collection to which the data should be appended.</param>
        /// <param name="selectedOnly">Should report data be generated for selected nodes only.</param>
        protected void MakeBlastSummaryData(Object dataItems, bool selectedOnly)
        {
            // Slot 0 of every array below holds whole-blast figures, and slot k+1 holds hole type
            // k, hence the extra slot. A hole whose HoleType is outside 0 to MAX_HOLE_TYPES-1
            // would index past the end and throw IndexOutOfRangeException.
            int numHoleTypes = CDDefinitions.MAX_HOLE_TYPES + 1;

            // Per-slot hole counts. They are the divisors for the averages and are reported as
            // NoOfHoles.
            int[] nHoleType = new int[numHoleTypes];
            // Per-slot running sums. Only bench height, burden, hole depth, spacing and
            // blastHoleLength are later divided into averages; the volumes, drilling metres and
            // masses stay totals.
            double[] blastHoleLength = new double[numHoleTypes],
                              drillingMeters = new double[numHoleTypes],
                              BlastHoleVolumeExc = new double[numHoleTypes],
                              BlastHoleVolumeBlasted = new double[numHoleTypes],
                              blastHoleDesignVolume = new double[numHoleTypes],
                              blastHoleDrilledVolume = new double[numHoleTypes],
                              pfExc = new double[numHoleTypes],
                              pfBlasted = new double[numHoleTypes],
                              pfDesign = new double[numHoleTypes],
                              pfActual = new double[numHoleTypes],
                              averBenchHeight = new double[numHoleTypes],
                              averBurden = new double[numHoleTypes],
                              averHoleDepth = new double[numHoleTypes],
                              averSpacing = new double[numHoleTypes],
                              explosiveMass = new double[numHoleTypes],
                              actualMass = new double[numHoleTypes];
            double surfaceVolumeBlasted = 0;
            double surfaceVolumeExc = 0;

            //Surface Volume for benches  
            BlastHoleVolumeBlasted[0] = CalculateBlastVolume(true);
            // Slot 0 of the excavated volume (false) and blasted volume (true, set just above)
            // comes from the blast-level CalculateBlastVolume and is not a sum over holes. The
            // loop adds per-hole excavated and blasted volumes to the type slots only, so the
            // total need not equal the sum of the types.
            BlastHoleVolumeExc[0] = CalculateBlastVolume(false);

            // Counts holes flagged as potential misfires across all holes in the blast, whether
            // selected or not.
            int numPotentialMisfires = 0;

            // add holes to arrays
            foreach (SPHole hole in this._Nodes.OfType<SPHole>())
            {
                // Every SPHole in _Nodes is counted here, so selectedOnly has no effect on this
                // summary.
                nHoleType[0]++;
                // Each volume is computed once per hole and then reused for both the total slot
                // and the hole-type slot.
                double volBlasted = hole.BlastedVolume();
                double volExc = hole.ExcavatedVolume();
                double volDesign = hole.DesignHoleVolume();
                double volActual = hole.ActualHoleVolume();

                // A null DesignLength adds 0 but the hole still counts in the divisor, which pulls
                // the average down. For example, holes with design lengths 10 and null average to
                // 5.
                blastHoleLength[0] += hole.DesignLength ?? 0;
                averHoleDepth[0] += hole.Length;
                // Uses the same DesignLength as blastHoleLength, but drillingMeters is never
                // divided, so it stays a total.
                drillingMeters[0] += hole.DesignLength ?? 0;
                blastHoleDesignVolume[0] += volDesign;
                blastHoleDrilledVolume[0] += volActual;
                averBenchHeight[0] += hole.DesignBenchHeight ?? 0;
                // Design loading and actual loading are kept as separate sums. They feed the
                // design-based and actual powder factors further down.
                explosiveMass[0] += hole.Loading.ExplosiveWeight;
                actualMass[0] += hole.ActualLoading.ExplosiveWeight;
                averBurden[0] += hole.Burden;
                averSpacing[0] += hole.Spacing;

                // Shifts by one so that hole type 0 lands in slot 1 and slot 0 stays the blast
                // total. For example, HoleType 2 accumulates into slot 3.
                int nHT = hole.HoleType + 1;
                // we do all the averaging sums here and take averages at the next step
                nHoleType[nHT]++;
                blastHoleLength[nHT] += hole.DesignLength ?? 0;
                averHoleDepth[nHT] += hole.Length;
                drillingMeters[nHT] += hole.DesignLength ?? 0;
                // Only the type slots receive per-hole excavated and blasted volumes; slot 0 was
                // already set from CalculateBlastVolume.
                BlastHoleVolumeExc[nHT] += volExc;
                BlastHoleVolumeBlasted[nHT] += volBlasted;
                blastHoleDesignVolume[nHT] += volDesign;
                blastHoleDrilledVolume[nHT] += volActual;
                averBenchHeight[nHT] += hole.DesignBenchHeight ?? 0;
                explosiveMass[nHT] += hole.Loading.ExplosiveWeight;
                actualMass[nHT] += hole.ActualLoading.ExplosiveWeight;
                averBurden[nHT] += hole.Burden;
                averSpacing[nHT] += hole.Spacing;

                // Counted once per hole. The flag has no per-type breakdown.
                if (hole.IsPotentialMisfire)
                    numPotentialMisfires++;
            }

            // calculate averages - since we used the main array positions as the sum, the main bin is also the total now
            for (int i = 0; i < numHoleTypes; i++)
            {
                // Slots with no holes skip the division, which avoids dividing by zero; their sums
                // stay 0 and are reported as 0.
                double n = (double)nHoleType[i];
                if (n > 0)
                {
                    // Only these five are turned into averages. They are divided in base units,
                    // before the conversion below.
                    blastHoleLength[i] /= n;
                    averHoleDepth[i] /= n;
                    averBenchHeight[i] /= n;
                    averBurden[i] /= n;
                    averSpacing[i] /= n;
                }

                // calculate powder factors
                pfExc[i] = BlastHoleVolumeExc[i] == 0d ? 0 : explosiveMass[i] / BlastHoleVolumeExc[i]; // t/m3
                // Each powder factor is mass divided by volume, with 0 returned when the volume is
                // 0, which avoids infinity or NaN. For example, mass 2.0 over volume 8.0 gives
                // 0.25. The excavated, blasted and design factors use design explosive mass; the
                // actual factor uses actual mass over drilled volume.
                pfBlasted[i] = BlastHoleVolumeBlasted[i] == 0d ? 0 : explosiveMass[i] / BlastHoleVolumeBlasted[i]; // t/m3
                pfDesign[i] = blastHoleDesignVolume[i] == 0d ? 0 : explosiveMass[i] / blastHoleDesignVolume[i]; // t/m3
                pfActual[i] = blastHoleDrilledVolume[i] == 0d ? 0 : actualMass[i] / blastHoleDrilledVolume[i]; // t/m3

                // convert all units
                blastHoleLength[i] = UnitsMgr.Convert(blastHoleLength[i], UnitType.Length);
                // Conversion happens after the averages and ratios are taken, so those are
                // computed in base units. Each slot is converted exactly once, inside this loop.
                averHoleDepth[i] = UnitsMgr.Convert(averHoleDepth[i], UnitType.Length);
                drillingMeters[i] = UnitsMgr.Convert(drillingMeters[i], UnitType.Length);
                BlastHoleVolumeExc[i] = UnitsMgr.Convert(BlastHoleVolumeExc[i], UnitType.Volume);
                BlastHoleVolumeBlasted[i] = UnitsMgr.Convert(BlastHoleVolumeBlasted[i], UnitType.Volume);
                blastHoleDesignVolume[i] = UnitsMgr.Convert(blastHoleDesignVolume[i], UnitType.Volume);
                blastHoleDrilledVolume[i] = UnitsMgr.Convert(blastHoleDrilledVolume[i], UnitType.Volume);
                averBenchHeight[i] = UnitsMgr.Convert(averBenchHeight[i], UnitType.Length);
                pfExc[i] = UnitsMgr.Convert(pfExc[i], UnitType.PF);
                pfBlasted[i] = UnitsMgr.Convert(pfBlasted[i], UnitType.PF);
                pfDesign[i] = UnitsMgr.Convert(pfDesign[i], UnitType.PF);
                pfActual[i] = UnitsMgr.Convert(pfActual[i], UnitType.PF);
                averBurden[i] = UnitsMgr.Convert(averBurden[i], UnitType.Length);
                averSpacing[i] = UnitsMgr.Convert(averSpacing[i], UnitType.Length);
            }

            // do surface volume by hand
            surfaceVolumeBlasted = UnitsMgr.Convert(surfaceVolumeBlasted, UnitType.Volume);
            surfaceVolumeExc = UnitsMgr.Convert(surfaceVolumeExc, UnitType.Volume);

            // Total consumption

            double packagedExpl = 0;
            // These totals come from the blast's consumption list, not from the hole loop. Each
            // item is converted as it is added.
            double primedExpl = 0;
            double stemmingTotal = 0;
            double stemmingTotalAlt = 0;
            // Each consumption entry contributes to at most one of the four totals.
            foreach (ConsumptionItem item in this.Consumption.Consumption.Values)
            {
                // Entries whose resource is not an ExplResource give null here and are skipped.
                ExplResource explRes = item.Resource as ExplResource;
                // The resource whose GRID equals GRID_AIR is excluded from every total.
                if ((explRes != null) && explRes.GetGRID() != ExplResource.GRID_AIR)// exclude any air items
                {
                    // This skips a resource only when Packaged, Stemming and Decoupled are all
                    // true; any resource with at least one of them false goes on to the branches
                    // below.
                    if (explRes.Packaged == false || explRes.Stemming == false || explRes.Decoupled == false)
                    {
                        // Branch order decides the category. Stemming is tested first, then
                        // Primer, then Packaged, and anything else is treated as bulk, so an item
                        // flagged both Stemming and Primer counts only as stemming.
                        if (explRes.Stemming == true)
                        {
                            // The alternative stemming total is a weight, Density times Quantity
                            // times 1000, while stemmingTotal treats Quantity as a volume. For
                            // example, density 1.6 and quantity 2 give 3200 before conversion.
                            stemmingTotalAlt += UnitsMgr.Convert(explRes.Density * item.Quantity * 1000, UnitType.ProductWeight);
                            stemmingTotal += UnitsMgr.Convert(item.Quantity, UnitType.Volume);
                        }
                        else if (explRes.Primer == true)
                        {
                            // Primer weight is pack weight times the number of packs.
                            primedExpl += UnitsMgr.Convert(item.PackWeight * item.Quantity, UnitType.ProductWeight);
                        }
                        else if (explRes.Packaged == true)
                        {
                            // Packaged explosive weight is worked out the same way as primers:
                            // pack weight times quantity.
                            packagedExpl += UnitsMgr.Convert(item.PackWeight * item.Quantity, UnitType.ProductWeight);
                        }
                        else
                        {
                            // For non-packaged, non-primer items, Quantity is taken directly as a
                            // weight.
                            packagedExpl += UnitsMgr.Convert(item.Quantity, UnitType.ProductWeight);
                        }
                    }
                }
            }

            // The unsuffixed properties receive slot 0, the whole-blast figures.
            RPTBlastSummary blastSummarydata = new RPTBlastSummary()
            {
                AverageBenchHeight = averBenchHeight[0],
                AverageBurden = averBurden[0],
                AverageHoleDepth = averHoleDepth[0],
                AverageSpacing = averSpacing[0],
                BlastholeLength = blastHoleLength[0],
                BlastHoleVolumeBlasted = BlastHoleVolumeBlasted[0],
                BlastHoleVolumeExc = BlastHoleVolumeExc[0],
                BlastHoleDesignVolume = blastHoleDesignVolume[0],
                BlastHoleDrilledVolume = blastHoleDrilledVolume[0],
                BlastSurfVolumeBlasted = surfaceVolumeBlasted,
                BlastSurfVolumeExc = surfaceVolumeExc,
                DrillingMeters = drillingMeters[0],
                NoOfHoles = nHoleType[0],
                PFBlasted = pfBlasted[0],
                PFExc = pfExc[0],
                PFDesign = pfDesign[0],
                PFActual = pfActual[0],
                TotalExplandPrimers = primedExpl,
                TotalExplosives = packagedExpl,
                TotalStemming = stemmingTotal,
                TotalStemmingAlt = stemmingTotalAlt,
                NumPotentialMisfires = numPotentialMisfires
            };

            // Fill in the hole type fields. This is terrible
            // Brute force using reflection
            Dictionary<string, PropertyInfo> propertiesInfo = typeof(RPTBlastSummary).GetProperties(BindingFlags.Public | BindingFlags.Instance).ToDictionary(x => x.Name, x => x);
            // Per-type values go into properties named by the base name plus the slot number. For
            // example, slot 3 writes AverageBenchHeight3, NoOfHoles3 and HoleType3. TryGetValue
            // skips any name that does not exist, so renaming or removing a numbered property
            // drops that value without an error. SetValue throws ArgumentException if a property's
            // type does not match the boxed value.
            for (int i = 1; i < numHoleTypes; i++)
            {
                // Do the blanket copy to the indexed fields
                if (propertiesInfo.TryGetValue(string.Format("{0}{1}", "AverageBenchHeight", i), out PropertyInfo propInfo))
                {
                    // The propInfo variable declared by this out parameter is reused by every
                    // later lookup in the loop.
                    propInfo.SetValue(blastSummarydata, averBenchHeight[i]);
                }

                if (propertiesInfo.TryGetValue(string.Format("{0}{1}", "AverageBurden", i), out propInfo))
                {
                    propInfo.SetValue(blastSummarydata, averBurden[i]);
                }

                if (propertiesInfo.TryGetValue(string.Format("{0}{1}", "AverageHoleDepth", i), out propInfo))
                {
                    propInfo.SetValue(blastSummarydata, averHoleDepth[i]);
                }

                if (propertiesInfo.TryGetValue(string.Format("{0}{1}", "AverageSpacing", i), out propInfo))
                {
                    propInfo.SetValue(blastSummarydata, averSpacing[i]);
                }

                if (propertiesInfo.TryGetValue(string.Format("{0}{1}", "BlastholeLength", i), out propInfo))
                {
                    propInfo.SetValue(blastSummarydata, blastHoleLength[i]);
                }

                if (propertiesInfo.TryGetValue(string.Format("{0}{1}", "BlastHoleVolumeBlasted", i), out propInfo))
                {
                    propInfo.SetValue(blastSummarydata, BlastHoleVolumeBlasted[i]);
                }

                if (propertiesInfo.TryGetValue(string.Format("{0}{1}", "BlastHoleVolumeExc", i), out propInfo))
                {
                    propInfo.SetValue(blastSummarydata, BlastHoleVolumeExc[i]);
                }

                if (propertiesInfo.TryGetValue(string.Format("{0}{1}", "BlastHoleDesignVolume", i), out propInfo))
                {
                    propInfo.SetValue(blastSummarydata, blastHoleDesignVolume[i]);
                }

                if (propertiesInfo.TryGetValue(string.Format("{0}{1}", "BlastHoleDrilledVolume", i), out propInfo))
                {
                    propInfo.SetValue(blastSummarydata, blastHoleDrilledVolume[i]);
                }

                if (propertiesInfo.TryGetValue(string.Format("{0}{1}", "DrillingMeters", i), out propInfo))
                {
                    propInfo.SetValue(blastSummarydata, drillingMeters[i]);
                }

                if (propertiesInfo.TryGetValue(string.Format("HoleType{0}", i), out propInfo))
                {
                    // Slot i holds hole type i-1, so the name comes from index i-1. HoleTypeNames
                    // must have an entry for each slot that has a matching HoleType property.
                    propInfo.SetValue(blastSummarydata, HoleTypeNames[i - 1]);
                }

                if (propertiesInfo.TryGetValue(string.Format("{0}{1}", "NoOfHoles", i), out propInfo))
                {
                    // The count is a boxed int, so the NoOfHoles properties must be int-typed for
                    // SetValue to accept it.
                    propInfo.SetValue(blastSummarydata, nHoleType[i]);
                }

                if (propertiesInfo.TryGetValue(string.Format("{0}{1}", "PFBlasted", i), out propInfo))
                {
                    propInfo.SetValue(blastSummarydata, pfBlasted[i]);
                }

                if (propertiesInfo.TryGetValue(string.Format("{0}{1}", "PFExc", i), out propInfo))
                {
                    propInfo.SetValue(blastSummarydata, pfExc[i]);
                }

                if (propertiesInfo.TryGetValue(string.Format("{0}{1}", "PFDesign", i), out propInfo))
                {
                    propInfo.SetValue(blastSummarydata, pfDesign[i]);
                }

                if (propertiesInfo.TryGetValue(string.Format("{0}{1}", "PFActual", i), out propInfo))
                {
                    propInfo.SetValue(blastSummarydata, pfActual[i]);
                }
            }
            ((List<RPTBlastSummary>)dataItems).Add(blastSummarydata);
        }


        /// <summary>
        /// Create intercept dump report data
        /// </summary>
        /// <param name="dataItems">The data collection to which the data should be appended.</param>
        /// <param name="selectedOnly">Should report data be generated for selected nodes only.</param>
        protected void MakeInterceptData(Object dataItems, bool selectedOnly)
        {
            // Adds one intercept row per SPHole, optionally limited to selected holes. Other node
            // kinds are ignored.
            foreach (BaseNode node in this._Nodes)
            {
                if (node is SPHole)
                {
                    if (!selectedOnly || node.Selected)
                    {
                        SPHole hole = node as SPHole;
                        RPTIntercept interceptData =
                            new RPTIntercept();

                        // Find the binary index of this row
                        int baselineIndex = -1;
                        // Both indexes stay -1 when the hole has no row, or its row has no
                        // baseline.
                        int rowIndex = -1;
                        if (hole.Row != null)
                        {
                            // The row is cast to SPRow, so a row of another type throws
                            // InvalidCastException here.
                            rowIndex = Rows.IndexOf((SPRow)hole.Row);
                        }
                        if (hole.Row != null && hole.Row.Baseline != null)
                        {
                            baselineIndex = Baselines.IndexOf(hole.Row.Baseline);
                        }
                        interceptData.BaselineIndex = baselineIndex;
                        interceptData.RowIndex = rowIndex;
                        interceptData.HoleID = hole.HoleID;

                        // These find the first and last intercept slots whose depth lies strictly
                        // between -0.001 and 999.99. They stay -1 if no slot qualifies.
                        int firstIntercept = -1;
                        int lastIntercept = -1;
                        for (int k = 0; k < CDDefinitions.MAX_INTERCEPTS; k++)
                        {
                            // The below test for intercepts < 999.99 is just an alternate method for checking whether single point
                            // or direction-based. 999.99 is the max depth of single-point intercepts.
                            bool isIntercept = hole.Intercepts[k] > -0.001 && hole.Intercepts[k] < 999.99;
                            // Set only on the first qualifying slot; later qualifying slots update
                            // lastIntercept alone.
                            if (firstIntercept == -1 && isIntercept)
                            {
                                firstIntercept = k;
                            }
                            if (isIntercept)
                                lastIntercept = k;
                        }
                        // With no qualifying slot, every Depth and Name field keeps its default
                        // value.
                        if (firstIntercept > -1)
                        {
                            // The count spans from first to last and includes any non-qualifying
                            // slots between them. For example, qualifying slots 2 and 5 give 4,
                            // and slots 2, 3, 4 and 5 are all emitted.
                            int interceptTotal = lastIntercept - firstIntercept + 1; // +1 since first/last intercepts are indexes

                            if (interceptTotal > 0)
                            {
                                // Depth1 onwards are filled in order starting at firstIntercept.
                                // The name is taken from InterceptNames at the same slot index as
                                // the depth.
                                interceptData.Depth1 = UnitsMgr.Convert(hole.Intercepts[firstIntercept], UnitType.Length);
                                interceptData.Name1 = SPDefaultValues.InterceptNames[firstIntercept];
                            }
                            if (interceptTotal > 1)
                            {
                                interceptData.Depth2 = UnitsMgr.Convert(hole.Intercepts[firstIntercept + 1], UnitType.Length);
                                interceptData.Name2 = SPDefaultValues.InterceptNames[firstIntercept + 1];
                            }
                            if (interceptTotal > 2)
                            {
                                interceptData.Depth3 = UnitsMgr.Convert(hole.Intercepts[firstIntercept + 2], UnitType.Length);
                                interceptData.Name3 = SPDefaultValues.InterceptNames[firstIntercept + 2];
                            }
                            if (interceptTotal > 3)
                            {
                                interceptData.Depth4 = UnitsMgr.Convert(hole.Intercepts[firstIntercept + 3], UnitType.Length);
                                interceptData.Name4 = SPDefaultValues.InterceptNames[firstIntercept + 3];
                            }
                            if (interceptTotal > 4)
                            {
                                interceptData.Depth5 = UnitsMgr.Convert(hole.Intercepts[firstIntercept + 4], UnitType.Length);
                                interceptData.Name5 = SPDefaultValues.InterceptNames[firstIntercept + 4];
                            }
                            if (interceptTotal > 5)
                            {
                                interceptData.Depth6 = UnitsMgr.Convert(hole.Intercepts[firstIntercept + 5], UnitType.Length);
                                interceptData.Name6 = SPDefaultValues.InterceptNames[firstIntercept + 5];
                            }
                            if (interceptTotal > 6)
                            {
                                interceptData.Depth7 = UnitsMgr.Convert(hole.Intercepts[firstIntercept + 6], UnitType.Length);
                                interceptData.Name7 = SPDefaultValues.InterceptNames[firstIntercept + 6];
                            }
                            if (interceptTotal > 7)
                            {
                                interceptData.Depth8 = UnitsMgr.Convert(hole.Intercepts[firstIntercept + 7], UnitType.Length);
                                interceptData.Name8 = SPDefaultValues.InterceptNames[firstIntercept + 7];
                            }
                            if (interceptTotal > 8)
                            {
                                interceptData.Depth9 = UnitsMgr.Convert(hole.Intercepts[firstIntercept + 8], UnitType.Length);
                                interceptData.Name9 = SPDefaultValues.InterceptNames[firstIntercept + 8];
                            }
                            if (interceptTotal > 9)
                            {
                                interceptData.Depth10 = UnitsMgr.Convert(hole.Intercepts[firstIntercept + 9], UnitType.Length);
                                interceptData.Name10 = SPDefaultValues.InterceptNames[firstIntercept + 9];
                            }
                            if (interceptTotal > 10)
                            {
                                interceptData.Depth11 = UnitsMgr.Convert(hole.Intercepts[firstIntercept + 10], UnitType.Length);
                                interceptData.Name11 = SPDefaultValues.InterceptNames[firstIntercept + 10];
                            }
                            // Twelve is the most the row can hold; any span longer than this is
                            // cut off after Depth12.
                            if (interceptTotal > 11)
                            {
                                interceptData.Depth12 = UnitsMgr.Convert(hole.Intercepts[firstIntercept + 11], UnitType.Length);
                                interceptData.Name12 = SPDefaultValues.InterceptNames[firstIntercept + 11];
                            }
                        }
                        ((List<RPTIntercept>)dataItems).Add(interceptData);
                    }
                }
            }
        }

        /// <summary>
        /// Create edit intercepts audit trail report data
        /// </summary>
        /// <param name="dataItems">The data collection to which the data should be appended.</param>
        /// <param name="selectedOnly">Should report data be generated for selected nodes only.</param>
        protected void MakeBoreTrackData(Object dataItems, bool selectedOnly)
        {
            // Writes one row per raw boretrack reading for each SPHole, so a hole with n readings
            // produces n rows.
            foreach (BaseNode node in this._Nodes)
            {
                if (node is SPHole)
                {
                    SPHole hole = node as SPHole;
                    // Holes without boretrack data are skipped before the selection test.
                    if (hole.HasBoretrakData())
                    {
                        if (!selectedOnly || hole.Selected)
                        {
                            // These two records are created once per hole and passed to
                            // GetTransformedPoint for every reading. Only the start record's
                            // fields are read back afterwards.
                            BoretrakProcessedInfoRec processRecStart = new BoretrakProcessedInfoRec();
                            BoretrakProcessedInfoRec processRecEnd = new BoretrakProcessedInfoRec();
                            for (int i = 0; i < hole.Boretrack.RawData.Count; ++i)
                            {
                                RPTBoreTrack bt = new RPTBoreTrack();

                                // Find the binary index of this row
                                int rowIndex = -1;
                                // The row index is the same for every reading of a hole but is
                                // recomputed each time. A row that is not an SPRow throws
                                // InvalidCastException on the cast.
                                if (hole.Row != null)
                                {
                                    rowIndex = Rows.IndexOf((SPRow)hole.Row);
                                }
                                bt.RowIndex = rowIndex;
                                bt.HoleID = hole.HoleID;
                                bt.HoleNumber = hole.HoleInRowID;
                                bt.DipOrder = hole.DipOrder;
                                bt.RowID = hole.RowID;
                                // DepthIndex is the position in RawData, not a converted depth.
                                bt.DepthIndex = i;
                                // Pitch and roll are copied as stored; only the length goes
                                // through unit conversion.
                                bt.Pitch = hole.Boretrack.RawData[i].Pitch;
                                bt.Roll = hole.Boretrack.RawData[i].Roll;
                                bt.Length = UnitsMgr.Convert(hole.Boretrack.RawData[i].Length, UnitType.Length);
                                T3DVector projPosition = hole.Boretrack.GetTransformedPoint(i, processRecStart, processRecEnd);
                                // The offsets are read from processRecStart as filled by the
                                // GetTransformedPoint call for reading i.
                                bt.Offset = UnitsMgr.Convert(processRecStart.Offset, UnitType.Length);
                                bt.Xoff = UnitsMgr.Convert(processRecStart.XOffset, UnitType.Length);
                                bt.Yoff = UnitsMgr.Convert(processRecStart.YOffset, UnitType.Length);
                                bt.Zoff = UnitsMgr.Convert(processRecStart.ZOffset, UnitType.Length);
                                // TrakPolyline can hold fewer points than RawData. Readings beyond
                                // its end keep the default Easting, Northing and Elevation.
                                if ((hole.Boretrack.TrakPolyline.Count > 0) && (i < hole.Boretrack.TrakPolyline.Count))
                                {
                                    T3DVector Point = hole.Boretrack.TrakPolyline[i];
                                    bt.Easting = UnitsMgr.Convert(Point.X, UnitType.Length);
                                    bt.Northing = UnitsMgr.Convert(Point.Y, UnitType.Length);
                                    bt.Elevation = UnitsMgr.Convert(Point.Z, UnitType.Length);
                                }

                                ((List<RPTBoreTrack>)dataItems).Add(bt);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Create boretrack summary report data
        /// </summary>
        /// <param name="dataItems">The data collection to which the data should be appended.</param>
        /// <param name="selectedOnly">Should report data be generated for selected nodes only.</param>
        protected void MakeBoreTrackDataSummary(Object dataItems, bool selectedOnly)
        {
            // Adds one summary row per SPHole that has boretrack data, optionally limited to
            // selected holes.
            foreach (BaseNode node in this._Nodes)
            {
                if (node is SPHole)
                {
                    SPHole hole = node as SPHole;
                    if (hole.HasBoretrakData())
                    {
                        if (!selectedOnly || hole.Selected)
                        {
                            RPTBoreTrackSummary bt = new RPTBoreTrackSummary();

                            // Find the binary index of this row
                            int rowIndex = -1;
                            if (hole.Row != null)
                            {
                                rowIndex = Rows.IndexOf((SPRow)hole.Row);
                            }
                            bt.RowIndex = rowIndex;
                            bt.HoleID = hole.HoleID;
                            bt.HoleNumber = hole.HoleInRowID;
                            bt.DipOrder = hole.DipOrder;
                            bt.RowID = hole.RowID;
                            // Azimuth is cast to double and stored without unit conversion.
                            bt.Azimuth = (double)hole.Boretrack.Azimuth;
                            bt.DataDate = hole.Boretrack.DataDate;
                            bt.FaceNum = hole.Boretrack.FaceNum;
                            bt.HoleLengthActual = UnitsMgr.Convert(hole.Length, UnitType.Length);
                            bt.HoleLengthDesign = UnitsMgr.Convert(hole.DesignLength ?? 0, UnitType.Length);
                            // The difference is actual length minus design length, with a null
                            // design counted as 0. For example, actual 12.3 and design 12.0 give
                            // 0.3 before conversion.
                            bt.HoleLengthDiff = UnitsMgr.Convert(hole.Length - (hole.DesignLength ?? 0), UnitType.Length);
                            bt.RodLength = UnitsMgr.Convert(hole.Boretrack.RodLength, UnitType.Length);
                            bt.RodOffset = UnitsMgr.Convert(hole.Boretrack.RodOffset, UnitType.Length);
                            bt.RawID = hole.Boretrack.ID;

                            // Pitch and roll are angles and are stored as returned. The
                            // deviations pass through the length conversion.
                            hole.Boretrack.GetMetrics(
                                    out double MaxPitch, out double MinPitch, out double AverPitch,
                                    out double MaxRoll, out double MinRoll, out double AverRoll,
                                    out double MaxXdev, out double MinXdev, out double AverXdev,
                                    out double MaxYdev, out double MinYdev, out double AverYdev,
                                    out double MaxZdev, out double MinZdev, out double AverZdev);
                            // Average pitch and roll are stored as returned, while the X, Y and Z
                            // deviations are converted as lengths.
                            bt.AverPitch = AverPitch;
                            bt.AverRoll = AverRoll;
                            bt.AverXdev = UnitsMgr.Convert(AverXdev, UnitType.Length);
                            bt.AverYdev = UnitsMgr.Convert(AverYdev, UnitType.Length);
                            bt.AverZdev = UnitsMgr.Convert(AverZdev, UnitType.Length);

                            bt.MaxPitch = MaxPitch;
                            bt.MaxRoll = MaxRoll;
                            bt.MaxXdev = UnitsMgr.Convert(MaxXdev, UnitType.Length);
                            bt.MaxYdev = UnitsMgr.Convert(MaxYdev, UnitType.Length);
                            bt.MaxZdev = UnitsMgr.Convert(MaxZdev, UnitType.Length);
                            bt.MinPitch = MinPitch;
                            bt.MinRoll = MinRoll;
                            bt.MinXdev = UnitsMgr.Convert(MinXdev, UnitType.Length);
                            bt.MinXdev = UnitsMgr.Convert(MinXdev, UnitType.Length);
                            bt.MinYdev = UnitsMgr.Convert(MinYdev, UnitType.Length);
                            bt.MinZdev = UnitsMgr.Convert(MinZdev, UnitType.Length);

                            // The design deviation is the plan offset of the toe point from the
                            // collar coordinates.
                            double XDev = hole.ToePt.X - hole.Coords.X,
                                   YDev = hole.ToePt.Y - hole.Coords.Y;

                            bt.XDevDesign = UnitsMgr.Convert(XDev, UnitType.Length);
                            bt.YDevDesign = UnitsMgr.Convert(YDev, UnitType.Length);
                            // If no point is returned, the actual and difference deviation fields
                            // keep their defaults.
                            T3DVector drillDepthPt = hole.GetDesignPointDownHole(hole.ToePt.Z, true);
                            if (drillDepthPt != null)
                            {
                                double XDev2 = drillDepthPt.X - hole.Coords.X;
                                double YDev2 = drillDepthPt.Y - hole.Coords.Y;
                                bt.XDevActual = UnitsMgr.Convert(XDev2, UnitType.Length);
                                bt.YDevActual = UnitsMgr.Convert(YDev2, UnitType.Length);
                                // Each difference is the actual deviation minus the design
                                // deviation, taken in base units before conversion.
                                bt.XDevDiff = UnitsMgr.Convert((XDev2 - XDev), UnitType.Length);
                                bt.YDevDiff = UnitsMgr.Convert((YDev2 - YDev), UnitType.Length);
                            }
                            // The offset statistics are always written as zero.
                            bt.AverOffset = 0;
                            bt.MaxOffset = 0;
                            bt.MinOffset = 0;
                            ((List<RPTBoreTrackSummary>)dataItems).Add(bt);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts the values into bins of width binWidth and appends one RPTDipHistogram row per
        /// bin, tagged with histType and holeTypeCode. A value's bin is found by rounding
        /// value/binWidth to the nearest integer. A zero binWidth makes those quotients infinite or
        /// NaN, which Convert.ToInt32 rejects with OverflowException.
        /// </summary>
        void OutputHistogram(Object dataItems, int histType, int holeTypeCode, double[] data, double binWidth)
        {
            // An empty array produces no rows; without this return, minVal and maxVal would stay
            // at their sentinel values.
            if (data.Length == 0)
                return;
            // calculate min and max
            double minVal = double.MaxValue, maxVal = double.MinValue;
            // A single pass finds the smallest and largest values, which set the range of the
            // bins.
            foreach (double dip in data)
            {
                minVal = Math.Min(minVal, dip);
                maxVal = Math.Max(maxVal, dip);
            }
            // calculate max possible answer so we can set the array size
            int bins = Convert.ToInt32(Math.Round(maxVal / binWidth) - Math.Round(minVal / binWidth)) + 1;
            int[] histogram = new int[bins];
            // Create the histogram
            for (int i = 0; i < histogram.Length; i++)
                histogram[i] = 0;
            // The rounded minimum is the offset that maps bin numbers to array indexes, and later
            // back to bin values.
            int histMinInt = Convert.ToInt32(Math.Round(minVal / binWidth));
            // go through values and count items in the bins
            for (int i = 0; i < data.Length; i++)
            {
                // Rounding uses the same rule as the bin count, so the index should already be in
                // range. The clamps below keep it within the array anyway.
                int bin = Convert.ToInt32(Math.Round(data[i] / binWidth) - histMinInt);
                // assert that this is in the range of the histogram - should not happen
                bin = Math.Max(bin, 0);
                bin = Math.Min(bin, bins - 1);
                // housekeeping done - time to add the item
                histogram[bin] = histogram[bin] + 1;
            }
            // save it into the group
            for (int i = 0; i < bins; i++)
            {
                // Every bin yields a row, including bins with a zero count. HistValue is the bin's
                // centre: for example, index 0 with histMinInt 1 and width 0.5 gives 0.5.
                var histItem = new RPTDipHistogram
                {
                    HoleTypeCode = holeTypeCode,
                    HistType = histType,
                    HistValue = (i + histMinInt) * binWidth,
                    HistCount = histogram[i]
                };
                ((List<RPTDipHistogram>)dataItems).Add(histItem);
            }
        }
        #endregion
    }
}
