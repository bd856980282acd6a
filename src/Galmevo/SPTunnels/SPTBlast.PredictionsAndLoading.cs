/*
 * Builds a comma-separated timing and charge listing for the blast, copies loading from one edited
 * hole to other holes, and turns selected coordinate entities into holes. WriteTimingLinkedList
 * first gives every node a 1-based IndexValue and chains the nodes that contain EBS through
 * NextValue. It then writes a header and, for each node, a record line followed by its link lines
 * and its charge or deck lines. Those link lines refer to the IndexValue numbers assigned in the
 * first pass. EditLoading and ConvertToHole each wrap their edits in one undo transaction and
 * abort it when the user cancels a dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DevExpress.XtraEditors;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Forms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Printing;
using Galmevo.SPCommon.Vibration;
using Galmevo.SPReporting;
using QuateLio;
using Galmevo.RMLibrary;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels

{
    public partial class SPTBlast : SPBaseBlast, IBlastContext, QuateLio.IBaseBlastContext, IModuleAppSettings, IScalePrint, IReportDataGenerator, ITimingCalculation, IBaseTunnelOwner, IHoleVisibilityOwner, IEdevOwner, ITieOwner, IVoidCalculatorOwner, IPowderFactorOwner, ISurfaceMgr, IPrintManagerTitleSource, IMonitorPointOwner
    {
        #region Predictions

        /// <summary>
        /// This is used to construct the 31 byte ABPS blast file.  this is a tunnels only function
        /// </summary>
        public string WriteTimingLinkedList(out int totalNodes, out int totalCharges, bool useScales, int aFormat)
        {
            // These receive the notional charge position and length from CalcNotionalChargeCoord
            // for each charge written in formats 0 and 1.
            double tmpX = 0, tmpY = 0, tmpZ = 0, tmpL = 0;
            // Invariant culture keeps the decimal point a period; a comma-decimal locale would
            // otherwise split numbers across the comma-separated fields.
            var ci = System.Globalization.CultureInfo.InvariantCulture;
            StringBuilder sLines = new StringBuilder();
            int temp;
            int totDecks;
            var aveSpacing = VibrationCalculateAverageSpacing();

            totalCharges = 0;
            // firstEBS and lastEBS hold 1-based node numbers, so 0 can mean none found yet; that
            // is why i + 1 is stored rather than i.
            var firstEBS = 0;
            var lastEBS = 0;

            // First pass: numbers nodes and links each EBS node to the next one. If nodes at
            // indexes 1 and 4 contain EBS, then firstEBS = 2, node 2 gets NextValue 5, and node 5
            // keeps NextValue 0 as the chain end.
            for (int i = 0; i < _Nodes.Count; i++)
            {
                BaseNode b = _Nodes[i];
                if (b.ContainsEBS())
                {
                    if (firstEBS == 0)
                    {
                        firstEBS = i + 1;
                    }

                    if (lastEBS != 0)
                        _Nodes[lastEBS - 1].NextValue = i + 1;
                    lastEBS = i + 1;
                }

                b.IndexValue = i + 1;
                // Resetting here does not undo the chain, because the link into a node is written
                // to the earlier node on a later iteration.
                b.NextValue = 0;
            }

            // Counts SPLeadin entries; leadinInx ends at the index of the last one, which is the
            // only one when the count is 1.
            var leadInCount = 0;
            var leadinInx = -1;
            for (int i = 0; i < _Leadins.Count; i++)
            {
                BaseLeadin p = _Leadins[i];
                if (p is SPLeadin)
                {
                    leadinInx = i;
                    leadInCount += 1;
                }
            }

            // Without any EBS node the start must come from exactly one lead-in, so both more than
            // one and none abort the export.
            if (firstEBS == 0 && leadInCount > 1)
            {
                throw (new Exception(strResources.stTooManyLeadins));
            }

            if (firstEBS == 0 && leadInCount == 0)
            {
                throw (new Exception(strResources.stNoLeadinDefined));
            }

            // Header line: starting node number, node count and average spacing to three decimals.
            // The start is the first EBS node if there is one, otherwise the lead-in's node.
            if (firstEBS > 0)
            {
                // ReSharper disable once FormatStringProblem
                sLines.AppendLine(string.Format("{0:d},{1:d},{2}", firstEBS, _Nodes.Count, aveSpacing.ToString("f3", ci)));
            }
            else
            {
                sLines.AppendLine(string.Format("{0:d},{1:d},{2}", _Leadins[leadinInx].Node.IndexValue, Nodes.Count, aveSpacing.ToString("f3", ci)));
            }

            // Second pass writes one block per node; void holes are skipped entirely but are still
            // counted in totalNodes.
            for (int i = 0; i < _Nodes.Count; i++)
            {
                var d = _Nodes[i];
                var h = d as SPTHole;

                if (d as SPTHole != null && (d as SPTHole).IsVoidHole())
                    continue;
                // Every written node needs a firing event, and holes also need an in-hole firing
                // event, or the whole export throws.
                if (!d.HasFiringEvent() || (d is SPTHole && !d.HasInHoleFiringEvent()))
                {
                    throw (new Exception(strResources.stHolesNotFiring));
                }

                // temp is the number of link lines written after this node's record. For example,
                // a hole with two delay ties that is the first EBS node, with one lead-in, one EBS
                // tie and an EBS successor, gets 2 + 1 + 1 + 1 = 5.
                temp = 0;
                //first, determine the number of ties with delays
                foreach (var p in d.ForwardTies.OfType<SPTie>())
                {
                    // Ties whose selector is a blank detonator or blast machine carry no delay and
                    // are left out; the same filter is used when the tie lines are written, so the
                    // count matches.
                    if ((p.Selector.ItemType != SelectorType.BlankDetonator) && (p.Selector.ItemType != SelectorType.BlastMachine))
                    {
                        temp += 1;
                    }
                }

                if (d.ContainsEBS() && d.NextValue != 0)
                {
                    temp += 1;
                }

                if (i + 1 == firstEBS)
                {
                    if (leadInCount > 0)
                    {
                        temp += leadInCount;
                    }

                    foreach (var p in _Ties)
                    {
                        if (p.IsEBS())
                        {
                            temp += 1;
                        }
                    }
                }

                // Holes report their active deck count; other nodes count as one deck.
                totDecks = d is SPTHole ? (d as SPTHole).NumberActiveDecks() : 1;

                // dblOne holds 0.0 and fills every zero-valued field below.
                var dblOne = 0.0;

                // aFormat 0 writes node number, link count, deck count and hole ID, using the node
                // number when the ID is empty. Format 1 adds direction cosines and stemming depth.
                // Any other value also adds the hole diameter.
                if (aFormat == 0)
                {
                    if ((d is BaseHole) && (d as BaseHole).HoleID != "")
                    {
                        // ReSharper disable once FormatStringProblem
                        sLines.AppendLine(string.Format("{0:D},{1:d},{2:d},{3}", (i + 1), temp, totDecks, (d as BaseHole).HoleID));
                    }
                    else
                    {
                        sLines.AppendLine(string.Format("{0:D},{1:d},{2:d},{3:d}", (i + 1), temp, totDecks, (i + 1)));
                    }
                }
                else if (aFormat == 1)
                {
                    var sptHole = d as SPTHole;
                    if (sptHole != null)
                    {
                        // Stemming depth is converted with UnitsMgr only when useScales is set;
                        // otherwise it is written in internal units.
                        var tmpStem = useScales ? UnitsMgr.Convert(sptHole.StemmingDepth(), UnitType.Length) : sptHole.StemmingDepth();
                        if ((d as BaseHole).HoleID != "")
                        {
                            // ReSharper disable once FormatStringProblem
                            sLines.AppendLine(string.Format("{0:d},{1:d},{2:d},{3},{4},{5},{6},{7}", (i + 1), temp, totDecks, sptHole.HoleID, sptHole.GetCosX().ToString("f5", ci), sptHole.GetCosY().ToString("f5", ci), sptHole.GetCosZ().ToString("f5", ci), tmpStem.ToString("f1", ci)));
                        }
                        else
                        {
                            // ReSharper disable once FormatStringProblem
                            sLines.AppendLine(string.Format("{0:d},{1:d},{2:d},{3:d},{4},{5},{6},{7}", (i + 1), temp, totDecks, (i + 1), sptHole.GetCosX().ToString("f5", ci), sptHole.GetCosY().ToString("f5", ci), sptHole.GetCosZ().ToString("f5", ci), tmpStem.ToString("f1", ci)));
                        }
                    }
                    else
                    {
                        // ReSharper disable once FormatStringProblem
                        sLines.AppendLine(string.Format("{0:d},{1:d},{2:d},{3:d},{4},{5},{6},{7}", (i + 1), temp, totDecks, (i + 1), dblOne.ToString("f5", ci), dblOne.ToString("f5", ci), dblOne.ToString("f5", ci), dblOne.ToString("f5", ci)));
                    }
                }
                else
                {
                    if (d is SPTHole)
                    {
                        var tmpStem = useScales ? UnitsMgr.Convert(h.StemmingDepth(), UnitType.Length) : h.StemmingDepth();

                        // Falls back to the 1-based node number when the hole has no ID.
                        var dblHoleID = (h.HoleID != "")? h.HoleID : (i + 1).ToString();

                        sLines.AppendLine( string.Join(@",",(i + 1).ToString(),
                            temp.ToString(),          
                            totDecks.ToString(),
                            dblHoleID.ToString(),
                            h.GetCosX().ToString("f5", ci), h.GetCosY().ToString("f5", ci), h.GetCosZ().ToString("f5", ci),
                            tmpStem.ToString("f1", ci),h.Diameter.ToString("f0", ci)));
                    }
                    else
                    {

                        // Non-hole record in this layout has eight fields against the hole
                        // record's nine, as no diameter is written.
                        sLines.AppendLine(string.Join(@",",(i + 1).ToString(),
                            temp.ToString(),
                            totDecks.ToString(),          
                            (i + 1).ToString(),
                            dblOne.ToString("f5", ci), dblOne.ToString("f5", ci), dblOne.ToString("f5", ci),
                            dblOne.ToString("f5", ci)));
                    }
                }

                // Each delay tie line gives the target node number, mean delay, and standard
                // deviation taken as the square root of the variance.
                foreach (var p in d.ForwardTies.OfType<SPTie>())
                {
                    if ((p.Selector.ItemType != SelectorType.BlankDetonator) && (p.Selector.ItemType != SelectorType.BlastMachine))
                    {
                        sLines.AppendLine(string.Format("{0:d},{1},{2}", p.Node2.IndexValue, p.MeanDelay().ToString("f", ci), Math.Sqrt(p.Variance()).ToString("f", ci)));
                    }
                }

                // Only the first EBS node carries the lead-in lines and zero-delay lines to each
                // EBS tie's Node1. With no EBS node, i + 1 never equals 0, so the lead-in appears
                // only in the header.
                if (i + 1 == firstEBS)
                {
                    foreach (var p in _Leadins)
                    {
                        if (p is SPLeadin)
                        {
                            sLines.AppendLine(string.Format("{0:d},{1},{2}", p.Node.IndexValue, (p as SPLeadin).Delay.ToString("f", ci), dblOne.ToString("f", ci)));
                        }
                    }

                    foreach (var p in _Ties)
                    {
                        if (p.IsEBS())
                        {
                            sLines.AppendLine(string.Format("{0:d},{1},{2}", p.Node1.IndexValue, dblOne.ToString("f", ci), dblOne.ToString("f", ci)));
                        }
                    }
                }

                // Link to the next EBS node in the chain, with zero delay and spread.
                if (d.ContainsEBS() && d.NextValue != 0)
                {
                    sLines.AppendLine(string.Format("{0:d},{1},{2}", d.NextValue, dblOne.ToString("f", ci), dblOne.ToString("f", ci)));
                }

                if (d is SPTHole)
                {
                    // Formats 0 and 1 write one line per charge that ChargeInHorizonLoc accepts
                    // for the range 0 to 1. totalCharges counts only those written lines.
                    if (aFormat != 2)
                    {
                        for (int j = 0; j < h.Charges.Length; j++)
                        {
                            var tmpChg = h.Charges[j];
                            var x1 = 0.0;
                            var x2 = 1.0;

                            if (h.ChargeInHorizonLoc(h.Charges, j, x1, x2))
                            {
                                h.CalcNotionalChargeCoord(tmpChg, out tmpX, out tmpY, out tmpZ, out tmpL);
                                var tmpWt = tmpChg.ExplWeight;
                                if (useScales)
                                {
                                    tmpX = UnitsMgr.Convert(tmpX, UnitType.Length);
                                    tmpY = UnitsMgr.Convert(tmpY, UnitType.Length);
                                    tmpZ = UnitsMgr.Convert(tmpZ, UnitType.Length);
                                    tmpL = UnitsMgr.Convert(tmpL, UnitType.Length);
                                    tmpWt = UnitsMgr.Convert(tmpWt, UnitType.DeckWeight);
                                }

                                // Charge line: position, length, explosive weight, absolute mean
                                // in-hole time, and in-hole standard deviation.
                                sLines.AppendLine(string.Format("{0},{1},{2},{3},{4},{5},{6}", tmpX.ToString("f3", ci), tmpY.ToString("f3", ci), tmpZ.ToString("f3", ci), tmpL.ToString("f3", ci), tmpWt.ToString("f4", ci), Math.Abs(tmpChg.MeanInholeTime).ToString("f2", ci), Math.Sqrt(tmpChg.VarianceInholeTime).ToString("f2", ci)));
                                totalCharges += 1;
                            }
                        }
                    }
                    else
                    {
                        // Other formats write one line per non-stemming deck, each followed by its
                        // initiator lines.
                        foreach (var deck in h.Loading.Decks)
                        {
                            if (deck.IsStemming)
                                continue;
                            var ee = deck.Explosive;
                            // pwr is never changed, so every deck line carries 0.0 in this field.
                            var pwr = 0.0;
                            if (ee != null)
                            {
                                // Explosives with idex or cpex records have InterpolateCpexData
                                // called with fixed arguments before the deck line is written.
                                if (ee.HasIdexRecords() || ee.HasCpexRecords())
                                    ee.InterpolateCpexData(50.0, 200.0, 0.0);
                            }

                            // The point down the hole at DeckCentre supplies the deck coordinates
                            // written below.
                            var deckTop = (h.GetPointDownHole(deck.DeckCentre, false));
                            // Counts the initiation points in this deck; the deck line writes this
                            // count, raised to at least 1.
                            var initiators = h.Loading.InitPoints.Where(x => x.DeckInx == deck.DeckInx).Count(); //Number of timing faces in deck

                            var diameter = h.Diameter; //Diameter based on hole.
                            // Diameter defaults to the hole diameter. String charges may use the
                            // string-weight diameter. Blasting capsules, cords, stemming devices
                            // and packaged primers use the explosive's packaged diameter.
                            switch (deck.ExplosiveType())
                            {
                                case DeckExplosiveType.StringCharge :
                                    diameter = deck.UseStringWeight ? deck.StringWeightDiameter() : h.Diameter; //Hole Diameter or default (for string charge)
                                    break;
                                case DeckExplosiveType.BlastingCapsule:
                                    diameter = ee.PackDiam;
                                    break;
                                case DeckExplosiveType.Cords:
                                    diameter = ee.PackDiam;
                                    break;
                                case DeckExplosiveType.StemmingDevice:
                                    diameter = ee.PackDiam;
                                    break;
                                case DeckExplosiveType.PackagedPrimer:
                                    diameter = ee.PackDiam;
                                    break;
                            }
                        
                            // Deck line: position, length, weight, diameter, density, effective
                            // energy divided by 100, pwr and initiator count. With no explosive,
                            // density becomes 1 and energy 0.
                            sLines.AppendLine(string.Join(@",", deckTop.X.ToString("f3", ci), deckTop.Y.ToString("f3", ci), deckTop.Z.ToString("f3", ci), deck.Length.ToString("f3", ci), deck.Weight.ToString("f4", ci),
                                                                diameter.ToString("f0", ci), (ee?.Density??1).ToString("f2", ci), (ee?.EffEnergy/100??0).ToString("f2", ci), pwr.ToString("f1", ci), Math.Max(initiators, 1).ToString(ci)));

                            if (initiators > 0)
                            {
                                foreach (var initiator in h.Loading.InitPoints.Where(x => x.DeckInx == deck.DeckInx))
                                {
                                    var initCoords = h.GetPointDownHole((initiator.Depth), false);

                                    // EBS initiators use their programmed time; others use hole
                                    // nominal time plus the selector's nominal delay. For example,
                                    // 100 + 25 gives 125, written without decimals. A negative
                                    // variance gives a spread of 0.
                                    double initTime = initiator.Selector.IsEBS() ? initiator.ProgramTime : h.NominalTime + initiator.Selector.NomDelay;
                                    double initVariance = initiator.Selector.Variance >= 0 ? Math.Sqrt(initiator.Selector.Variance) : 0;
                                    sLines.AppendLine(string.Join(@",", initCoords.X.ToString("f3", ci), initCoords.Y.ToString("f3", ci), initCoords.Z.ToString("f3", ci), initTime.ToString("f0", ci), initVariance.ToString("f1", ci)));
                                }
                            }
                            else
                            {
                                //A blasting capsule might be treated as a initiator.  With Ordered Initiation this should be defined in the deck info
                                //Or a charge deck might have no initiator. In this case we'll select the first one below.  
                                var firstInitiator = h.FirstAdjacentInitiationPoint(deck);
                                // The fallback line uses the deck's own coordinates rather than
                                // the initiator's depth; if no adjacent initiator is found, no
                                // initiator line follows the deck.
                                if (firstInitiator != null)
                                {
                                    double initTime = firstInitiator.Selector.IsEBS() ? firstInitiator.ProgramTime : h.NominalTime + firstInitiator.Selector.NomDelay;
                                    double initVariance = firstInitiator.Selector.Variance >= 0 ? Math.Sqrt(firstInitiator.Selector.Variance) : 0;
                                    sLines.AppendLine(string.Join(@",", deckTop.X.ToString("f3", ci), deckTop.Y.ToString("f3", ci), deckTop.Z.ToString("f3", ci), initTime.ToString("f0", ci), initVariance.ToString("f1", ci)));
                                }
                            }
                            // Each deck counts once, however many initiator lines it has.
                            totalCharges += 1;
                        }
                    }
                }
                else
                {
                    // Non-hole nodes get one pseudo-charge line at the node's coordinates with
                    // zero length and times and a fixed weight of 0.001. Its fields are separated
                    // by a comma and a space.
                    var x = d.Coords.X;
                    var y = d.Coords.Y;
                    var z = d.Coords.Z;

                    if (useScales)
                    {
                        x = UnitsMgr.Convert(x, UnitType.Length);
                        y = UnitsMgr.Convert(y, UnitType.Length);
                        z = UnitsMgr.Convert(z, UnitType.Length);
                    }
                    sLines.AppendLine(string.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}", x.ToString("f3", ci), y.ToString("f3", ci), z.ToString("f3", ci), dblOne.ToString("f1", ci), 0.001.ToString("f3", ci), dblOne.ToString("f1", ci), dblOne.ToString("f1", ci)));
                    totalCharges += 1;
                }
            }

            // totalNodes is the full node count, including the void holes skipped above.
            totalNodes = _Nodes.Count;

            // Two blank lines separate the records from the summary lines of hole and deck counts.
            sLines.AppendLine();
            sLines.AppendLine();
            sLines.AppendLine(string.Format("{0} {1:d}", strResources.stNumHolesIs, totalNodes));
            sLines.AppendLine(string.Format("{0} {1:d}", strResources.stNumDecksIs, totalCharges));

            return (sLines.ToString());
        }

        #endregion

        #region Loading

        /// <summary>
        /// When hole loading values are changed, this speeds the update process by making changes to the first selected
        /// hole and then triggering sequential updates on the remaining holes.
        /// </summary>
        /// <param name="all">All</param>
        public void EditLoading(bool all)
        {
            // Collects the SPTHoles to edit, either all of them or only the selected ones. With
            // none, the method returns before any undo transaction opens.
            List<BaseEntity> aList = new List<BaseEntity>();

            foreach (BaseNode n in _Nodes)
            {
                if ((n is SPTHole) && (all || n.Selected))
                {
                    aList.Add(n);
                }
            }

            if (aList.Count == 0)
            {
                return;
            }

            UndoManager.BeginTransaction(strResources.stUndoAddLoading);

            // The first hole is edited in the dialog and then serves as the template for the rest.
            var b = (Galmevo.CommonDesign.BaseHole) aList[0];

            // Marked before the dialog so the undo record holds the loading as it was before the
            // edit.
            UndoManager.MarkForEditUndo(b);

            // Dialog option flags start from a base value and gain bits for advanced loading
            // rules, horizons and a read-only data file.
            int aFlags = 0x60;

            if (SPFeatures.AdvLoadingRules)
            {
                aFlags |= 0x100;
            }

            if (SPFeatures.UseHorizons)
            {
                aFlags |= 0x2 | 0x80 | 0x100;
            }

            if (_DataFileMgr.ReadOnly)
            {
                aFlags |= 0x1;
            }

            // Cancelling aborts the transaction, so nothing is recorded and the other holes are
            // left alone.
            if (!frmEditLoadingDlg.Execute(AppUtils.MainForm, b.Loading, aFlags, null, null, null))
            {
                UndoManager.AbortTransaction();
                return;
            }

            b.Invalidate(SPInvalidationSet.INVLD_ALL);

            // Remaining holes start at index 1. Each is marked for undo, then given the template's
            // loading through AssignTemplate, with its initiator times saved beforehand and
            // restored afterwards.
            for (int i = 1; i < aList.Count; i++)
            {
                var aHole = (SPTHole)aList[i];
                UndoManager.MarkForEditUndo(aHole);
                aHole.SaveInitiatorTimes();
                aHole.Loading.AssignTemplate(b.Loading, aHole, 0.001);
                aHole.RestoreInitiatorTimes();
                aHole.Invalidate(SPInvalidationSet.INVLD_ALL);
            }

            // One commit makes the whole multi-hole edit a single undo step; views refresh
            // afterwards.
            UndoManager.CommitTransaction();
            RefreshViews();
        }

        #endregion

        #region Workplane and Tools

        /// <summary>
        /// Converts any selected derived entity (such as prediction dummy holes back to ordinary holes so the user can
        /// edit all the details. 
        /// </summary>
        /// <returns>Number of converted holes (for reporting purposes)</returns>
        public override int ConvertToHole()
        {
            // Counts the holes created; the caller uses this count for reporting.
            var retVal = 0;

            // With nothing selected, the method shows a message and returns 0 before any
            // transaction opens.
            if (SelectionCount == 0)
            {

                XtraMessageBox.Show(strResources.stNoneSelected);
                return 0;


            }

            // Only selected entities that implement ICoordinate are converted. The selection is
            // cleared before the empty check, so it is lost even when nothing qualifies.
            var cList = new List<ICoordinate>();

            foreach (var p in Selected())
            {
                if (p is ICoordinate)
                {
                    cList.Add(p as ICoordinate);
                }
            }

            SelectNone();

            if (cList.Count == 0)
            {
                XtraMessageBox.Show(strResources.stNoneSelected);
                return 0;
            }

            SPTHoleDesignData holeData;
            // Cancelling the default hole properties dialog returns 0 without opening a
            // transaction.
            if (!frmDefaultSPTHoleProps.Execute(AppUtils.MainForm, out holeData))
            {
                return 0;
            }

            UndoManager.BeginTransaction(strResources.stConvertDummyHoles);

            foreach (var k in cList)
            {
                // Each new hole is placed at the entity's coordinates on layer 2, added, drilled,
                // invalidated, marked for undo and left selected.
                var h = new SPTHole(k.Coords, holeData) { Layer = LayerManager.LayerByID(2) };
                AddEntity(h);
                h.DrillHole();
                h.Invalidate(SPInvalidationSet.INVLD_ALL);
                UndoManager.MarkForAddUndo(h);
                h.Selected = true;

                // A connection point hands its ties and lead-in to the new hole as clones and is
                // then deleted. Other ICoordinate entities stay where they are.
                if (k is SPConnectionPoint)
                {
                    var p = k as SPConnectionPoint;

                    foreach (BaseTie t in p.ForwardTies)
                    {
                        var newTie = (SPTie)t.Clone();

                        // Forward clones of type Inhole1 are skipped. The others take the new hole
                        // as Node1, and Link is called only after the endpoint is set.
                        if (newTie.TieType == BaseTie.InholeTieType.Inhole1)
                        {
                            continue;
                        }

                        newTie.Node1 = h;
                        newTie.Link();

                        AddEntity(newTie);
                        UndoManager.MarkForAddUndo(newTie);
                        newTie.UpdatePosition();
                        newTie.InvalidateDisplay();
                    }

                    foreach (BaseTie t in p.BackwardTies)
                    {
                        var newTie = (SPTie)t.Clone();

                        // Backward clones of type Inhole2 are skipped. The others take the new
                        // hole as Node2 before linking.
                        if (newTie.TieType == BaseTie.InholeTieType.Inhole2)
                        {
                            continue;
                        }

                        newTie.Node2 = h;
                        newTie.Link();

                        AddEntity(newTie);
                        UndoManager.MarkForAddUndo(newTie);
                        newTie.UpdatePosition();
                        newTie.InvalidateDisplay();
                    }

                    if (p.Leadin != null)
                    {
                        // The lead-in is cloned onto the new hole the same way, so the hole keeps
                        // the point's lead-in timing.
                        var newLeadin = (BaseLeadin)p.Leadin.Clone();
                        newLeadin.Node = h;
                        newLeadin.Link();

                        AddEntity(newLeadin);
                        UndoManager.MarkForAddUndo(newLeadin);
                        newLeadin.InvalidateDisplay();

                    }

                    // The point is deleted only after all of its ties and its lead-in have been
                    // cloned from it.
                    p.Delete(true);
                }

                retVal += 1;
            }

            // Commits when at least one hole was created; otherwise it aborts the open
            // transaction.
            if (retVal > 0)
            {
                UndoManager.CommitTransaction();
            }
            else
            {
                UndoManager.AbortTransaction();
            }
            return retVal;
        }

        #endregion
    }

}
