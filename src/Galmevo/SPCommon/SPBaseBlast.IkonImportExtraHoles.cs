/*
 * Part of SPBaseBlast that applies logger upload records flagged as extra holes or extra dets to
 * the blast plan, plus some helpers for reporting and for the maximum instantaneous charge. For
 * each uploaded det record, the two Process methods return true when they have handled the record
 * and false so the caller can try other handling. Each writes a note into the record, and they use
 * ref parameters to pass the current hole from one record to the next. Holes renamed with a
 * version suffix are stored in two parallel lists. ReconcileExtraHolesForImportIkonData later uses
 * those lists to restore the original IDs once the user has confirmed deleting harness holes or
 * dets that the upload does not back up. CalculateMIC stands apart from this: it sweeps
 * time-sorted charge start and vibration-end events and keeps a running weight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C5;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.RMLibrary;
using QuateLio;
using Calnoza.Utils;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    public abstract partial class SPBaseBlast : BaseEntityOwner, INodeOwner, IHoleOwner, IScalePrint, IResourceOwner,
        IHoleVisibilityOwner
    {
        #region Methods

        /// <summary>
        /// Returns true for every record that matches the outer extra-hole test, whether or not a
        /// hole was added, and false otherwise. It attaches the det either to an existing extra
        /// hole, to currentHole, or to a newly created hole. After a det is attached, currentHole
        /// is updated so the following dets of the same hole land at the lookup near the top.
        /// Renamed hole IDs are appended to OriginalId and ExtraHoles at the same index.
        /// </summary>
        private bool ProcessExtraHoleForImportIkonData(IWin32Window owner, IEBSDataHolder leadin, bool copyTimes,
            ref IkonDetUpData detData, ref BaseHole extraHole, ref BaseHole currentHole, BaseHole lastHole, int idet,
            bool firstInhole, ref List<BaseHole> ExtraHoles, ref List<string> OriginalId)
        {
            if (detData.Flag == IkonFlag.ExtraHole || detData.ExtraFlag == ExpandedIkonFlag.ExtraDeletedHole ||
                detData.IsPartOfExtraHole)
            {
                // Only records that pass the outer test through IsPartOfExtraHole can reach this
                // check, because the Flag here is ExtraDeletedHole and not ExtraHole. These
                // records are consumed with a note and no hole is added.
                if (detData.Flag == IkonFlag.ExtraDeletedHole && detData.ExtraFlag != ExpandedIkonFlag.ExtraDeletedHole)
                {
                    detData.Notes = StrResources.stExtraDeletedDetSkipped;
                    return true;
                }

                // A null result sends the code to the creation branch below. A non-null hole goes
                // to the update branch at the end.
                extraHole = ExtraHoleExists(leadin.UploadedData, idet);
                InitiationPoint newInPoint = null;

                // Strips a trailing version suffix from the current hole's ID, so "B7_2" compares
                // as "B7". The suffix is removed only when the last underscore is past index 0, so
                // "_5" and IDs with no underscore stay whole.
                var extraHoleId = currentHole?.HoleID;
                var lastVersionPosition = extraHoleId?.LastIndexOf("_") ?? -1;
                if (lastVersionPosition > 0)
                {
                    extraHoleId = extraHoleId.Substring(0, lastVersionPosition);
                }

                // When the record's hole string matches the unversioned ID of the hole just
                // processed, the det joins that hole instead of creating another.
                if (extraHole == null && string.Equals(detData.HoleString, extraHoleId))
                {
                    extraHole = currentHole;
                }

                if (extraHole == null)
                {
                    string origId = null;
                    // Stays empty unless one of the two branches below sets it; in that case
                    // AddExtraIkonHole receives an empty ID.
                    string holeID = "";
                    // The versioned-ID search runs only for Format 2 records with a hole string
                    // whose UniqueHoleId does not start with "@".
                    if (!string.IsNullOrWhiteSpace(detData.HoleString) && !detData.UniqueHoleId.StartsWith("@") &&
                        detData.Format == 2)
                    {
                        holeID = IkonHoleId(detData.HoleString);
                        origId = holeID;
                        // Bumps the version until no blast hole has the ID. For example, "B7"
                        // taken gives "B7_1"; if "B7_1" is also taken, the numeric suffix 1
                        // becomes 2 and gives "B7_2".
                        while (FindHoleByIDIkon1(holeID) !=
                               null) // while hole with fuinded id is a current blast holes
                        {
                            lastVersionPosition = holeID.LastIndexOf("_");
                            if (lastVersionPosition == -1)
                            {
                                holeID += "_1";
                            }
                            else
                            {
                                // When the text after the last underscore is not an integer, as in
                                // "R3_A", no free ID is derived. The record is consumed with a
                                // note and no hole is added.
                                if (int.TryParse(holeID.Substring(lastVersionPosition + 1), out var versionIndex))
                                {
                                    holeID = holeID.Substring(0, lastVersionPosition + 1) + (versionIndex + 1);
                                }
                                else
                                {
                                    detData.Notes = StrResources.stCantAddExtraHoleBadId;
                                    return true;
                                }
                            }
                        }
                    }

                    // For IKON_LOGGER_II uploads, the raw hole string replaces any versioned ID
                    // computed above.
                    if (!string.IsNullOrWhiteSpace(detData.HoleString) &&
                        leadin.LoggerType == CDDefinitions.EBSLoggerType.IKON_LOGGER_II)
                    {
                        holeID = detData.HoleString;
                    }

                    // The returned hole may be null. newInPoint is its out parameter and can also
                    // be null, so both are checked separately below.
                    extraHole = AddExtraIkonHole(owner, detData.DetNum, lastHole, holeID, out newInPoint, !firstInhole,
                        false);
                    if (extraHole == null)
                    {
                        detData.Notes = StrResources.stCantAddExtraHole;
                    }
                    else
                    {
                        // origId is set only when the Format 2 branch ran. Adding to both lists
                        // together keeps them index-aligned, which
                        // ReconcileExtraHolesForImportIkonData relies on when it restores IDs.
                        if (!string.IsNullOrEmpty(origId))
                        {
                            OriginalId.Add(origId);
                            ExtraHoles.Add(extraHole);
                        }

                        if (newInPoint != null)
                        {
                            newInPoint.SetIkonData(detData.DetID, detData.DetStatus, detData.DetStatus2,
                                leadin.Programmed, leadin.Format, (int) detData.Flag, leadin.LoggerType,
                                detData.IsPartOfExtraHole, detData?.LoggerIIDetStatus, detData?.LoggerIIDetFlags,
                                detData?.LoggerIIDetTestResult, detData?.LoggerIIDetExtraHole,
                                detData?.LoggerIIDetDeletedHole, detData?.BoosterID, detData?.DrxID);
                            // With copyTimes set, the logged delay becomes the det's program time
                            // and the hole horizon is set to manual 0. Otherwise horizons are
                            // recomputed, and FirstIkonTime is used only when it is below
                            // MAX_FIRING_TIME. Either way the det is marked AutoTime.
                            if (copyTimes) // copy current delays to in-hole timing?
                            {
                                newInPoint.ProgramTime = detData.Delay;
                                newInPoint.AutoTime = true;
                                extraHole.SetHorizonToManual(0);
                            }
                            else
                            {
                                extraHole.SetInitPointHorizons();
                                if (extraHole.FirstIkonTime(newInPoint.Horizon) < BaseNode.MAX_FIRING_TIME)
                                {
                                    newInPoint.ProgramTime = extraHole.FirstIkonTime(newInPoint.Horizon);
                                }

                                newInPoint.AutoTime = true;
                            }

                            extraHole.CalcInholeTiming();
                        }

                        // DetNum 1 is reported as a new extra hole and any other number as an
                        // extra det on that hole; both notes carry the hole's final ID.
                        if (detData.DetNum == 1)
                        {
                            detData.Notes = string.Format(StrResources.stAddedExtraHole, extraHole.HoleID);
                        }
                        else
                        {
                            detData.Notes = string.Format(StrResources.stExtraDetAdded, extraHole.HoleID);
                        }

                        // Bits are ORed into LoggingException, so flags set by earlier records on
                        // the same hole stay set. SetupError and LoggerIIError both map to the
                        // same bit.
                        extraHole.LoggingException |= LOGGINGEXCEPTION_MISSINGHOLE;
                        if (detData.Flag == IkonFlag.NoStatus)
                        {
                            extraHole.LoggingException |= LOGGINGEXCEPTION_MISSINGSTATUS;
                        }

                        if (detData.Flag == IkonFlag.SetupError)
                        {
                            extraHole.LoggingException |= LOGGINGEXCEPTION_MISSINGLOGGERIISTATUS;
                        }

                        if (detData.Flag == IkonFlag.LoggerIIError)
                        {
                            extraHole.LoggingException |= LOGGINGEXCEPTION_MISSINGLOGGERIISTATUS;
                        }

                        if (detData.Flag == IkonFlag.ExtraDeletedHole)
                        {
                            extraHole.LoggingException |= LOGGINGEXCEPTION_EXTRADELETEDHOLE;
                        }

                        currentHole = extraHole;
                        extraHole.CalcInholeTiming();
                    }

                    return true;
                }
                else
                {
                    // Same Format 2 rule as the creation branch, except that the "@" test here is
                    // made on HoleString. Versions are stripped from both sides, so "B7_1" and
                    // "B7_3" count as the same hole and need no rename.
                    if (!string.IsNullOrWhiteSpace(detData.HoleString) && !detData.HoleString.StartsWith("@") &&
                        detData.Format == 2)
                    {
                        var newHoleId = HoleIdWithoutVersion(IkonHoleId(detData.HoleString));
                        var currHoleId = HoleIdWithoutVersion(extraHole.HoleID);
                        if (newHoleId != currHoleId)
                        {
                            // Same version bump as above, with one difference: a suffix that is
                            // not numeric gets "_1" appended ("R3_A" becomes "R3_A_1") instead of
                            // ending the record.
                            while (FindHoleByIDIkon1(newHoleId) !=
                                   null) // while hole with fuinded id is a current blast holes
                            {
                                lastVersionPosition = newHoleId.LastIndexOf("_");
                                if (lastVersionPosition == -1)
                                {
                                    newHoleId += "_1";
                                }
                                else
                                {
                                    if (int.TryParse(newHoleId.Substring(lastVersionPosition + 1),
                                        out var versionIndex))
                                    {
                                        newHoleId = newHoleId.Substring(0, lastVersionPosition + 1) + (versionIndex + 1);
                                    }
                                    else
                                    {
                                        newHoleId += "_1";
                                    }
                                }
                            }

                            extraHole.HoleID = newHoleId;
                        }
                    }

                    // A det that the hole already has under this ID is updated in place. Otherwise
                    // a det is added to the existing extra hole through AddExtraIkonHole, whose
                    // return value is not used there.
                    newInPoint = extraHole.Loading.GetIkonDetById(detData.DetID);
                    if (newInPoint != null)
                    {
                        newInPoint.SetIkonData(detData.DetID, detData.DetStatus, detData.DetStatus2, leadin.Programmed,
                            leadin.Format, (int) detData.Flag, leadin.LoggerType, detData.IsPartOfExtraHole,
                            detData?.LoggerIIDetStatus, detData?.LoggerIIDetFlags, detData?.LoggerIIDetTestResult,
                            detData?.LoggerIIDetExtraHole, detData?.LoggerIIDetDeletedHole, detData?.BoosterID, detData?.DrxID);
                        // Unlike the other two paths, when copyTimes is off this path leaves the
                        // det's timing untouched apart from the CalcInholeTiming call.
                        if (copyTimes) // copy current delays to in-hole timing?
                        {
                            newInPoint.ProgramTime = detData.Delay;
                            newInPoint.AutoTime = true;
                            extraHole.SetHorizonToManual(0);
                        }

                        extraHole.CalcInholeTiming();
                        if (detData.DetNum == 1)
                        {
                            detData.Notes = string.Format(StrResources.stAddedExtraHole, extraHole.HoleID);
                        }
                        else
                        {
                            detData.Notes = string.Format(StrResources.stExtraDetAdded, extraHole.HoleID);
                        }

                        extraHole.LoggingException |= LOGGINGEXCEPTION_MISSINGHOLE;
                        if (detData.Flag == IkonFlag.NoStatus)
                        {
                            extraHole.LoggingException |= LOGGINGEXCEPTION_MISSINGSTATUS;
                        }

                        if (detData.Flag == IkonFlag.SetupError)
                        {
                            extraHole.LoggingException |= LOGGINGEXCEPTION_MISSINGLOGGERIISTATUS;
                        }

                        if (detData.Flag == IkonFlag.LoggerIIError)
                        {
                            extraHole.LoggingException |= LOGGINGEXCEPTION_MISSINGLOGGERIISTATUS;
                        }

                        if (detData.Flag == IkonFlag.ExtraDeletedHole)
                        {
                            extraHole.LoggingException |= LOGGINGEXCEPTION_EXTRADELETEDHOLE;
                        }
                    }
                    else
                    {
                        // Passing extraHole and an empty ID adds a det to the hole that already
                        // exists; only the out newInPoint is used.
                        AddExtraIkonHole(owner, detData.DetNum, extraHole, "", out newInPoint, true, false);
                        if (newInPoint != null)
                        {
                            newInPoint.SetIkonData(detData.DetID, detData.DetStatus, detData.DetStatus2,
                                leadin.Programmed, leadin.Format, (int) detData.Flag, leadin.LoggerType,
                                detData.IsPartOfExtraHole, detData?.LoggerIIDetStatus, detData?.LoggerIIDetFlags,
                                detData?.LoggerIIDetTestResult, detData?.LoggerIIDetExtraHole,
                                detData?.LoggerIIDetDeletedHole, detData?.BoosterID, detData?.DrxID);
                            if (copyTimes) // copy current delays to in-hole timing?
                            {
                                newInPoint.ProgramTime = detData.Delay;
                                newInPoint.AutoTime = true;
                                extraHole.SetHorizonToManual(0);
                            }
                            else
                            {
                                extraHole.SetInitPointHorizons();
                                if (extraHole.FirstIkonTime(newInPoint.Horizon) < BaseNode.MAX_FIRING_TIME)
                                {
                                    newInPoint.ProgramTime = extraHole.FirstIkonTime(newInPoint.Horizon);
                                }

                                newInPoint.AutoTime = true;
                            }

                            extraHole.CalcInholeTiming();
                        }

                        if (detData.DetNum == 1)
                        {
                            detData.Notes = string.Format(StrResources.stAddedExtraHole, extraHole.HoleID);
                        }
                        else
                        {
                            detData.Notes = string.Format(StrResources.stExtraDetAdded, extraHole.HoleID);
                        }

                        extraHole.LoggingException |= LOGGINGEXCEPTION_MISSINGHOLE;
                        if (detData.Flag == IkonFlag.NoStatus)
                        {
                            extraHole.LoggingException |= LOGGINGEXCEPTION_MISSINGSTATUS;
                        }

                        if (detData.Flag == IkonFlag.SetupError)
                        {
                            extraHole.LoggingException |= LOGGINGEXCEPTION_MISSINGLOGGERIISTATUS;
                        }

                        if (detData.Flag == IkonFlag.LoggerIIError)
                        {
                            extraHole.LoggingException |= LOGGINGEXCEPTION_MISSINGLOGGERIISTATUS;
                        }
                    }

                    // Both sub-branches end here, so the hole becomes currentHole and its in-hole
                    // timing is recalculated even when no det could be added.
                    currentHole = extraHole;
                    extraHole.CalcInholeTiming();
                    return true;
                }
            }

            // The record is not an extra-hole record; the caller handles it elsewhere.
            return false;
        }

        /// <summary>
        /// Returns true for every record flagged as an extra det, and nextra is counted even when
        /// Hole is null and nothing is changed. A det already in Hole, found by ID or by DetNum,
        /// has its status and, if asked, its delay updated. A det not in Hole is added at a
        /// computed position, unless Dethole shows it already sits in another plan hole.
        /// </summary>
        private bool ProcessExtraDetForImportIkonData(IEBSDataHolder leadin, bool copyTimes, ref IkonDetUpData detData,
            ref BaseHole currentHole, int idet, bool firstInhole, ref BaseHole Hole, ref int nextra, BaseHole Dethole,
            int lastPos)
        {
            if (detData.Flag == IkonFlag.ExtraDet || detData.ExtraFlag == ExpandedIkonFlag.ExtraDet)
            {
                nextra++;

                if (Hole != null)
                {
                    InitiationPoint extraDet = Hole.Loading.GetIkonDetById(detData.DetID);
                    // The DetNum lookup is used only for ExtraFlag records, and only when the
                    // number of uploaded dets for this hole equals the plan's init point count, so
                    // positions can be matched one to one.
                    if (extraDet == null && detData.ExtraFlag == ExpandedIkonFlag.ExtraDet &&
                        DetCountInList(leadin.UploadedData, idet) == Hole.Loading.InitPoints.Count)
                    {
                        extraDet = Hole.Loading.ContainsIkonDet(detData.DetNum);
                    }

                    if (extraDet != null) // already on plan?
                    {
                        // With an undefined ID, the status and note are left as they are, but the
                        // exception bits below are still ORed in.
                        if (detData.DetID != ISResource.EBS_UNDEF_ID)
                        {
                            extraDet.SetIkonData(detData.DetID, detData.DetStatus, detData.DetStatus2,
                                leadin.Programmed, leadin.Format, (int) detData.Flag, leadin.LoggerType,
                                detData.IsPartOfExtraHole, detData?.LoggerIIDetStatus, detData?.LoggerIIDetFlags,
                                detData?.LoggerIIDetTestResult, detData?.LoggerIIDetExtraHole,
                                detData?.LoggerIIDetDeletedHole, detData?.BoosterID, detData?.DrxID);
                            if (copyTimes && extraDet.ProgramTime != detData.Delay) // copy current delays to in-hole timing?
                            {
                                detData.Notes = string.Format(StrResources.stUpdatedDet, Hole.HoleID);
                                // AutoTime is saved before ProgramTime is assigned and written
                                // back afterwards, so the det keeps its earlier auto or manual
                                // state.
                                bool wasAuto = extraDet.AutoTime;
                                extraDet.ProgramTime = detData.Delay;
                                extraDet.AutoTime = wasAuto;
                            }
                            else
                            {
                                detData.Notes = string.Format(StrResources.stUpdatedDetStatus, Hole.HoleID);
                            }
                        }

                        Hole.LoggingException |= LOGGINGEXCEPTION_MISSINGDET;
                        if (detData.Flag == IkonFlag.NoStatus)
                        {
                            Hole.LoggingException |= LOGGINGEXCEPTION_MISSINGSTATUS;
                        }

                        if (detData.Flag == IkonFlag.SetupError)
                        {
                            Hole.LoggingException |= LOGGINGEXCEPTION_MISSINGLOGGERIISTATUS;
                        }

                        if (detData.Flag == IkonFlag.LoggerIIError)
                        {
                            Hole.LoggingException |= LOGGINGEXCEPTION_MISSINGLOGGERIISTATUS;
                        }

                        Hole.CalcInholeTiming();
                        currentHole = Hole;
                    }
                    else
                    {
                        // A zero ID is rejected only for records without the expanded ExtraDet
                        // flag.
                        if (detData.DetID == 0 && detData.ExtraFlag != ExpandedIkonFlag.ExtraDet)
                        {
                            detData.Notes = StrResources.stInvlDetId;
                        }
                        else if (Dethole == null) // Existing det on plan?
                        {
                            if (Hole == null && detData.HoleID == 0 &&
                                currentHole != null) // if old logger didn't log hole id, use last hole
                            {
                                Hole = currentHole;
                            }

                            if (Hole == null) // no matching hole on harness
                            {
                                detData.Notes = string.Format(StrResources.stNoHoleMatchingDet, detData.HoleString);
                            }
                            else
                            {
                                // Works out where the new det goes. A DetNum past the hole's
                                // current count becomes 0. A DetNum of 0 becomes 1 for the first
                                // det in a hole and lastPos + 1 otherwise; for example, lastPos 2
                                // gives 3. That value is also written back into the record.
                                int newPos = detData.DetNum;
                                if (newPos > Hole.Loading.InitPoints.Count)
                                {
                                    newPos = 0;
                                }

                                if (detData.DetNum == 0)
                                {
                                    if (firstInhole)
                                    {
                                        newPos = 1;
                                    }
                                    else
                                    {
                                        newPos = lastPos + 1;
                                    }

                                    detData.DetNum = newPos;
                                }

                                // add to end of in-hole sequence
                                InitiationPoint newInPoint = AddExtraIkonDet(Hole, newPos);
                                if (newInPoint == null)
                                {
                                    detData.Notes = StrResources.stCantAddExtraDet;
                                }
                                else
                                {
                                    newInPoint.SetIkonData(detData.DetID, detData.DetStatus, detData.DetStatus2,
                                        leadin.Programmed, leadin.Format, (int) detData.Flag, leadin.LoggerType,
                                        detData.IsPartOfExtraHole, detData?.LoggerIIDetStatus, detData?.LoggerIIDetFlags,
                                        detData?.LoggerIIDetTestResult, detData?.LoggerIIDetExtraHole,
                                        detData?.LoggerIIDetDeletedHole, detData?.BoosterID, detData?.DrxID);
                                    if (copyTimes) // copy current delays to in-hole timing?
                                    {
                                        newInPoint.ProgramTime = detData.Delay;
                                        newInPoint.AutoTime = true;
                                    }
                                    else
                                    {
                                        Hole.SetInitPointHorizons();
                                        if (Hole.FirstIkonTime(newInPoint.Horizon) < BaseNode.MAX_FIRING_TIME)
                                        {
                                            newInPoint.ProgramTime = Hole.FirstIkonTime(newInPoint.Horizon);
                                        }

                                        newInPoint.AutoTime = true;
                                    }

                                    Hole.CalcInholeTiming();
                                    Hole.LoggingException |= LOGGINGEXCEPTION_MISSINGDET;
                                    detData.Notes = string.Format(StrResources.stAddedExtraDet, Hole.HoleID);
                                }

                                // These bits are ORed in even when AddExtraIkonDet returned null;
                                // only the MISSINGDET bit and the note depend on success.
                                if (detData.Flag == IkonFlag.ExtraDeletedHole)
                                {
                                    Hole.LoggingException |= LOGGINGEXCEPTION_EXTRADELETEDHOLE;
                                }

                                if (detData.Flag == IkonFlag.NoStatus)
                                {
                                    Hole.LoggingException |= LOGGINGEXCEPTION_MISSINGSTATUS;
                                }

                                if (detData.Flag == IkonFlag.SetupError)
                                {
                                    Hole.LoggingException |= LOGGINGEXCEPTION_MISSINGLOGGERIISTATUS;
                                }

                                if (detData.Flag == IkonFlag.LoggerIIError)
                                {
                                    Hole.LoggingException |= LOGGINGEXCEPTION_MISSINGLOGGERIISTATUS;
                                }
                            }
                        }
                        else
                        {
                            // Dethole is the plan hole where this det already exists, so nothing
                            // is added and the note names that hole.
                            detData.Notes = string.Format(StrResources.stAlreadyOnPlan, Dethole.HoleID);
                        }
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs after all records have been processed. It offers to delete harness holes and extra
        /// dets that the upload does not confirm, prompting once per hole or det with No as the
        /// default. Dets are deleted at the end of each hole's pass, and holes after every hole has
        /// been visited. For each deleted hole that matches an entry in originalId, the ID of the
        /// extra hole at the same index is set back to that original, e.g. "B7_1" back to "B7".
        /// </summary>
        private void ReconcileExtraHolesForImportIkonData(IEBSDataHolder leadin, ref List<BaseHole> extraHoles,
            ref List<string> originalId)
        {
            List<BaseHole> holesToDel = new List<BaseHole>();
            // The harness node list is copied with ToList before any deletion so that deleting
            // does not change the sequence being looped over.
            List<BaseHole> harnessNodes = leadin.HarnessNodes().OfType<BaseHole>().ToList();
            foreach (BaseHole harnessHole in harnessNodes)
            {
                List<InitiationPoint> DetsToDel = new List<InitiationPoint>();
                bool skipConfirm = false;
                bool toBeDeleted = false;
                // Only holes with the MISSINGHOLE bit are offered for whole-hole deletion.
                if ((harnessHole.LoggingException & LOGGINGEXCEPTION_MISSINGHOLE) != 0)
                {
                    foreach (InitiationPoint detOnPlan in harnessHole.Loading.InitPoints)
                    {
                        if (detOnPlan.Selector.IsEBS() && detOnPlan.IkonID != ISResource.EBS_UNDEF_ID)
                        {
                            // toBeDeleted becomes true when an uploaded extra-hole record has the
                            // same det ID as a plan det whose IkonFlag is 0x21 or that is part of
                            // an extra hole. A true value suppresses the deletion prompt for this
                            // hole. The break leaves only the upload loop, so later plan dets are
                            // still checked but cannot clear the value.
                            if (detOnPlan.IkonFlag == 0x21 || detOnPlan.IsPartOfExtraHole)
                            {
                                foreach (var uploadedDet in leadin.UploadedData)
                                {
                                    if (uploadedDet.Flag == IkonFlag.ExtraHole || uploadedDet.IsPartOfExtraHole)
                                    {
                                        if (uploadedDet.DetID == detOnPlan.IkonID)
                                        {
                                            toBeDeleted = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Holes with the MISSINGSTATUS bit are never offered for deletion. When the
                    // user answers Yes, skipConfirm skips the per-det prompts for this hole, since
                    // the whole hole is going.
                    if (!toBeDeleted && !holesToDel.Contains(harnessHole) &&
                        (harnessHole.LoggingException & LOGGINGEXCEPTION_MISSINGSTATUS) == 0 &&
                        MessageBox.Show(string.Format(StrResources.stDelHarnessExtraHole, harnessHole.HoleID),
                            StrResources.stDelHarnessExtraCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        skipConfirm = true;
                        holesToDel.Add(harnessHole);
                    }
                }

                if (!skipConfirm)
                {
                    foreach (InitiationPoint detOnPlan in harnessHole.Loading.InitPoints)
                    {
                        if (detOnPlan.Selector.IsEBS() && detOnPlan.IkonID != ISResource.EBS_UNDEF_ID)
                        {
                            // Each plan det flagged ExtraDet or ExtraHole is checked on its own,
                            // which is why toBeDeleted is reset here. A Yes answer queues the det
                            // when no uploaded ExtraDet or ExtraHole record carries its ID.
                            if (detOnPlan.IkonFlag == (int) IkonFlag.ExtraDet || detOnPlan.IkonFlag == (int) IkonFlag.ExtraHole)
                            {
                                toBeDeleted = false;
                                foreach (IkonDetUpData uploadedDet in leadin.UploadedData)
                                {
                                    if (uploadedDet.Flag == IkonFlag.ExtraDet || uploadedDet.Flag == IkonFlag.ExtraHole)
                                    {
                                        if (uploadedDet.DetID == detOnPlan.IkonID)
                                        {
                                            toBeDeleted = true;
                                            break;
                                        }
                                    }
                                }

                                if (!toBeDeleted)
                                {
                                    if (MessageBox.Show(string.Format(StrResources.stDelHarnessExtra,
                                            harnessHole.HoleID, detOnPlan.IkonID), StrResources.stDelHarnessExtraCaption,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==
                                        DialogResult.Yes)
                                    {
                                        DetsToDel.Add(detOnPlan);
                                    }
                                }
                            }
                        }
                    }
                }

                // Dets are deleted after the InitPoints loop has finished, not while it runs, and
                // the hole is invalidated with a Delete undo type for each removed det.
                foreach (InitiationPoint det in DetsToDel)
                {
                    harnessHole.Loading.DeleteInitPt(det);
                    harnessHole.Invalidate(UndoOperation.UndoOperationType.Delete);
                }

                DetsToDel.Clear();
            }

            foreach (BaseHole hole in holesToDel)
            {
                // The hole is removed from the harness before being deleted. Its ID is read after
                // Delete to find any matching original ID.
                hole.RemoveFromHarness();
                hole.Delete(true, false);
                var originalIndex = originalId.IndexOf(hole.HoleID);
                if (originalIndex > -1)
                {
                    // The index is valid because originalId and extraHoles were always appended
                    // together, and it restores the original ID to the renamed extra hole.
                    extraHoles[originalIndex].HoleID = originalId[originalIndex];
                }
            }
        }

        /// <summary>
        /// Builds a one-line summary of every uploaded record whose hole string equals holeID,
        /// sorted by DetNum. The prefix says whether any of them is an extra-hole record. Each det
        /// ID is printed as 8 uppercase hex digits, so 26 becomes "0000001A". The trailing space is
        /// trimmed before the string is returned.
        /// </summary>
        private object GetMismatchUploadedHoleDescription(string holeID, List<IkonDetUpData> uploadedData)
        {
            var holes = uploadedData.Where(x => x.HoleString == holeID);
            var extraHolesUpload = holes.Where(x => x.IsPartOfExtraHole || x.Flag == IkonFlag.ExtraHole || x.ExtraFlag == ExpandedIkonFlag.ExtraDeletedHole).ToList();
            string description = $"Extra Hole: {(extraHolesUpload.Any() ? "True" : "False")} -> ";
            foreach (var item in holes.OrderBy(x => x.DetNum))
            {
                description += "{" + $"DetID: {item.DetID.ToString("X8")}, Det#: {item.DetNum}, Flag: {SPEBSLeadin.IkonFlag(item.Flag)} " + "} ";
            }

            return description.TrimEnd();
        }

        /// <summary>
        /// Plan-side counterpart of the uploaded summary. The prefix is always "Extra Hole: True",
        /// and Det# is the 1-based position after sorting by DisplayIndex, not a value stored on
        /// the det.
        /// </summary>
        private object GetMismatchDesignHoleDescription(List<InitiationPoint> initPoints)
        {
            string description = $"Extra Hole: True -> ";
            var detNum = 1;
            foreach (var item in initPoints.OrderBy(x => x.DisplayIndex))
            {
                description += "{" + $"DetID: {item.IkonID.ToString("X8")}, Det#: {detNum}, Flag: {SPEBSLeadin.IkonFlag(item.IkonFlag)}" + "} ";
                detNum++;
            }

            return description.TrimEnd();
        }

        /// <summary>
        /// Looks for the det by DetNum first and then by ID. A det that is found gets the logger
        /// fields copied onto it, but not the delay or the SetIkonData status.
        /// </summary>
        private static void SetMissingDetData(IkonDetUpData detData, BaseHole Hole)
        {
            // configured det doesn't match det at same position;
            // just provide warning and look for det anywhere in harness
            InitiationPoint theDet = Hole.Loading.ContainsIkonDet(detData.DetNum);
            if (theDet.IsNull())
            {
                theDet = Hole.Loading.GetIkonDetById(detData.DetID);
            }

            // True only when the Logger II flags exist, the record's flag is ExtraDeletedHole and
            // the Extra flag is set. In that case the det is still updated, but the note reports
            // no det in the hole.
            bool hasExtraFlag = detData.LoggerIIDetFlags.IsNotNull() && detData.Flag == IkonFlag.ExtraDeletedHole && detData.LoggerIIDetFlags.Extra;

            if (theDet != null)
            {
                theDet.IkonID = detData.DetID;
                theDet.IkonFlag = (int)detData.Flag;
                theDet.IsPartOfExtraHole = detData.IsPartOfExtraHole;
                theDet.LoggerType = detData.LoggerType;
                theDet.LoggerIIDetStatus = detData.LoggerIIDetStatus;
                theDet.LoggerIIDetFlags = detData.LoggerIIDetFlags;
                theDet.LoggerIIDetTestResult = detData.LoggerIIDetTestResult;
                theDet.LoggerIIDetExtraHole = detData.LoggerIIDetExtraHole;
                theDet.LoggerIIDetDeletedHole = detData.LoggerIIDetDeletedHole;
                detData.Notes = !hasExtraFlag
                    ? string.Format(StrResources.stUpdatedDetStatus, Hole.HoleID)
                    : string.Format(StrResources.stNoDetInHole, Hole.HoleID);
            }
            else
            {
                detData.Notes = string.Format(StrResources.stNoDetInHole, Hole.HoleID);
            }
        }

        /// <summary>
        /// Maps one logger flag to one exception bit, ORed into the hole. Deleted and UnknownError
        /// both set the drilled-hole bit. Any other flag throws, so callers must pass only these
        /// six.
        /// </summary>
        private static void AddLoggingIIException(IkonDetUpData detData, BaseHole Hole)
        {
            switch (detData.Flag)
            {
                case IkonFlag.NoStatus:
                    Hole.LoggingException |= LOGGINGEXCEPTION_MISSINGSTATUS;
                    break;
                case IkonFlag.Nonelectric:
                    Hole.LoggingException |= LOGGINGEXCEPTION_NONEXHOLE;
                    break;
                case IkonFlag.Detonated:
                    Hole.LoggingException |= LOGGINGEXCEPTION_DETONATEDHOLE;
                    break;
                case IkonFlag.Deleted:
                    Hole.LoggingException |= LOGGINGEXCEPTION_DRILLEDHOLE;
                    break;
                case IkonFlag.ExtraDeletedHole:
                    Hole.LoggingException |= LOGGINGEXCEPTION_EXTRADELETEDHOLE;
                    break;
                case IkonFlag.UnknownError:
                    Hole.LoggingException |= LOGGINGEXCEPTION_DRILLEDHOLE;
                    break;
                default:
                    throw new Exception("No valid logger II missing detonator flag found");
            }
        }

        /// <summary>
        /// Returns value with every bit of mask cleared, which equals value AND NOT mask. For
        /// example, value 0b1011 and mask 0b0011 give 0b1011 XOR 0b0011 = 0b1000.
        /// </summary>
        private int ClearBit(int value, int mask)
        {
            return value ^ (value & mask);
        }

        #endregion Methods

        /// <summary>
        /// Computes the largest total charge weight whose vibration windows overlap at one moment.
        /// Each timed charge adds a start event and a vibration-end event carrying the same weight.
        /// The events are sorted by time and summed in order.
        /// </summary>
        public double CalculateMIC(double VibEnvTime = 8)
        {
            double MIC = -1;
            //2023.8.20 For a 60Hz power supply, the total vibration envelope can last for 8.33 ms (approximately 8 ms).
            //This vibration envelope begins as cap priming with downhole velocity, and ends as all dynamite around the cap has vibrated to such a low velocity (often submicron per second) to be considered negligible.
            if (VibEnvTime > 1) //ignore simulated vib
            {
                // An envelope over 1 is shortened by 0.002, and each end event is then placed
                // 0.001 after that, so with the default 8 a charge at time t ends at t + 7.999.
                VibEnvTime -= 0.002;
            }

            List<SPFiringEvent> EventSeries = new List<SPFiringEvent>();
            EventSeries.Clear();
            foreach (BaseNode node in Nodes)
            {
                if ((node is BaseHole) && (node.HasInHoleFiringEvent()))
                {
                    BaseHole h = node as BaseHole;
                    for (int i = 0; i < h.Charges.Length; i++)
                    {
                        SPFiringEvent mic_event = null;
                        if (h.Charges[i].EBS)
                        {
                            // An EBS charge with no mean time of its own falls back to the hole's
                            // mean time. A charge that is not EBS counts only when its own time is
                            // between 0 and 9000000 and the hole's mean time is not negative.
                            if (h.Charges[i].MeanTime >= 0)
                            {
                                mic_event = new SPFiringEvent(FiringEventType.DeckBang, h.Charges[i].MeanTime);
                            }
                            else if (h.MeanTime >= 0)
                            {
                                mic_event = new SPFiringEvent(FiringEventType.DeckBang, h.MeanTime);
                            }
                        }
                        else
                        {
                            if (h.Charges[i].MeanTime >= 0 && h.Charges[i].MeanTime < 9000000 && h.MeanTime >= 0)
                            {
                                mic_event = new SPFiringEvent(FiringEventType.DeckBang, h.Charges[i].MeanTime);
                            }
                        }

                        if (mic_event != null)
                        {
                            mic_event.Node = node;
                            // The start and end events use the same converted weight, so each
                            // charge's contribution is removed exactly at its end event.
                            mic_event.Weight = h.Charges[i].ExplWeight.Convert(UnitType.ProductWeight);
                            EventSeries.Add(mic_event);
                            SPFiringEvent vib_event =
                                new SPFiringEvent(FiringEventType.VibrationEnd, mic_event.Time + VibEnvTime + 0.001);
                            vib_event.Node = node;
                            vib_event.Weight = h.Charges[i].ExplWeight.Convert(UnitType.ProductWeight);
                            EventSeries.Add(vib_event);
                        }
                    }
                }
            }

            EventSeries.Sort(new DynamicComparer<SPFiringEvent>("Time ASC"));
            // With no events the result is 0, not the -1 starting value of MIC.
            if (EventSeries.Count == 0)
            {
                return 0;
            }

            double current = 0;
            foreach (SPFiringEvent ev in EventSeries)
            {
                if (ev.EventType == FiringEventType.DeckBang)
                {
                    current += ev.Weight;
                }
                else
                {
                    current -= ev.Weight;
                }

                // The maximum is taken before the clamp. Example: 10 at t=0 and 10 at t=5 give 10,
                // 20, 10, 0, so the result is 20. If the second charge fires at t=8, the first one
                // has already ended at 7.999, so the result is 10.
                MIC = Math.Max(current, MIC);
                current = Math.Max(0, current);
            }

            return MIC;
        }

        public virtual void InvalidateFaceSurface()
        {
            // Marks the profile distance calculation as invalid so it is recomputed.
            Invalidate(SPInvalidationSet.INVLD_PROFILEDIST_CALC);
        }

        internal static IEnumerable<string> GetIkonIds(BaseHole hole)
        {
            // Lists the defined det IDs of the hole's EBS init points as 8-digit uppercase hex
            // strings, in the same format as the mismatch descriptions.
            return (from y in hole.InitPoints where y.EBS where y.IkonID != ISResource.EBS_UNDEF_ID select y.IkonID.ToString("X8"));
        }

        internal static IEnumerable<string> GetBoosterIds(BaseHole hole)
        {
            // Lists the non-empty booster IDs of the hole's EBS init points; init points that are
            // not EBS are skipped.
            return (from y in hole.InitPoints where y.EBS where !string.IsNullOrEmpty(y.InitPt.BoosterID) select y.InitPt.BoosterID);
        }
        internal static IEnumerable<string> GetDrxIds(BaseHole hole)
        {
            // Lists the non-empty DRX IDs of the hole's EBS init points, using the same filter as
            // the booster IDs.
            return (from y in hole.InitPoints where y.EBS where !string.IsNullOrEmpty(y.InitPt.DrxID) select y.InitPt.DrxID);
        }
    }
}
