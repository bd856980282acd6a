/*
 * These methods import one uploaded detonator record into the blast's holes. Each checks the
 * record's Flag, or for Logger II its logger type and flags, and returns false when the record is
 * not its case and true once it has handled it. A handled record gets a message in detData.Notes.
 * The callers' ref parameters are updated in place: currentHole becomes the hole touched, hole is
 * the hole matched to the record, detAnyHole is the hole that holds a det with the record's id,
 * and nextra is added to the record's det number to find a position. Extra dets without a hole id
 * either update the det found by id or get a new extra hole from AddExtraIkonHole with its Ikon
 * data and timing set. The changed holes get bits ORed into LoggingException, and most paths then
 * recalculate in-hole timing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
	public abstract partial class SPBaseBlast : BaseEntityOwner, INodeOwner, IHoleOwner, IScalePrint, IResourceOwner, IHoleVisibilityOwner
	{
        /// <summary>
        /// Handles records whose Flag is DRAN. There are three cases. An extra det with no hole id
        /// is matched by det id or gets a new extra hole. A matched hole with no det-id hole has a
        /// det found or added by number. When both holes are known, the det at the numbered
        /// position is flagged. Every path past the flag check returns true, including those that
        /// only write a failure note.
        /// </summary>
        private bool ProcessDeletedDetForImportIkonData(IWin32Window owner, IEBSDataHolder leadin, bool copyTimes, ref IkonDetUpData detData, ref BaseHole currentHole, BaseHole lastHole, ref BaseHole hole, bool firstInhole, ref int nextra, ref BaseHole detAnyHole)
        {
            // Det flagged as deleted
            if (detData.Flag != (uint)ISResource.EBSFlags.DRAN)
                return false;

            // need to find det with same id somewhere or add extra hole if it doesnt exist
            if (detData.Format == (uint)ISResource.EBSFormat.EFMT_EXTRA && detData.HoleID == (uint)ISResource.EBSFormat.EBS_NULL_ID)
            {
                // An extra det without a hole id can only be located by its det id, so a null id
                // stops here with an invalid-id note and no hole changed.
                if (detData.DetID == (uint)ISResource.EBSFormat.EBS_NULL_ID)
                {
                    detData.Notes = StrResources.stInvlDetId;
                    return true;
                }

                // detAnyHole is null when no hole holds a det with this id, so a new extra hole is
                // created after lastHole.
                if (detAnyHole == null)
                {
                    // add extra hole/det
                    InitiationPoint newDetSurf = null;
                    // The hole string is empty and no leadin is passed. firstInhole is passed
                    // negated.
                    var holeTmp = AddExtraIkonHole(owner, detData.DetNum, lastHole, "", out newDetSurf, firstInhole == false, false, null);
                    // If no hole could be created, the record keeps a failure note and currentHole
                    // is left as it was.
                    if (holeTmp == null)
                    {
                        detData.Notes = StrResources.stCantAddExtraHole;
                        return true;
                    }

                    // newDetSurf can be null even when the hole exists. In that case only the
                    // note, the exception bits and currentHole are set, and no timing is
                    // recalculated.
                    if (newDetSurf != null)
                    {
                        // Writes the record's det id and statuses, the leadin's programmed state,
                        // format and logger type, and the DRAN flag onto the new det. The Logger
                        // II, booster and DRX values are passed through with null-conditional
                        // access.
                        newDetSurf.SetIkonData(detData.DetID, detData.DetStatus, detData.DetStatus2, leadin.Programmed, leadin.Format, 
                            (int)ISResource.EBSFlags.DRAN, leadin.LoggerType, detData.IsPartOfExtraHole, detData?.LoggerIIDetStatus, detData?.LoggerIIDetFlags, 
                            detData?.LoggerIIDetTestResult, detData?.LoggerIIDetExtraHole, detData?.LoggerIIDetDeletedHole, detData?.BoosterID, detData?.DrxID);

                        // With copyTimes, the uploaded Delay becomes the program time and the
                        // hole's horizon is set to manual at 0. Otherwise horizons are recomputed
                        // and the hole's first Ikon time at the det's horizon is used.
                        if (copyTimes)
                        {
                            newDetSurf.ProgramTime = detData.Delay;
                            newDetSurf.AutoTime = true;
                            holeTmp.SetHorizonToManual(0);
                        }
                        else
                        {
                            holeTmp.SetInitPointHorizons();
                            // The first Ikon time is copied only when it is below MAX_FIRING_TIME.
                            // For example, a result at or above that limit leaves ProgramTime as
                            // AddExtraIkonHole set it, and AutoTime is still switched on.
                            if (holeTmp.FirstIkonTime(newDetSurf.Horizon) < BaseNode.MAX_FIRING_TIME)
                                newDetSurf.ProgramTime = holeTmp.FirstIkonTime(newDetSurf.Horizon);
                            newDetSurf.AutoTime = true;
                        }

                        // Recalculated after the det's time is set, so the in-hole timing includes
                        // the new program time.
                        holeTmp.CalcInholeTiming();
                    }

                    // A det number of 1 gives the "added extra hole" note; any other number gives
                    // the "extra det added" note. Both quote the new hole's id.
                    if (detData.DetNum == 1) detData.Notes = string.Format(StrResources.stAddedExtraHole, holeTmp.HoleID);
                    else detData.Notes = string.Format(StrResources.stExtraDetAdded, holeTmp.HoleID);
                    // The bits are ORed in, so any exception bits already on the hole are kept.
                    holeTmp.LoggingException |= (byte)ISResource.EBSLogCompare.LC_ADDED_EXTRAHOLE | (byte)ISResource.EBSLogCompare.LC_DELETED_DET;
                    // Later records see the new hole as the current one.
                    currentHole = holeTmp;
                }
                else
                {
                    // flag det as deleted
                    InitiationPoint newDet = detAnyHole.Loading.GetIkonDetById(detData.DetID);
                    // If the id is not found in detAnyHole, no note is written, but the hole's
                    // timing is still recalculated.
                    if (newDet != null)
                    {
                        newDet.SetIkonData(detData.DetID, detData.DetStatus, detData.DetStatus2, leadin.Programmed, leadin.Format, 
                            (int)ISResource.EBSFlags.DRAN, leadin.LoggerType, detData.IsPartOfExtraHole, detData?.LoggerIIDetStatus, detData?.LoggerIIDetFlags, 
                            detData?.LoggerIIDetTestResult, detData?.LoggerIIDetExtraHole, detData?.LoggerIIDetDeletedHole, detData?.BoosterID, detData?.DrxID);
                        detData.Notes = StrResources.stFlaggedDeleted;
                        detAnyHole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_DELETED_DET;
                    }
                        
                    detAnyHole.CalcInholeTiming();
                }
            }
            else
            {
                // In this case the record has a matched hole but no hole holds its det id. The det
                // is looked up by position: det number plus nextra. For example, DetNum 2 with
                // nextra 1 looks at position 3.
                if (detAnyHole == null && hole != null)
                {
                    var all_dets = hole.Loading.GetIkonDetByNum(detData.DetNum + nextra);

                    InitiationPoint newDet = null;
                    // A new det is appended at that position when nothing is there. It is also
                    // appended when the det there already carries a real IkonID and the record is
                    // not EFMT_EXTRA. Otherwise the det found is reused.
                    if (all_dets == null || (all_dets.IkonID != (uint)ISResource.EBSFormat.EBS_NULL_ID && detData.Format != (uint)ISResource.EBSFormat.EFMT_EXTRA))
                        newDet = AddExtraIkonDet(hole, (int)detData.DetNum + nextra);
                    else
                        newDet = all_dets;
                    
                    // If no det was found or added, no note is written, but the timing and the
                    // deleted bit below still apply.
                    if (newDet != null)
                    {
                        newDet.SetIkonData(detData.DetID, detData.DetStatus, detData.DetStatus2, leadin.Programmed, leadin.Format, 
                            (int)ISResource.EBSFlags.DRAN, leadin.LoggerType, detData.IsPartOfExtraHole, detData?.LoggerIIDetStatus, detData?.LoggerIIDetFlags, 
                            detData?.LoggerIIDetTestResult, detData?.LoggerIIDetExtraHole, detData?.LoggerIIDetDeletedHole, detData?.BoosterID, detData?.DrxID);
                        detData.Notes = StrResources.stFlaggedDeleted;
                    }

                    // Timing is recalculated and LC_DELETED_DET is set on the hole whether or not
                    // a det was updated. currentHole is not changed on this path.
                    hole.CalcInholeTiming();
                    hole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_DELETED_DET;
                }
                else if (hole == null)
                {
                    // No hole matches the record. The note quotes the record's hole string, and
                    // nothing else changes.
                    detData.Notes = string.Format(StrResources.stNoHoleMatchingDet, detData.HoleString);
                }
                else
                {
                    // flag det as deleted
                    InitiationPoint newDet = hole.Loading.GetIkonDetByNum(detData.DetNum + nextra);
                    // Here both hole and detAnyHole are non-null. The det is taken by its numbered
                    // position in the matched hole, not by id.
                    if (newDet != null)
                    {
                        newDet.SetIkonData(detData.DetID, detData.DetStatus, detData.DetStatus2, leadin.Programmed, leadin.Format, 
                            (int)ISResource.EBSFlags.DRAN, leadin.LoggerType, detData.IsPartOfExtraHole, detData?.LoggerIIDetStatus, detData?.LoggerIIDetFlags, 
                            detData?.LoggerIIDetTestResult, detData?.LoggerIIDetExtraHole, detData?.LoggerIIDetDeletedHole, detData?.BoosterID, detData?.DrxID);
                        detData.Notes = StrResources.stFlaggedDeleted;
                        hole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_DELETED_DET;
                    }
                    else detData.Notes = StrResources.stCantFlagDeleted;

                    // Timing is recalculated and currentHole is set even when no det was found at
                    // that position.
                    hole.CalcInholeTiming();
                    currentHole = hole;
                }
            }
            return true;
        }

        /// <summary>
        /// Handles records whose Flag is DWALK. The branch for extra dets without a hole id follows
        /// the same steps as the DRAN handler and differs in the exception bit. Records with a
        /// matched hole are only checked for an existing det, and nothing is added.
        /// </summary>
        private bool ProcessNotLoggedDetForImportIkonData(IWin32Window owner, IEBSDataHolder leadin, bool copyTimes, ref IkonDetUpData detData, ref BaseHole currentHole, BaseHole lastHole, ref BaseHole hole, bool firstInhole, ref int nextra, ref BaseHole detAnyHole)
        {
            // Det not logged in hole so 'add' to records
            if (detData.Flag != (uint)ISResource.EBSFlags.DWALK)
                return false;

            // need to find det with same id somewhere or add extra hole if it doesnt exist
            if (detData.Format == (uint)ISResource.EBSFormat.EFMT_EXTRA && detData.HoleID == (uint)ISResource.EBSFormat.EBS_NULL_ID)
            {
                // A null det id cannot be matched by id, so the record stops with an invalid-id
                // note.
                if (detData.DetID == (uint)ISResource.EBSFormat.EBS_NULL_ID)
                {
                    detData.Notes = StrResources.stInvlDetId;
                    return true;
                }

                // No hole holds this det id, so a new extra hole is created after lastHole.
                if (detAnyHole == null)
                {
                    // add extra hole/det
                    InitiationPoint newDetSurf = null;
                    // Same call as in the DRAN handler: empty hole string, negated firstInhole,
                    // and no leadin.
                    var holeTmp = AddExtraIkonHole(owner, detData.DetNum, lastHole, "", out newDetSurf, firstInhole == false, false, null);
                    // Creation failed, so only the note is set and true is returned.
                    if (holeTmp == null)
                    {
                        detData.Notes = StrResources.stCantAddExtraHole;
                        return true;
                    }

                    // The det's data and time are only set when AddExtraIkonHole returned a det.
                    if (newDetSurf != null)
                    {
                        newDetSurf.SetIkonData(detData.DetID, detData.DetStatus, detData.DetStatus2, leadin.Programmed, leadin.Format,
                            (int)ISResource.EBSFlags.DRAN, leadin.LoggerType, detData.IsPartOfExtraHole, detData?.LoggerIIDetStatus, detData?.LoggerIIDetFlags, 
                            detData?.LoggerIIDetTestResult, detData?.LoggerIIDetExtraHole, detData?.LoggerIIDetDeletedHole, detData?.BoosterID, detData?.DrxID);

                        // copyTimes chooses between the uploaded Delay with a manual horizon at 0,
                        // and the hole's first Ikon time when that is under MAX_FIRING_TIME.
                        if (copyTimes)
                        {
                            newDetSurf.ProgramTime = detData.Delay;
                            newDetSurf.AutoTime = true;
                            holeTmp.SetHorizonToManual(0);
                        }
                        else
                        {
                            holeTmp.SetInitPointHorizons();
                            if (holeTmp.FirstIkonTime(newDetSurf.Horizon) < BaseNode.MAX_FIRING_TIME)
                                newDetSurf.ProgramTime = holeTmp.FirstIkonTime(newDetSurf.Horizon);
                            newDetSurf.AutoTime = true;
                        }

                        // Recalculated after the new det's time is set.
                        holeTmp.CalcInholeTiming();
                    }

                    // The note depends on whether this is det number 1.
                    if (detData.DetNum == 1) detData.Notes = string.Format(StrResources.stAddedExtraHole, holeTmp.HoleID);
                    else detData.Notes = string.Format(StrResources.stExtraDetAdded, holeTmp.HoleID);
                    // The new hole is marked with LC_NO_LOG_DET instead of LC_DELETED_DET.
                    holeTmp.LoggingException |= (byte)ISResource.EBSLogCompare.LC_ADDED_EXTRAHOLE | (byte)ISResource.EBSLogCompare.LC_NO_LOG_DET;
                    currentHole = holeTmp;
                }
                else
                {
                    // flag det as deleted
                    InitiationPoint newDet = detAnyHole.Loading.GetIkonDetById(detData.DetID);
                    // A det with this id already exists elsewhere. It is updated and its hole gets
                    // LC_DELETED_DET.
                    if (newDet != null)
                    {
                        newDet.SetIkonData(detData.DetID, detData.DetStatus, detData.DetStatus2, leadin.Programmed, leadin.Format, 
                            (int)ISResource.EBSFlags.DRAN, leadin.LoggerType, detData.IsPartOfExtraHole, detData?.LoggerIIDetStatus, detData?.LoggerIIDetFlags, 
                            detData?.LoggerIIDetTestResult, detData?.LoggerIIDetExtraHole, detData?.LoggerIIDetDeletedHole, detData?.BoosterID, detData?.DrxID);
                        detData.Notes = StrResources.stFlaggedDeleted;
                        detAnyHole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_DELETED_DET;
                    }

                    // Recalculated even when the id lookup returned nothing.
                    detAnyHole.CalcInholeTiming();
                }
            }
            else
            {
                // check if det exists already
                if (hole == null)
                {
                    // No matching hole: the note names the record's hole string.
                    detData.Notes = string.Format(StrResources.stNoHoleMatchingDet, detData.HoleString);
                }
                else
                {
                    // The position is the det number plus nextra. An existing det there only
                    // clears the note to an empty string. No det is added and no exception bit is
                    // set.
                    InitiationPoint newDet = hole.Loading.ContainsIkonDet((int)detData.DetNum + nextra);
                    if (newDet != null)
                    {
                        // det exists already so just return info
                        detData.Notes = "";
                    }

                    // currentHole moves to the matched hole whether or not the det exists.
                    currentHole = hole;
                }
            }

            // Every path past the flag check reports the record as handled.
            return true;
        }

        /// <summary>
        /// Handles records whose Flag is DMISSING. The branch for extra dets without a hole id
        /// matches the DRAN handler apart from the exception bit. For a matched hole, the det at
        /// the numbered position is marked missing in place.
        /// </summary>
        private bool ProcessMissingDetFlagForImportIkonData(IWin32Window owner, IEBSDataHolder leadin, bool copyTimes, ref IkonDetUpData detData, ref BaseHole currentHole, BaseHole lastHole, ref BaseHole Hole, bool firstInhole, ref int nextra, ref BaseHole DetAnyHole)
        {
            // Det not loaded so was probably deleted so 'fix' detonator list
            if (detData.Flag != (uint)ISResource.EBSFlags.DMISSING)
                return false;

            // need to find det with same id somewhere or add extra hole if it doesnt exist
            if (detData.Format == (uint)ISResource.EBSFormat.EFMT_EXTRA && detData.HoleID == (uint)ISResource.EBSFormat.EBS_NULL_ID)
            {
                // A null det id ends handling with an invalid-id note.
                if (detData.DetID == (uint)ISResource.EBSFormat.EBS_NULL_ID)
                {
                    detData.Notes = StrResources.stInvlDetId;
                    return true;
                }

                // DetAnyHole is null when no hole holds this det id, so an extra hole is created.
                if (DetAnyHole == null)
                {
                    // add extra hole/det
                    InitiationPoint newDetSurf = null;
                    // The arguments are the same as in the other handlers' extra-hole creation.
                    var holeTmp = AddExtraIkonHole(owner, detData.DetNum, lastHole, "", out newDetSurf, firstInhole == false, false, null);
                    // Creation failed, so the note is set and the record is still reported as
                    // handled.
                    if (holeTmp == null)
                    {
                        detData.Notes = StrResources.stCantAddExtraHole;
                        return true;
                    }

                    // Data and timing are only applied when a det was returned with the new hole.
                    if (newDetSurf != null)
                    {
                        newDetSurf.SetIkonData(detData.DetID, detData.DetStatus, detData.DetStatus2, leadin.Programmed, leadin.Format,
                            (int)ISResource.EBSFlags.DRAN, leadin.LoggerType, detData.IsPartOfExtraHole, detData?.LoggerIIDetStatus, detData?.LoggerIIDetFlags, 
                            detData?.LoggerIIDetTestResult, detData?.LoggerIIDetExtraHole, detData?.LoggerIIDetDeletedHole, detData?.BoosterID, detData?.DrxID);

                        // The uploaded Delay is used only with copyTimes. Otherwise the hole's
                        // first Ikon time is used, if it is under MAX_FIRING_TIME.
                        if (copyTimes)
                        {
                            newDetSurf.ProgramTime = detData.Delay;
                            newDetSurf.AutoTime = true;
                            holeTmp.SetHorizonToManual(0);
                        }
                        else
                        {
                            holeTmp.SetInitPointHorizons();
                            if (holeTmp.FirstIkonTime(newDetSurf.Horizon) < BaseNode.MAX_FIRING_TIME)
                                newDetSurf.ProgramTime = holeTmp.FirstIkonTime(newDetSurf.Horizon);
                            newDetSurf.AutoTime = true;
                        }

                        // Recalculated after the det's time is set.
                        holeTmp.CalcInholeTiming();
                    }

                    // The note wording depends on whether the det number is 1.
                    if (detData.DetNum == 1) detData.Notes = string.Format(StrResources.stAddedExtraHole, holeTmp.HoleID);
                    else detData.Notes = string.Format(StrResources.stExtraDetAdded, holeTmp.HoleID);
                    // The new hole is marked with LC_MISSING_DET alongside LC_ADDED_EXTRAHOLE.
                    holeTmp.LoggingException |= (byte)ISResource.EBSLogCompare.LC_ADDED_EXTRAHOLE | (byte)ISResource.EBSLogCompare.LC_MISSING_DET;
                    currentHole = holeTmp;
                }
                else
                {
                    // flag det as deleted
                    InitiationPoint newDet = DetAnyHole.Loading.GetIkonDetById(detData.DetID);
                    // A det with this id exists in another hole. It is updated and that hole gets
                    // LC_DELETED_DET.
                    if (newDet != null)
                    {
                        newDet.SetIkonData(detData.DetID, detData.DetStatus, detData.DetStatus2, leadin.Programmed, leadin.Format, 
                            (int)ISResource.EBSFlags.DRAN, leadin.LoggerType, detData.IsPartOfExtraHole, detData?.LoggerIIDetStatus, detData?.LoggerIIDetFlags, 
                            detData?.LoggerIIDetTestResult, detData?.LoggerIIDetExtraHole, detData?.LoggerIIDetDeletedHole, detData?.BoosterID, detData?.DrxID);
                        detData.Notes = StrResources.stFlaggedDeleted;
                        DetAnyHole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_DELETED_DET;
                    }

                    // Recalculated whether or not the id was found.
                    DetAnyHole.CalcInholeTiming();
                }
            }
            else
            {
                // check if its an 'extra' hole logged det first
                if (Hole == null)
                {
                    // No matching hole, so only the note is written.
                    detData.Notes = string.Format(StrResources.stNoHoleMatchingDet, detData.HoleString);
                }
                else
                {
                    // The position is the det number plus nextra, as in the other handlers.
                    InitiationPoint newDet = Hole.Loading.ContainsIkonDet((int)detData.DetNum + nextra);
                    if (newDet != null)
                    {
                        // The det's IkonID is reset to EBS_UNDEF_ID and its flag set to DMISSING.
                        // The extra-hole and logger fields are copied from the record. Unlike the
                        // SetIkonData path, statuses and programming data are not written.
                        newDet.IkonID = ISResource.EBS_UNDEF_ID;
                        newDet.IkonFlag = (int)ISResource.EBSFlags.DMISSING;
                        newDet.IsPartOfExtraHole = detData.IsPartOfExtraHole;
                        newDet.LoggerType = detData.LoggerType;
                        // Assigned new detonator data for logger II
                        newDet.LoggerIIDetStatus = detData.LoggerIIDetStatus;
                        newDet.LoggerIIDetFlags = detData.LoggerIIDetFlags;
                        newDet.LoggerIIDetTestResult = detData.LoggerIIDetTestResult;
                        newDet.LoggerIIDetExtraHole = detData.LoggerIIDetExtraHole;
                        newDet.LoggerIIDetDeletedHole = detData.LoggerIIDetDeletedHole;
                        newDet.BoosterID = detData.BoosterID;
                        newDet.DrxID = detData.DrxID;

                        // The note quotes the hole's id.
                        detData.Notes = string.Format(StrResources.stUpdatedDetStatus, Hole.HoleID);
                    }
                    // The missing bit is set even when no det was at that position. No timing
                    // recalculation is done here.
                    Hole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_MISSING_DET;
                    currentHole = Hole;
                }
            }

            return true;
        }

        /// <summary>
        /// Handles records whose Flag is DNOLOG. It needs only the matched hole and the nextra
        /// offset, and it has no extra-hole branch.
        /// </summary>
        private bool ProcessNoLogDetForImportIkonData(ref IkonDetUpData detData, ref BaseHole currentHole, ref BaseHole hole, ref int nextra)
        {
            // Det logged in hole but without a number (so just update data)
            if (detData.Flag != (uint)ISResource.EBSFlags.DNOLOG)
                return false;

            // No matching hole: the note quotes the record's hole string, and currentHole is
            // unchanged.
            if (hole == null)
            {
                detData.Notes = string.Format(StrResources.stNoHoleMatchingDet, detData.HoleString);
            }
            else
            {
                // The det is taken by position: det number plus nextra.
                InitiationPoint newDet = hole.Loading.ContainsIkonDet((int)detData.DetNum + nextra);
                if (newDet != null)
                {
                    // The det's id is reset to EBS_UNDEF_ID and its flag set to DNOLOG. The Logger
                    // II, booster and DRX fields are copied from the record.
                    newDet.IkonID = ISResource.EBS_UNDEF_ID;
                    newDet.IkonFlag = (int)ISResource.EBSFlags.DNOLOG;
                    newDet.IsPartOfExtraHole = detData.IsPartOfExtraHole;
                    newDet.LoggerType = detData.LoggerType;
                    // Assigned new detonator data for logger II
                    newDet.LoggerIIDetStatus = detData.LoggerIIDetStatus;
                    newDet.LoggerIIDetFlags = detData.LoggerIIDetFlags;
                    newDet.LoggerIIDetTestResult = detData.LoggerIIDetTestResult;
                    newDet.LoggerIIDetExtraHole = detData.LoggerIIDetExtraHole;
                    newDet.LoggerIIDetDeletedHole = detData.LoggerIIDetDeletedHole;
                    newDet.BoosterID = detData.BoosterID;
                    newDet.DrxID = detData.DrxID;

                    // The note quotes the hole's id.
                    detData.Notes = string.Format(StrResources.stUpdatedDetStatus, hole.HoleID);
                }
                // LC_NO_LOG_DET is set even when no det exists at the position, and timing is not
                // recalculated.
                hole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_NO_LOG_DET;
                currentHole = hole;
            }
            return true;
        }

        /// <summary>
        /// Handles records whose Flag is DNOTDRLD. The steps are the same as for DNOLOG, with its
        /// own flag value and exception bit.
        /// </summary>
        private bool ProcessNotDrilledDetForImportIkonData(ref IkonDetUpData detData, ref BaseHole currentHole, ref BaseHole hole, ref int nextra)
        {
            // Det logged but hole was not drilled so get suspensible
            if (detData.Flag != (uint)ISResource.EBSFlags.DNOTDRLD)
                return false;

            // Without a matched hole only the note is set.
            if (hole == null)
            {
                detData.Notes = string.Format(StrResources.stNoHoleMatchingDet, detData.HoleString);
            }
            else
            {
                // Looks up the det by position: det number plus nextra.
                InitiationPoint newDet = hole.Loading.ContainsIkonDet((int)detData.DetNum + nextra);
                if (newDet != null)
                {
                    // The det's IkonID is cleared to EBS_UNDEF_ID and its flag set to DNOTDRLD.
                    // The logger fields are copied across.
                    newDet.IkonID = ISResource.EBS_UNDEF_ID;
                    newDet.IkonFlag = (int)ISResource.EBSFlags.DNOTDRLD;
                    newDet.IsPartOfExtraHole = detData.IsPartOfExtraHole;
                    newDet.LoggerType = detData.LoggerType;
                    // Assigned new detonator data for logger II
                    newDet.LoggerIIDetStatus = detData.LoggerIIDetStatus;
                    newDet.LoggerIIDetFlags = detData.LoggerIIDetFlags;
                    newDet.LoggerIIDetTestResult = detData.LoggerIIDetTestResult;
                    newDet.LoggerIIDetExtraHole = detData.LoggerIIDetExtraHole;
                    newDet.LoggerIIDetDeletedHole = detData.LoggerIIDetDeletedHole;
                    newDet.BoosterID = detData.BoosterID;
                    newDet.DrxID = detData.DrxID;

                    // The note quotes the hole's id.
                    detData.Notes = string.Format(StrResources.stUpdatedDetStatus, hole.HoleID);
                }
                // LC_NOT_DRILLED_DET is set even when the position holds no det.
                hole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_NOT_DRILLED_DET;
                currentHole = hole;
            }
            return true;
        }

        /// <summary>
        /// Handles records whose Flag is DBLK. It follows the same pattern as the DNOLOG and
        /// DNOTDRLD handlers.
        /// </summary>
        private bool ProcessBlockedDetForImportIkonData(ref IkonDetUpData detData, ref BaseHole currentHole, ref BaseHole hole, ref int nextra)
        {
            // Det logged but hole was blocked so get suspensible
            if (detData.Flag != (uint)ISResource.EBSFlags.DBLK)
                return false;

            if (hole == null)
            {
                // The hole string is trimmed, and a null becomes an empty string before formatting
                // the note.
                detData.Notes = string.Format(StrResources.stNoHoleMatchingDet, detData.HoleString?.Trim() ?? "");
            }
            else
            {
                // Looks up the det by position: det number plus nextra.
                InitiationPoint newDet = hole.Loading.ContainsIkonDet((int)detData.DetNum + nextra);
                if (newDet != null)
                {
                    // The det's id is cleared to EBS_UNDEF_ID and its flag set to DBLK. The logger
                    // fields come from the record.
                    newDet.IkonID = ISResource.EBS_UNDEF_ID;
                    newDet.IkonFlag = (int)ISResource.EBSFlags.DBLK;
                    newDet.IsPartOfExtraHole = detData.IsPartOfExtraHole;
                    newDet.LoggerType = detData.LoggerType;
                    // Assigned new detonator data for logger II
                    newDet.LoggerIIDetStatus = detData.LoggerIIDetStatus;
                    newDet.LoggerIIDetFlags = detData.LoggerIIDetFlags;
                    newDet.LoggerIIDetTestResult = detData.LoggerIIDetTestResult;
                    newDet.LoggerIIDetExtraHole = detData.LoggerIIDetExtraHole;
                    newDet.LoggerIIDetDeletedHole = detData.LoggerIIDetDeletedHole;
                    newDet.BoosterID = detData.BoosterID;
                    newDet.DrxID = detData.DrxID;

                    // The note quotes the hole's id.
                    detData.Notes = string.Format(StrResources.stUpdatedDetStatus, hole.HoleID);
                }
                // LC_BLOCKED_DET is set whether or not a det was found.
                hole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_BLOCKED_DET;
                currentHole = hole;
            }
            return true;
        }

        /// <summary>
        /// Handles Logger II (Mark2) records only. Any other logger type returns false before the
        /// flag is examined.
        /// </summary>
        private bool ProcessLoggerIIMissingDetFlagForImportIkonData(IEBSDataHolder leadin, ref IkonDetUpData detData, ref BaseHole currentHole, ref BaseHole hole)
        {
            // For logger II only
            if (leadin.LoggerType != CDDefinitions.EBSLoggerType.Mark2) return false;
            
            // Accepts DMISSING, DBLK, DRAN, DWALK and the two literal flag values. Any other flag
            // returns false even for Mark2.
            if (detData.Flag == (uint)ISResource.EBSFlags.DMISSING || detData.Flag == (uint)ISResource.EBSFlags.DBLK ||
                detData.Flag == 48 || detData.Flag == 49 ||
                detData.Flag == (uint)ISResource.EBSFlags.DRAN || detData.Flag == (uint)ISResource.EBSFlags.DWALK)
            {
                // No matching hole: the record is still reported as handled, with a note naming
                // its hole string.
                if (hole == null)
                {
                    detData.Notes = string.Format(StrResources.stNoHoleMatchingDet, detData.HoleString);
                }
                else
                {
                    // update det sotaus with new logger ii bypass data.
                    SetMissingDetData(detData, hole);
                    // The det data is written by SetMissingDetData first, then
                    // AddLoggingIIException updates the hole from the same record.
                    AddLoggingIIException(detData, hole);
                    
                    currentHole = hole;
                    // currentHole is set and timing recalculated after both updates.
                    hole.CalcInholeTiming();

                }
                // True is returned whether or not a hole was found.
                return true;

            }

            // Flags outside the accepted set return false.
            return false;
        }

        /// <summary>
        /// Handles Logger II extra-hole records. A record qualifies by a Flag of 33, an ExtraFlag
        /// of 16, or IsPartOfExtraHole. idet is the record's index into leadin.UploadedData. The
        /// hole is resolved in order: FindHole, then currentHole when the unique hole id matches,
        /// then a newly created extra hole.
        /// </summary>
        private bool ProcessLoggerIIExtraHoleForImportIkonData(IWin32Window owner, IEBSDataHolder leadin, bool copyTimes, ref IkonDetUpData detData, ref BaseHole extraHole, ref BaseHole currentHole, BaseHole lastHole, int idet, bool firstInhole, ref List<BaseHole> ExtraHoles, ref List<string> OriginalId)
        {
            // Extra Hole for LoggerII
            if (detData.Flag == 33 || detData.ExtraFlag == 16 || detData.IsPartOfExtraHole)
            {
                // if dont deleted flag / not is part of extra hole for logger II but extraflag is deleted, then skip to next det
                if (detData.Flag == 20 && detData.ExtraFlag != 16)
                {
                    // A record with Flag 20 and an ExtraFlag other than 16 is skipped. Its note
                    // says so, and true is returned with no hole changed.
                    detData.Notes = StrResources.stExtraDeletedDetSkipped;
                    return true;
                }

                // Check if the extra hole is already included in currenthole extraholes.
                // For logger II only.
                extraHole = ExtraHoleExistsForLoggerII(leadin.UploadedData, idet);

                // holeId is currentHole's guid as a string, or empty when currentHole or its guid
                // is null. A record whose UniqueHoleId equals it joins currentHole. When
                // currentHole is null this only assigns null, so a new hole is still created.
                string holeId = currentHole?.HoleGuid != null ? currentHole.HoleGuid.Value.ToString() : string.Empty;
                if (extraHole == null && detData.UniqueHoleId == holeId)
                {
                    // Reuses the hole of the previous record as this record's extra hole.
                    extraHole = currentHole;
                }

                // No existing hole was found, so a new extra hole is created.
                if (extraHole == null)
                {
                    string holeString = "";
                    if (!string.IsNullOrWhiteSpace(detData.HoleString))
                    {
                        // The record's hole string is used only when it is not blank; otherwise it
                        // stays empty.
                        holeString = detData.HoleString;
                    }

                    InitiationPoint newDetSurf;
                    // Unlike the other handlers, this passes the hole string and the leadin to
                    // AddExtraIkonHole.
                    extraHole = AddExtraIkonHole(owner, detData.DetNum, lastHole, holeString, out newDetSurf, firstInhole == false, false, leadin);
                    // Creation failed, so the note is set and true is returned with currentHole
                    // unchanged.
                    if (extraHole == null)
                    {
                        detData.Notes = StrResources.stCantAddExtraHole;
                        return true;
                    }

                    // The new hole takes the uploaded entry's hole guid when one is present.
                    if (leadin.UploadedData[idet].HoleGuid != null)
                    {
                        extraHole.Guid = leadin.UploadedData[idet].HoleGuid.Value;
                    }

                    if (newDetSurf != null)
                    {
                        // Unlike the other handlers, the record's own Flag is stored on the det
                        // instead of DRAN.
                        newDetSurf.SetIkonData(detData.DetID, detData.DetStatus, detData.DetStatus2, leadin.Programmed, leadin.Format,
                            (int)detData.Flag, leadin.LoggerType, detData.IsPartOfExtraHole, detData?.LoggerIIDetStatus, detData?.LoggerIIDetFlags, 
                            detData?.LoggerIIDetTestResult, detData?.LoggerIIDetExtraHole, detData?.LoggerIIDetDeletedHole, detData?.BoosterID, detData?.DrxID);

                        // copyTimes uses the uploaded Delay and a manual horizon at 0. Otherwise
                        // the hole's first Ikon time is used when under MAX_FIRING_TIME.
                        if (copyTimes)
                        {
                            newDetSurf.ProgramTime = detData.Delay;
                            newDetSurf.AutoTime = true;
                            extraHole.SetHorizonToManual(0);
                        }
                        else
                        {
                            extraHole.SetInitPointHorizons();
                            if (extraHole.FirstIkonTime(newDetSurf.Horizon) < BaseNode.MAX_FIRING_TIME)
                                newDetSurf.ProgramTime = extraHole.FirstIkonTime(newDetSurf.Horizon);
                            newDetSurf.AutoTime = true;
                        }

                        // Recalculated after the det's time is set.
                        extraHole.CalcInholeTiming();
                    }

                    // The note depends on whether the det number is 1.
                    if (detData.DetNum == 1) detData.Notes = string.Format(StrResources.stAddedExtraHole, extraHole.HoleID);
                    else detData.Notes = string.Format(StrResources.stExtraDetAdded, extraHole.HoleID);

                    // Every new extra hole gets LC_ADDED_EXTRAHOLE.
                    extraHole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_ADDED_EXTRAHOLE;

                    // At most one extra bit is chosen by flag. Flag 21 gets the same bit as
                    // DNOLOG, and flags not listed add nothing more.
                    if (detData.Flag == (uint)ISResource.EBSFlags.DMISSING)
                        extraHole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_MISSING_DET;
                    else if (detData.Flag == (uint)ISResource.EBSFlags.DNOLOG)
                        extraHole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_NO_LOG_DET;
                    else if (detData.Flag == 21)
                        extraHole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_NO_LOG_DET;
                    else if (detData.Flag == (uint)ISResource.EBSFlags.DRAN)
                        extraHole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_DELETED_DET;

                    // currentHole is set before the final timing recalculation.
                    currentHole = extraHole;
                    extraHole.CalcInholeTiming();
                }
                else
                {
                    // The extra hole already exists, so the det is looked up in it by det id.
                    InitiationPoint newDetSurf = extraHole.Loading.GetIkonDetById(detData.DetID);
                    if (newDetSurf != null)
                    {
                        // The existing det is rewritten with the record's data, including the
                        // record's own Flag.
                        newDetSurf.SetIkonData(detData.DetID, detData.DetStatus, detData.DetStatus2, leadin.Programmed, leadin.Format,
                            (int)detData.Flag, leadin.LoggerType, detData.IsPartOfExtraHole, detData?.LoggerIIDetStatus, detData?.LoggerIIDetFlags, 
                            detData?.LoggerIIDetTestResult, detData?.LoggerIIDetExtraHole, detData?.LoggerIIDetDeletedHole, detData?.BoosterID, detData?.DrxID);

                        // Only copyTimes changes the time here. Without it the det keeps its
                        // current program time.
                        if (copyTimes)
                        {
                            newDetSurf.ProgramTime = detData.Delay;
                            newDetSurf.AutoTime = true;
                            extraHole.SetHorizonToManual(0);
                        }
                        // Recalculated after the det's data is rewritten.
                        extraHole.CalcInholeTiming();

                        // The note wording depends on whether the det number is 1.
                        if (detData.DetNum == 1) detData.Notes = string.Format(StrResources.stAddedExtraHole, extraHole.HoleID);
                        else detData.Notes = string.Format(StrResources.stExtraDetAdded, extraHole.HoleID);

                        // The hole gets LC_ADDED_EXTRAHOLE even though it already existed.
                        extraHole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_ADDED_EXTRAHOLE;

                        // The same flag-to-bit choice as for a new hole, DRAN included.
                        if (detData.Flag == (uint)ISResource.EBSFlags.DMISSING)
                            extraHole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_MISSING_DET;
                        else if (detData.Flag == (uint)ISResource.EBSFlags.DNOLOG)
                            extraHole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_NO_LOG_DET;
                        else if (detData.Flag == 21)
                            extraHole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_NO_LOG_DET;
                        else if (detData.Flag == (uint)ISResource.EBSFlags.DRAN)
                            extraHole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_DELETED_DET;
                    }
                    else
                    {
                        // The det id is not in the extra hole. AddExtraIkonHole is called with
                        // that hole as its previous hole and true in the sixth argument. Its
                        // returned hole is discarded, and only the det it outputs is used.
                        InitiationPoint newDetSur2 = null;
                        AddExtraIkonHole(owner, detData.DetNum, extraHole, "", out newDetSur2, true, false, null);
                        // If no det came back, only the note and exception bits below are set.
                        if (newDetSur2 != null)
                        {
                            // The output det gets the record's data and its own Flag.
                            newDetSur2.SetIkonData(detData.DetID, detData.DetStatus, detData.DetStatus2, leadin.Programmed, leadin.Format,
                                (int)detData.Flag, leadin.LoggerType, detData.IsPartOfExtraHole, detData?.LoggerIIDetStatus, detData?.LoggerIIDetFlags, 
                                detData?.LoggerIIDetTestResult, detData?.LoggerIIDetExtraHole, detData?.LoggerIIDetDeletedHole, detData?.BoosterID, detData?.DrxID);

                            // Timing follows the same copyTimes choice as for a new hole.
                            if (copyTimes)
                            {
                                newDetSur2.ProgramTime = detData.Delay;
                                newDetSur2.AutoTime = true;
                                extraHole.SetHorizonToManual(0);
                            }
                            else
                            {
                                extraHole.SetInitPointHorizons();
                                if (extraHole.FirstIkonTime(newDetSur2.Horizon) < BaseNode.MAX_FIRING_TIME)
                                    newDetSur2.ProgramTime = extraHole.FirstIkonTime(newDetSur2.Horizon);
                                newDetSur2.AutoTime = true;
                            }

                            // Recalculated after the det's time is set.
                            extraHole.CalcInholeTiming();
                        }

                        // The note quotes the extra hole's id and is written whether or not a det
                        // was produced.
                        if (detData.DetNum == 1) detData.Notes = string.Format(StrResources.stAddedExtraHole, extraHole.HoleID);
                        else detData.Notes = string.Format(StrResources.stExtraDetAdded, extraHole.HoleID);

                        // The extra hole gets LC_ADDED_EXTRAHOLE.
                        extraHole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_ADDED_EXTRAHOLE;

                        // Unlike the other two flag checks, DRAN adds no bit here.
                        if (detData.Flag == (uint)ISResource.EBSFlags.DMISSING)
                            extraHole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_MISSING_DET;
                        else if (detData.Flag == (uint)ISResource.EBSFlags.DNOLOG)
                            extraHole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_NO_LOG_DET;
                        else if (detData.Flag == 21)
                            extraHole.LoggingException |= (byte)ISResource.EBSLogCompare.LC_NO_LOG_DET;
                    }

                    // Both branches for an existing extra hole end by making it current and
                    // recalculating its timing.
                    currentHole = extraHole;
                    extraHole.CalcInholeTiming();
                }

                // Any qualifying record is reported as handled.
                return true;
            }
            // False is returned when the record does not qualify as an extra-hole record.
            return false;
        }

        /// <summary>
        /// Return the existing hole for an uploaded det that is part of an extra hole (using FindHole).
        /// This is for Logger II only.
        /// </summary>
        private BaseHole ExtraHoleExistsForLoggerII(List<IkonDetUpData> uploadedData, int idet)
        {
            // idet must be a valid index; an index out of range makes the List indexer throw
            // ArgumentOutOfRangeException. Only records marked IsPartOfExtraHole are searched,
            // using the Mark2 logger type.
            if (uploadedData[idet].IsPartOfExtraHole)
            {
                return FindHole(CDDefinitions.EBSLoggerType.Mark2, uploadedData[idet]);
            }

            // Records not marked as part of an extra hole return null, which sends the caller on
            // to the currentHole check or creation.
            return null;
        }
	}
}
