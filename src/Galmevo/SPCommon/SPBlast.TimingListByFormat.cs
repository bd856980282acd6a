/*
 * Builds a comma-separated linked-list text of a blast's timing network. The text has a header
 * line, then for each node a node line, its link lines and its charge lines, then two blank lines
 * and the node and charge totals. A first pass numbers the nodes from 1 and chains each
 * EBS-bearing node to the next one through NextValue. The writing pass reads IndexValue and
 * NextValue back, so the numbering must finish before any line is written. The aFormat value sets
 * how much hole geometry each node line carries, and whether charge lines come from
 * CalcInholeTiming results or straight from the loading decks. The second overload filters the
 * blast's own nodes by design state and forwards them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.MSW;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCommon.Vibration;
using Galmevo.SPReporting;
using QuateLio;
using SPCosmos;
using StrResources = Galmevo.SPCommon.Properties.StrResources;

namespace Galmevo.SPCommon
{
    public partial class SPBlast : SPBaseBlast, ITieOwner
    {
        /// <summary>
        /// Returns the text and reports the node count and the number of charge lines through
        /// totalNodes and totalCharges. It throws when a drilled, non-abandoned hole or a surface
        /// node has no firing event. It also throws when no node carries EBS and the count of
        /// SPLeadin entries is not exactly one.
        /// </summary>
        public string WriteTimingLinkedList(List<BaseNode> nodes, out int totalNodes, out int totalCharges, bool useScales, int aFormat, bool errorIfMissingAFiringEvent = true, bool useActuals = false)
        {
            NumberFormatInfo fmt = CultureInfo.InvariantCulture.NumberFormat;
            StringBuilder str = new StringBuilder(10240);
            var state = DesignStateType.UpdatedDesign;
            if (useActuals) state = DesignStateType.DesignAndActuals;
            int firstHole = 0, firstNode = 0;
            double grd = VibrationCalculateAverageSpacing();
            // When useScales is false, isMetric is forced true whatever UnitsMgr.IsMetric holds,
            // so every UnitsMgr.Convert call below gets the metric flag.
            bool isMetric = UnitsMgr.IsMetric || !useScales;

            totalCharges = 0;
            // With the check relaxed, any node missing a firing event (or a hole missing an
            // in-hole one) gives a header of 0,0 and the spacing, then zero totals, in place of
            // the per-node exception thrown further down.
            if (!errorIfMissingAFiringEvent)
            {
                if (nodes.Any(n => !n.HasFiringEvent()) || nodes.OfType<SPHole>().Any(n => !n.HasInHoleFiringEvent()))
                {
                    totalNodes = 0;
                    str.AppendLine($"{0:d},{0:d},{UnitsMgr.Convert(grd, UnitType.Length, isMetric).ToString("f3", fmt)}");
                    str.AppendLine();
                    str.AppendLine();
                    str.AppendLine($"{StrResources.stNumHolesIs} {totalNodes:d}");
                    str.AppendLine($"{StrResources.stNumDecksIs} {totalCharges:d}");
                    return str.ToString();
                }
            }

            // Numbering pass with worked example: if nodes 2 and 5 (1-based) hold EBS, firstHole
            // becomes 2 and, at j = 4, nodes[1].NextValue becomes 5. Each node's own NextValue is
            // cleared in its own iteration, before any later EBS node can write into it. The last
            // EBS node therefore keeps 0, which ends the chain.
            for (var j = 0; j < nodes.Count; j++)
            {
                var n = nodes[j];
                if (n.ContainsEBS(state))
                {
                    if (firstHole == 0) firstHole = j + 1;
                    if (firstNode != 0) nodes[firstNode - 1].NextValue = j + 1;
                    firstNode = j + 1;
                }

                n.IndexValue = j + 1;
                n.NextValue = 0;
            }

            // l counts only SPLeadin entries, and idx ends on the last of them. When l is 1 that
            // is the only one, which the header below relies on.
            var l = _Leadins.Count(x => x is SPLeadin);
            var idx = -1;

            for (var j = 0; j < _Leadins.Count; j++)
            {
                if (_Leadins[j] is SPLeadin) idx = j;
            }

            // These lead-in checks run only when no node carries EBS; with an EBS node present,
            // any number of lead-ins is accepted.
            if (firstHole == 0 && l > 1) throw new Exception(StrResources.stTooManyLeadins);

            if (firstHole == 0 && l == 0)
                throw new Exception(StrResources.stNoLeadinDefined);

            if (firstHole > 0)
            {
                str.AppendLine($"{firstHole:d},{nodes.Count:d},{UnitsMgr.Convert(grd, UnitType.Length, isMetric).ToString("f3", fmt)}");
            }
            else
            {
                // Without an EBS node, the header starts from the single lead-in's node index, so
                // that node must already be numbered by the pass above.
                str.AppendLine($@"{this._Leadins[idx].Node.IndexValue:d},{this.Nodes.Count:d},{UnitsMgr.Convert(grd, UnitType.Length, isMetric).ToString("f3", fmt)}");
            }

            // inhole1 to inhole4 and inholeCount only receive CalcInholeTiming outputs. x1, x2, x3
            // and len are reused for every charge of every hole.
            double inhole1 = 0, inhole2 = 0, inhole3 = 0, inhole4 = 0;
            int inholeCount = 0;
            double x1 = 0, x2 = 0, x3 = 0, len = 0;

            int i;

            for (i = 0; i < nodes.Count; i++)
            {
                BaseNode n = nodes[i];
                var sp = n as SPHole;

                var cp = sp?.GetDesignStateLength(state) ?? 0;

                // A non-hole node passes if it has a forward EBS or AMFC tie, or its own firing
                // event.
                if (sp == null)
                {
                    var a = n.ForwardTies.OfType<SPTie>().Any(x =>
                        x.Selector.ItemType == SelectorType.ISPAL_EBS || x.Selector.ItemType == SelectorType.AMFC);

                    if (!a && !n.HasFiringEvent())
                    {
                        throw new Exception(StrResources.stHolesNotFiring);
                    }
                }
                else
                {
                    // Abandoned and undrilled holes are exempt from the firing checks; later they
                    // get only the single node-coordinate charge line.
                    if (!sp.IsAbandoned && !sp.NotDrilled)
                    {
                        if (!n.HasFiringEvent() || !n.HasInHoleFiringEvent())
                        {
                            throw new Exception(StrResources.stHolesNotFiring);
                        }
                    }
                }

                // tieCount must equal the link lines written after the node line: the non-EBS/AMFC
                // forward ties, plus one for a next-EBS link, plus, on the first EBS hole, every
                // lead-in and every EBS tie not starting at this node. A change to either side
                // must be made to both.
                int tieCount = 0;
                foreach (var t in n.ForwardTies.OfType<SPTie>())
                {
                    if (t.Selector.ItemType != SelectorType.ISPAL_EBS && t.Selector.ItemType != SelectorType.AMFC) tieCount++;
                }

                if (n.ContainsEBS(state) && n.NextValue != 0) tieCount++;
                // Example: a first EBS hole with two ordinary ties, one lead-in, one EBS tie from
                // another node and a following EBS node gets 2 + 1 + 1 + 1 = 5.
                if (i + 1 == firstHole)
                {
                    if (l > 0) tieCount += l;
                    foreach (var t in _Ties)
                    {
                        if (t.IsEBS() && t.Node1 != n)
                            tieCount++;
                    }
                }

                var loading = sp?.GetDesignStateLoading(state);
                ChargeInfo[] charges = null;
                InitPointInfo[] initPoints = null;

                if (sp != null)
                {
                    var mean = n.MeanTime;
                    var nominal = n.NominalTime;
                    var v = n.Variance;
                    // Fills charges and initPoints; inhole1 to inhole4 and inholeCount take the
                    // node timing outputs, which are not used here. The timing values passed by ref are
                    // local copies, so the node's own times are left unchanged.
                    BaseHole.CalcInholeTiming(loading, sp.HasIntercepts(), n.HorizonProgramState, ref mean, ref nominal, ref v, out charges, out initPoints, out inhole1, out inhole2, out inhole3, out inhole4, out inholeCount);
                }

                int Nocharge;

                // For a live hole, Nocharge counts the charges inside the horizon window. Every
                // other node reports 1, matching the one coordinate line written for it below.
                if (sp is SPHole && !sp.IsAbandoned && !sp.NotDrilled)
                {
                    double borThick, ampStart;

                    // The window runs from intercept h-1 to intercept h as fractions of the
                    // design-state length cp. Example: cp = 10, intercepts 2 and 6 give borThick
                    // 0.2 and ampStart 0.6. Horizon 1 starts at 0, the last horizon ends at 1, and
                    // the clamps keep both ends within 0 to 1.
                    if (_LinkListHorizon != 0 && SPFeatures.StrataBlasting)
                    {
                        if (_LinkListHorizon == 1) { borThick = 0; }
                        else { borThick = sp.Intercepts[_LinkListHorizon - 1] / cp; }

                        if (_LinkListHorizon == CDDefinitions.MAX_STRATA + 1) { ampStart = 1.0; }
                        else { ampStart = sp.Intercepts[_LinkListHorizon] / cp; }

                        if (borThick < 0) { borThick = 0; }
                        if (ampStart > 1) { ampStart = 1; }
                    }
                    else
                    {
                        borThick = 0;
                        ampStart = 1;
                    }

                    Nocharge = sp.NumChargesHorizonLoc(charges, borThick, ampStart);
                }
                else Nocharge = 1;

                // stemminglength is never reassigned, so every field written from it is a zero.
                double stemminglength = 0;

                // Format 0 writes index, link count, charge count and the HoleID, or the index
                // when the node is not a hole or its HoleID is empty.
                if (aFormat == 0)
                {
                    if (n as BaseHole != null && (n as BaseHole).HoleID != "")
                    {
                        str.AppendLine(string.Join(",", (i + 1).ToString(), tieCount.ToString(), Nocharge.ToString(), (n as BaseHole).HoleID));
                    }
                    else
                    {
                        str.AppendLine(string.Join(",", (i + 1).ToString(), tieCount.ToString(), Nocharge.ToString(), (i + 1).ToString()));
                    }
                }
                else if (aFormat == 1)
                {
                    // Format 1 adds the direction cosines at five decimals and the converted
                    // stemming depth at one decimal. sp is non-null here because n is an SPHole.
                    if (n is SPHole && !sp.IsAbandoned && !sp.NotDrilled)
                    {
                        double holedepth;
                        holedepth = UnitsMgr.Convert(sp.StemmingDepth(), UnitType.Length, isMetric);
                        if (sp.HoleID != "")
                        {
                            str.AppendLine(string.Join(",", (i + 1).ToString(), tieCount.ToString(), Nocharge.ToString(), sp.HoleID, sp.GetCosX().ToString("f5", fmt), sp.GetCosY().ToString("f5", fmt), sp.GetCosZ().ToString("f5", fmt), holedepth.ToString("f1", fmt)));
                        }
                        else
                        {
                            str.AppendLine(string.Join(",", (i + 1).ToString(), tieCount.ToString(), Nocharge.ToString(), (i + 1).ToString(), sp.GetCosX().ToString("f5", fmt), sp.GetCosY().ToString("f5", fmt), sp.GetCosZ().ToString("f5", fmt), holedepth.ToString("f1", fmt)));
                        }
                    }
                    else
                    {
                        // Non-live nodes keep the same field count, with four zero fields after
                        // the name.
                        str.AppendLine(string.Join(",", (i + 1).ToString(), tieCount.ToString(), Nocharge.ToString(), (i + 1).ToString(), stemminglength.ToString("f5", fmt), stemminglength.ToString("f5", fmt), stemminglength.ToString("f5", fmt), stemminglength.ToString("f5", fmt)));
                    }
                }
                else
                {
                    // Any aFormat other than 0 or 1 takes this branch, and later also takes the
                    // deck-by-deck charge output.
                    if (n is SPHole && !sp.IsAbandoned && !sp.NotDrilled)
                    {
                        double holedepth;
                        holedepth = UnitsMgr.Convert(sp.StemmingDepth(), UnitType.Length, isMetric);
                        string holename;
                        holename = sp.HoleID != "" ? sp.HoleID : (i + 1).ToString();

                        // Here the charge field is the count of non-stemming decks in sp.Loading
                        // rather than Nocharge, and the hole diameter is appended at two decimals.
                        str.AppendLine(string.Join(",", (i + 1).ToString(), tieCount.ToString(), sp.Loading.Decks.Where(x => !x.IsStemming).Count().ToString(), holename, sp.GetCosX().ToString("f5", fmt), sp.GetCosY().ToString("f5", fmt), sp.GetCosZ().ToString("f5", fmt), holedepth.ToString("f1", fmt), UnitsMgr.Convert(sp.Diameter, UnitType.Diameter, isMetric).ToString("f2", fmt)));
                    }
                    else
                    {
                        str.AppendLine(string.Join(",", (i + 1).ToString(), tieCount.ToString(), Nocharge.ToString(), (i + 1).ToString(), stemminglength.ToString("f5", fmt), stemminglength.ToString("f5", fmt), stemminglength.ToString("f5", fmt), stemminglength.ToString("f5", fmt)));
                    }
                }

                // Each ordinary link line holds the target node's index, the tie's mean delay and
                // the square root of its variance. The "f" format prints two decimals with the
                // invariant culture.
                foreach (var t in n.ForwardTies.OfType<SPTie>())
                {
                    if (t.Selector.ItemType != SelectorType.ISPAL_EBS && t.Selector.ItemType != SelectorType.AMFC)
                        str.AppendLine(string.Join(",", t.Node2.IndexValue.ToString(fmt), t.MeanDelay().ToString("f", fmt), Math.Sqrt(t.Variance()).ToString("f", fmt)));
                }

                // Lead-ins and EBS ties are attached only to the first EBS hole, so that they
                // appear once in the file; a tie from that hole itself is left out, as a link to
                // itself would never end the calculators' walk of the links.
                if (i + 1 == firstHole)
                {
                    foreach (var lead in _Leadins)
                    {
                        if (lead is SPLeadin)
                            str.AppendLine(string.Join(",",
                                lead.Node.IndexValue.ToString(fmt),
                                (lead as SPLeadin).Delay.ToString("f", fmt),
                                stemminglength.ToString("f", fmt)));
                    }

                    foreach (var t in _Ties)
                    {
                        if (t.IsEBS() && t.Node1 != n)
                            str.AppendLine(string.Join(",",
                                t.Node1.IndexValue.ToString(fmt),
                                stemminglength.ToString("f", fmt),
                                stemminglength.ToString("f", fmt)));
                    }
                }

                // The chain link to the next EBS node carries zero delay and zero spread.
                if (n.ContainsEBS(state) && n.NextValue != 0)
                    str.AppendLine(string.Join(",",
                        n.NextValue.ToString(fmt),
                        stemminglength.ToString("f", fmt),
                        stemminglength.ToString("f", fmt)));
                // Live holes write their charges; every other node, including abandoned and
                // undrilled holes, falls to the single coordinate line in the else branch.
                if (n is SPHole && !sp.IsAbandoned && !sp.NotDrilled)
                {
                    if (aFormat != 2)
                    {
                        // Formats 0 and 1 iterate the ChargeInfo array filled by CalcInholeTiming.
                        // The window is recomputed per charge exactly as for Nocharge, so the
                        // lines written match the count already put on the node line.
                        for (var j = 0; j < charges.Length; j++)
                        {
                            ChargeInfo di = charges[j];
                            double borThick, ampStart;

                            if (_LinkListHorizon != 0 && SPFeatures.StrataBlasting)
                            {
                                if (_LinkListHorizon == 1) { borThick = 0; }
                                else { borThick = (n as SPHole).Intercepts[_LinkListHorizon - 1] / cp; }

                                if (_LinkListHorizon == CDDefinitions.MAX_STRATA + 1) { ampStart = 1.0; }
                                else { ampStart = (n as SPHole).Intercepts[_LinkListHorizon] / cp; }

                                if (borThick < 0) { borThick = 0; }
                                if (ampStart > 1) { ampStart = 1; }
                            }
                            else
                            {
                                borThick = 0;
                                ampStart = 1;
                            }

                            if (sp.ChargeInHorizonLoc(charges, j, borThick, ampStart))
                            {
                                // The notional coordinates, length and explosive weight are
                                // converted to the output units. The mean in-hole time is written
                                // as an absolute value, and its spread as the square root of the
                                // variance.
                                sp.CalcNotionalChargeCoord(charges[j], out x1, out x2, out x3, out len);
                                double energy = di.ExplWeight;
                                x1 = UnitsMgr.Convert(x1, UnitType.Length, isMetric);
                                x2 = UnitsMgr.Convert(x2, UnitType.Length, isMetric);
                                x3 = UnitsMgr.Convert(x3, UnitType.Length, isMetric);
                                len = UnitsMgr.Convert(len, UnitType.Length, isMetric);
                                energy = UnitsMgr.Convert(energy, UnitType.ProductWeight, isMetric);
                                str.AppendLine(string.Join(",",
                                    x1.ToString("f3", fmt),
                                    x2.ToString("f3", fmt),
                                    x3.ToString("f3", fmt),
                                    len.ToString("f3", fmt),
                                    energy.ToString("f4", fmt),
                                    Math.Abs(di.MeanInholeTime).ToString("f2", fmt),
                                    Math.Sqrt(di.VarianceInholeTime).ToString("f2", fmt)));

                                totalCharges = totalCharges + 1;
                            }
                        }
                    }
                    else
                    {
                        // Format 2 walks the design-state loading deck by deck, skipping stemming
                        // decks, and each deck counts as one charge.
                        foreach (var deck in loading.Decks)
                        {
                            if (deck.IsStemming) continue;

                            var ee = deck.Explosive;
                            double edetHeight = 0;

                            if (ee != null)
                            {
                                // CPEX data is interpolated only when the explosive has IDEX or
                                // CPEX records; a deck without an explosive falls back to density
                                // 1 and effective energy 0.
                                if (ee.HasIdexRecords() || ee.HasCpexRecords()) ee.InterpolateCpexData(50, 200, 0);
                            }

                            var pos = sp.GetPointDownHole(deck.DeckCentre, false);

                            // programTime holds the count of initiation points in this deck, taken
                            // from sp.Loading, and is written as the last deck field.
                            var programTime = sp.Loading.InitPoints.Count(x => x.DeckInx == deck.DeckInx);

                            str.AppendLine(string.Join(",",
                                UnitsMgr.Convert(pos.X, UnitType.Length, isMetric).ToString("f3", fmt),
                                UnitsMgr.Convert(pos.Y, UnitType.Length, isMetric).ToString("f3", fmt),
                                UnitsMgr.Convert(pos.Z, UnitType.Length, isMetric).ToString("f3", fmt),
                                UnitsMgr.Convert(deck.Length, UnitType.Length, isMetric).ToString("f3", fmt),
                                UnitsMgr.Convert(deck.Weight, UnitType.ProductWeight, isMetric).ToString("f4", fmt),
                                UnitsMgr.Convert(sp.Diameter, UnitType.Diameter, isMetric).ToString("f2", fmt),
                                (ee?.Density ?? 1).ToString("f2", fmt),
                                (ee?.EffEnergy ?? 0).ToString("f1", fmt),
                                edetHeight.ToString("f1", fmt),
                                programTime.ToString(fmt)));

                            foreach (var p in loading.InitPoints.Where(x => x.DeckInx == deck.DeckInx))
                            {
                                var inHolePoint = sp.GetPointDownHole(p.Depth, false);
                                // An EBS initiation point uses its programmed time. Any other
                                // point uses the node's nominal time plus the selector's nominal
                                // delay, and a negative selector variance gives a spread of 0.
                                var pt = p.Selector.IsEBS() ? p.ProgramTime : (n.NominalTime + p.Selector.NomDelay);
                                var v = (p.Selector.Variance >= 0) ? Math.Sqrt(p.Selector.Variance) : 0;
                                str.AppendLine(string.Join(",",
                                    UnitsMgr.Convert(inHolePoint.X, UnitType.Length, isMetric).ToString("f3", fmt),
                                    UnitsMgr.Convert(inHolePoint.Y, UnitType.Length, isMetric).ToString("f3", fmt),
                                    UnitsMgr.Convert(inHolePoint.Z, UnitType.Length, isMetric).ToString("f3", fmt),
                                    pt.ToString("f1", fmt),
                                    v.ToString("f1", fmt)));
                            }

                            totalCharges = totalCharges + 1;
                        }
                    }
                }
                else
                {
                    // This single line puts a charge of weight 0.001 at the node's coordinates,
                    // and it counts toward totalCharges. Its fields are separated by a comma and a
                    // space.
                    double x = UnitsMgr.Convert(n.Coords.X, UnitType.Length, isMetric);
                    double y = UnitsMgr.Convert(n.Coords.Y, UnitType.Length, isMetric);
                    double z = UnitsMgr.Convert(n.Coords.Z, UnitType.Length, isMetric);
                    str.AppendLine($"{x.ToString(@"f3", fmt)}, {y.ToString(@"f3", fmt)}, {z.ToString(@"f3", fmt)}, {stemminglength.ToString(@"f1", fmt)}, {0.001.ToString(@"f3", fmt)}, {stemminglength.ToString(@"f1", fmt)}, {stemminglength.ToString(@"f1", fmt)}");
                    totalCharges++;
                }
            }

            // totalNodes counts every node passed in, whether or not it carries charges.
            totalNodes = nodes.Count;
            str.AppendLine();
            str.AppendLine();
            str.AppendLine($"{StrResources.stNumHolesIs} {totalNodes:d}");
            str.AppendLine($"{StrResources.stNumDecksIs} {totalCharges:d}");
            return str.ToString();
        }

        /// <summary>
        /// Keeps only the blast's nodes that pass IsAvailableForVibModels for the given design
        /// state, then forwards them with the other arguments unchanged.
        /// </summary>
        public string WriteTimingLinkedList(out int totalNodes, out int totalCharges, bool useScales, DesignStateType designState, bool errorIfMissingAFiringEvent = true)
        {
            var nodes = _Nodes.Where(x => x.IsAvailableForVibModels(designState)).ToList();
            return WriteTimingLinkedList(nodes, out totalNodes, out totalCharges, useScales, designState, errorIfMissingAFiringEvent);
        }
    }
}
