/*
 * Classifies a blast hole into a small integer code for a chosen exception display mode.
 * SetHoleException clears the shared _HoleException field to 0 and then fills it from several
 * sources: the hole's temperature, lengths and coordinates, its design and actual loadings, its
 * state flags, and tolerances read from the owning SPBlast's UserSettings and SPDesignData
 * hole-type defaults. What a code means depends on the mode. Some modes give graded levels, the
 * loading modes give 1, 2 or 4 flags for over, under and within tolerance, and the hole-state
 * modes add SPHoleBitmaps.WetStateOffset for wet holes. ExceptionTrend is separate and reports
 * only whether the last two recorded temperature values rise, fall or stay level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using Galmevo.CommonDesign;
using Galmevo.SPCommon.Classes;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Initiation;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;

namespace Galmevo.SPCommon
{
    public partial class SPHole : BaseHole, ILoadingRulesHoleData, IInitiationRulesHoleData, IBlastHoleData, IHoleLoading, IHoleSnapshotData, IHoleParameters, IVoronoiHole
    {
        #region Class Methods

        /// <summary>
        /// Recomputes _HoleException for one mode: exceptionType is cast to SPHoleException, and
        /// submode picks a variant within the loading and drilling-accuracy modes. Any mode or
        /// branch that assigns nothing leaves 0, which the HoleType and MaterialType comments treat
        /// as none.
        /// </summary>
        public override void SetHoleException(int exceptionType, int submode)
        {
            // Clearing first is what lets every early break mean no exception, and lets the
            // loading modes combine flags with |= starting from a known zero.
            _HoleException = 0;
            // Read once before the switch; only the StemmingAccuracy case uses it, taking its deck
            // 1 as the planned stemming deck.
            HoleLoading StemmingSpec = FinalLoading;
            switch ((SPHoleException)exceptionType)
            {
                case SPHoleException.TemperatureAll:
                    // A hole with no temperature reading gets 0, so it shows as having no level
                    // rather than falling into the coldest band.
                    if (!Temperature.HasValue)
                    {
                        _HoleException = 0;
                        break;
                    }

                    // The thresholds are tested in order and the first one the reading is under
                    // wins. With warm 40, hot 60 and extreme 80, a reading of 30 gives 1, 65 gives
                    // 3, and 80 or more gives 4.
                    if (Temperature.Value < ((SPBlast)Owner).UserSettings.DipTemperatureWarm)
                    {
                        _HoleException = 1;
                        break;
                    }

                    if (Temperature.Value < ((SPBlast)Owner).UserSettings.DipTemperatureHot)
                    {
                        _HoleException = 2;
                        break;
                    }

                    if (Temperature.Value < ((SPBlast)Owner).UserSettings.DipTemperatureExtreme)
                    {
                        _HoleException = 3;
                        break;
                    }

                    _HoleException = 4;
                    break;

                case SPHoleException.TemperatureTrend:
                    // The trend code comes whole from GetTemperatureTrend; nothing here adjusts
                    // it.
                    _HoleException = GetTemperatureTrend();
                    break;

                case SPHoleException.DrillingAccuracy:
                    var Settings = ((SPBlast)Owner).UserSettings;
                    var holeDefault = ((SPBlast)Owner).SPDesignData.HoleDefaults.HoleTypes[HoleType];
                    // A bit mask of which results are shown: 4 enables overdrilled (code 3), 1
                    // enables underdrilled (code 2) and 2 enables within tolerance (code 1). A
                    // setting of 0 is read as 7, so all three are shown.
                    var x = Settings.ExceptionDrillingAccuracyShow;
                    if (x == 0) x = 7;
                    // submode is passed through to choose which measured length is compared. A
                    // null result means there is nothing to compare, and the hole gets 4.
                    var DrillLength = GetDrillingAccuracyLength(submode);
                    // When the blast-wide setting asks for adjusted lengths, the planned length
                    // falls back from the adjusted design length to the design length to Length.
                    // Otherwise it goes from the design length straight to Length.
                    var planLength = Galmevo.CommonDesign.BlastContext.Context.SPDesignData.CalcTolerancesUsingAdjDesignLength ? (AdjustedDesignLength ?? DesignLength) ?? Length : (DesignLength ?? Length);

                    if (DrillLength.HasValue)
                    {
                        // ExceptionDrillingAccuracyType 0 uses the hole type's overdrill and
                        // underdrill tolerances, and any other value uses the backfill and redrill
                        // pair. The same choice is made below for the lower limit.
                        var OverDrill = Settings.ExceptionDrillingAccuracyType == 0 ? holeDefault.OverdrillTolerance : holeDefault.BackfillTolerance;
                        // The three tests run in sequence and each can overwrite the code. With
                        // plan 10, overdrill tolerance 0.5 and underdrill tolerance 0.3, a length
                        // of 10.6 gives 3, 9.6 gives 2 and 10.2 gives 1. A missing tolerance
                        // disables any test that needs it, and the within test needs both.
                        if ((x & 4) == 4 && OverDrill.HasValue && (DrillLength.Value > planLength + OverDrill))
                            _HoleException = 3;
                        var UnderDrill = Settings.ExceptionDrillingAccuracyType == 0 ? holeDefault.UnderdrillTolerance : holeDefault.RedrillTolerance;
                        if ((x & 1) == 1 && UnderDrill.HasValue && (DrillLength.Value < planLength - UnderDrill))
                            _HoleException = 2;
                        if ((x & 2) == 2 && OverDrill.HasValue && UnderDrill.HasValue)
                        {
                            if (DrillLength.Value <= planLength + OverDrill && DrillLength.Value >= planLength - UnderDrill)
                                _HoleException = 1;
                        }
                    }
                    else
                        _HoleException = 4;
                    break;

                case SPHoleException.LoadingAccuracy:
                    {
                        _HoleException = 0;
                        var SPBlast = Owner as SPBlast;
                        // The conditional binds before ??. With the design-horizon setting, the
                        // design-state loading is used as is; otherwise it is the updated loading,
                        // with FinalLoading as its fallback.
                        var StemmingLoading = SPBlast.UserSettings.ExceptionHorizonIsDesign ? GetDesignStateLoading(DesignStateType.Design) : GetUpdatedLoading() ?? FinalLoading;
                        // Both limits come from the hole type's stemmed tolerances, and a null
                        // limit turns off the check on that side.
                        var Underweight = SPBlast.SPDesignData.HoleDefaults[HoleType].UnderstemmedTolerance;
                        var Overweight = SPBlast.SPDesignData.HoleDefaults[HoleType].OverstemmedTolerance;

                        // Submode 0 compares the end of deck 0 in the actual and reference
                        // loadings. It does this only when both loadings have at least two decks
                        // and the actual deck 1 has its horizon entered as an actual; otherwise
                        // the code stays 0.
                        if (submode == 0)
                        {
                            if (ActualLoading.NumDecks >= 2 && StemmingLoading.NumDecks >= 2 && ((DeckProperties)ActualLoading.Decks[1].ActualsEnteredForProperties).HasFlag(DeckProperties.Horizon))
                            {
                                // Rounding to three decimals keeps tiny floating-point differences
                                // from crossing a limit. For example, an actual end of 2.4 against
                                // a planned 2.0 gives 0.4, which exceeds an overstemmed tolerance
                                // of 0.3 and sets flag 1.
                                var x2 = Math.Round(ActualLoading.Decks[0].DeckEnd - StemmingLoading.Decks[0].DeckEnd, 3);
                                bool isTol;
                                if (Overweight != null && x2 > Overweight)
                                    isTol = true;
                                else if (Underweight != null && x2 < -Underweight)
                                    isTol = true;
                                else
                                    isTol = false;

                                // Exactly one of the flags 1, 2 or 4 is set, since the field was
                                // zeroed; a difference exactly on a limit counts as within.
                                if (isTol)
                                {
                                    if (x2 > 0)
                                        _HoleException |= 1;//Overweight
                                    else
                                        _HoleException |= 2;//Underweight
                                }
                                else
                                    _HoleException |= 4;//No tol error
                            }
                            break;
                        }

                        // Other submodes use a deck index counted from the bottom of the loading,
                        // where 0 means the last deck; with 5 decks, an index of 1 selects deck 3
                        // in both loadings. The index must exist in both loadings and the actual
                        // deck must have its horizon entered, or the code stays 0.
                        var x1 = ((SPBlast)Galmevo.CommonDesign.BlastContext.Context).ExceptionLoadingDeckIndex;
                        if (x1 >= 0 && x1 <= ActualLoading.NumDecks - 1 && x1 <= StemmingLoading.NumDecks - 1 && ((DeckProperties)ActualLoading.Decks[ActualLoading.NumDecks - x1 - 1].ActualsEnteredForProperties).HasFlag(DeckProperties.Horizon))
                        {
                            // Here the deck starts are compared rather than the ends, with the
                            // same rounding, tolerance and flag rules as submode 0.
                            var x2 = Math.Round(ActualLoading.Decks[ActualLoading.NumDecks - x1 - 1].DeckStart - StemmingLoading.Decks[StemmingLoading.NumDecks - x1 - 1].DeckStart, 3);
                            bool isTol;
                            if (Overweight != null && x2 > Overweight)
                                isTol = true;
                            else if (Underweight != null && x2 < -Underweight)
                                isTol = true;
                            else
                                isTol = false;

                            if (isTol)
                            {
                                if (x2 > 0)
                                    _HoleException |= 1;//Overweight
                                else
                                    _HoleException |= 2;//Underweight
                            }
                            else
                                _HoleException |= 4;//No tol error
                        }
                        break;
                    }
                case SPHoleException.LoadingAccuracyMass:
                    {
                        _HoleException = 0;
                        var SPBlast = Owner as SPBlast;
                        // Charges are built from the chosen design or working loading and from the
                        // actual loading, both against the hole's Intercepts, so the two lists can
                        // be paired by position.
                        HoleLoading workingLoading = SPBlast.UserSettings.ExceptionLoadingIsDesign ? GetDesignStateLoading(DesignStateType.Design) : Loading;

                        var StemmingCharges = workingLoading.GetCharges(Intercepts);
                        var ActualCharges = ActualLoading.GetCharges(Intercepts);

                        // Submodes 1 and 3 treat the tolerance as a fraction of the planned
                        // weight, while 0 and 2 treat it as an absolute weight difference.
                        // Submodes 0 and 1 work on whole-hole totals, and 2 and 3 on a single
                        // charge.
                        var IsPc = submode == 1 || submode == 3;
                        var Underweight = SPBlast.UserSettings.ExceptionLoadingUserTolerances ? (IsPc ? SPBlast.UserSettings.ExceptionLoadingTolerancePc : SPBlast.UserSettings.ExceptionLoadingToleranceKg) :
                            IsPc ? SPBlast.SPDesignData.HoleDefaults[HoleType].UnderweightPCTolerance : SPBlast.SPDesignData.HoleDefaults[HoleType].UnderweightKgTolerance;
                        // With user tolerances, Overweight takes the same values as Underweight;
                        // otherwise it uses the hole type's overweight limits.
                        var Overweight = SPBlast.UserSettings.ExceptionLoadingUserTolerances ? (IsPc ? SPBlast.UserSettings.ExceptionLoadingTolerancePc : SPBlast.UserSettings.ExceptionLoadingToleranceKg) :
                            IsPc ? SPBlast.SPDesignData.HoleDefaults[HoleType].OverweightPCTolerance : SPBlast.SPDesignData.HoleDefaults[HoleType].OverweightKgTolerance;

                        switch (submode)
                        {
                            case 0:
                            case 1:
                                {
                                    // These are the totals of explosive weight across all charges;
                                    // diff is positive when more was loaded than planned.
                                    var plannedExplWeight = StemmingCharges.Sum(x => x.ExplWeight);
                                    var actualExplWeight = ActualCharges.Sum(x => x.ExplWeight);
                                    var diff = actualExplWeight - plannedExplWeight;
                                    //Don't mark as exception if nothing has ben loaded in hole, this means the measurements were wrong or the intent was to fill bucket to surface
                                    var areNoLoadings = true;
                                    // The flag stays true only when every explosive deck has a
                                    // weight entered as an actual. A single explosive deck without
                                    // one leaves the code at 0, and non-explosive decks are
                                    // ignored.
                                    for (var ix = 0; ix < ActualLoading.NumDecks; ix++)
                                    {
                                        if (!((DeckProperties)ActualLoading.Decks[ix].ActualsEnteredForProperties).HasFlag(DeckProperties.Weight) && !ActualLoading.Decks[ix].IsNonExplosive)
                                        {
                                            areNoLoadings = false;
                                            break;
                                        }
                                    }
                                    // Together with the weight threshold, this limits the check to
                                    // holes whose actual loading has entered weights and at least
                                    // 0.001 of explosive weight.
                                    if (areNoLoadings && ActualLoading.ExplosiveWeight >= 0.001)
                                    {
                                        var isTol = false;

                                        if (IsPc)
                                        {
                                            // In fractional mode the limit scales with the plan.
                                            // Planned 200 with tolerance 0.1 gives a limit of 20,
                                            // so an actual total of 225 (diff 25) sets 1, while
                                            // 185 (diff -15) is within and sets 4. The over and
                                            // under tests only decide whether the hole is out of
                                            // tolerance; the sign of diff then picks 1 or 2.
                                            if (Overweight != null && diff > Overweight * plannedExplWeight)
                                                isTol = true;
                                            if (Underweight != null && diff < -Underweight * plannedExplWeight)
                                                isTol = true;
                                        }
                                        else
                                        {
                                            // In absolute mode the tolerance is compared with the
                                            // weight difference directly, so a tolerance of 20
                                            // with diff -25 sets 2.
                                            if (Overweight != null && diff > Overweight)
                                                isTol = true;
                                            if (Underweight != null && diff < -Underweight)
                                                isTol = true;
                                        }

                                        if (isTol == true)
                                        {
                                            if (diff > 0)
                                                _HoleException |= 1; //Overweight
                                            else
                                                _HoleException |= 2; //Underweight
                                        }
                                        else
                                            _HoleException |= 4; //No tol error
                                    }
                                }
                                break;
                            case 2:
                            case 3:
                                {
                                    // This is the same bottom-counted index as the loading-depth
                                    // mode, applied to the charge lists; with 3 charges each, an
                                    // index of 0 compares the last charge of each.
                                    var x1 = ((SPBlast)Galmevo.CommonDesign.BlastContext.Context).ExceptionLoadingDeckIndex;
                                    if (x1 >= 0 && x1 <= ActualCharges.Length - 1 && x1 <= StemmingCharges.Length - 1)
                                    {
                                        var Diff = ActualCharges[ActualCharges.Length - x1 - 1].ExplWeight - StemmingCharges[StemmingCharges.Length - x1 - 1].ExplWeight;

                                        var cHas = true;
                                        // Every deck spanned by the selected actual charge must
                                        // have its weight entered as an actual; if any does not,
                                        // the code stays 0.
                                        for (var j = ActualCharges[ActualCharges.Length - x1 - 1].FirstDeck; j <= ActualCharges[ActualCharges.Length - x1 - 1].LastDeck; j++)
                                        {
                                            if (!((DeckProperties)ActualLoading.Decks[j].ActualsEnteredForProperties).HasFlag(DeckProperties.Weight))
                                            {
                                                cHas = false;
                                                break;
                                            }
                                        }

                                        if (cHas)
                                        {
                                            Diff = ActualCharges[ActualCharges.Length - x1 - 1].ExplWeight - StemmingCharges[StemmingCharges.Length - x1 - 1].ExplWeight;
                                            // Fractional mode scales both limits by the selected
                                            // planned charge's weight. Over is tested before
                                            // under, and only one of 1, 2 or 4 is set.
                                            if (IsPc)
                                            {
                                                var val = StemmingCharges[StemmingCharges.Length - x1 - 1].ExplWeight;
                                                if (Overweight != null && Diff > Overweight * val)
                                                    _HoleException |= 1;
                                                else if (Underweight != null && Diff < -Underweight * val)
                                                    _HoleException |= 2;
                                                else
                                                    _HoleException |= 4;
                                            }
                                            else
                                            {
                                                if (Overweight != null && Diff > Overweight)
                                                    _HoleException |= 1;
                                                else if (Underweight != null && Diff < -Underweight)
                                                    _HoleException |= 2;
                                                else
                                                    _HoleException |= 4;
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    break;
                case SPHoleException.WaterDepth:
                    // Holes marked as having no water or as assumed wet keep 0; any other wet
                    // state gives 1.
                    if (WetState == WetStateType.NoWater || WetState == WetStateType.AssumeWet)
                        break;
                    _HoleException = 1;
                    break;

                case SPHoleException.HoleType:
                    _HoleException = HoleType + 1; // +1 so that there is no 0 (none)
                    break;

                case SPHoleException.MaterialType:
                    _HoleException = MaterialType + 1; // +1 so that there is no 0 (none)
                    break;

                case SPHoleException.PowderFactor:
                    {
                        // Mode 0 checks the updated loading, mode 1 the actual loading, and any
                        // other mode gives 1 unless both are empty. The code is only 0 or 1: it
                        // shows whether there is loading to work from, not the factor itself.
                        if (((SPBlast)Owner).UserSettings.ExceptionPowderFactorMode == 0)
                        {
                            var StemmingLoading = GetUpdatedLoading();
                            _HoleException = StemmingLoading.IsHoleEmpty() ? 0 : 1;
                        }
                        else if (((SPBlast)Owner).UserSettings.ExceptionPowderFactorMode == 1)
                        {
                            _HoleException = ActualLoading.IsHoleEmpty() ? 0 : 1;
                        }
                        else
                        {
                            _HoleException = ActualLoading.IsHoleEmpty() && GetUpdatedLoading().IsHoleEmpty() ? 0 : 1;
                        }
                    }
                    break;

                case SPHoleException.EnergyFactor:
                    {
                        // This uses the same three-way choice of loading as the powder factor
                        // mode, read from the energy factor setting.
                        if (((SPBlast)Owner).UserSettings.ExceptionEnergyFactorMode == 0)
                        {
                            var StemmingLoading = GetUpdatedLoading();
                            _HoleException = StemmingLoading.IsHoleEmpty() ? 0 : 1;
                        }
                        else if (((SPBlast)Owner).UserSettings.ExceptionEnergyFactorMode == 1)
                        {
                            _HoleException = ActualLoading.IsHoleEmpty() ? 0 : 1;
                        }
                        else
                        {
                            _HoleException = ActualLoading.IsHoleEmpty() && GetUpdatedLoading().IsHoleEmpty() ? 0 : 1;
                        }
                    }
                    break;

                case SPHoleException.StemmingAccuracy:
                    {
                        //Get stemming deck, is deck at index 1
                        if (StemmingSpec.Decks.Count <= 1) break;
                        var deck = StemmingSpec.Decks[1];
                        // A missing actual horizon becomes 0 and counts as no measurement, so the
                        // hole is not flagged.
                        var act = ActualLoading.GetActualHorizon(1).GetValueOrDefault();
                        // The actual horizon must lie within the planned deck's own Tolerance on
                        // either side of its start. With a start of 3.0 and a tolerance of 0.2,
                        // 3.15 passes and 3.3 sets 1.
                        if (act == 0 || ((deck.DeckStart - act <= deck.Tolerance) && (act - deck.DeckStart <= deck.Tolerance))) break;
                        _HoleException = 1;
                        break;
                    }

                case SPHoleException.CollarProximity:
                    // Every hole reaching this mode gets 1, and no hole data is read; the
                    // hole-state and bearing modes below do the same.
                    _HoleException = 1;
                    break;

                case SPHoleException.HoleState:
                    _HoleException = 1;
                    break;

                case SPHoleException.PenetrationRate:
                    // Only whether a penetration rate is present matters, not its value.
                    _HoleException = PenetrationRate != null ? 1 : 0;
                    break;

                case SPHoleException.HoleStateDrillHole:
                    // The drill-state codes are 0 for designed, 1 for drilled, 2 for not drilled
                    // and 3 for dipped, with WetStateOffset added for wet holes so dry and wet get
                    // separate codes. The first matching state wins in the order shown, and a hole
                    // matching none keeps 0.
                    if (HoleStateIsNotDrilled)
                    {
                        _HoleException = HoleStateIsWet ? SPHoleBitmaps.WetStateOffset + 2 : 2;
                    }
                    else if (HoleStateIsDipped)
                    {
                        _HoleException = HoleStateIsWet ? SPHoleBitmaps.WetStateOffset + 3 : 3;
                    }
                    else if (HoleStateIsDrilled)
                    {
                        _HoleException = HoleStateIsWet ? SPHoleBitmaps.WetStateOffset + 1 : 1;
                    }
                    else if (HoleStateIsDesigned)
                    {
                        _HoleException = HoleStateIsWet ? SPHoleBitmaps.WetStateOffset : 0;
                    }
                    break;

                case SPHoleException.HoleStateRedrill:
                    // Redrill uses 4 and 5 and backfill uses 6 and 7 from the same code range,
                    // with the same wet offset. A hole in neither state keeps 0, without the
                    // offset.
                    if (HoleStateIsRedrilled)
                    {
                        _HoleException = HoleStateIsWet ? SPHoleBitmaps.WetStateOffset + 5 : 5;
                    }
                    else if (HoleStateIsRedrillRequired)
                    {
                        _HoleException = HoleStateIsWet ? SPHoleBitmaps.WetStateOffset + 4 : 4;
                    }
                    break;

                case SPHoleException.HoleStateBackfill:
                    if (HoleStateIsBackfilled)
                    {
                        _HoleException = HoleStateIsWet ? SPHoleBitmaps.WetStateOffset + 7 : 7;
                    }
                    else if (HoleStateIsBackfillRequired)
                    {
                        _HoleException = HoleStateIsWet ? SPHoleBitmaps.WetStateOffset + 6 : 6;
                    }
                    break;

                case SPHoleException.HoleStateDesignLoading:
                    // An empty design loading gives 11, a manually edited one gives 13, and any
                    // other gives 12, plus the wet offset.
                    if (Loading.IsEmpty)
                    {
                        _HoleException = HoleStateIsWet ? SPHoleBitmaps.WetStateOffset + 11 : 11;
                    }
                    else if (Loading.ManuallyEditted)
                    {
                        _HoleException = HoleStateIsWet ? SPHoleBitmaps.WetStateOffset + 13 : 13;
                    }
                    else
                    {
                        _HoleException = HoleStateIsWet ? SPHoleBitmaps.WetStateOffset + 12 : 12;
                    }
                    break;

                case SPHoleException.HoleStateActualLoading:
                    // Stemmed is checked before fully loaded, but the partially loaded test stands
                    // alone. So a hole that also has the partially loaded state ends with 8,
                    // whatever was set before.
                    if (HoleStateIsStemmed)
                    {
                        _HoleException = HoleStateIsWet ? SPHoleBitmaps.WetStateOffset + 10 : 10;
                    }
                    else if (HoleStateIsFullyLoaded)
                    {
                        _HoleException = HoleStateIsWet ? SPHoleBitmaps.WetStateOffset + 9 : 9;
                    }
                    if (HoleStateIsPartiallyLoaded)
                    {
                        _HoleException = HoleStateIsWet ? SPHoleBitmaps.WetStateOffset + 8 : 8;
                    }
                    break;

                case SPHoleException.DrillingHoleDepth:
                {
                    double? d1;
                    double? d2;
                    // Each option picks a pair of lengths, with the reference first and the
                    // compared length second; values outside 0 to 5 behave like 0.
                    var options = ((SPBlast)Owner).UserSettings.ExceptionDrillDepthCompareIndex;
                    switch (options)
                    {
                        case 0:
                        default:
                            d1 = DesignLength;
                            d2 = DrilledLength;
                            break;
                        case 1:
                            d1 = DesignLength;
                            d2 = FirstLength;
                            break;
                        case 2:
                            d1 = DesignLength;
                            d2 = MeasuredLength;
                            break;
                        case 3:
                            d1 = DrilledLength;
                            d2 = FirstLength;
                            break;
                        case 4:
                            d1 = DrilledLength;
                            d2 = MeasuredLength;
                            break;
                        case 5:
                            d1 = FirstLength;
                            d2 = MeasuredLength;
                            break;
                    }

                    // If either length of the pair is missing, the hole gets 4.
                    if (!d1.HasValue || !d2.HasValue)
                    {
                        _HoleException = 4;
                        break;
                    }

                    // dif is tested against an open range, so a difference exactly equal to
                    // ExceptionDrillDepthMin or ExceptionDrillDepthMax counts as out of tolerance.
                    var dif = d2.Value - d1.Value;
                    var isTol = dif > ((SPBlast)Owner).UserSettings.ExceptionDrillDepthMin && dif < ((SPBlast)Owner).UserSettings.ExceptionDrillDepthMax;

                    // The near-zero check comes first, so a difference under 0.05 either way gives
                    // 5 even if the range would reject it. Otherwise, with design 12 and a range
                    // of -0.5 to 0.5, drilled 11.8 gives dif -0.2 and code 1, 12.3 gives 3, and
                    // 12.8 gives 2.
                    if (Math.Abs(dif) < 0.05)
                        _HoleException = 5;
                    else if (!isTol)
                        _HoleException = 2; //not to final depth
                    else
                    {
                        _HoleException = dif < 0 ? 1 : 3;
                    }
                    break;
                }

                case SPHoleException.DrillingBearing:
                    _HoleException = 1;
                    break;

                case SPHoleException.DrillingDiameter:
                    // The diameter is rounded to a whole number and looked up in the blast's
                    // sorted diameters; Math.Round rounds halves to even by default, so 114.5
                    // becomes 114. The +1 makes the first listed size 1.
                    _HoleException = ((SPBlast)Owner).Consumption.GetSortedHoleDiameters().IndexOf(Math.Round(Diameter, 0)) + 1;
                    break;

                case SPHoleException.DrillingDrillToMethod:
                    // Methods not listed keep 0. For drill-to-floor, the code is the index of the
                    // hole's drill surface plus one.
                    switch (DrillMethod)
                    {
                        case DrillingMethodType.DrillToLength: _HoleException = 1; break;
                        case DrillingMethodType.DrillToRL: _HoleException = 2; break;
                        case DrillingMethodType.DrillToBenchHeight: _HoleException = 3; break;
                        case DrillingMethodType.DrillToFloor: _HoleException = ((SPBlast)Owner).GetDrillToSurfaceIndex(DrillSurface) + 1;
                            break;
                    }
                    break;

                case SPHoleException.DrillingVarianceXY:
                    // Three ways of measuring horizontal deviation are tried in priority order.
                    // The first compares the collar against the hole type's CollarXYTolerance, the
                    // second the collar against the user's variance, and the third the toe against
                    // the user's variance. Missing coordinates leave 0.
                    if (((SPBlast)Owner).UserSettings.ExceptionDrillingVarianceUseTolerances)
                    {
                        if (DrilledCoords == null || DesignCoords == null) break;
                        // Distance2D ignores height: a design at (0,0) and a drilled collar at
                        // (0.3,0.4) are 0.5 apart, which exceeds a tolerance of 0.4 and sets 1.
                        var diff = T3DVector.Distance2D(DesignCoords, DrilledCoords);
                        var tol = ((SPBlast)Owner).SPDesignData.HoleDefaults.HoleTypes[HoleType].CollarXYTolerance;
                        if (diff > tol)
                            _HoleException = 1;
                    }

                    else if (((SPBlast)Owner).UserSettings.ExceptionDrillingVarianceCollar)
                    {
                        // A distance exactly equal to the variance setting counts as within, so it
                        // leaves 0.
                        if (DrilledCoords == null || DesignCoords == null || T3DVector.Distance2D(DesignCoords, DrilledCoords) <= ((SPBlast)Owner).UserSettings.ExceptionDrillingVariance) break;
                        _HoleException = 1;
                    }
                    else
                    {
                        if (DrilledToe == null || _DesignToe == null ||
                            T3DVector.Distance2D(_DesignToe, DrilledToe) <= ((SPBlast)Owner).UserSettings.ExceptionDrillingVariance) break;
                        _HoleException = 1;
                    }
                    break;
                case SPHoleException.DrillingVarianceZ:
                    // Vertical deviation uses the same variance setting and the same collar or toe
                    // choice, but not the hole-type tolerance. A difference exactly equal to the
                    // setting sets 1, unlike the horizontal check.
                    if (((SPBlast)Owner).UserSettings.ExceptionDrillingVarianceCollar)
                    {
                        if (DrilledCoords == null || DesignCoords == null || Math.Abs(DesignCoords.Z - DrilledCoords.Z) < ((SPBlast)Owner).UserSettings.ExceptionDrillingVariance) break;
                        _HoleException = 1;
                    }
                    else
                    {
                        if (DrilledToe == null || _DesignToe == null || Math.Abs(DesignToe.Z - DrilledToe.Z) < ((SPBlast)Owner).UserSettings.ExceptionDrillingVariance) break;
                        _HoleException = 1;
                    }
                    break;
                case SPHoleException.StrataDefinition:
                    // StrataDefinition sets 0 explicitly; the three modes after it leave the
                    // cleared value, so they also give 0.
                    _HoleException = 0;
                    break;
                case SPHoleException.WaterRecharge:
                    break;
                case SPHoleException.ToeBurden:
                    break;
                case SPHoleException.MwdValue:
                    break;
            }
        }

        /// <summary>
        /// Gives the trend arrow for a hole in the two temperature modes; every other mode, listed
        /// or not, returns None.
        /// </summary>
        public SPExceptionViewObj.TrendLine ExceptionTrend(int exceptionMode)
        {
            switch ((SPHoleException)exceptionMode)
            {
                case SPHoleException.TemperatureTrend:
                case SPHoleException.TemperatureAll:
                    // The history list comes from HasHistory for that mode. A null list or one
                    // with fewer than two entries shows no trend, so the result is Level.
                    var history = HasHistory((SPHoleException)exceptionMode);

                    if (history == null || history.Count < 2)
                        return SPExceptionViewObj.TrendLine.Level;
                    // Only the last two entries are compared: values 52 then 55 give Up, 55 then
                    // 52 give Down, and equal values give Level.
                    if (history[history.Count - 1]._Value > history[history.Count - 2]._Value)
                        return SPExceptionViewObj.TrendLine.Up;
                    if (history[history.Count - 1]._Value < history[history.Count - 2]._Value)
                        return SPExceptionViewObj.TrendLine.Down;
                    return SPExceptionViewObj.TrendLine.Level;
                case SPHoleException.CollarProximity:
                case SPHoleException.DrillingAccuracy:
                case SPHoleException.LoadingAccuracy:
                case SPHoleException.DrillingVarianceXY:
                case SPHoleException.DrillingVarianceZ:
                case SPHoleException.HoleType:
                case SPHoleException.DrillingDrillToMethod:
                case SPHoleException.DrillingBearing:
                case SPHoleException.DrillingDiameter:
                case SPHoleException.DrillingHoleDepth:
                case SPHoleException.EnergyFactor:
                case SPHoleException.HoleStateBackfill:
                case SPHoleException.HoleStateDesignLoading:
                case SPHoleException.HoleStateActualLoading:
                case SPHoleException.HoleStateDrillHole:
                case SPHoleException.HoleStateRedrill:
                case SPHoleException.LoadingAccuracyMass:
                case SPHoleException.MaterialType:
                case SPHoleException.MwdValue:
                case SPHoleException.PenetrationRate:
                case SPHoleException.PowderFactor:
                case SPHoleException.StemmingAccuracy:
                case SPHoleException.StrataDefinition:
                case SPHoleException.ToeBurden:
                case SPHoleException.WaterDepth:
                case SPHoleException.WaterRecharge:
                default:
                    return SPExceptionViewObj.TrendLine.None;
            }
        }

        #endregion
    }
}
