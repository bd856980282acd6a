/*
 * Serializes the blast's nodes into a comma-separated linked-list text. The text has a header line
 * giving the start node and the node count. Each node then gets a record line, followed by its
 * tie, lead-in and EBS link lines and one line per charge; two summary lines with hole and deck
 * counts close the text. Both methods first renumber the nodes 1..n in list order and chain
 * EBS-bearing nodes through NextValue. This writes to the shared node objects, and every later
 * line refers to those numbers, so the renumbering must come before any output. The first method
 * works on a caller-supplied list for a given design state, optionally converts to user units, and
 * returns a string. The second takes nodes available for vibration models in the Design state,
 * divides by caller scales, and returns UTF-8 bytes in a MemoryStream.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Schema;
using System.Xml.Serialization;
using C5;
using Newtonsoft.Json;

using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Properties;
using Galmevo.SPReporting;
using Utils = QuateLio;

using QuateLio;
using Galmevo.CommonDesign.Classes;

using Galmevo.SPCommon.Vibration;
using System.Data;
using System.Linq;

namespace Galmevo.SPCommon
{
    public partial class SPBlast : SPBaseBlast, ITieOwner, Galmevo.CommonDesign.IBlastContext, Galmevo.RMLibrary.IBaseBlastContext, Calnoza.WinForms.IModuleAppSettings, Galmevo.SPReporting.IReportDataGenerator, ITimingCalculation, IHoleVisibilityOwner, IMSWVibrationProvider
    {
        #region Public Methods

        /// <summary>
        /// Returns the link-list text and reports the node count and the number of charge lines
        /// written. When errorIfMissingAFiringEvent is false, a missing firing event yields a zero
        /// placeholder record. Otherwise the per-node check further down throws.
        /// </summary>
        public String WriteTimingLinkedList(List<BaseNode> nodes, out int totalNodes, out int totalCharges, bool useScales, DesignStateType designState, bool errorIfMissingAFiringEvent = true)
        {
            CultureInfo Invariant = CultureInfo.InvariantCulture;

            StringBuilder sw = new StringBuilder();

            // Written as the third header field with three decimals, both in the placeholder and
            // in the normal header.
            double tReferenced = VibrationCalculateAverageSpacing();

            // Both out values must be assigned before the early return, so the placeholder reports
            // zero nodes and zero decks.
            totalCharges = 0;
            totalNodes = 0;
            if (!errorIfMissingAFiringEvent)
            {
                // Any node without a firing event, or any SPHole without an in-hole event for this
                // design state, produces the header "0,0,spacing" with empty counts instead of an
                // exception.
                if (nodes.Any(n => !n.HasFiringEvent(designState))
                    || nodes.OfType<SPHole>().Any(n => !n.HasInHoleFiringEvent(designState)))
                {
                    sw.AppendLine(String.Format("{0:d},{1:d},{2}", 0, 0, tReferenced.ToString("f3", Invariant)));
                    sw.AppendLine();
                    sw.AppendLine();
                    sw.AppendLine(String.Format("{0} {1:d}", StrResources.stNumHolesIs, totalNodes));
                    sw.AppendLine(String.Format("{0} {1:d}", StrResources.stNumDecksIs, totalCharges));
                    return sw.ToString();
                }
            }
            // Leadin ends as the 1-based position of the first EBS node, or 0 if none. FromNode
            // tracks the last EBS node so its NextValue can point forward. Example with EBS at
            // positions 1 and 3: i=1 gives Leadin=2 and FromNode=2; i=3 sets nodes[1].NextValue=4
            // and FromNode=4.
            int Leadin = 0;
            int FromNode = 0; //NextValue of the to be linked node
            for (int i = 0; i < nodes.Count; i++)
            {
                var p = nodes[i];
                if (p.ContainsEBS(designState))
                {
                    // start a chain
                    if (Leadin == 0)
                        Leadin = i + 1;
                    if (FromNode != 0)
                        nodes[FromNode - 1].NextValue = i + 1;

                    FromNode = i + 1;
                }
                // The reset below clears links left by an earlier call. It cannot erase a new
                // link, because a node is linked only when a later EBS node is reached, after the
                // earlier node's own reset.
                p.IndexValue = i + 1;
                p.NextValue = 0;
            }

            // Leadin2 counts the SPLeadin entries, and lastSPLeadin keeps the position of the last
            // one for the header fallback.
            int Leadin2 = _Leadins.Count(x => x is SPLeadin);
            int lastSPLeadin = -1;
            for (int i = 0; i < _Leadins.Count; i++)
            {
                var L = _Leadins[i];
                if (L is SPLeadin)
                    lastSPLeadin = i;
            }

            // With no EBS chain, the start must come from exactly one SPLeadin. More than one, or
            // none, throws.
            if ((Leadin == 0) && (Leadin2 > 1))
                throw new Exception(StrResources.stTooManyLeadins);
            if ((Leadin == 0) && (Leadin2 == 0))
                throw new Exception(StrResources.stNoLeadinDefined);

            // Header: start node index, node count and spacing. The fallback uses the lead-in
            // node's IndexValue, which is current only if that node is in this list.
            if (Leadin > 0)
            {
                sw.AppendLine(String.Format("{0:d},{1:d},{2}", Leadin, nodes.Count, tReferenced.ToString("f3", Invariant)));
            }
            else
            {
                sw.AppendLine(String.Format("{0:d},{1:d},{2}", _Leadins[lastSPLeadin].Node.IndexValue, nodes.Count, tReferenced.ToString("f3", Invariant)));
            }

            foreach (var p in nodes)
            {
                var q = p as SPHole;
                // Hole length for this design state, or 0 for non-holes. It is the denominator of
                // the horizon fractions below.
                double depth = q?.GetDesignStateLength(designState) ?? 0;

                // Throws if the node has no firing event, or if it is a drilled, non-abandoned
                // hole without an in-hole event.
                if (!p.HasFiringEvent(designState) || ((p is SPHole) && !q.IsAbandoned && !q.NotDrilled && !(p.HasInHoleFiringEvent())))
                    throw new Exception(StrResources.stHolesNotFiring);

                // This count must equal the number of tie lines written later for the node. The
                // Timing and Sequence exclusion here mirrors the tie-writing loop.
                int numberofBackwardForwardTies = 0;
                foreach (SPTie FT in p.ForwardTies.OfType<SPTie>())
                {
                    if ((FT.Selector.ItemType != SelectorType.Timing) && (FT.Selector.ItemType != SelectorType.Sequence))
                        numberofBackwardForwardTies++;
                }

                // One extra line for the EBS link to the next EBS node.
                if (p.ContainsEBS(designState) && (p.NextValue != 0))
                    numberofBackwardForwardTies++;

                // The start node also carries one line per SPLeadin and one per EBS tie. Leadin is
                // 0 when no node has EBS, and IndexValue is at least 1, so in that case no node
                // takes this branch.
                if (p.IndexValue == Leadin)//start node
                {
                    if (Leadin2 > 0)
                        numberofBackwardForwardTies += Leadin2; //for holes in leadin, numforwardties has been incremented by 1
                    foreach (var T in _Ties)
                    {
                        if (T.IsEBS())
                            numberofBackwardForwardTies++;
                    }
                }

                // DropLines and initPoints stay null for non-holes. Only DropLines is read later,
                // and only on the hole path.
                HoleLoading loading = q?.GetDesignStateLoading(designState);
                ChargeInfo[] DropLines = null;
                InitPointInfo[] initPoints = null;
                if (q != null)
                {
                    double meanTime = q.MeanTime;
                    double nominalTime = q.NominalTime;
                    double variance = q.Variance;
                    // The ref arguments are local copies of the hole's timing values, so the
                    // hole's own fields are not changed here. Only the DropLines output is used
                    // afterwards.
                    BaseHole.CalcInholeTiming(loading, q.HasIntercepts(), q.HorizonProgramState,
                        ref meanTime, ref nominalTime, ref variance,
                        out DropLines, out initPoints,
                        out double txSD, out double tSD, out double totSD, out double tempSSI, out int numberOfDecks);

                }
                int numberOfCharges;
                // Abandoned or undrilled holes and non-hole nodes count as a single charge,
                // matching the one surface line written for them.
                if (p is SPHole && !q.IsAbandoned && !q.NotDrilled)
                {
                    // Fraction window of the hole for the chosen horizon; the whole hole when the
                    // horizon is 0 or the feature is off. Example: horizon 2 with Intercepts[1]=3,
                    // Intercepts[2]=9 and depth 12 gives 0.25 to 0.75, then clamped to 0..1.
                    double intFromPercent = 0.0, intToPercent = 1.0;
                    if ((this._LinkListHorizon != 0) && Utils.SPFeatures.StrataBlasting)
                    {
                        if (this._LinkListHorizon == 1)
                            intFromPercent = 0.0;
                        else
                            intFromPercent = (q.Intercepts[this._LinkListHorizon - 1]) / depth;

                        // The last horizon, MAX_STRATA+1, runs to the toe, so its upper bound is
                        // fixed at 1.
                        if (this._LinkListHorizon == (CDDefinitions.MAX_STRATA + 1))
                            intToPercent = 1.0;
                        else
                            intToPercent = (q.Intercepts[this._LinkListHorizon]) / depth;

                        if (intFromPercent < 0)
                            intFromPercent = 0.0;
                        if (intToPercent > 1)
                            intToPercent = 1.0;
                    }

                    // The deck count on the record line comes from the same window that filters
                    // the charge lines below.
                    numberOfCharges = q.NumChargesHorizonLoc(DropLines, intFromPercent, intToPercent);
                }
                else
                {
                    numberOfCharges = 1;
                }
                // Always zero. It fills the delay, spread and time fields that carry no value for
                // lead-in, EBS and surface lines.
                double tWT = 0.0;

                var tempBH = p as BaseHole;
                // The label is the HoleID, written as is, when it is non-empty; otherwise the
                // 1-based index is repeated.
                if (tempBH != null && tempBH.HoleID != "")
                    sw.AppendLine(String.Join(",", (p.IndexValue).ToString(), numberofBackwardForwardTies.ToString(), numberOfCharges.ToString(), tempBH.HoleID));
                else
                    sw.AppendLine(String.Join(",", (p.IndexValue).ToString(), numberofBackwardForwardTies.ToString(), numberOfCharges.ToString(), p.IndexValue.ToString()));

                // Tie line: target node index, mean delay, and the square root of the variance,
                // each to two decimals under the invariant culture.
                foreach (SPTie aTie in p.ForwardTies.OfType<SPTie>())
                {
                    if ((aTie.Selector.ItemType != SelectorType.Timing) && (aTie.Selector.ItemType != SelectorType.Sequence))
                        sw.AppendLine(String.Join(",", (aTie.Node2.IndexValue).ToString(Invariant), aTie.MeanDelay().ToString("f", Invariant), Math.Sqrt(aTie.Variance()).ToString("f", Invariant)));
                }

                if (p.IndexValue == Leadin)//start node
                {
                    // Lead-in line: the lead-in node's index, its delay and a zero spread.
                    foreach (var L in _Leadins.OfType<SPLeadin>())
                    {
                        sw.AppendLine(String.Join(",", L.Node.IndexValue.ToString(Invariant), L.Delay.ToString("f", Invariant), tWT.ToString("f", Invariant)));
                    }

                    foreach (var T in _Ties)
                    {
                        if (T.IsEBS())
                        {
                            // EBS tie line: the tie's first node index with zero delay and spread.
                            sw.AppendLine(String.Join(",", T.Node1.IndexValue.ToString(Invariant), tWT.ToString("f", Invariant), tWT.ToString("f", Invariant)));
                        }
                    }
                }

                //output EBS, check for next contact        
                if (p.ContainsEBS(designState) && (p.NextValue != 0))
                {
                    // EBS chain link to the next EBS node found during renumbering, with zero
                    // delay.
                    sw.AppendLine(String.Join(",", (p.NextValue).ToString(Invariant), tWT.ToString("f", Invariant), tWT.ToString("f", Invariant)));
                }

                if ((p is SPHole) && !q.IsAbandoned && !q.NotDrilled)
                {
                    // DropLines is non-null here because the in-hole timing call ran for this
                    // SPHole.
                    for (int I = 0; I < DropLines.Length; I++)
                    {
                        var cht = DropLines[I];

                        double intFromPercent = 0.0, intToPercent = 1.0;
                        if ((this._LinkListHorizon != 0) && Utils.SPFeatures.StrataBlasting)
                        {
                            if (this._LinkListHorizon == 1)
                                intFromPercent = 0.0;
                            else
                                intFromPercent = (p as SPHole).Intercepts[this._LinkListHorizon - 1] / depth;

                            if (this._LinkListHorizon == (CDDefinitions.MAX_STRATA + 1))
                                intToPercent = 1.0;
                            else
                                intToPercent = (p as SPHole).Intercepts[this._LinkListHorizon] / depth;

                            if (intFromPercent < 0)
                                intFromPercent = 0.0;
                            if (intToPercent > 1)
                                intToPercent = 1.0;
                        }

                        // Only charges inside the horizon window produce a line and add to
                        // totalCharges.
                        if (q.ChargeInHorizonLoc(DropLines, I, intFromPercent, intToPercent))
                        {
                            double relx, rely, lenbeloweg, hgtdollyeg;
                            q.CalcNotionalChargeCoord(designState, DropLines, I, out relx, out rely, out lenbeloweg, out hgtdollyeg);
                            double explWeight = cht.ExplWeight;
                            // Converts from internal units to user units: lengths and product
                            // weight are converted separately.
                            if (useScales)				// convert to user scale
                            {
                                relx = UnitsMgr.Convert(relx, UnitType.Length);
                                rely = UnitsMgr.Convert(rely, UnitType.Length);
                                lenbeloweg = UnitsMgr.Convert(lenbeloweg, UnitType.Length);
                                hgtdollyeg = UnitsMgr.Convert(hgtdollyeg, UnitType.Length);

                                explWeight = UnitsMgr.Convert(explWeight, UnitType.ProductWeight);
                            }
                            // Charge line: x, y, length and height to three decimals, weight to
                            // four, then the absolute mean in-hole time and its standard deviation
                            // to two decimals.
                            sw.AppendLine(String.Join(",", relx.ToString("f3", Invariant), rely.ToString("f3", Invariant), lenbeloweg.ToString("f3", Invariant), hgtdollyeg.ToString("f3", Invariant),
                                explWeight.ToString("f4", Invariant), Math.Abs(cht.MeanInholeTime).ToString("f2", Invariant), Math.Sqrt(cht.VarianceInholeTime).ToString("f2", Invariant)));
                            totalCharges += 1;
                        }
                    }
                }
                else
                {
                    //output surface coords
                    double relx = p.Coords.X, rely = p.Coords.Y, hgtdollyeg = p.Coords.Z;

                    if (useScales)
                    {
                        relx = UnitsMgr.Convert(relx, UnitType.Length);
                        rely = UnitsMgr.Convert(rely, UnitType.Length);
                        hgtdollyeg = UnitsMgr.Convert(hgtdollyeg, UnitType.Length);
                    }
                    sw.AppendLine(String.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}",
                                                   relx.ToString("f3", Invariant),
                                                   rely.ToString("f3", Invariant),
                                                   hgtdollyeg.ToString("f3", Invariant),
                                                   tWT.ToString("f1", Invariant),
                                                   0.001.ToString("f3", Invariant),	//for surface, the explosive weight
                                                   tWT.ToString("f1", Invariant),
                                                   tWT.ToString("f1", Invariant)));
                    totalCharges += 1;
                }
            }
            // Counts all nodes in the list, including abandoned and surface ones.
            totalNodes = nodes.Count;

            // Two blank lines, then the localized hole and deck summary lines.
            sw.AppendLine();
            sw.AppendLine();
            sw.AppendLine(String.Format("{0} {1:d}", StrResources.stNumHolesIs, totalNodes));
            sw.AppendLine(String.Format("{0} {1:d}", StrResources.stNumDecksIs, totalCharges));
            return (sw.ToString());
        }

        /// <summary>
        /// Builds the same link-list for the blast's own nodes. Lengths are divided by lscale and
        /// weights by wscale. useActuals switches to actual loading and charges. aFormat 1 adds
        /// direction cosines and stemming depth to each node line.
        /// </summary>
        public void WriteMSWTimingLinkedList(out MemoryStream aStream, out int totalNodes, out int totalCharges,
                                             double lscale, double wscale, int aFormat, bool useActuals, bool errorIfMissingAFiringEvent = true)
        {
            CultureInfo Invariant = CultureInfo.InvariantCulture;

            StringBuilder sw = new StringBuilder();
            totalCharges = 0;
            int numForwardTies;
            int numDecks;

            // Renumbering uses positions in this filtered list, so excluded nodes keep whatever
            // IndexValue and NextValue they already had.
            List<BaseNode> nodes = _Nodes.Where(x => x.IsAvailableForVibModels(DesignStateType.Design)).ToList();
            
            if (!errorIfMissingAFiringEvent)
            {
                // The placeholder header has two fields here, with no spacing value.
                if (nodes.Any(n => !n.HasFiringEvent()) || nodes.OfType<SPHole>().Any(n => !n.HasInHoleFiringEvent()))
                {
                    totalNodes = 0;
                    sw.AppendLine(String.Format("{0:d},{1:d}", 0, 0));
                    sw.AppendLine();
                    sw.AppendLine();
                    sw.AppendLine(String.Format("{0} {1:d}", StrResources.stNumHolesIs, totalNodes));
                    sw.AppendLine(String.Format("{0} {1:d}", StrResources.stNumDecksIs, totalCharges));

                    // Rewound to position 0 so the caller reads from the start.
                    aStream = new MemoryStream(Encoding.UTF8.GetBytes(sw.ToString()));
                    aStream.Position = 0;
                    return;
                }
            }

            // Same EBS chaining as the first method, but ContainsEBS is called without a design
            // state.
            int Leadin = 0;
            int FromNode = 0;		//NextValue of the to be linked node
            for (int i = 0; i < nodes.Count; i++)
            {
                var p = nodes[i];
                if (p.ContainsEBS())
                {
                    // start a chain
                    if (Leadin == 0)
                        Leadin = i + 1;
                    if (FromNode != 0)
                        nodes[FromNode - 1].NextValue = i + 1;

                    FromNode = i + 1;
                }
                p.IndexValue = i + 1;
                p.NextValue = 0;
            }

            // A single pass counts SPLeadin entries and records the last one's position.
            int numLeadins = 0;
            int lastSPLeadin = -1;
            for (int i = 0; i < _Leadins.Count; i++)
            {
                var L = _Leadins[i];
                if (L is SPLeadin)
                {
                    lastSPLeadin = i;
                    numLeadins++;
                }
            }
            // Same lead-in rule: without an EBS chain, exactly one SPLeadin is required.
            if ((Leadin == 0) && (numLeadins > 1))
                throw new Exception(StrResources.stTooManyLeadins);
            if ((Leadin == 0) && (numLeadins == 0))
                throw new Exception(StrResources.stNoLeadinDefined);

            if (Leadin > 0)
            {
                sw.AppendLine(String.Format("{0:d},{1:d}", Leadin, nodes.Count));
            }
            else
            {
                sw.AppendLine(String.Format("{0:d},{1:d}", _Leadins[lastSPLeadin].Node.IndexValue, nodes.Count));
            }

            totalCharges = 0;
            for (int p = 0; p < nodes.Count; p++)
            {
                var n = nodes[p];
                var holeN = n as SPHole;
                // Unlike the first method, abandoned or undrilled holes are not exempt from the
                // in-hole check.
                if (!n.HasFiringEvent() || ((n is SPHole) && !holeN.HasInHoleFiringEvent()))
                    throw new Exception(StrResources.stHolesNotFiring);

                // The label defaults to the 1-based position. Commas in HoleID become spaces so
                // the label stays one field.
                string nodelabel = (p + 1).ToString();
                if ((n is BaseHole) && (holeN.HoleID != ""))
                    nodelabel = holeN.HoleID.Replace(',', ' ');

                // Must match the tie, lead-in and EBS lines written later for this node.
                numForwardTies = 0;
                foreach (SPTie FT in n.ForwardTies.OfType<SPTie>())
                {
                    if ((FT.Selector.ItemType != SelectorType.Timing) && (FT.Selector.ItemType != SelectorType.Sequence))
                        numForwardTies++;
                }

                if (n.ContainsEBS() && (n.NextValue != 0))
                    numForwardTies++;

                if (n.IndexValue == Leadin)//start node
                {
                    if (numLeadins > 0)
                        numForwardTies += numLeadins;				//for holes in leadin, numforwardties has been incremented by 1

                    foreach (var T in _Ties)
                    {
                        if (T.IsEBS())
                            numForwardTies++;
                    }
                }

                if (n is SPHole)
                {
                    // Hole length for the horizon fractions, taken from actual loading or design
                    // length to match the charges counted below.
                    double intFromPercent = 0.0, intToPercent = 1.0, holeLengthAccount;
                    holeLengthAccount = useActuals ? holeN.ActualLoading.Length : holeN.Length;
                    if ((_LinkListHorizon != 0) && Utils.SPFeatures.StrataBlasting)
                    {
                        if (_LinkListHorizon == 1)
                            intFromPercent = 0.0;
                        else
                            intFromPercent = (holeN.Intercepts[_LinkListHorizon - 1]) / holeLengthAccount;

                        if (_LinkListHorizon == (CDDefinitions.MAX_STRATA + 1))
                            intToPercent = 1.0;
                        else
                            intToPercent = (holeN.Intercepts[_LinkListHorizon]) / holeLengthAccount;

                        if (intFromPercent < 0)
                            intFromPercent = 0.0;
                        if (intToPercent > 1)
                            intToPercent = 1.0;
                    }
                    // Counts decks in the same window from actual or design charges, the same
                    // array the charge loop reads.
                    numDecks = useActuals ? holeN.NumChargesHorizonLoc(holeN.ActualCharges, intFromPercent, intToPercent) : holeN.NumChargesHorizonLoc(holeN.Charges, intFromPercent, intToPercent);
                }
                else
                {
                    numDecks = 1;
                }
                var tWT = 0.0;

                // Format 1 gives eight fields: index, ties, decks, label, three direction cosines
                // to five decimals, and scaled stemming depth to one decimal. Non-holes get zeros.
                if (aFormat == 1)
                {
                    if (n is SPHole)
                    {
                        double depth = useActuals ? holeN.StemmingDepthActual() / lscale : holeN.StemmingDepth() / lscale;
                        sw.AppendLine(String.Format("{0:d},{1:d},{2:d},{3},{4},{5},{6},{7}",
                                                 (p + 1),
                                                 numForwardTies,
                                                 numDecks,
                                                 nodelabel,
                                                 holeN.GetCosX().ToString("f5", Invariant),
                                                 holeN.GetCosY().ToString("f5", Invariant),
                                                 holeN.GetCosZ().ToString("f5", Invariant),
                                                 depth.ToString("f1", Invariant)
                                                 ));
                    }
                    else
                    {
                        sw.AppendLine(String.Format("{0:d},{1:d},{2:d},{3},{4},{5},{6},{7}",
                                                 (p + 1),
                                                 numForwardTies,
                                                 numDecks,
                                                 nodelabel,
                                                 tWT.ToString("f5", Invariant),
                                                 tWT.ToString("f5", Invariant),
                                                 tWT.ToString("f5", Invariant),
                                                 tWT.ToString("f5", Invariant)
                                                 ));
                    }
                }
                else
                {
                    // Any other format writes only index, ties, decks and label.
                    sw.AppendLine(String.Format("{0:D},{1:d},{2:d},{3}",
                                             (p + 1),
                                             numForwardTies,
                                             numDecks,
                                             nodelabel));
                }

                // Same tie line as the first method, with the target index taken from this call's
                // renumbering.
                foreach (SPTie FT in n.ForwardTies.OfType<SPTie>())
                {
                    if ((FT.Selector.ItemType != SelectorType.Timing) && (FT.Selector.ItemType != SelectorType.Sequence))
                    {
                        sw.AppendLine(String.Format("{0:d},{1},{2}", (FT.Node2.IndexValue), FT.MeanDelay().ToString("f", Invariant), Math.Sqrt(FT.Variance()).ToString("f", Invariant)));
                    }
                }

                // Reached only when some node carries EBS, since Leadin stays 0 otherwise.
                if (n.IndexValue == Leadin)//start node
                {
                    foreach (var L in _Leadins.OfType<SPLeadin>())
                    {
                        sw.AppendLine(String.Format("{0:d},{1},{2}", L.Node.IndexValue, (L as SPLeadin).Delay.ToString("f", Invariant), tWT.ToString("f", Invariant)));
                    }

                    foreach (var T in _Ties)
                    {
                        if (T.IsEBS())
                        {
                            sw.AppendLine(String.Format("{0:d},{1},{2}", (T.Node1.IndexValue), tWT.ToString("f", Invariant), tWT.ToString("f", Invariant)));
                        }
                    }
                }

                //output EBS, check for next contact
                if (n.ContainsEBS() && (n.NextValue != 0))
                {
                    sw.AppendLine(String.Format("{0:d},{1},{2}", (n.NextValue), tWT.ToString("f", Invariant), tWT.ToString("f", Invariant)));
                }

                if (n is SPHole)
                {
                    // Must use the same array and length choice as the deck count, or the lines
                    // would not match numDecks.
                    ChargeInfo[] DropLines = useActuals ? holeN.ActualCharges : holeN.Charges;
                    double holeLength = useActuals ? holeN.ActualLoading.Length : holeN.Length;

                    for (int I = 0; I < DropLines.Length; I++)
                    {
                        var cht = DropLines[I];

                        double intFromPercent = 0.0, intToPercent = 1.0;
                        if ((_LinkListHorizon != 0) && Utils.SPFeatures.StrataBlasting)
                        {
                            if (_LinkListHorizon == 1)
                                intFromPercent = 0.0;
                            else
                                intFromPercent = (holeN.Intercepts[_LinkListHorizon - 1]) / holeLength;

                            if (_LinkListHorizon == (CDDefinitions.MAX_STRATA + 1))
                                intToPercent = 1.0;
                            else
                                intToPercent = (holeN.Intercepts[_LinkListHorizon]) / holeLength;

                            if (intFromPercent < 0)
                                intFromPercent = 0.0;
                            if (intToPercent > 1)
                                intToPercent = 1.0;
                        }

                        if (holeN.ChargeInHorizonLoc(DropLines, I, intFromPercent, intToPercent))
                        {
                            double relx, rely, lenbeloweg, hgtdollyeg;
                            // This overload takes the single charge rather than a design state.
                            holeN.CalcNotionalChargeCoord(DropLines[I], out relx, out rely, out lenbeloweg, out hgtdollyeg);

                            double explWeight = cht.ExplWeight;

                            relx = relx / lscale;				// convert to N scale
                            rely = rely / lscale;
                            lenbeloweg = lenbeloweg / lscale;
                            hgtdollyeg = hgtdollyeg / lscale;

                            // Weight is scaled separately by wscale. Example: 25 with wscale 1000
                            // is written as 0.0250.
                            explWeight = explWeight / wscale;
                            sw.AppendLine(String.Format("{0},{1},{2},{3},{4},{5},{6}", relx.ToString("f3", Invariant),
                                                                                       rely.ToString("f3", Invariant),
                                                                                       lenbeloweg.ToString("f3", Invariant),
                                                                                       hgtdollyeg.ToString("f3", Invariant),
                                                                                       explWeight.ToString("f4", Invariant),
                                                                                       Math.Abs(cht.MeanInholeTime).ToString("f2", Invariant),
                                                                                       Math.Sqrt(cht.VarianceInholeTime).ToString("f2", Invariant)));
                            totalCharges += 1;
                        }
                    }
                }
                else
                {
                    //output surface coords
                    double relx = n.Coords.X, rely = n.Coords.Y, hgtdollyeg = n.Coords.Z;

                    // Surface coordinates are divided by lscale like charge coordinates, and get
                    // the same nominal weight and zero times.
                    relx = relx / lscale;
                    rely = rely / lscale;
                    hgtdollyeg = hgtdollyeg / lscale;
                    sw.AppendLine(String.Format("{0},{1},{2},{3},{4},{5},{6}",
                                                   relx.ToString("f3", Invariant),
                                                   rely.ToString("f3", Invariant),
                                                   hgtdollyeg.ToString("f3", Invariant),
                                                   tWT.ToString("f1", Invariant),
                                                   0.001.ToString("f3", Invariant),	//for surface, the explosive weight
                                                   tWT.ToString("f1", Invariant),
                                                   tWT.ToString("f1", Invariant)));
                    totalCharges += 1;
                }
            }

            // Footer matches the first method: two blank lines, then hole and deck counts.
            totalNodes = nodes.Count;
            sw.AppendLine();
            sw.AppendLine();
            sw.AppendLine(String.Format("{0} {1:d}", StrResources.stNumHolesIs, totalNodes));
            sw.AppendLine(String.Format("{0} {1:d}", StrResources.stNumDecksIs, totalCharges));
            // Encoded as UTF-8 and rewound so the caller reads from the beginning.
            aStream = new MemoryStream(Encoding.UTF8.GetBytes(sw.ToString()));
            aStream.Position = 0;
        }
        #endregion
    }
}
