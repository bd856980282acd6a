/*
 * Provides blast-editing commands for electronic (EBS) hole timing: deprogramming holes or
 * horizons, clearing logging flags, adding or subtracting times, converting pyrotechnic init
 * points to an EBS device, selecting holes by hexadecimal ID, and spacing out firing intervals.
 * Most editing commands follow the same sequence: show a dialog, open an undo transaction, mark
 * each hole before changing it, then commit or abort and invalidate the owner. AdjustIntervals
 * builds one FiringEvent per charge, sorts them by arrival time at an optional monitor point
 * (AdjustForPathDelay), and shifts moveable events to keep a minimum gap. It writes the shifts
 * back to init point program times only when no problem flag was raised. SPFiringEvent and
 * SPFiringEvents hold per-node event data with a time, weight and deck location.
 */
using C5;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using QuateLio;
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Every command works on one blast, which must be both a BaseEntityOwner and an INodeOwner;
    /// the owner supplies the undo manager, the selection and invalidation, and the node view
    /// supplies the holes.
    /// </summary>
    public class SPEBSUtils
    {
        /// <summary>
        /// Used for undo transactions, selection, invalidation and view refresh.
        /// </summary>
        Galmevo.EVLibrary.BaseEntityOwner _Owner;
        /// <summary>
        /// The same object as _Owner, cast in the constructor, so it is never null after
        /// construction.
        /// </summary>
        INodeOwner _NodeOwner;

        /// <summary>
        /// Throws when blast is not an INodeOwner, which lets every method use _NodeOwner without a
        /// null check.
        /// </summary>
        public SPEBSUtils(BaseEntityOwner blast)
        {
            _Owner = blast;
            _NodeOwner = blast as INodeOwner;
            if (_NodeOwner == null)
            {
                throw new Exception("Must have correct type to call this class");
            }
        }

        /// <summary>
        /// The dialog chooses all holes or only selected ones. With no active horizon a whole hole
        /// is unprogrammed; otherwise only the active horizon is. Cancelling the dialog opens no
        /// transaction and changes nothing.
        /// </summary>
        public void DeProgramEBS(IWin32Window mainWindow, bool all)
        {
            if (frmAllOrSelectedDlg.Execute(mainWindow, out bool bAll, out bool bApplyManual, StrResources.stDeProgEBS, StrResources.stHoles, StrResources.stApplyToManual, false))
            {
                _Owner.UndoManager.BeginTransaction(StrResources.stUndoDeProgEBS);
                foreach (BaseNode node in _NodeOwner.Nodes())
                {
                    if (node is BaseHole hole)
                    {
                        if (bAll || hole.Selected)
                        {
                            // Marking before any change records the hole's prior state, so the
                            // single commit below can undo the whole pass.
                            _Owner.UndoManager.MarkForEditUndo(hole);
                            // An ActiveHorizon below 1 means no single horizon is active, so the
                            // whole hole's program is cleared.
                            if (BlastContext.Context.ActiveHorizon < 1)
                            {
                                // bManual becomes true if any horizon of the hole is in the manual
                                // state.
                                bool bManual = false;
                                foreach (HoleProgramState hps in hole.HorizonProgramState)
                                {
                                    if (hps == HoleProgramState.Manual)
                                    {
                                        bManual = true;
                                        break;
                                    }
                                }
                                if (all | bManual)
                                {
                                    hole.ProgramTime = ISResource.EBS_UNDEF_TIME;
                                    hole.UnProgramEBS();
                                }
                            }
                            else if (all || hole.HorizonProgramState[BlastContext.Context.ActiveHorizon - 1] == HoleProgramState.Manual)
                            {
                                hole.UnProgramEBSHorizon(BlastContext.Context.ActiveHorizon);
                            }
                            // The hole is redrawn whether or not it was deprogrammed, because
                            // every hole that passes the all-or-selected test is handled here.
                            hole.InvalidateDisplay();
                        }
                    }
                }
                // One commit after the loop makes the whole command a single undo step; timing is
                // then invalidated so dependent data is rebuilt.
                _Owner.UndoManager.CommitTransaction();
                _Owner.Invalidate(SPInvalidationSet.INVLD_TIMING);
            }
        }

        /// <summary>
        /// Sets LoggingException to 0 on all holes or only the selected ones, chosen in the dialog,
        /// as one undoable step.
        /// </summary>
        public void ClearIkonFlags(IWin32Window mainWindow, bool all)
        {
            if (frmAllOrSelectedDlg.Execute(mainWindow, out bool bAll, StrResources.stClearIkonFlags, StrResources.stHoles, false))
            {
                _Owner.UndoManager.BeginTransaction(StrResources.stUndoClearflags);
                foreach (BaseNode node in _NodeOwner.Nodes())
                {
                    if (node is BaseHole hole)
                    {
                        if (bAll || hole.Selected)
                        {
                            _Owner.UndoManager.MarkForEditUndo(hole);
                            hole.LoggingException = 0;
                            hole.InvalidateDisplay();
                        }
                    }
                }
                _Owner.UndoManager.CommitTransaction();
                _Owner.Invalidate(SPInvalidationSet.INVLD_TIMING);
            }
        }

        /// <summary>
        /// Holes are chosen and deprogrammed by the dialog's selection code. Value 2 deprograms
        /// only the selected holes, unconditionally. Value 3 deprograms every hole. Value 0
        /// deprograms holes in the manual state and value 1 holes not in it. For example, in
        /// whole-hole mode a hole with any manual horizon is cleared under 0 but kept under 1.
        /// </summary>
        public void DeProgramEBS2(IWin32Window mainWindow)
        {
            if (frmDeprogramEBSDlg.Execute(mainWindow, out int selection))
            {
                _Owner.UndoManager.BeginTransaction(StrResources.stUndoDeProgEBS);
                foreach (BaseNode node in _NodeOwner.Nodes())
                {
                    if (node is BaseHole hole)
                    {
                        // Only selection 2 restricts the pass to selected holes; every other value
                        // visits every hole.
                        if (selection != 2 || hole.Selected)
                        {
                            _Owner.UndoManager.MarkForEditUndo(hole);
                            if (BlastContext.Context.ActiveHorizon < 1)
                            {
                                bool bManual = false;
                                foreach (HoleProgramState hps in hole.HorizonProgramState)
                                {
                                    if (hps == HoleProgramState.Manual)
                                    {
                                        bManual = true;
                                        break;
                                    }
                                }
                                // In whole-hole mode, 0 and 1 test whether any horizon is manual;
                                // below, with an active horizon, they test only that horizon's
                                // state against Manual or Auto.
                                if (selection == 2 || selection == 3 || (selection == 0 && bManual) || (selection == 1 && !bManual))
                                {
                                    hole.ProgramTime = ISResource.EBS_UNDEF_TIME;
                                    hole.UnProgramEBS();
                                }
                            }
                            else if (selection == 2 || selection == 3 || (selection == 0 && hole.HorizonProgramState[BlastContext.Context.ActiveHorizon - 1] == HoleProgramState.Manual) ||
                                    (selection == 1 && hole.HorizonProgramState[BlastContext.Context.ActiveHorizon - 1] == HoleProgramState.Auto))
                            {
                                hole.UnProgramEBSHorizon(BlastContext.Context.ActiveHorizon);
                            }
                            hole.InvalidateDisplay();
                        }
                    }
                }
                _Owner.UndoManager.CommitTransaction();
                _Owner.Invalidate(SPInvalidationSet.INVLD_TIMING);
            }
        }

        /// <summary>
        /// Works only on the current selection. If nothing is selected, a message is shown and no
        /// transaction is opened.
        /// </summary>
        public void AddSubtractTime(IWin32Window mainWindow)
        {
            if (_Owner.SelectionCount == 0)
            {
                XtraMessageBox.Show(StrResources.stNoHolesSelected);
                return;
            }
            // The transaction is opened and the holes are marked before the dialog runs, so any
            // edits the dialog makes to them are captured. Cancelling aborts the transaction, and
            // the views are refreshed either way.
            _Owner.UndoManager.BeginTransaction(StrResources.stUndoAddSubTimes);
            foreach (BaseEntity entity in _Owner.Selected())
            {
                if (entity is BaseHole hole)
                {
                    _Owner.UndoManager.MarkForEditUndo(hole);
                }
            }
            if (frmEBSAddSubTimeDlg.Execute(mainWindow, _Owner))
            {
                _Owner.UndoManager.CommitTransaction();
            }
            else
            {
                _Owner.UndoManager.AbortTransaction();
            }
            _Owner.RefreshViews(false);
        }

        /// <summary>
        /// Sets RequiresReCalc on every IEBSTimingObject among the survey entities, then
        /// invalidates that set and refreshes. No undo transaction is recorded.
        /// </summary>
        public void ReApplyTools(IWin32Window mainWindow)
        {
            foreach (IEBSTimingObject ebsTimingObject in _Owner.SurveyEntities.OfType<IEBSTimingObject>())
            {
                ebsTimingObject.RequiresReCalc = true;
            }
            _Owner.Invalidate(SPInvalidationSet.INVLD_EBSTIMINGOBJ);
            _Owner.RefreshViews(false);
        }

        /// <summary>
        /// Opens the application settings editor on its "EBS" section.
        /// </summary>
        public void EditEBSOptions(IWin32Window mainWindow)
        {
            Calnoza.WinForms.AppSettingsMgr.EditData("EBS");
        }

        /// <summary>
        /// Each hole without EBS has every init point whose nominal delay is below MAX_FIRING_TIME
        /// switched to the chosen EBS selector. Its program time becomes delay plus the hole's mean
        /// time; for example, a delay of 25 on a hole with MeanTime 100 gives 125. A hole whose
        /// mean time is at or above MAX_FIRING_TIME still converts but is counted as a bad time.
        /// </summary>
        public void ConvertPyro(IWin32Window mainWindow)
        {
            if (frmEBSPickDeviceDlg.Execute(mainWindow, out string selectorDesc))
            {
                RMISSelector selector = BlastContext.Context.Resources.GetSelector(selectorDesc, true);

                _Owner.UndoManager.BeginTransaction(StrResources.stConvertToEBS);
                int iCountChanged = 0;
                int iCountBadTimes = 0;
                foreach (BaseNode node in _NodeOwner.Nodes())
                {
                    // Holes that already contain EBS are left untouched and not marked for undo.
                    if (node is BaseHole && !node.ContainsEBS())
                    {
                        _Owner.UndoManager.MarkForEditUndo(node);
                        foreach (InitiationPoint init in (node as BaseHole).Loading.InitPoints)
                        {
                            // The delay is read from the old selector before it is replaced, so
                            // the program time keeps the pyrotechnic delay.
                            double nomFiringTime = init.Selector.MeanDelay;
                            if (nomFiringTime < BaseNode.MAX_FIRING_TIME)
                            {
                                ++iCountChanged;
                                init.Selector = selector;
                                double topTime = node.MeanTime;
                                if (topTime >= BaseNode.MAX_FIRING_TIME)
                                {
                                    ++iCountBadTimes;
                                }
                                init.ProgramTime = nomFiringTime + topTime;
                            }

                            // The manual-horizon setting and invalidation run for every init point
                            // of a visited hole, including points not converted.
                            node.SetHorizonToManual(0);
                            node.Invalidate(QuateLio.UndoOperation.UndoOperationType.Edit);
                        }
                    }
                }
                // With nothing converted, the transaction is aborted, which discards the undo
                // marks, and no ties are deleted.
                if (iCountChanged == 0)
                {
                    _Owner.UndoManager.AbortTransaction();
                    XtraMessageBox.Show(StrResources.stConvertPyroToEbsNothingToDo);
                    return;
                }
                else
                {
                    (_NodeOwner as ITieOwner).DeleteAllTies(true);
                    (_NodeOwner as ITieOwner).DeleteAllPyroLeadins(true);
                    // The tie and pyro lead-in deletions above happen before this commit, so they
                    // undo together with the conversion.
                    _Owner.UndoManager.CommitTransaction();
                    _Owner.RefreshViews(false);
                    // The warning needs more than 90% bad times: 10 bad of 10 gives 1.0 and warns,
                    // while 9 of 10 gives 0.9 and does not. The cast avoids integer division, and
                    // iCountChanged is nonzero here.
                    if ((double)iCountBadTimes / iCountChanged > .9)
                    {
                        XtraMessageBox.Show(string.Format(StrResources.stConvertPyroToEbsBadTimes, iCountBadTimes, iCountChanged));
                    }
                }
            }
        }

        /// <summary>
        /// The text is parsed as hexadecimal, so "1A" searches for ID 26. Any hole containing EBS
        /// with an init point of that IkonID is selected; several holes can match.
        /// </summary>
        public void FindID(IWin32Window mainWindow)
        {
            if (Calnoza.WinForms.InputBoxEnh.Show(StrResources.stFindIDPrompt, StrResources.stFindIDCaption, out string text) == DialogResult.OK)
            {
                // On an unparsable entry the method returns before SelectNone, so the current
                // selection is kept.
                if (!ulong.TryParse(text, System.Globalization.NumberStyles.HexNumber, null, out ulong searchValue))
                {
                    return;
                }
                _Owner.SelectNone();
                foreach (BaseNode node in _NodeOwner.Nodes())
                {
                    if ((node is BaseHole) && node.ContainsEBS())
                    {
                        foreach (InitiationPoint init in (node as BaseHole).Loading.InitPoints)
                        {
                            if (init.IkonID == searchValue)
                            {
                                node.Selected = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The dialog provides the minimum interval, the max charge and monitor settings. Events
        /// are built, sorted by arrival time, then walked in order, with each too-close moveable
        /// event pushed later. If any problem is flagged, messages are shown and nothing is
        /// written; otherwise the positive shifts are added to init point program times in one undo
        /// transaction.
        /// </summary>
        public void AdjustIntervals(IWin32Window mainWindow)
        {
            double maxDisplacement = 0.0;
            // This margin is added to waveSensor1IntervalMs in every window and gap test; an
            // interval of 8 gives a threshold of 8.01.
            double requiredInterval = .01;
            double maxTime = 0.0;
            bool showMaxCharge;
            double waveSensor1IntervalMs, waveSensor2IntervalMs, maxCharge;
            bool simultaneous;
            int options;
            SPMonitorPointClass monitorPoint;

            // monitorPoint may be null, in which case arrival times equal the rounded charge
            // times. Only an options value of 0 changes behaviour below, by shifting all later
            // events.
            if (frmEBSIntervalAdjDlg.Execute(mainWindow, _Owner as SPBlast, out showMaxCharge, out waveSensor1IntervalMs, out waveSensor2IntervalMs, out maxCharge, out simultaneous, out options, out monitorPoint))
            {
                List<FiringEvent> charges = new List<FiringEvent>();

                if (monitorPoint != null)
                {
                    maxTime = monitorPoint.VibModelData.VIB_PWave * 1000;
                }

                // First gather all the timing information into a list
                foreach (BaseHole hole in _NodeOwner.Nodes().OfType<BaseHole>())
                {
                    if (hole.HasInHoleFiringEvent())
                    {
                        // In simultaneous mode the hole's earliest charge keeps its time and every
                        // other charge of that hole is moved to the same time.
                        if (simultaneous)
                        {
                            // Get the time of the first charge firing
                            double time = Double.MaxValue;
                            int iMinTimeCharge = -1;
                            List<ChargeInfo> leftoverCharges = new List<ChargeInfo>();
                            for (int i = 0; i < hole.Charges.Length; i++)
                            {
                                if (hole.Charges[i].MeanTime < time)
                                {
                                    time = hole.Charges[i].MeanTime;
                                    iMinTimeCharge = i;
                                }
                            }
                            // iMinTimeCharge stays -1 when the hole has no charges, and then the
                            // hole adds no events.
                            if (iMinTimeCharge > -1)
                            {
                                FiringEvent firing = new FiringEvent();
                                firing.Hole = hole;
                                firing.SetCharge(hole.Charges[iMinTimeCharge], hole.InitPoints, monitorPoint);
                                charges.Add(firing);

                                // Now get the times of the remaining charges
                                for (int i = 0; i < hole.Charges.Length; i++)
                                {
                                    if (i != iMinTimeCharge)
                                    {
                                        leftoverCharges.Add(hole.Charges[i]);
                                    }
                                }
                                // Randomise holes
                                for (int first = 0; first < leftoverCharges.Count - 2; first++)
                                {
                                    for (int second = first + 1; second < leftoverCharges.Count - 1; second++)
                                    {
                                        Galmevo.CommonDesign.Classes.ChargeInfo temp = leftoverCharges[first];
                                        leftoverCharges[first] = leftoverCharges[second];
                                        leftoverCharges[second] = temp;
                                    }
                                }

                                foreach (ChargeInfo leftoverCharge in leftoverCharges)
                                {
                                    firing = new FiringEvent();
                                    firing.Hole = hole;
                                    firing.SetCharge(leftoverCharge, hole.InitPoints, monitorPoint);
                                    // This sets the leftover's Time to the earliest unrounded
                                    // MeanTime, and its arrival moves by the same amount. For
                                    // example, a leftover at 150 with earliest time 100.4 moves by
                                    // -49.6.
                                    firing.Move(time - firing.Time);
                                    charges.Add(firing);
                                }
                            }
                        }
                        else
                        {
                            foreach (ChargeInfo chargeInfo in hole.Charges)
                            {
                                FiringEvent charge = new FiringEvent();
                                charge.Hole = hole;
                                charge.SetCharge(chargeInfo, hole.InitPoints, monitorPoint);
                                charges.Add(charge);
                            }
                        }
                    }
                }

                // The events are sorted ascending by the ArrivalTime property, which is named by
                // string, so renaming the property would break the sort.
                charges.Sort(new Calnoza.Utils.DynamicComparer<FiringEvent>("ArrivalTime ASC"));

                // Intervals are first measured between consecutive arrivals, with 0 for the first
                // event.
                for (int i = 0; i < charges.Count; i++)
                {
                    FiringEvent ch = charges[i];
                    if (i > 0)
                    {
                        ch.Interval = ch.ArrivalTime - charges[i - 1].ArrivalTime;
                    }
                    else
                    {
                        ch.Interval = 0;
                    }
                }

                bool bBadMIC = false, bDisplacementProb = false;
                bool bInterferesWithanother = false, bOutOfBounds = false;
                // Index 0 is never moved. Each later event is checked against its immediate
                // predecessor after any earlier shifts.
                for (int icharge = 1; icharge < charges.Count; icharge++)
                {
                    int jcharge;

                    // Ensure time is not less than previous
                    if (charges[icharge].ArrivalTime < charges[icharge - 1].ArrivalTime)
                    {
                        double dDelta = charges[icharge - 1].ArrivalTime - charges[icharge].ArrivalTime;
                        charges[icharge].ArrivalTime = charges[icharge - 1].ArrivalTime;
                        charges[icharge].Time += dDelta;
                        charges[icharge].Interval = 0;
                    }

                    // MIC sums this event's weight and every earlier event arriving inside the
                    // window. For example, with interval 8 and arrival 100, events at 95 and 92
                    // count but one at 91.99 stops the backward walk. Sorting guarantees that all
                    // older events are also outside.
                    charges[icharge].MIC = charges[icharge].Charge.ExplWeight;
                    for (jcharge = icharge - 1; jcharge >= 0; jcharge--)
                    {
                        if (charges[jcharge].ArrivalTime <= (charges[icharge].ArrivalTime - waveSensor1IntervalMs - requiredInterval))
                        {
                            break;
                        }
                        charges[icharge].MIC += charges[jcharge].Charge.ExplWeight;
                    }

                    bool bMicCheck = false;

                    // With max charge shown, an event moves only when its MIC exceeds the limit
                    // and the gap is short. An excessive MIC with an adequate gap just flags
                    // bBadMIC. Without it, any short gap triggers a move.
                    if (showMaxCharge)
                    {
                        // Scenario 1: Display messages when monitor point is checked and max charge/delay is exceeded
                        if (charges[icharge].MIC > maxCharge)
                        {
                            if (charges[icharge].ArrivalTime < (charges[icharge - 1].ArrivalTime + waveSensor1IntervalMs + requiredInterval))
                            {
                                bMicCheck = true;
                            }
                            else
                            {
                                bBadMIC = true; // to display the message when at the end of the iteration
                            }
                        }
                    }
                    else
                    {
                        // Scenario 2: Unit without monitor point should be adjusted using designated waveSensor1IntervalMs
                        if (charges[icharge].ArrivalTime < (charges[icharge - 1].ArrivalTime + waveSensor1IntervalMs + requiredInterval))
                        {
                            bMicCheck = true;
                        }
                    }

                    if (bMicCheck)
                    {
                        // This shift makes the gap the interval plus margin plus 1.6. For example,
                        // with interval 8, previous arrival 100 and current 103, dDelta is 6.61
                        // and the new gap is 9.61.
                        double dDelta = ((waveSensor1IntervalMs + requiredInterval) - charges[icharge].ArrivalTime + charges[icharge - 1].ArrivalTime + 1.6);


                        // If the next event cannot move and this shift would carry the current one
                        // past it, the pass stops with the interference flag.
                        if (icharge < charges.Count - 1 && !charges[icharge + 1].IsMoveable && charges[icharge].ArrivalTime + dDelta > charges[icharge + 1].ArrivalTime)
                        {
                            bInterferesWithanother = true;
                            break;
                        }

                        if (charges[icharge].IsMoveable)
                        {
                            charges[icharge].Move(dDelta);
                            // Exceeding 30000 flags out of bounds but does not stop the pass; the
                            // flag alone later blocks writing.
                            if (charges[icharge].Time > 30000)
                            {
                                bOutOfBounds = true;
                            }

                            // The interval and MIC are recomputed from the new arrival so later
                            // comparisons use moved values.
                            charges[icharge].Interval = charges[icharge].ArrivalTime - charges[icharge - 1].ArrivalTime;
                            charges[icharge].MIC = charges[icharge].Charge.ExplWeight;
                            for (jcharge = icharge - 1; jcharge >= 0; jcharge--)
                            {
                                if (charges[jcharge].ArrivalTime <= (charges[icharge].ArrivalTime - waveSensor1IntervalMs - requiredInterval))
                                {
                                    break;
                                }
                                charges[icharge].MIC += charges[jcharge].Charge.ExplWeight;
                            }
                            if (maxDisplacement > 0)
                            {
                                if (charges[icharge].Displacement > maxDisplacement)
                                {
                                    bDisplacementProb = true;
                                }
                            }

                            // Adjust all other charges if options requires it
                            if (options == 0)
                            {
                                for (int next = icharge + 1; next < charges.Count; next++)
                                {
                                    if (!charges[next].IsMoveable)
                                    {
                                        bInterferesWithanother = true;
                                        break;
                                    }
                                    charges[next].Move(dDelta);
                                    if (charges[next].Time > 30000)
                                    {
                                        bOutOfBounds = true;
                                    }

                                    charges[next].Interval = charges[next].ArrivalTime - charges[next - 1].ArrivalTime;
                                    charges[next].MIC = charges[next].Charge.ExplWeight;
                                    for (jcharge = next - 1; jcharge >= 0; jcharge--)
                                    {
                                        if (charges[jcharge].ArrivalTime <= (charges[next].ArrivalTime - waveSensor1IntervalMs - requiredInterval))
                                        {
                                            break;
                                        }
                                        charges[next].MIC += charges[jcharge].Charge.ExplWeight;
                                    }
                                    if (maxDisplacement > 0)
                                    {
                                        if (charges[next].Displacement > maxDisplacement)
                                        {
                                            bDisplacementProb = true;
                                        }
                                    }
                                }
                                if (bInterferesWithanother)
                                {
                                    break;
                                }
                            }
                        }
                        else  // manual became impossible
                        {
                            bInterferesWithanother = true;
                            break;
                        }

                        // Even after moving, earlier events inside the window can keep MIC over
                        // the limit; this stops the pass.
                        if (charges[icharge].MIC > maxCharge && showMaxCharge)
                        {
                            bBadMIC = true;
                            break;
                        }
                    }
                }

                // Any flag means all computed shifts are discarded and no transaction is opened;
                // each raised flag shows its own message.
                if (bInterferesWithanother || bDisplacementProb || bBadMIC || bOutOfBounds)
                {
                    if (bInterferesWithanother)
                    {
                        XtraMessageBox.Show(StrResources.stNonEBSIntervalProb, StrResources.stEBSIntervalAdj);
                    }
                    if (bDisplacementProb)
                    {
                        XtraMessageBox.Show(StrResources.stIntervalAdjToBig, StrResources.stEBSIntervalAdj);
                    }
                    if (bBadMIC)
                    {
                        XtraMessageBox.Show(StrResources.stIntervalMICTooBig, StrResources.stEBSIntervalAdj);
                    }
                    if (bOutOfBounds)
                    {
                        XtraMessageBox.Show(StrResources.stIntervalEBSTimeTooBig, StrResources.stEBSIntervalAdj);
                    }
                }
                else
                {
                    // Every node with an in-hole firing event is marked before writing, so one
                    // undo step restores all program times.
                    _Owner.UndoManager.BeginTransaction(StrResources.stUndoIntervalAdj);
                    foreach (BaseNode node in _NodeOwner.Nodes())
                    {
                        if (node.HasInHoleFiringEvent())
                        {
                            _Owner.UndoManager.MarkForEditUndo(node);
                        }
                    }
                    // Index 0 is skipped because the main pass never moves it.
                    for (int charge = 1; charge < charges.Count; charge++)
                    {
                        FiringEvent firing = charges[charge];
                        if (firing.IsMoveable)
                        {
                            double dDelta = firing.Displacement;
                            // Only positive displacements are written. A leftover moved earlier in
                            // simultaneous mode has a negative displacement and keeps its
                            // programmed times.
                            if (dDelta > 0)
                            {
                                foreach (InitiationPoint init in firing.InitPoints)
                                {
                                    init.ProgramTime += dDelta;
                                    firing.Hole.SetHorizonToManual(init.Horizon);
                                }
                            }
                        }
                    }

                    // After program times change, each firing hole has its first firing time and
                    // in-hole timing recalculated before it is invalidated.
                    foreach (BaseHole hole in _NodeOwner.Nodes().OfType<BaseHole>())
                    {
                        if (hole.HasInHoleFiringEvent())
                        {
                            hole.SetFirstFiringTimeLessOffset();
                            hole.CalcInholeTiming();
                            hole.Invalidate(SPInvalidationSet.INVLD_TIMING);
                            hole.InvalidateDisplay();
                        }
                    }
                    // Hole data, timing and layers are invalidated after the commit so dependent
                    // displays rebuild from the new times.
                    _Owner.UndoManager.CommitTransaction();
                    _Owner.Invalidate(SPInvalidationSet.INVLD_HOLEDATA);
                    _Owner.Invalidate(SPInvalidationSet.INVLD_TIMING);
                    _Owner.Invalidate(SPInvalidationSet.INVLD_LAYERS);
                }
            }
        }

        /// <summary>
        /// With no monitor point, time is returned unchanged and unrounded. Otherwise the distance
        /// to the monitor is multiplied by 1000 / VIB_PWave, added, and rounded. For example, with
        /// VIB_PWave 4000, distance 200 and time 100, the result is 150.
        /// </summary>
        public static double AdjustForPathDelay(T3DVector point, double time, SPMonitorPointClass monitorPoint)
        {
            if (monitorPoint == null)
            {
                return time;
            }
            double velocity = 1 / monitorPoint.VibModelData.VIB_PWave * 1000;
            return Math.Round(time + point.Sub(monitorPoint.Coords).Magnitude() * velocity);
        }
    }

    /// <summary>
    /// One charge's firing used during interval adjustment. It keeps the rounded original time, the
    /// current time and the arrival time. Move shifts both times, Displacement is the net shift,
    /// and the event is moveable only if it has programmed EBS init points. Hole must be assigned
    /// before SetCharge, which reads its coordinates.
    /// </summary>
    public class FiringEvent
    {
        private double _OriginalTime;
        private double _Time;
        private double _ArrivalTime;
        private double _PathDelay;
        private double _Interval;
        private double _MIC;
        private ChargeInfo _Charge;

        private BaseHole _Hole;
        /// <summary>
        /// The init points whose ProgramTime receives the displacement when adjustments are
        /// applied.
        /// </summary>
        List<InitiationPoint> _InitPoints = new List<InitiationPoint>();


        public FiringEvent()
        {
        }

        /// <summary>
        /// The charge point lies on the collar-to-toe line at charge.MidLocation, and its arrival
        /// time includes path delay. Init points FirstInitPt through LastInitPt inclusive are kept
        /// only if their selector is EBS and their ProgramTime is defined. A FirstInitPt of -1
        /// leaves the list empty, so the event is not moveable.
        /// </summary>
        public void SetCharge(ChargeInfo charge, InitPointInfo[] initPts, SPMonitorPointClass monitor)
        {
            _Charge = charge;
            _Time = Math.Round(charge.MeanTime);
            // OriginalTime is fixed here and changed by neither Move nor Time, so Displacement
            // measures the total shift.
            _OriginalTime = _Time;
            T3DVector coord = ((BasePoint)_Hole).Coords;
            T3DVector toePt = _Hole.ToePt;
            double deckPt = charge.MidLocation;
            T3DVector point = T3DVector.FindIntermediate(coord, toePt, deckPt);
            _ArrivalTime = SPEBSUtils.AdjustForPathDelay(point, _Time, monitor);
            // The list is cleared so that a repeated SetCharge replaces the earlier init points
            // instead of adding to them.
            _InitPoints.Clear();
            if (charge.FirstInitPt > -1)
            {
                for (int i = charge.FirstInitPt; i <= charge.LastInitPt; ++i)
                {
                    if (initPts[i].InitPt.Selector.IsEBS() && initPts[i].InitPt.ProgramTime != ISResource.EBS_UNDEF_TIME)
                    {
                        _InitPoints.Add(initPts[i].InitPt);
                    }
                }
            }
            // The kept init points are sorted ascending by ProgramTime, named by string.
            _InitPoints.Sort(new Calnoza.Utils.DynamicComparer<InitiationPoint>("ProgramTime ASC"));
        }

        private void SetTime(double time)
        {
            _Time = time;
        }

        /// <summary>
        /// Shifting Time and ArrivalTime together keeps the path delay constant. Setting either
        /// property alone changes only that one.
        /// </summary>
        public void Move(double increment)
        {
            _Time += increment;
            _ArrivalTime += increment;
        }

        public ChargeInfo Charge
        {
            get { return _Charge; }
            set
            {
                _Charge = value;
            }
        }

        public List<InitiationPoint> InitPoints
        {
            get { return _InitPoints; }
        }

        /// <summary>
        /// Calc T0
        /// </summary>
        public double ArrivalTime
        {
            get { return _ArrivalTime; }
            set { _ArrivalTime = value; }
        }
        public double PathDelay
        {
            get { return _PathDelay; }
        }

        public double Time
        {
            get { return _Time; }
            set { SetTime(value); }
        }
        public double OriginalTime
        {
            get { return _OriginalTime; }
        }
        /// <summary>
        /// For example, an event created at 100 and moved by 6.61 reports a displacement of 6.61; a
        /// negative value means it moved earlier.
        /// </summary>
        public double Displacement
        {
            get { return _Time - _OriginalTime; }
        }
        /// <summary>
        /// True only when SetCharge found at least one EBS init point with a defined program time.
        /// </summary>
        public bool IsMoveable
        {
            get { return _InitPoints.Count > 0; }
        }

        public double Interval
        {
            get { return _Interval; }
            set { _Interval = value; }
        }

        public double MIC
        {
            get { return _MIC; }
            set { _MIC = value; }
        }

        public BaseHole Hole
        {
            get { return _Hole; }
            set { _Hole = value; }
        }
    }

    /// <summary>
    /// This is stored in response structure
    /// </summary>
    public class SPFiringEvent
    {
        private double _Time;
        /// <summary>
        /// Weight is in internal units; WeightInDisplayUnits converts it.
        /// </summary>
        public double Weight;
        public BaseNode Node;
        public FiringEventType EventType;
        /// <summary>
        /// DeckTop, DeckBottom and DeckPos are stored as given; nothing here reads them.
        /// </summary>
        public int DeckTop, DeckBottom, DeckPos;
        public T3DVector DeckLoc;

        /// <summary>
        /// Only the event type and time are set; Node, Weight and the deck fields are left for the
        /// caller to fill in.
        /// </summary>
        public SPFiringEvent(FiringEventType eventType, double time)
        {
            EventType = eventType;
            _Time = time;
        }

        public double Time
        {
            get { return _Time; }
            set { _Time = value; }
        }
        /// <summary>
        /// Exposes the event type as its integer enum value.
        /// </summary>
        public int Event { get { return (int)EventType; } }

        /// <summary>
        /// Converts Weight through UnitsMgr using the DeckWeight unit type.
        /// </summary>
        public double WeightInDisplayUnits { get { return UnitsMgr.Convert(Weight, UnitType.DeckWeight); } }

        /// <summary>
        /// Formats as the ID, the event type and the time with no decimals. An SPHole shows its
        /// HoleID, and any other node uses GetID. A null Node throws at GetID.
        /// </summary>
        public override string ToString()
        {
            string id = Node is SPHole ? (Node as SPHole).HoleID : Node.GetID();
            return id + ": " + EventType.ToString() + ": " + Time.ToString("f0");
        }
    }

    /// <summary>
    /// A container exposing its event list directly, so callers add and remove events on the list
    /// itself.
    /// </summary>
    public class SPFiringEvents
    {
        List<SPFiringEvent> _Events = new List<SPFiringEvent>();

        public List<SPFiringEvent> Events
        {
            get { return _Events; }
        }
    }

}
