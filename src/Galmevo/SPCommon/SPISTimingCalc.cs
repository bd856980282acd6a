/*
 * Computes firing times for the nodes of a blast, builds the detonator record list of each
 * electronic (EBS) harness, and reports design problems as text lines. DoCalculation drives the
 * work: it resets node timing, runs HarnessSetup from each EBS leadin to count hops along trunk
 * wire and flip trunk ties, then runs HarnessTraverse per EBS leadin to fill that leadin's DetData
 * and counts. It then resets timing again and propagates times with TraverseTies, first from each
 * SPLeadin and then from each EBS tie with a defined program delay, before numbering holes and
 * charges by firing time. All walks share one _NodeStack and write MeanTime, NominalTime,
 * Variance, OriginNode and ProcessedFlag on the nodes in place, while boolean flags and their
 * _Last identifiers collect errors that the last part turns into messages. Update starts the whole
 * run when the timing or hookup bit is invalid, and Owner must hold an SPBaseBlast by then.
 */
using static Galmevo.CommonDesign.CDDefinitions;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using System;
using System.Collections.Generic;
using Calnoza.Utils;
using Resources = Galmevo.SPCommon.Properties.StrResources;
using Galmevo.CommonDesign.Classes;
using C5;
using System.Linq;

namespace Galmevo.SPCommon
{
    public class SPISTimingCalc : BaseCalculation
    {
        /// <summary>
        /// TIME_EPS is added to each non-EBS hop in TraverseTies, so a node reached through a chain
        /// is strictly later than the node before it; it is also the tolerance in the backward-tie
        /// tests. A signal-carrying tie whose Length is over LONG_TIE raises _LongTie, so 150.0 is
        /// flagged and 100.0 is not.
        /// </summary>
        private const double TIME_EPS = 0.0001, // an epsilon is needed to prevent ISTest requiring tiny amounts of water
            LONG_TIE = 100.0; // arbitrary amout, but very long

        #region Fields

        /// <summary>
        /// The blast whose Nodes, Leadins and Ties every walk reads and writes; it is set only
        /// through Owner.
        /// </summary>
        protected SPBaseBlast _Blast;        

        /// <summary>
        /// Delay limit for a hole's last EBS time; HarnessTraverse reloads it from the blaster
        /// model's maximum before it compares.
        /// </summary>
        private double _MaxEBSTime;
        /// <summary>
        /// Per-logger limits, loaded again for each EBS leadin in Part 2; _MaxEBSDets is the limit
        /// for the whole blast, taken from the blaster model.
        /// </summary>
        private int _MaxEBSDetsPerHarness, _MaxEBSDetsIncMissingPerHarness, _MaxEBSDets;
        /// <summary>
        /// Raised once the running total of dets over the harnesses walked so far exceeds
        /// _MaxEBSDets.
        /// </summary>
        private bool _TooManyBlastDets;
        /// <summary>
        /// Read only when the too-many-dets-in-hole message is built; HarnessTraverse reads the
        /// limit again for its own comparison.
        /// </summary>
        private int _MaxDetsPerHole;

        /// <summary>
        /// DoCalculation resets every error flag at the start of each run, and each flag that ends
        /// up true adds exactly one message in Part 5. _AutoFlip and _ShowNominals are loaded from
        /// settings instead; _AutoFlip lets TraverseTies flip any non-EBS, non-Safety backward tie,
        /// not only bidirectional ones.
        /// </summary>
        private bool _AutoFlip = true, _LongTie, _HarnessShared, _BadHoleID, _Wirescrossed, 
            _Branched, _ShowNominals, _DetDelayTooLong, _TooManyDets, _TooManyDetsAndMissing, _TooManyDetsPerHole, _DuplicateHoleID;

        /// <summary>
        /// The last offending hole, tie or logger for each kind of error, placed into its message;
        /// a later finding overwrites an earlier one. Only _LastFullID and _LastBadID are reset per
        /// run, but the others are written in the same step that sets their flag, so no message
        /// shows a value from an earlier run.
        /// </summary>
        private string _LastDuplicateID = "", _LastBadID = "", _LastBadTimeID = "",
                       _LastFullID = "", _LastLoggerID = "";

        /// <summary>
        /// Work stack shared by all three walks; each walk clears it first and runs until it is
        /// empty, so one walk cannot be started while another is in progress.
        /// </summary>
        private Stack<BaseNode> _NodeStack = new Stack<BaseNode>();

        /// <summary>
        /// Hole IDs gathered by ValidateHoleName while one harness is walked; HarnessTraverse
        /// creates it anew, so ValidateHoleName may only run inside that walk, and duplicates are
        /// found only within a single harness.
        /// </summary>
        private List<string> _HoleIdsOnHarness;

        #endregion

        #region Methods

        public SPISTimingCalc() : base() {}



        /// <summary>
        /// Propagates times outward from startNode by label correction: a node's MeanTime only
        /// drops, and a node is pushed again each time it gets an earlier time, so it ends with the
        /// earliest arrival over all paths from this start. Calls from later starts keep whichever
        /// arrival is earliest. Mean, nominal and variance are summed along a path as the node's
        /// own NodeMean, NodeNominal and NodeVariance plus the tie's delay, except that an EBS tie
        /// supplies its delay on its own. OriginNode on each improved node records the start.
        /// </summary>
        private void TraverseTies(BaseNode startNode, double startTime, double startVariance)
        {
            // A start that already holds an earlier time is skipped, because the walk that gave it
            // that time already went on from it; with MeanTime 20 and startTime 50 nothing
            // happens, while an equal time goes ahead.
            if ((startNode == null) || (startNode.MeanTime < startTime))
            {
                return;
            }

            // fix for bidirectional things..
            startNode.OriginNode = startNode;
            // Start values are written directly. Variance comes from the caller, so Part 4 seeds
            // the walk with an EBS tie's own spread, while surface leadins start at 0.
            startNode.MeanTime = startTime;
            startNode.NominalTime = startTime;
            startNode.Variance = startVariance;

            _NodeStack.Clear();
            _NodeStack.Push(startNode);
            BaseNode curNode = startNode;
            // Nodes containing EBS keep their existing ProgramTime here and for every node reached
            // below; all other nodes take MeanTime as ProgramTime.
            if (!startNode.ContainsEBS())
            {
                curNode.ProgramTime = curNode.MeanTime;
            }

            // ProcessedFlag marks the nodes touched in this pass; DoCalculation clears it together
            // with the times.
            curNode.ProcessedFlag = true;
            do
            {
                curNode = _NodeStack.Pop();

                // A node with an EBS leadin reached during surface timing means surface-timed
                // lines run into a harness. _HarnessShared makes DoCalculation wipe all node times
                // at the end and report the problem.
                if ((curNode.Leadin != null) && (curNode.Leadin as SPEBSLeadin != null))
                {
                    _HarnessShared = true;
                }

                foreach (BaseTie itie in curNode.ForwardTies)
                {
                    if (itie as SPTie != null)
                    {
                        // Ties whose selector is EBS are the harness wire handled by HarnessSetup
                        // and HarnessTraverse and are not followed here; nodes behind them get
                        // times only from the Part 4 walks.
                        if ((itie as SPTie).Selector.IsEBS())
                        {
                            continue;
                        }
                        else if ((itie as SPTie).Selector.ItemType == SelectorType.ETChan
                            || (itie as SPTie).Selector.ItemType == SelectorType.Kernel
                            || (itie as SPTie).Selector.ItemType == SelectorType.Shockwave
                            || (itie as SPTie).Selector.ItemType == SelectorType.Safety
                            || (itie as SPTie).Selector.ItemType == SelectorType.OrigOnTrunk)
                        {
                            // The length check covers only the listed signal-carrying selector
                            // types; other ties may be any length.
                            if (itie.Length > LONG_TIE)
                            {
                                _LongTie = true;
                            }
                        }
                    }

                    BaseNode inode = itie.Node2;
                    double newMeanTime;

                    // Across an EBS tie the target time is the tie's own mean delay, whatever
                    // curNode's time. Otherwise arrival is curNode time plus its own delay plus
                    // the tie delay plus TIME_EPS, e.g. 25 + 0 + 17 gives 42.0001.
                    if (itie.IsEBS())
                    {
                        newMeanTime = itie.MeanDelay();
                    }
                    else
                    {
                        newMeanTime = curNode.MeanTime + curNode.NodeMean + itie.MeanDelay() + TIME_EPS;
                    }

                    // The strict test means an equal arrival does not push the node again, so
                    // every push needs a real improvement and the loop ends.
                    if (newMeanTime < inode.MeanTime)
                    {
                        // Part 4 reads OriginNode of an EBS tie's Node1 to tell whether it was
                        // timed from an EBS leadin.
                        inode.OriginNode = startNode;
                        inode.MeanTime = newMeanTime;
                        if (!inode.ContainsEBS())
                        {
                            inode.ProgramTime = newMeanTime;
                        }

                        // Nominal time and variance follow the same rule as the mean: taken from
                        // the EBS tie alone, otherwise summed from curNode's values, the node's
                        // own share and the tie's.
                        if (itie.IsEBS())
                        {
                            inode.NominalTime = itie.NomDelay();
                            inode.Variance = itie.Variance();
                        }
                        else
                        {
                            inode.NominalTime = curNode.NominalTime + curNode.NodeNominal + itie.NomDelay();
                            inode.Variance = curNode.Variance + curNode.NodeVariance + itie.Variance();
                        }

                        inode.ProcessedFlag = true;

                        // Pushing again lets the earlier time flow on to everything downstream of
                        // inode.
                        _NodeStack.Push(inode);
                    }
                }

                // Go back through the backward ties and see if you need to flip any for propagation.
                for (int i = curNode.BackwardTies.Count - 1; i >= 0; i--)
                {
                    // Backward ties end at curNode; their Node1 may be timed from curNode in
                    // reverse only when auto flip is on or the tie is bidirectional, and never for
                    // EBS or Safety ties.
                    BaseTie backTie = curNode.BackwardTies[i];
                    BaseNode backNode = backTie.Node1;

                    if ((_AutoFlip || backTie.IsBidirectional()) && !backTie.IsEBS() && (backTie as SPTie).Selector.ItemType != SelectorType.Safety)
                    {
                        // Reverse arrival uses the same sum as a forward hop, with the back tie's
                        // delay.
                        double newMeanTime = curNode.MeanTime + curNode.NodeMean + backTie.MeanDelay() + TIME_EPS;

                        // Unlike the strict forward test this allows TIME_EPS of slack, so a back
                        // node whose time equals the new one, or is up to TIME_EPS earlier, is
                        // still taken over; 42.00005 replaces 42.0 because 42.00005 <= 42.0001.
                        if (newMeanTime <= backNode.MeanTime + TIME_EPS)
                        {
                            backNode.OriginNode = startNode;
                            backNode.MeanTime = newMeanTime;
                            if (!backNode.ContainsEBS())
                            {
                                backNode.ProgramTime = newMeanTime;
                            }

                            backNode.NominalTime = curNode.NominalTime + curNode.NodeNominal + backTie.NomDelay();
                            backNode.Variance = curNode.Variance + curNode.NodeVariance + backTie.Variance();
                            backNode.ProcessedFlag = true;
                            _NodeStack.Push(backNode);
                            // The tie is flipped only after the back node has taken curNode's
                            // timing and been queued.
                            backTie.Flip();
                        }
                    }
                }
            } while (_NodeStack.Count > 0);

        }

        /// <summary>
        /// This walks harness trunk ties (EBS surface wire) out from an EBS leadin node, and
        /// orients them away from it by flipping. MeanTime is used here only as a hop count, with
        /// each tie adding 1.0. Part 3 resets it before real timing.
        /// </summary>
        private void HarnessSetup(BaseNode startNode)
        {
            // A null start leaves all nodes and the stack unchanged.
            if (startNode == null)
            {
                return;
            }

            _NodeStack.Clear();

            BaseNode curNode = startNode;
            curNode.OriginNode = startNode;
            // Hop count starts at zero; DoCalculation set all other nodes to MAX_FIRING_TIME, so
            // the first leadin to reach a node claims it.
            curNode.MeanTime = 0.0;
            _NodeStack.Push(curNode);
            curNode.ProcessedFlag = true;

            do
            {
                curNode = _NodeStack.Pop();

                // Only SPTie ties carry a Selector; other tie types are filtered out here.
                foreach (SPTie itie in curNode.ForwardTies.OfType<SPTie>())
                {
                    if (itie.Selector.IsEBS())
                    {
                        BaseNode inode = itie.Node2;

                        double newMeanTime = curNode.MeanTime + 1.0;

                        // Strict test: a node already reached from an earlier leadin with the same
                        // or fewer hops keeps that leadin as OriginNode.
                        if (newMeanTime < inode.MeanTime)
                        {
                            inode.OriginNode = startNode;
                            inode.MeanTime = newMeanTime;
                            inode.ProcessedFlag = true;
                            _NodeStack.Push(inode);

                            // Reaching another node that has its own EBS leadin means two
                            // harnesses share trunk wire. The order of leadins does not matter: if
                            // B's leadin node was walked first it holds 0 and is not retaken, but
                            // B's own walk already reached A's node while it still held
                            // MAX_FIRING_TIME.
                            if ((inode.Leadin != null) && (inode.Leadin as SPEBSLeadin != null))
                            {
                                _Wirescrossed = true;
                            }
                        }
                    }
                }

                // Backward trunk ties are taken with TIME_EPS of slack, so a back node at an equal
                // hop count is retaken and its tie flipped.
                for (int i = 0; i < curNode.BackwardTies.Count; i++)
                {
                    SPTie backTie = curNode.BackwardTies[i] as SPTie;
                    if (backTie != null)
                    {
                        if (backTie.Selector.IsEBS())
                        {
                            BaseNode backNode = backTie.Node1;

                            double newMeanTime = curNode.MeanTime + 1.0;

                            if (newMeanTime <= backNode.MeanTime + TIME_EPS)
                            {
                                backNode.OriginNode = startNode;
                                backNode.MeanTime = newMeanTime;
                                backNode.ProcessedFlag = true;

                                if ((backNode.Leadin != null) && (backNode.Leadin as SPEBSLeadin != null))
                                {
                                    _Wirescrossed = true;
                                }

                                _NodeStack.Push(backNode);
                                backTie.Flip();
                            }
                        }
                    }
                }

            } while (_NodeStack.Count > 0);

        }

        /// <summary>
        /// Walks one EBS harness from its leadin node along forward EBS ties, which HarnessSetup
        /// has oriented, and adds one IkonDetUpData to leadin.DetData for each EBS initiation point
        /// in each hole and for each ET100Det tie leaving any node. Counts and lengths come back
        /// through the out parameters. On the way it checks hole names, dets per hole, delays
        /// beyond _MaxEBSTime, forks and duplicate IDs, setting the shared flags. Nodes are not
        /// checked for an earlier visit, so the walk expects the trunk to be a chain directed away
        /// from the leadin; a fork raises _Branched.
        /// </summary>
        private void HarnessTraverse(SPEBSLeadin leadin, out int nholes, out int ndets, out double harnessLength, out double leadLength, out int nMissing, out int logCount, out int drxLogCount, out double leadWireLengthTotal)
        {
            // All outputs are zeroed first, so a missing leadin or leadin node returns zero counts
            // and lengths.
            nholes = 0;
            ndets = 0;
            nMissing = 0;
            harnessLength = 0.0;
            leadWireLengthTotal = 0.0;
            leadLength = 0.0;
            logCount = 0;
            drxLogCount = 0;

            if ((leadin == null) || (leadin.Node == null))
            {
                return;
            }

            // Every node the walk reaches is tagged below with this leadin node as OriginNode,
            // replacing what HarnessSetup wrote.
            BaseNode startNode = leadin.Node;
            BaseNode curNode = startNode;
            _HoleIdsOnHarness = new List<string>();

            _NodeStack.Clear();
            _NodeStack.Push(curNode);
            curNode.ProcessedFlag = true;

            // Runs before the walk reads leadin.LoggerType for names, limits and det records.
            leadin.ConfirmLoggerType();            
            _MaxEBSTime = BlastContext.Context.SPDefaultValues.EBSMaxDelayTime(BlastContext.Context.SPDefaultValues.EBSBlasterModel);

            do
            {
                curNode = _NodeStack.Pop();
                BaseHole bhole = curNode as BaseHole;
                int nHoleDets = 0;

                curNode.OriginNode = startNode;

                if (bhole != null)
                {
                    nholes++;

                    // A hole whose last EBS time is above the blaster model's limit raises the
                    // delay error and names that hole.
                    if (bhole.GetLastEBSTime() > _MaxEBSTime)
                    {
                        _DetDelayTooLong = true;
                        _LastBadTimeID = bhole.HoleID;
                    }

                    // Returns the numeric hole-in-row value for the det records and, except for
                    // floggerZero, adds the hole's ID to _HoleIdsOnHarness for the duplicate check
                    // at the end.
                    int holeInRowID = ValidateHoleName(leadin, bhole);



                    IList<InitiationPoint> initpoints = bhole.Loading.GetSortedInitPoints(true);

                    // This needs to reverse through this, so each det that is added ends up with a previous reference to it..., note we can only detect branched perimeter ties on the way back up
                    for (int i = initpoints.Count - 1; i >= 0; i--)
                    {
                        InitiationPoint iinitpt = initpoints[i];

                        // Only EBS initiation points produce records; points with other selectors
                        // in the same hole are passed over.
                        if (iinitpt.Selector.IsEBS())
                        {
                            // A point whose flag is one of the listed values counts towards
                            // nMissing; any other flag counts as a det for the harness and for
                            // this hole.
                            if ((iinitpt.IkonFlag != 255)
                                    && ((iinitpt.IkonFlag == 18)
                                    || (iinitpt.IkonFlag == 16)
                                    || (iinitpt.IkonFlag == 48)
                                    || (iinitpt.IkonFlag == 49)
                                    || (iinitpt.IkonFlag == 255)
                                    || (iinitpt.IkonFlag == 17)
                                    || (iinitpt.IkonFlag == 19)
                                    || (iinitpt.IkonFlag == 21)
                                    || (iinitpt.IkonFlag == 20)))
                            {
                                nMissing++;
                            }
                            else
                            {
                                ndets++;
                                nHoleDets++;
                            }

                            // logCount counts points with a defined Ikon ID whose flag is not 20;
                            // drxLogCount counts points with a DrxID, and only in wireless mode.
                            if (iinitpt.IkonID != ISResource.EBS_UNDEF_ID && iinitpt.IkonFlag != 20)
                            {
                                logCount++;
                            }

                            if (iinitpt.DrxID != null && BlastContext.Context.SPDefaultValues.IsWireless())
                            {
                                drxLogCount++;
                            }

                            // Selectors sold in lengths add the length actually chosen; any other
                            // point adds its depth to the lead-wire total.
                            if (iinitpt.Selector.IsEBS() && iinitpt.Selector.SoldInLengths())
                            {
                                leadWireLengthTotal += iinitpt.Selector.GetLengthUsed(iinitpt.ISLengthInx);
                            }
                            else
                            {
                                leadWireLengthTotal += iinitpt.Depth;
                            }

                            // Check this so we can make sure we don't rewrite EBS data into mixed harnesses - and to enable the last firing time discovery..
                            ushort tskFlag = (ushort)iinitpt.IkonFlag;

                            // Logger II fields are copied only for an IKON_LOGGER_II leadin; other
                            // loggers get an empty status, null flags, NotTested and false for the
                            // extra and deleted markers.
                            string loggerIIDetStatus = leadin.LoggerType == EBSLoggerType.IKON_LOGGER_II ? iinitpt.LoggerIIDetStatus : string.Empty;
                            rootPatternBlasterLoggerHoleDetFlags loggerIIDetFlags = leadin.LoggerType == EBSLoggerType.IKON_LOGGER_II ? iinitpt.LoggerIIDetFlags : null;
                            rootPatternBlasterLoggerHoleDetTestResult loggerIIDetTestResult = leadin.LoggerType == EBSLoggerType.IKON_LOGGER_II
                                ? iinitpt.LoggerIIDetTestResult : rootPatternBlasterLoggerHoleDetTestResult.NotTested;
                            bool loggerIIDetExtraHole = leadin.LoggerType == EBSLoggerType.IKON_LOGGER_II ? iinitpt.LoggerIIDetExtraHole : false;
                            bool loggerIIDetDeletedHole = leadin.LoggerType == EBSLoggerType.IKON_LOGGER_II ? iinitpt.LoggerIIDetDeletedHole : false;

                            // A point with no program time gets a record with time 0.0; otherwise
                            // the record carries its program time.
                            if (iinitpt.ProgramTime == ISResource.EBS_UNDEF_TIME)
                            {
                                // Initiator order counts up from the end of the sorted list: with
                                // three points, i = 2 gives 1 and i = 0 gives 3.
                                leadin.DetData.Add(new IkonDetUpData(tskFlag,        // Flags                    
                                    bhole.RowID,                                    // Row ID
                                    holeInRowID,                                    // Hole ID
                                    bhole.HoleInRowID,                              // Hole in row order
                                    initpoints.Count - i,                           // Hole Initiator Order - Descending order of Bottom up...
                                    0,                                              // Hole Det order = 0, we don't use this, instead we dynamically generate it on the ix
                                    iinitpt.IkonID,                                 // Ikon Id !
                                    0.0,                                            // Time to be set later by the delay setting stuff
                                    Convert.ToByte(iinitpt.DetData[0]),             // Charge Mass
                                    Convert.ToByte(iinitpt.DetData[1]),             // Primer Mass
                                    0.0,                                            // PDA?
                                    0,                                              // Tally
                                    iinitpt.DetData[2],                             // Unused - reserved
                                    iinitpt.DetData[3],                             // Booster
                                    bhole.HoleID,                                   // GUID LINK to encoders - Hole ID
                                    0.0,
                                    0.0,                                            // Encoder Trac - not used ?
                                    leadin.LoggerType,                              // Encoder Link - System to link them together
                                    null,                                           // Encoder Test time - when this item was tested or added
                                    bhole.Guid,             // Hole Handle

                                    // EBS minus V3 Data to be provisioned
                                    loggerIIDetStatus,
                                    loggerIIDetFlags,
                                    loggerIIDetTestResult,
                                    loggerIIDetExtraHole,
                                    loggerIIDetDeletedHole,
                                    initpoints[i].DisplayDrx,
                                    initpoints[i].DrxID,
                                    initpoints[i].BoosterID,
                                    -1));// EBSChargeGroup for now not used
                            }
                            else
                            {
                                // Outside sub-millisecond mode Convert.ToInt32 rounds to the
                                // nearest whole value with ties going to even, so 12.6 becomes 13,
                                // 12.5 becomes 12 and 13.5 becomes 14.
                                double programTime = leadin.IsSubMSMode ? iinitpt.ProgramTime : Convert.ToInt32(iinitpt.ProgramTime);
                                leadin.DetData.Add(new IkonDetUpData(tskFlag,        // Flags                    
                                                                     bhole.RowID,            // Row ID
                                                                     holeInRowID,            // Hole ID
                                                                     bhole.HoleInRowID,      // Hole in row order
                                                                     initpoints.Count - i,   // Hole Initiator Order - Descending order of Bottom up...
                                                                     0,                      // Hole Det order = 0, we don't use this, instead we dynamically generate it on the ix
                                                                     iinitpt.IkonID,         // Ikon Id !
                                                                     programTime,        // Time - lets put it in here !
                                                                     Convert.ToByte(iinitpt.DetData[0]),     // Charge Mass
                                                                     Convert.ToByte(iinitpt.DetData[1]),     // Primer Mass
                                                                     0.0,                    // PDA?
                                                                     0,                      // Tally
                                                                     iinitpt.DetData[2],     // Unused - reserved
                                                                     iinitpt.DetData[3],     // Booster
                                                                     bhole.HoleID,           // GUID LINK to encoders - Hole ID
                                                                     0.0,
                                                                     0.0,                    // Encoder Trac - not used ?
                                                                     leadin.LoggerType,       // Encoder Link - System to link them together
                                                                     null,                   // Encoder Test time - when this item was tested or added
                                                                     bhole.Guid,             // Hole Handle

                                                                     // EBS minus V3 Data to be provisioned
                                                                     loggerIIDetStatus,
                                                                     loggerIIDetFlags,
                                                                     loggerIIDetTestResult,
                                                                     loggerIIDetExtraHole,
                                                                     loggerIIDetDeletedHole,
                                                                     initpoints[i].DisplayDrx,
                                                                     initpoints[i].DrxID,
                                                                     initpoints[i].BoosterID,
                                                                     -1)); // EBSChargeGroup for now not used
                            }

                            // A negative length index falls back to the selector's longest
                            // available length for leadLength.
                            if (iinitpt.ISLengthInx < 0)
                            {
                                int ilenx = iinitpt.Selector.LongestAvailable();
                                leadLength += iinitpt.Selector[ilenx].UnitLength;
                            }
                            else
                            {
                                leadLength += iinitpt.Selector[iinitpt.ISLengthInx].UnitLength;
                            }
                        }
                    }

                    // check for overloading of encoders - max dets per hole..


                    if (nHoleDets
                            > BlastContext.Context.SPDefaultValues.EBSMaxDetsInHole(leadin.LoggerType))
                    {
                        // Only dets counted for this hole are checked, so missing points never
                        // trip the per-hole limit.
                        _TooManyDetsPerHole = true;
                        _LastFullID = bhole.HoleID;
                    }
                }

                // Counts forward EBS ties from this node; more than one sets _Branched.
                int ntrunks = 0;

                foreach (BaseTie itie in curNode.ForwardTies)
                {
                    SPTie ispotie = itie as SPTie;

                    if (ispotie != null)
                    {
                        // An ET100Det tie leaving any node is recorded on this harness with flag
                        // 255 and an undefined Ikon ID, and it adds to ndets and so to the
                        // per-harness limits.
                        if (ispotie.Selector.ItemType == SelectorType.ET100Det)
                        {
                            ndets++;

                            // Find the Shockwwave iniatiation ToLog onto the ikon list so we can detect this at download time..

                            string shockRowID;
                            // Row and hole number come from the tie's target hole, with the source
                            // hole's row or "DH" when the source is not a hole.
                            int shkHoleInRowId = ValidateHoleNameForForwardTies(leadin, bhole, itie, out shockRowID);

                            ushort tskFlag = 255;        // Flags

                            Nullable<Guid> curHandle = curNode.Guid;
                            string holeInRowID = bhole == null ? null : bhole.HoleInRowID;

                            // For a connection point the hole-in-row field holds the node's index
                            // in _Blast.Nodes as text, so such records stay distinct.
                            if (curNode as SPConnectionPoint != null)
                            {
                                holeInRowID = _Blast.Nodes.IndexOf(curNode).ToString();
                            }

                            // Three cases: an undefined delay gives time 0.0; a defined delay from
                            // a hole uses that hole's IDs; a defined delay from a node that is not
                            // a hole uses that node's Guid text as the hole ID.
                            if (ispotie.ProgramDelay == ISResource.EBS_UNDEF_TIME)
                            {
                                leadin.DetData.Add(new IkonDetUpData(tskFlag,       // Flags                    
                                    shockRowID,             // Row ID
                                    shkHoleInRowId,         // Hole ID
                                    holeInRowID,            // Hole in row order
                                    0,                      // Hole Initiator Order - Descending order of Bottom up...
                                    0,                      // Hole Det order = 0, we don't use this, instead we dynamically generate it on the ix
                                    ISResource.EBS_UNDEF_ID,        // Ikon Id !
                                    0.0,                    // Time - lets put it in here !
                                    0,                      // Charge Mass
                                    0,                      // Primer Mass
                                    0.0,                    // PDA?
                                    0,                      // Tally
                                    0,                      // Unused - reserved
                                    1,                      // Booster
                                    bhole?.HoleID,           // GUID LINK to encoders - Hole ID
                                    0.0,
                                    0.0,                    // Encoder Trac - not used ?
                                    leadin.LoggerType,       // Encoder Link - System to link them together
                                    null,                   // Encoder Test time - when this item was tested or added
                                    curHandle));     // Hole Handle
                            }
                            else if (bhole != null)
                            {
                                double programTime = leadin.IsSubMSMode ? ispotie.ProgramDelay : Convert.ToInt32(ispotie.ProgramDelay);
                                leadin.DetData.Add(new IkonDetUpData(tskFlag,       // Flags                    
                                    shockRowID,             // Row ID
                                    shkHoleInRowId,         // Hole ID
                                    bhole.HoleInRowID,      // Hole in row order
                                    0,                      // Hole Initiator Order - Descending order of Bottom up...
                                    0,                      // Hole Det order = 0, we don't use this, instead we dynamically generate it on the ix
                                    ISResource.EBS_UNDEF_ID,        // Ikon Id !
                                    programTime,        // Time - lets put it in here !
                                    0,                      // Charge Mass
                                    0,                      // Primer Mass
                                    0.0,                    // PDA?
                                    0,                      // Tally
                                    0,                      // Unused - reserved
                                    1,                      // Booster
                                    bhole.HoleID,           // GUID LINK to encoders - Hole ID
                                    0.0,
                                    0.0,                    // Encoder Trac - not used ?
                                    leadin.LoggerType,       // Encoder Link - System to link them together
                                    null,                   // Encoder Test time - when this item was tested or added
                                    curHandle));     // Hole Handle
                            }
                            else
                            {
                                // For trunk introduced shockwaves... error check loggers for this later
                                double programTime = leadin.IsSubMSMode ? ispotie.ProgramDelay : Convert.ToInt32(ispotie.ProgramDelay);
                                leadin.DetData.Add(new IkonDetUpData(
                                                                        tskFlag,    // Flags                    
                                                                        shockRowID,             // Row ID
                                                                        shkHoleInRowId,         // Hole ID
                                                                        holeInRowID,            // Hole in row order
                                                                        0,                      // Hole Initiator Order - Descending order of Bottom up...
                                                                        0,                      // Hole Det order = 0, we don't use this, instead we dynamically generate it on the ix
                                                                        ISResource.EBS_UNDEF_ID,        // Ikon Id !
                                                                        programTime,        // Time - lets put it in here !
                                                                        0,                      // Charge Mass
                                                                        0,                      // Primer Mass
                                                                        0.0,                    // PDA?
                                                                        0,                      // Tally
                                                                        0,                      // Unused - reserved
                                                                        1,                      // Booster
                                                                        curNode.Guid.ToString(),// GUID LINK to encoders - Hole ID
                                                                        0.0,
                                                                        0.0,                    // Encoder Trac - not used ?
                                                                        leadin.LoggerType,       // Encoder Link - System to link them together
                                                                        null,                   // Encoder Test time - when this item was tested or added
                                                                        curHandle));     // TieHandle Handle                                                
                            }

                        }
                    }

                    // Only EBS ties are followed onward, and their lengths add up to the harness
                    // length.
                    if (ispotie.Selector.IsEBS())
                    {
                        ntrunks++;
                        harnessLength += itie.Length;
                        _NodeStack.Push(itie.Node2);
                    }
                }

                // Prevent trunk forks that are not on perimeter holes.. lose numbers.

                if (ntrunks > 1)
                {
                    _Branched = true;
                }
            } while (_NodeStack.Count > 0);

            // Sorting puts identical IDs next to each other, and the neighbour test also matches
            // IDs that differ only in case. The method returns at the first match, so one
            // duplicate is reported; ["B1", "B2", "B2"] matches at index 1 and reports "B2".
            _HoleIdsOnHarness.Sort();
            for (int i = 0; i < _HoleIdsOnHarness.Count - 1; i++)
            {
                if (_HoleIdsOnHarness[i].ToLower() == _HoleIdsOnHarness[i + 1].ToLower())
                {                    
                    _DuplicateHoleID = true;
                    _LastDuplicateID = _HoleIdsOnHarness[i];
                    return;
                }
            }
        }

        /// <summary>
        /// Automatically generate hole & row IDs, so that shockwave timings are able to be read back into the design from logger uploads and data files.
        /// </summary>
        private int ValidateHoleNameForForwardTies(SPEBSLeadin leadin, BaseHole hole, BaseTie tie, out string rowID)
        {
            // result stays 1 when the tie does not end at a hole; rowID falls back to "DH" when
            // the source node is not a hole.
            int result = 1;
            rowID = hole?.RowID ?? "DH";
            BaseHole tieHole = tie.Node2 as BaseHole;
            string holeID = tieHole?.HoleID;

            if (tieHole != null)
            {
                // int.TryParse sets result to 0 when it fails, so a non-numeric hole-in-row ID on
                // the target hole gives 0, not 1.
                int.TryParse(tieHole.HoleInRowID, out result);
            }

            if (leadin.LoggerType == EBSLoggerType.IKON_LOGGER_II || leadin.LoggerType == EBSLoggerType.iLogger)
            {
                // For Logger II and iLogger the target hole's ID must pass the Logger II name
                // check; on failure the hole number from that check is used and the error names
                // the tie's target hole.
                if(!BaseHole.IsValidLoggerIIHoleName(ref holeID, out string loggerRowID, out uint holeNumber))
                {
                    result = (int)holeNumber;
                    _BadHoleID = true;
                    _LastBadID = $"{Resources.stTieTo} {tieHole?.HoleID}";
                }
            }
            else
            {
                // Numbers above 65536 are cut to their last four digits and flagged, e.g. 70123
                // becomes 123.
                if (result > 65536)
                {
                    result = result % 10000;
                    _BadHoleID = true;
                    _LastBadID = $"{Resources.stTieTo} {tieHole?.HoleID}";
                }

                // Row IDs longer than four characters are flagged only when IDs and delays are
                // applied from uploads.
                if (rowID.Length > 4 && BlastContext.Context.SPDesignData.EBSApplyIDsAndDelaysFromUploads)
                {
                    _BadHoleID = true;
                    _LastBadID = $"{Resources.stTieTo} {tieHole?.HoleID}";
                }
            }            

            return result;
        }

        /// <summary>
        /// Drops off last letter(s) of row name
        /// Checks for bounds ie > 65536
        /// ALso gives bad report for names that are too long - which they are
        /// </summary>
        private int ValidateHoleName(SPEBSLeadin leadin, BaseHole hole)            
        {
            string holeId = hole.HoleID;
            // The row and hole-in-row parts are used below to rebuild the ID in the non-Logger II
            // branch.
            BaseHole.SplitHoleID(hole.HoleID, out string sourceRowID, out string sourceholeInRowID, out string sourceholeNum);

            int holeInRowID = 1;

            if (leadin.LoggerType == EBSLoggerType.IKON_LOGGER_II || leadin.LoggerType == EBSLoggerType.iLogger)
            {
                // Validate and split the ID into LoggerII parts
                if (!BaseHole.IsValidLoggerIIHoleName(ref holeId, out string loggerRowID, out uint holeNumber, true))
                {
                    _BadHoleID = true;                    
                    _LastBadID = hole.HoleID;
                }
                else
                {
                    hole.HoleID = holeId;
                }

                holeInRowID = (int)holeNumber;
                // The ID added is the checked form when the check passes, so duplicates are
                // compared in that form.
                _HoleIdsOnHarness.Add(holeId);
            }                
            else if (leadin.LoggerType == EBSLoggerType.floggerZero) // pass Autogen to flogger partially
            {
                // do not validate row&hole names for Autogen
            }
            else
            {
                // A hole-in-row ID that does not parse gives 1 and is flagged; one that parses
                // rebuilds the ID from the parsed number, so "07" and "7" produce the same ID and
                // are reported as duplicates.
                if (!(int.TryParse(hole.HoleInRowID, out holeInRowID)))
                {
                    holeInRowID = 1;
                    _BadHoleID = true;                    
                    _LastBadID = hole.HoleID;
                }
                else
                {
                    holeId = $"{sourceRowID}{sourceholeInRowID}{holeInRowID}";
                }

                // The ID is added before the range check below, so the list keeps the unreduced
                // number.
                _HoleIdsOnHarness.Add(holeId);

                // Same cut as for ties: 70123 is returned as 123 and flagged.
                if (holeInRowID > 65536)
                {
                    holeInRowID = holeInRowID % 10000;
                    _BadHoleID = true;                    
                    _LastBadID = hole.HoleID;
                }

                if (hole.RowID.Length > 4 && BlastContext.Context.SPDesignData.EBSApplyIDsAndDelaysFromUploads) // Max row  & Hole in Row, length is 4 chars as of Ikon IKOBIN2
                {
                    _BadHoleID = true;                    
                    _LastBadID = hole.HoleID;
                }
            }

            return holeInRowID;
        }

        /// <summary>
        /// The parts must run in this order: HarnessTraverse follows only forward EBS ties, so it
        /// needs the orientation from Part 1, and Part 3 resets times because Part 1 used MeanTime
        /// as a hop count. The problem messages are appended in Part 5, after all times and
        /// sequences are set.
        /// </summary>
        protected override void DoCalculation(List<string> problems)
        {
            // In wireless mode encoder links are walked before any timing.
            if (BlastContext.Context.SPDefaultValues.IsWireless())
            {
                (_Blast as SPBlast).TraverseEncoderLinks();
            }

            // Settings are read on every run, so a change takes effect on the next calculation.
            _AutoFlip = BlastContext.Context.SPDefaultValues.AutoFlipTies;
            _ShowNominals = BlastContext.Context.SPDesignData.UseNomTimesOnly;
            _MaxEBSTime = BlastContext.Context.SPDesignData.EBSMaxFiringTime;

            _MaxEBSDets = DefaultValues.MaxEBSDets(BlastContext.Context.SPDefaultValues.EBSBlasterModel);

            _HarnessShared = false;
            _BadHoleID = false;
            _Wirescrossed = false;
            _Branched = false;
            _DetDelayTooLong = false;
            _TooManyDetsPerHole = false;
            _TooManyDets = false;
            _TooManyDetsAndMissing = false;
            _TooManyBlastDets = false;
            _LongTie = false;
            _DuplicateHoleID = false;
            _LastFullID = "?";
            _LastBadID = "";

            // clear firingtimes
            foreach (BaseNode n in _Blast.Nodes)
            {
                // All times start at MAX_FIRING_TIME so that any first arrival wins the less-than
                // tests; OriginNode is cleared only in this reset. Variance is not reset here.
                n.MeanTime = BaseNode.MAX_FIRING_TIME;
                n.NominalTime = BaseNode.MAX_FIRING_TIME;
                n.OriginNode = null;
                n.ProcessedFlag = false;
            }

            // Part 1, Establish the no of Ties on the forward pass branches
            foreach (BaseLeadin ileadin in _Blast.Leadins)
            {
                // Only EBS leadins start trunk walks; all of them run before any harness is
                // traversed, so each trunk node is claimed by its nearest leadin.
                if (ileadin as SPEBSLeadin != null)
                {
                    HarnessSetup(ileadin.Node);
                }
            }

            // Part 2, Now we need to combine the detonator Ikon lists of the harnesses..
            int nblastdets = 0;
            foreach (BaseLeadin baseLeadin in _Blast.Leadins)
            {
                if (baseLeadin as SPEBSLeadin != null)
                {
                    SPEBSLeadin eleadin = baseLeadin as SPEBSLeadin;

                    // DetData is cleared on every run so that records are not added twice.
                    eleadin.DetData.Clear();

                    // Limits depend on this leadin's logger type and are loaded before its
                    // traversal.
                    _MaxEBSDetsPerHarness = BlastContext.Context.SPDefaultValues.EBSMaxDetsPerLogger(eleadin.LoggerType);
                    _MaxEBSDetsIncMissingPerHarness = BlastContext.Context.SPDefaultValues.EBSMaxDetsPerLoggerWithMissing(eleadin.LoggerType);
                    _MaxEBSTime = BlastContext.Context.SPDefaultValues.EBSMaxDelayTime(BlastContext.Context.SPDefaultValues.EBSBlasterModel);
                    _MaxDetsPerHole = BlastContext.Context.SPDefaultValues.EBSMaxDetsInHole(eleadin.LoggerType);

                    HarnessTraverse(eleadin, out int nholes, out int ndets, out double harnessLength, out double leadLength, out int nMissing,
                                                                     out int logCount, out int drxLogCount, out double leadWireLengthTotal);
                    // Counts and lengths are stored on the leadin itself for later use.
                    eleadin.NumHoles = nholes;
                    eleadin.HarnessWireLength = harnessLength;
                    eleadin.LeadWireLength = leadWireLengthTotal; // eg. total leg + main lead, is used for "estimated reel lengths"
                    eleadin.HarnessLogCount = logCount;
                    eleadin.DrxLogCount = drxLogCount;

                    // The first check leaves out missing dets and the second includes them; with
                    // 98 dets, 5 missing and limits of 100 and 102, only the second check fires.
                    if (ndets > _MaxEBSDetsPerHarness)
                    {
                        _TooManyDets = true;
                        _LastLoggerID = _Blast.SPDefaultValues.EBSLoggerAbbrev(eleadin.ID);
                    }

                    if (ndets + nMissing > _MaxEBSDetsIncMissingPerHarness)
                    {
                        _TooManyDetsAndMissing = true;
                        _LastLoggerID = _Blast.SPDefaultValues.EBSLoggerAbbrev(eleadin.ID);
                    }

                    nblastdets += ndets;
                }

                // The blast-wide total is tested after each leadin, so the flag is raised as soon
                // as the running sum goes over the limit.
                if (nblastdets > _MaxEBSDets)
                {
                    _TooManyBlastDets = true;
                }
            }

            // Part 3, Traverse the surface ties in order to get surface delays - timing for surface ties..
            // clear firingtimes
            foreach (BaseNode n in _Blast.Nodes)
            {
                // This second reset keeps OriginNode from the harness walk, which Part 4 uses to
                // tell whether an EBS tie starts on an EBS harness.
                n.MeanTime = BaseNode.MAX_FIRING_TIME;
                n.NominalTime = BaseNode.MAX_FIRING_TIME;
                n.ProcessedFlag = false;
            }

            foreach (BaseLeadin baseLeadin in _Blast.Leadins)
            {
                // Each surface leadin is timed from its own delay with zero variance.
                if (baseLeadin as SPLeadin != null)
                {
                    SPLeadin ileadin = baseLeadin as SPLeadin;
                    TraverseTies(ileadin.Node, ileadin.Delay, 0.0);
                }
            }

            // Part 4, traverse from EBS Ties - EBS Delay info...
            foreach (BaseTie itie in _Blast.Ties)
            {
                // Each EBS tie with a defined program delay starts its own walk at Node2 with the
                // tie's mean delay and variance; a tie with an undefined delay leaves its target
                // untimed.
                if (itie.IsEBS())
                {

                    if ((itie as SPTie).ProgramDelay != ISResource.EBS_UNDEF_TIME)
                    {
                        TraverseTies(itie.Node2, itie.MeanDelay(), itie.Variance());

                        // Nonel Hack 707.04105 Max for Unitronics ETi
                        double maxDelay = 30000.0;
                        // The default limit is lowered for Unitronic defaults and replaced by the
                        // blaster model's EBS maximum when Node1's origin belongs to an EBS
                        // leadin.
                        if (BlastContext.Context.SPDefaultValues.IsUnitronic())
                        {
                            maxDelay = 10000.0;
                        }

                        if (itie.Node1.OriginNode != null && itie.Node1.OriginNode.Leadin != null)
                        {
                            if (itie.Node1.OriginNode.Leadin as SPEBSLeadin != null)
                            {
                                maxDelay = BlastContext.Context.SPDefaultValues.EBSMaxDelayTime(BlastContext.Context.SPDefaultValues.EBSBlasterModel);
                            }
                        }

                        // The message names the target hole, or a connection point when the tie
                        // does not end at a hole.
                        if ((itie as SPTie).ProgramDelay > maxDelay)
                        {
                            _DetDelayTooLong = true;

                            if (itie.Node2 as BaseHole != null)
                            {
                                _LastBadTimeID = $"{Resources.stTieTo} {(itie.Node2 as BaseHole).HoleID}";
                            }
                            else
                            {
                                _LastBadTimeID = $"{Resources.stTieTo} ConnPt";
                            }
                        }

                        // A connection point with no incoming ties that feeds an EBS tie is set to
                        // time zero with no origin.
                        if ((itie.Node1 as SPConnectionPoint != null) && itie.Node1.BackwardTies.Count == 0)
                        {
                            itie.Node1.OriginNode = null;
                            itie.Node1.NominalTime = 0.0;
                            itie.Node1.MeanTime = 0.0;
                            itie.Node1.Variance = 0.0;
                        }
                    }
                }
            }
                      
            // Part 4
            // Dub all the ikon time onto the holes and also sort the holes in this design
            List<BaseHole> holes = new List<BaseHole>();
            // Charge firing times are refreshed from the node times, and every hole's sequence is
            // reset to -1 before numbering.
            foreach (BaseNode bnode in _Blast.Nodes)
            {
                BaseHole bhole = bnode as BaseHole;
                if (bhole != null)
                {
                    holes.Add(bhole);
                    bhole.UpdateChargeFiringTimes();                    
                    bnode.HoleFiringSequence = -1;
                }
            }

            // Holes are sorted by FirstFiringTime ascending and numbered from 1; holes never
            // reached keep -1, so times 0, 17 and MAX give 1, 2 and -1. List.Sort is not stable,
            // so holes with equal times may be numbered in either order.
            holes.Sort(new DynamicComparer<BaseHole>("FirstFiringTime ASC"));
            int holeSeq = 1;
            foreach (BaseHole h in holes)
            {
                if (h.FirstFiringTime < BaseNode.MAX_FIRING_TIME)
                {
                    h.HoleFiringSequence = holeSeq;
                    holeSeq++;
                }
            }
          
            List<ChargeInfo> charges = new List<ChargeInfo>();
            foreach (BaseNode bnode in _Blast.Nodes)
            {
                BaseHole bhole = bnode as BaseHole;
                if (bhole != null)
                {
                    foreach (ChargeInfo ch in bhole.Charges)
                    {
                        charges.Add(ch);
                        ch.Sequence = -1;
                    }
                }
            }
            // Charges are numbered the same way; those with a negative time or MAX_FIRING_TIME
            // keep -1. holeSeq is reused as the counter.
            charges.Sort(new DynamicComparer<ChargeInfo>("MeanTime ASC"));
            holeSeq = 1;
            foreach (ChargeInfo ch in charges)
            {
                if (ch.MeanTime >= 0 && ch.MeanTime < BaseNode.MAX_FIRING_TIME)
                {
                    ch.Sequence = holeSeq;
                    holeSeq++;
                }
            }
            // Now restore out superfluous timings.
            foreach (BaseNode n in _Blast.Nodes)
            {
                // If any harness was shared, all node times are wiped after the sequences are set,
                // so the sequences remain while the times read as unfired.
                if (_HarnessShared)
                {
                    n.MeanTime = BaseNode.MAX_FIRING_TIME;
                    n.NominalTime = BaseNode.MAX_FIRING_TIME;
                    n.ProcessedFlag = false;
                }

                // In nominal-only mode the mean time shown is replaced by the nominal time; after
                // a shared-harness wipe both are MAX_FIRING_TIME.
                if (_ShowNominals) //JobDesigner vs Nominal..;
                {
                    n.MeanTime = n.NominalTime;
                }
            }

            // Part 5 - Test for errors we might pass to caller
            if (_HarnessShared)
            {
                // Each raised flag adds one line ending in a newline, always in this fixed order.
                problems.Add(Resources.stHarnessShared2 + Environment.NewLine);
            }

            if (_BadHoleID)
            {
                problems.Add(string.Format(Resources.stEBSIDMustBeNum, _LastBadID) + Environment.NewLine);
            }

            if (_Wirescrossed)
            {
                problems.Add(Resources.stHarnessShared + Environment.NewLine);
            }

            if (_Branched)
            {
                problems.Add(Resources.stHarnessBranched + Environment.NewLine);
            }

            if (_DetDelayTooLong)
            {
                problems.Add(string.Format(Resources.stDelayTooLong, _LastBadTimeID) + Environment.NewLine);
            }

            if (_TooManyDets)
            {
                problems.Add(string.Format(Resources.stTooManyDets, _LastLoggerID) + Environment.NewLine);
            }

            if (_TooManyDetsAndMissing)
            {
                problems.Add(string.Format(Resources.stTooManyDetsMissing, _LastLoggerID) + Environment.NewLine);
            }

            if (_TooManyDetsPerHole)
            {
                // The message shows a per-hole limit and the last hole that went over it.
                problems.Add(string.Format(Resources.stTooManyDetsInHole, _MaxDetsPerHole, _LastFullID) + Environment.NewLine);
            }

            if (_TooManyBlastDets)
            {
                // The message names the blaster model whose blast-wide limit was exceeded.
                problems.Add(string.Format(Resources.stTooManyBlastDets, DefaultValues.EBSBlasterModelNames(_Blast.SPDefaultValues.EBSBlasterModel)) + Environment.NewLine);
            }

            if (_LongTie)
            {
                problems.Add(string.Format(Resources.stTieTooLong) + Environment.NewLine);
            }

            if (_DuplicateHoleID)
            {
                //$MASTER - 12  at row $MASTER is duplicated   
                problems.Add(string.Format(Resources.stDuplicateId, _LastDuplicateID) + Environment.NewLine);
            }
        }
        #endregion

        #region EVLib
        public override void Update(IInvalidationSet mask, List<string> problems)
        {
            // Only the timing or hookup bit starts a recalculation; otherwise problems is left
            // untouched.
            if (mask.IsInvalid(SPInvalidationSet.INVLD_TIMING) || mask.IsInvalid(SPInvalidationSet.INVLD_HOOKUP))
            {
                StartCalculation(problems);
            }
        }
        #endregion
        
        #region Properties

        /// <summary>
        /// The setter casts the owner to SPBaseBlast, so an owner of another type throws
        /// InvalidCastException, while null is stored as is.
        /// </summary>
        public override IEntityOwner Owner
        {
            get => _Blast;
            set => _Blast = (SPBaseBlast)value;
        }

        #endregion
    }
}
