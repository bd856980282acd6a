/*
 * Builds the RPTHole report record for one hole and stores it in ReportData. MakeReportItem
 * gathers the hole's identity, geometry, water and state data, its final and actual loadings, its
 * tracking snapshots and parameter history, and its measured initiators, and converts most numbers
 * to display units through UnitsMgr. Average burden and spacing data is calculated on demand
 * before it is read. Each loading is walked from the bottom deck upward into eight fixed deck
 * slots, with backfill and collar stemming taken out of the slots. The per-deck, initiator,
 * history, actual-initiator and consumption lists are then appended.
 */
namespace Galmevo.SPCommon
{
    using Calnoza.Utils;
    using Calnoza.Utils.IO;
    using Galmevo.CommonDesign;
    using static Galmevo.CommonDesign.BlastContext;
    using Galmevo.CommonDesign.Classes;
    using Galmevo.CommonDesign.Initiation;
    using Galmevo.CommonDesign.Interfaces;
    using Galmevo.EVLibrary.Classes;
    using Galmevo.RMLibrary;
    using Galmevo.SPCommon.Classes;
    using Galmevo.SPCommon.HoleTracking;
    using Galmevo.SPCommon.Properties;
    using Galmevo.SPReporting;
    using Galmevo.SPReporting.Classes;
    using QuateLio;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class SPHole : BaseHole, ILoadingRulesHoleData, IInitiationRulesHoleData, IBlastHoleData, IHoleLoading, IHoleSnapshotData, IHoleParameters, IVoronoiHole
    {
        /// <summary>
        /// Make a report for BaseHole data
        /// </summary>
        protected override void MakeReportItem()
        {
            var reportData = new RPTHole();
            // Both loadings are read once here. The final loading drives the stemming, booster,
            // mass, detonator and slot fields, and the actual loading drives the loaded-slot
            // fields and the per-deck dip lookups.
            var aLoad = ActualLoading;
            var fLoad = FinalLoading;

            // Both indices stay -1 when the hole has no row or its row has no baseline, and
            // IndexOf also gives -1 when the row or baseline is not in the owner's list. The owner
            // is cast to SPBlast, so these lookups depend on the hole belonging to one.
            int blasIndex = -1;
            int rowIndex = -1;
            if (Row != null)
            {
                rowIndex = (this.Owner as SPBlast).Rows.IndexOf(Row as SPRow);
            }
            if (Row?.Baseline != null)
            {
                blasIndex = (this.Owner as SPBlast).Baselines.IndexOf(Row.Baseline);
            }
            reportData.BaselineIndex = blasIndex;
            reportData.RowIndex = rowIndex;
            reportData.HoleID = HoleID;
            reportData.HoleNumber = HoleInRowID;
            if (Row != null)
            {
                // A hole outside any row still reports the RowID it holds itself.
                reportData.RowID = Row.ID;
            }
            else
            {
                reportData.RowID = this.RowID;
            }
            reportData.DipOrder = this.DipOrder;
            reportData.LoadOrder = this.LoadingOrder;

            // From here on, lengths, diameters, volumes and angles go through UnitsMgr.Convert
            // with their UnitType before they are stored. A few deck-list values further down are
            // copied unconverted.
            reportData.Depth = UnitsMgr.Convert(this.Length, UnitType.Length);
            reportData.SubDrill = UnitsMgr.Convert(DesignSubDrill, UnitType.Length);
            reportData.BenchHeight = UnitsMgr.Convert(DesignBenchHeight, UnitType.Length);
            reportData.Diameter = UnitsMgr.Convert(this.Diameter, UnitType.Diameter);
            reportData.DrillName = "";
            // RedrillOf is blank when this hole redrills nothing, and IsRedrill is the text YES or
            // NO rather than a bool.
            reportData.RedrillOf = this.RedrillOf != null ? this.RedrillOf.HoleID : "";
            reportData.IsRedrill = RedrillOf != null ? "YES" : "NO";

            // Decks[0] is the last one at the end of the hole.
            if (fLoad.Decks[0].Explosive.Stemming && !fLoad.Decks[0].IsEmpty)
            {
                // Stemming is taken from the collar deck only when its explosive is stemming and
                // the deck is not empty. The final-loading pass below can replace it with that
                // same deck's length when it reaches the deck as the topmost one.
                reportData.Stemming = UnitsMgr.Convert(fLoad.Decks[0].Length, UnitType.Length);
                reportData.StemmingMaterial = fLoad.Decks[0].Explosive.PackName;
            }
            else
            {
                reportData.Stemming = 0;
                reportData.StemmingMaterial = "";
            }
            if (aLoad.Decks[0].Explosive.Stemming && !aLoad.Decks[0].IsEmpty)
            {
                // LoadedStemming applies the same test to the actual loading's collar deck, and
                // nothing later overwrites it.
                reportData.LoadedStemming = UnitsMgr.Convert(aLoad.Decks[0].Length, UnitType.Length);
            }
            else
            {
                reportData.LoadedStemming = 0;
            }
            // The Backfill and AltBackfill values set here do not survive. Both are zeroed before
            // the final-loading pass, rebuilt from the bottom stemming decks, and converted after
            // both passes.
            reportData.Backfill = UnitsMgr.Convert(Backfill, UnitType.Length);
            reportData.AltBackfill = UnitsMgr.Convert(LowerBackfill, UnitType.Length);
            reportData.Water = UnitsMgr.Convert(AmtWater, UnitType.Length);
            reportData.WaterStart = UnitsMgr.Convert(WaterStart, UnitType.Length);
            reportData.WetSides = UnitsMgr.Convert(WetSides, UnitType.Length);
            // FirstWater is the length left below the first recorded depth to water. With Length
            // 12 and an initial depth to water of 9, it is 3 before conversion.
            reportData.FirstWater = UnitsMgr.Convert(this.Length - GetInitialDepthToWater(), UnitType.Length);
            reportData.FirstWetSides = UnitsMgr.Convert(GetInitialWetSides(), UnitType.Length);
            // DepthWetSides reports Length minus WetSides. It stays null rather than zero when
            // WetSides has no value.
            reportData.DepthWetSides = WetSides != null ? UnitsMgr.Convert(this.Length - WetSides.Value, UnitType.Length) : (double?)null;
            reportData.DepthToWater = UnitsMgr.Convert(this.DepthToWater, UnitType.Length);
            reportData.DesignDepth = UnitsMgr.Convert(this.DesignLength, UnitType.Length);
            // A missing first or last dip reports as 0, while a missing FirstLength leaves the
            // report's own default untouched.
            reportData.FirstDip = UnitsMgr.Convert(GetInitialDip() ?? 0, UnitType.Length);
            if (FirstLength != null)
                reportData.FirstLength = UnitsMgr.Convert(FirstLength.Value, UnitType.Length);
            reportData.LastDip = UnitsMgr.Convert(GetFinalDip() ?? 0, UnitType.Length);
            // HasActual is true as soon as a measured length exists, whatever its value.
            reportData.HasActual = this.MeasuredLength != null;
            reportData.NotDrilled = this.HoleStateIsNotDrilled;
            reportData.Abandoned = this.HoleStateIsAbandoned;
            reportData.PotentialMisfire = this.HoleStateIsPotentialMisfire;
            reportData.PowderFactor = UnitsMgr.Convert(DesignPowderFactor(), UnitType.PF);
            reportData.BlastedVolume = UnitsMgr.Convert(BlastedVolume(), UnitType.Volume);
            reportData.ExcavatedVolume = UnitsMgr.Convert(ExcavatedVolume(), UnitType.Volume);
            reportData.DesignVolume = UnitsMgr.Convert(DesignHoleVolume(), UnitType.Volume);
            reportData.DrilledVolume = UnitsMgr.Convert(ActualHoleVolume(), UnitType.Volume);
            // HoleType and MaterialType look up names in the blast context's HoleDefaults and
            // MaterialTypes. The Code fields add 1, so HoleType 0 gives HoleTypeCode 1.
            reportData.HoleType = BlastContext.Context.SPDesignData.HoleDefaults[HoleType].Name;
            reportData.HoleTypeCode = HoleType + 1;
            reportData.MaterialType = BlastContext.Context.SPDefaultValues.MaterialTypes[MaterialType];
            reportData.MaterialTypeCode = MaterialType + 1;
            reportData.Comments = this.Comment;
            reportData.LoadingComment = this.LoadingComment;

            // Measured co-ordinates.
            reportData.XCoord = UnitsMgr.Convert(Coords.X, UnitType.Length);
            reportData.YCoord = UnitsMgr.Convert(Coords.Y, UnitType.Length);
            reportData.ZCoord = UnitsMgr.Convert(Coords.Z, UnitType.Length);
            reportData.ToeX = UnitsMgr.Convert(ToePt.X, UnitType.Length);
            reportData.ToeY = UnitsMgr.Convert(ToePt.Y, UnitType.Length);
            reportData.ToeZ = UnitsMgr.Convert(ToePt.Z, UnitType.Length);
            // Original co-ordinates
            var original = _Tracking.Snapshots.FirstOrDefault();
            // The first tracking snapshot is taken as the original position. With no snapshots the
            // current coordinates are copied in, so the shift below comes out as zero.
            if (original != null)
            {
                reportData.XCoordOriginal = UnitsMgr.Convert(original.Coords.X, UnitType.Length);
                reportData.YCoordOriginal = UnitsMgr.Convert(original.Coords.Y, UnitType.Length);
                reportData.ZCoordOriginal = UnitsMgr.Convert(original.Coords.Z, UnitType.Length);
            }
            else
            {
                reportData.XCoordOriginal = reportData.XCoord;
                reportData.YCoordOriginal = reportData.YCoord;
                reportData.ZCoordOriginal = reportData.ZCoord;
            }
            // The shift is worked on the already converted X and Y, so it is in display length
            // units and Z plays no part. For example, a move of 3 along X and 4 along Y gives a
            // DeltaDistance of 5.
            double deltaX = reportData.XCoord - reportData.XCoordOriginal;
            double deltaY = reportData.YCoord - reportData.YCoordOriginal;
            reportData.DeltaDistance = Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
            // Taking pi/2 minus atan2(dy, dx) turns a counter-clockwise-from-X angle into a
            // clockwise-from-Y bearing. Shifts of (0, 1), (1, 0) and (0, -1) give 0, pi/2 and pi.
            // The result is not wrapped, so (-1, 0) gives -pi/2, and a zero shift gives pi/2
            // because atan2(0, 0) is 0.
            reportData.DeltaBearing = UnitsMgr.Convert(Math.PI / 2.0 - Math.Atan2(deltaY, deltaX), UnitType.Angle);

            // Get drill calculations.
            double middleDepth, gradeDepth, stemDepth, fromAxis, gradeFromAxis, stemFromAxis;
            // The out arguments are passed in a different order from their declaration: the
            // stemming, middle and grade depths come first, then the three matching off-axis
            // distances.
            GetDrillDeviations(out stemDepth, out middleDepth, out gradeDepth, out stemFromAxis, out fromAxis, out gradeFromAxis);
            reportData.StemmingDepth = UnitsMgr.Convert(stemDepth, UnitType.Length);
            reportData.StemmingDeviate = UnitsMgr.Convert(stemFromAxis, UnitType.Length);
            reportData.MiddleDepth = UnitsMgr.Convert(middleDepth, UnitType.Length);
            reportData.MiddleDeviate = UnitsMgr.Convert(fromAxis, UnitType.Length);
            reportData.GradeDepth = UnitsMgr.Convert(gradeDepth, UnitType.Length);
            reportData.GradeDeviate = UnitsMgr.Convert(gradeFromAxis, UnitType.Length);

            var markoutXYZ = GetMarkoutXYZ();
            reportData.MarkOutXCoord = UnitsMgr.Convert(markoutXYZ.X, UnitType.Length);
            reportData.MarkOutYCoord = UnitsMgr.Convert(markoutXYZ.Y, UnitType.Length);
            reportData.MarkOutZCoord = UnitsMgr.Convert(markoutXYZ.Z, UnitType.Length);

            double markoutRowDistance, markoutRowOffset;
            GetMarkoutOffsets(out markoutRowDistance, out markoutRowOffset);
            reportData.RowDistance = UnitsMgr.Convert(markoutRowDistance, UnitType.Length);
            reportData.RowOffset = UnitsMgr.Convert(markoutRowOffset, UnitType.Length);

            // The drill and design angles use the same angle unit as DeltaBearing.
            reportData.AverageAngle = UnitsMgr.Convert(AverageAngle, UnitType.Angle);
            reportData.DrillAngle = UnitsMgr.Convert(Angle, UnitType.Angle);
            reportData.DrillBearing = UnitsMgr.Convert(Bearing, UnitType.Angle);
            reportData.DesignAngle = UnitsMgr.Convert(DesignAngle, UnitType.Angle);

            // Calculate average data.
            if (!AverageCalculated)
            {
                // Average data is built only when AverageCalculated is false. The base profile is
                // rebuilt first when it has no EditVertBurdenArray and _ProfileIsCalced is false.
                // The array test is then repeated, so CalcEditVertBurdenData runs only if the
                // array is still missing. The base profile is calculated with false and the
                // deviation profile with true.
                if (BaseProfile != null && BaseProfile.EditVertBurdenArray == null && !_ProfileIsCalced)
                    RebuildProfile();
                if (BaseProfile != null && BaseProfile.EditVertBurdenArray == null)
                    BaseProfile.CalcEditVertBurdenData(false);
                if (DevProfile != null && DevProfile.EditVertBurdenArray == null)
                    DevProfile.CalcEditVertBurdenData(true);
                // CalculateAverageHoleData runs after both profiles are prepared, so it sees their
                // EditVertBurdenArray data.
                this.CalculateAverageHoleData(HasBoretrakData());
            }

            // AverageData is read whether or not the block above ran, so these fields reflect the
            // last calculation stored on the hole.
            reportData.AverageBurden = UnitsMgr.Convert(AverageData.FrontBurden, UnitType.Length);
            reportData.AverageSpacing = UnitsMgr.Convert(AverageData.AvgSpacing, UnitType.Length);
            reportData.MinLSpacing = UnitsMgr.Convert(AverageData.MinLeftSpacing, UnitType.Length);
            reportData.MinLSpacingDepth = UnitsMgr.Convert(AverageData.MinLeftSpacingDepth, UnitType.Length);
            reportData.MinRSpacing = UnitsMgr.Convert(AverageData.MinRightSpacing, UnitType.Length);
            reportData.MinRSpacingDepth = UnitsMgr.Convert(AverageData.MinRightSpacingDepth, UnitType.Length);
            var designData = GetDesignData();
            // With no design data, the design burden and spacing report 0, and the three tolerance
            // fields further down fall back to 0 the same way.
            if (designData != null)
            {
                reportData.DesignBurden = UnitsMgr.Convert(designData.Burden, UnitType.Length);
                reportData.DesignSpacing = UnitsMgr.Convert(designData.Spacing, UnitType.Length);
            }
            else
            {
                reportData.DesignBurden = 0;
                reportData.DesignSpacing = 0;
            }
            reportData.ToeBurden = UnitsMgr.Convert(AverageData.ToeBurdenDesign, UnitType.Length);
            reportData.ToeBurdenActual = UnitsMgr.Convert(AverageData.ToeBurdenActual, UnitType.Length);
            reportData.MinBurden = UnitsMgr.Convert(AverageData.MinBurden, UnitType.Length);
            reportData.MinBurdenDepth = UnitsMgr.Convert(AverageData.MinBurdenDepth, UnitType.Length);
            reportData.CollarLSpacing = UnitsMgr.Convert(AverageData.LeftSpaceCollar, UnitType.Length);
            reportData.CollarRSpacing = UnitsMgr.Convert(AverageData.RightSpaceCollar, UnitType.Length);
            reportData.CollarBurden = UnitsMgr.Convert(AverageData.BurdenCollar, UnitType.Length);
            reportData.ToeLSpacing = UnitsMgr.Convert(AverageData.LeftSpaceToe, UnitType.Length);
            reportData.ToeRSpacing = UnitsMgr.Convert(AverageData.RightSpaceToe, UnitType.Length);
            reportData.HasProfile = this.BaseProfile != null;
            reportData.HasBoretrack = HasBoretrakData();

            // Add chart, only for a small number of holes
            if (Galmevo.SPReporting.Reporting.Instance["NumHoles"] != null && (int)Galmevo.SPReporting.Reporting.Instance["NumHoles"] < 2000)
            {
                // Diagrams are drawn only when the report's NumHoles entry is set and below 2000;
                // otherwise both stay unset. The entry is unboxed with an int cast. Each 1200 by
                // 800 diagram gets its own Clone of the owner's LoadingChartPrefs, and the second
                // call passes true for the actuals field.
                reportData.HoleDiagram = GetHoleDiagram(1200, 800, (this.Owner as SPBaseBlast).SPDefaultValues.LoadingChartPrefs.Clone() as LoadingChartPrefs, false);
                reportData.HoleDiagramActuals = GetHoleDiagram(1200, 800, (this.Owner as SPBaseBlast).SPDefaultValues.LoadingChartPrefs.Clone() as LoadingChartPrefs, true);
            }

            // This method always sets WaterRecharge to -1, and ActualNumBoosters below to 0.
            reportData.WaterRecharge = -1;
            reportData.RedrillTol = UnitsMgr.Convert(designData?.RedrillTolerance ?? 0, UnitType.Length);
            reportData.BackFillTol = UnitsMgr.Convert(designData?.BackfillTolerance ?? 0, UnitType.Length);
            reportData.WetStateTol = UnitsMgr.Convert(designData != null ? designData.WetStateTolerance : 0, UnitType.Length);
            // With no temperature, -300 is passed through the temperature conversion, so the
            // report carries the converted -300 rather than an empty value.
            reportData.Temperature = UnitsMgr.Convert(Temperature ?? -300, UnitType.Temperature);
            // ExplosiveEnergy and the AirBag scan below read Loading, not the final or actual
            // loading captured at the top.
            reportData.ExplosiveEnergy = Loading.ExplosiveEnergy;
            // A hole is reported as independent exactly when it has no row.
            reportData.Independent = Row == null;
            // Intercepts is read at indexes 0 to 11, so it must hold at least twelve values.
            reportData.Intercept1 = UnitsMgr.Convert(Intercepts[0], UnitType.Length);
            reportData.Intercept2 = UnitsMgr.Convert(Intercepts[1], UnitType.Length);
            reportData.Intercept3 = UnitsMgr.Convert(Intercepts[2], UnitType.Length);
            reportData.Intercept4 = UnitsMgr.Convert(Intercepts[3], UnitType.Length);
            reportData.Intercept5 = UnitsMgr.Convert(Intercepts[4], UnitType.Length);
            reportData.Intercept6 = UnitsMgr.Convert(Intercepts[5], UnitType.Length);
            reportData.Intercept7 = UnitsMgr.Convert(Intercepts[6], UnitType.Length);
            reportData.Intercept8 = UnitsMgr.Convert(Intercepts[7], UnitType.Length);
            reportData.Intercept9 = UnitsMgr.Convert(Intercepts[8], UnitType.Length);
            reportData.Intercept10 = UnitsMgr.Convert(Intercepts[9], UnitType.Length);
            reportData.Intercept11 = UnitsMgr.Convert(Intercepts[10], UnitType.Length);
            reportData.Intercept12 = UnitsMgr.Convert(Intercepts[11], UnitType.Length);

            // Booster1 to Booster4 fill in order, one slot per primer unit. NumBoosters and
            // BoosterMass keep counting after the four slots are full. For example, point 0 with 2
            // primers A and point 1 with 3 primers B gives A, A, B, B and NumBoosters 5.
            reportData.Booster1 = "";
            reportData.Booster2 = "";
            reportData.Booster3 = "";
            reportData.Booster4 = "";
            int numBoosters = 0;
            double boosterMass = 0;
            for (int i = 0; i < fLoad.NumInitPoints; i++)
            {
                // An initiation point without a primer adds nothing to the count, the mass or the
                // slots.
                if (fLoad.InitPoints[i].Primer != null)
                {
                    numBoosters += fLoad.InitPoints[i].PrimerCount;
                    boosterMass += fLoad.InitPoints[i].PrimerWeight();
                    for (int j = 0; j < fLoad.InitPoints[i].PrimerCount; j++)
                    {
                        // An empty string marks a free slot, so a primer whose Abbrev is itself
                        // empty leaves the slot open for the next unit.
                        if (reportData.Booster1 == "")
                        {
                            reportData.Booster1 = fLoad.InitPoints[i].Primer.Abbrev;
                        }
                        else if (reportData.Booster2 == "")
                        {
                            reportData.Booster2 = fLoad.InitPoints[i].Primer.Abbrev;
                        }
                        else if (reportData.Booster3 == "")
                        {
                            reportData.Booster3 = fLoad.InitPoints[i].Primer.Abbrev;
                        }
                        else if (reportData.Booster4 == "")
                        {
                            reportData.Booster4 = fLoad.InitPoints[i].Primer.Abbrev;
                        }
                    }
                }
            }
            reportData.NumBoosters = numBoosters;
            reportData.ActualNumBoosters = 0;
            reportData.BoosterMass = boosterMass;
            // Both sums skip decks without an explosive. Packaged mass takes every packaged
            // explosive, and bulk mass takes the rest except primer explosives.
            reportData.PackagedMass = fLoad.Decks
                .Where(x => x.Explosive != null && x.Explosive.Packaged)
                .Sum(x => x.ExplWeight());
            reportData.BulkMass = fLoad.Decks
                .Where(x => x.Explosive != null && !x.Explosive.Packaged && !x.Explosive.Primer)
                .Sum(x => x.ExplWeight());
            if (fLoad.InitPoints.Count > 0)
            {
                // Only the first two initiation points feed the firing time and detonator depth
                // fields; with fewer points the missing ones keep their defaults.
                reportData.FiringTime1 = fLoad.InitPoints[0].ProgramTime;
                reportData.DetonatorDepth1 = UnitsMgr.Convert(fLoad.InitPoints[0].Depth, UnitType.Length);
            }
            if (fLoad.InitPoints.Count > 1)
            {
                reportData.FiringTime2 = fLoad.InitPoints[1].ProgramTime;
                reportData.DetonatorDepth2 = UnitsMgr.Convert(fLoad.InitPoints[1].Depth, UnitType.Length);
            }
            reportData.AirBag = false;
            foreach (HoleLoadingDeck deck in Loading.Decks)
            {
                // AirBag is true when any deck's explosive is packaged, stemming and decoupled at
                // once, and the scan stops at the first match.
                if (deck.Explosive != null && deck.Explosive.Packaged && deck.Explosive.Stemming && deck.Explosive.Decoupled)
                {
                    reportData.AirBag = true;
                    break;
                }
            }
            // Decks[NumDecks - 1] is the bottom deck, so these lines and the passes below need at
            // least one deck.
            reportData.BottomDeckIsBackfill = fLoad.Decks[fLoad.NumDecks - 1].IsStemming && !fLoad.Decks[fLoad.NumDecks - 1].IsEmpty;
            reportData.BottomDeckIsPillow = fLoad.Decks[fLoad.NumDecks - 1].IsPillow;
            // deckIndex counts filled slots and advances only for decks that are not skipped with
            // continue, so skipped decks leave no gap. allStemming stays true while every deck
            // from the bottom up to the current one is stemming.
            int deckIndex = 0;
            bool allStemming = true;
            // Both sums are built here from stored deck lengths and are converted once, after both
            // passes.
            reportData.Backfill = 0;
            reportData.AltBackfill = 0;

            // Fill-out the data for final loading.
            for (int i = 0; i < 8; i++)
            {
                // Each pass reads one deck, walking upward from the bottom, for at most eight
                // decks. These defaults are what a slot receives once i is past the last deck.
                string product = "";
                string amountUnit = "";
                string altAmountUnit = "";
                double amount = 0;
                double altAmount = 0;
                double tolerance = 0;
                double length = 0;
                double horizon = 0;
                string sourceName = "";
                bool pillow = false;
                bool packaged = false;
                bool stemming = false;

                if (i < fLoad.NumDecks)
                {
                    // i counts from the bottom, so the index is reversed. With 5 decks, i 0 reads
                    // Decks[4] and i 4 reads Decks[0], the collar deck.
                    var deck = fLoad.Decks[fLoad.NumDecks - i - 1];
                    if (!deck.IsStemming)
                    {
                        allStemming = false;
                    }
                    if (allStemming && i == 0 && deck.IsStemming && !deck.IsEmpty && HoleLoadingDeck.ExplosiveType(deck.Explosive) != DeckExplosiveType.PrimedTop)
                    {
                        // A non-empty stemming bottom deck that is not PrimedTop adds to both
                        // Backfill and AltBackfill and takes no slot.
                        reportData.Backfill += deck.Length;
                        reportData.AltBackfill += deck.Length;
                        continue;
                    }
                    else if (allStemming && deck.IsStemming && !deck.IsEmpty && HoleLoadingDeck.ExplosiveType(deck.Explosive) != DeckExplosiveType.PrimedTop)
                    {
                        // Further stemming decks directly above it, before any non-stemming deck
                        // is met, add to Backfill only. When every deck is stemming this also
                        // catches the collar deck, and Stemming keeps the value set earlier.
                        reportData.Backfill += deck.Length;
                        continue;
                    }
                    else if (i == fLoad.NumDecks - 1 && deck.IsStemming && deck.DeckType != HoleDeckType.Pillow && !deck.IsEmpty)
                    {
                        // A stemming, non-empty, non-pillow collar deck overrides Stemming with
                        // its own length. With more than eight decks this pass never reaches the
                        // collar.
                        reportData.Stemming = UnitsMgr.Convert(deck.Length, UnitType.Length);
                        continue;
                    }
                    else if (i == fLoad.NumDecks - 1 && deck.IsEmpty)
                    {
                        // An empty collar deck is dropped without using a slot.
                        continue;
                    }
                    // Every other deck fills the next slot and needs a non-null Explosive.
                    // Packaged decks report their PackName and the rest their Abbrev.
                    product = deck.Explosive.Packaged ? deck.Explosive.PackName : deck.Explosive.Abbrev;
                    sourceName = deck.Explosive.Abbrev;
                    // Stemming decks report length with weight as the alternate amount. Packaged
                    // decks report RoundedNItems with weight. Other decks report weight in both
                    // amount fields.
                    if (deck.Explosive.Stemming)
                    {
                        amountUnit = UnitsMgr.UnitStr(UnitType.Length);
                        amount = UnitsMgr.Convert(deck.Length, UnitType.Length);
                        altAmount = UnitsMgr.Convert(deck.Weight, UnitType.ProductWeight);
                        altAmountUnit = UnitsMgr.UnitStr(UnitType.ProductWeight);
                    }
                    else if (deck.Explosive.Packaged)
                    {
                        amountUnit = UnitsMgr.UnitStr(UnitType.Item);
                        amount = deck.RoundedNItems;
                        altAmountUnit = UnitsMgr.UnitStr(UnitType.ProductWeight);
                        altAmount = UnitsMgr.Convert(deck.Weight, UnitType.ProductWeight);
                    }
                    else
                    {
                        amountUnit = UnitsMgr.UnitStr(UnitType.ProductWeight);
                        amount = UnitsMgr.Convert(deck.Weight, UnitType.ProductWeight);
                        altAmountUnit = UnitsMgr.UnitStr(UnitType.ProductWeight);
                        altAmount = UnitsMgr.Convert(deck.Weight, UnitType.ProductWeight);
                    }
                    // The slot tolerance is converted as a length, and the horizon is the deck's
                    // DeckStart.
                    tolerance = UnitsMgr.Convert(deck.Tolerance, UnitType.Length);
                    length = UnitsMgr.Convert(deck.Length, UnitType.Length);
                    horizon = UnitsMgr.Convert(deck.DeckStart, UnitType.Length);
                    pillow = deck.IsPillow;
                    packaged = deck.Explosive.Packaged;
                    stemming = deck.Explosive.Stemming;
                }
                // Example, four decks from bottom to top: backfill, explosive, explosive,
                // stemming. The backfill goes to Backfill, the explosives fill Deck1 and Deck2,
                // and the stemming sets Stemming. Passes 4 to 7 blank Deck3 to Deck6, and Deck7
                // and Deck8 are not written.
                switch (deckIndex)
                {
                    case 0:
                        reportData.Deck1Product = product;
                        reportData.Deck1Amount = amount;
                        reportData.Deck1AmountUnit = amountUnit;
                        reportData.Deck1Abbrv = sourceName;
                        reportData.Deck1AltAmount = altAmount;
                        reportData.Deck1AltAmountUnit = altAmountUnit;
                        reportData.Deck1IsPackage = packaged;
                        reportData.Deck1IsPillow = pillow;
                        reportData.Deck1IsStemming = stemming;
                        reportData.Deck1Length = length;
                        reportData.Deck1Horizon = horizon;
                        reportData.Deck1Tolerance = tolerance;
                        break;
                    case 1:
                        reportData.Deck2Product = product;
                        reportData.Deck2Amount = amount;
                        reportData.Deck2AmountUnit = amountUnit;
                        reportData.Deck2Abbrv = sourceName;
                        reportData.Deck2AltAmount = altAmount;
                        reportData.Deck2AltAmountUnit = altAmountUnit;
                        reportData.Deck2IsPackage = packaged;
                        reportData.Deck2IsPillow = pillow;
                        reportData.Deck2IsStemming = stemming;
                        reportData.Deck2Length = length;
                        reportData.Deck2Horizon = horizon;
                        reportData.Deck2Tolerance = tolerance;
                        break;
                    case 2:
                        reportData.Deck3Product = product;
                        reportData.Deck3Amount = amount;
                        reportData.Deck3AmountUnit = amountUnit;
                        reportData.Deck3Abbrv = sourceName;
                        reportData.Deck3AltAmount = altAmount;
                        reportData.Deck3AltAmountUnit = altAmountUnit;
                        reportData.Deck3IsPackage = packaged;
                        reportData.Deck3IsPillow = pillow;
                        reportData.Deck3IsStemming = stemming;
                        reportData.Deck3Length = length;
                        reportData.Deck3Horizon = horizon;
                        reportData.Deck3Tolerance = tolerance;
                        break;
                    case 3:
                        reportData.Deck4Product = product;
                        reportData.Deck4Amount = amount;
                        reportData.Deck4AmountUnit = amountUnit;
                        reportData.Deck4Abbrv = sourceName;
                        reportData.Deck4AltAmount = altAmount;
                        reportData.Deck4AltAmountUnit = altAmountUnit;
                        reportData.Deck4IsPackage = packaged;
                        reportData.Deck4IsPillow = pillow;
                        reportData.Deck4IsStemming = stemming;
                        reportData.Deck4Length = length;
                        reportData.Deck4Horizon = horizon;
                        reportData.Deck4Tolerance = tolerance;
                        break;
                    case 4:
                        reportData.Deck5Product = product;
                        reportData.Deck5Amount = amount;
                        reportData.Deck5AmountUnit = amountUnit;
                        reportData.Deck5Abbrv = sourceName;
                        reportData.Deck5AltAmount = altAmount;
                        reportData.Deck5AltAmountUnit = altAmountUnit;
                        reportData.Deck5IsPackage = packaged;
                        reportData.Deck5IsPillow = pillow;
                        reportData.Deck5IsStemming = stemming;
                        reportData.Deck5Length = length;
                        reportData.Deck5Horizon = horizon;
                        reportData.Deck5Tolerance = tolerance;
                        break;
                    case 5:
                        reportData.Deck6Product = product;
                        reportData.Deck6Amount = amount;
                        reportData.Deck6AmountUnit = amountUnit;
                        reportData.Deck6Abbrv = sourceName;
                        reportData.Deck6AltAmount = altAmount;
                        reportData.Deck6AltAmountUnit = altAmountUnit;
                        reportData.Deck6IsPackage = packaged;
                        reportData.Deck6IsPillow = pillow;
                        reportData.Deck6IsStemming = stemming;
                        reportData.Deck6Length = length;
                        reportData.Deck6Horizon = horizon;
                        reportData.Deck6Tolerance = tolerance;
                        break;
                    case 6:
                        reportData.Deck7Product = product;
                        reportData.Deck7Amount = amount;
                        reportData.Deck7AmountUnit = amountUnit;
                        reportData.Deck7Abbrv = sourceName;
                        reportData.Deck7AltAmount = altAmount;
                        reportData.Deck7AltAmountUnit = altAmountUnit;
                        reportData.Deck7IsPackage = packaged;
                        reportData.Deck7IsPillow = pillow;
                        reportData.Deck7IsStemming = stemming;
                        reportData.Deck7Length = length;
                        reportData.Deck7Horizon = horizon;
                        reportData.Deck7Tolerance = tolerance;
                        break;
                    case 7:
                        reportData.Deck8Product = product;
                        reportData.Deck8Amount = amount;
                        reportData.Deck8AmountUnit = amountUnit;
                        reportData.Deck8Abbrv = sourceName;
                        reportData.Deck8AltAmount = altAmount;
                        reportData.Deck8AltAmountUnit = altAmountUnit;
                        reportData.Deck8IsPackage = packaged;
                        reportData.Deck8IsPillow = pillow;
                        reportData.Deck8IsStemming = stemming;
                        reportData.Deck8Length = length;
                        reportData.Deck8Horizon = horizon;
                        reportData.Deck8Tolerance = tolerance;
                        break;
                }
                deckIndex++;
            }

            // Fill-out the data for actual loading.
            allStemming = true;
            // The actual-loading pass applies the same skip rules to aLoad's own decks but records
            // nothing for skipped ones. Its slots are compacted on their own, so loaded DeckN
            // fields can describe a different deck than final DeckN fields when the two loadings
            // differ.
            deckIndex = 0;
            for (int i = 0; i < 8; i++)
            {
                string product = "";
                string amountUnit = "";
                string altAmountUnit = "";
                double amount = 0;
                double altAmount = 0;
                // Length and horizon are nullable here. They stay null in padding slots and for
                // decks flagged CosmosLoadedNotMeasured.
                double? length = null;
                double? horizon = null;
                if (i < aLoad.NumDecks)
                {
                    var deck = aLoad.Decks[aLoad.NumDecks - i - 1];
                    if (!deck.IsStemming)
                    {
                        allStemming = false;
                    }
                    if (allStemming && i == 0 && deck.IsStemming && !deck.IsEmpty && HoleLoadingDeck.ExplosiveType(deck.Explosive) != DeckExplosiveType.PrimedTop)
                    {
                        continue;
                    }
                    else if (allStemming && deck.IsStemming && !deck.IsEmpty && HoleLoadingDeck.ExplosiveType(deck.Explosive) != DeckExplosiveType.PrimedTop)
                    {
                        continue;
                    }
                    else if (i == aLoad.NumDecks - 1 && deck.IsStemming && deck.DeckType != HoleDeckType.Pillow && !deck.IsEmpty)
                    {
                        continue;
                    }
                    else if (i == aLoad.NumDecks - 1 && deck.IsEmpty)
                    {
                        continue;
                    }
                    product = deck.Explosive.Packaged ? deck.Explosive.PackName : deck.Explosive.Abbrev;
                    // An air deck keeps its product name but reports zero amounts with blank
                    // units.
                    if (deck.Explosive.GetGRID() == ExplResource.GRID_AIR)
                    {
                        amountUnit = "";
                        amount = 0;
                        altAmountUnit = "";
                        altAmount = 0;
                    }
                    else if (deck.Explosive.Stemming)
                    {
                        amountUnit = UnitsMgr.UnitStr(UnitType.Length);
                        amount = UnitsMgr.Convert(deck.Length, UnitType.Length);
                        altAmountUnit = UnitsMgr.UnitStr(UnitType.ProductWeight);
                        altAmount = UnitsMgr.Convert(deck.Weight, UnitType.ProductWeight);
                    }
                    else if (deck.Explosive.Packaged)
                    {
                        // Packaged decks in this pass use the literal unit # rather than
                        // UnitStr(UnitType.Item) as in the final pass.
                        amountUnit = "#";
                        amount = deck.RoundedNItems;
                        altAmountUnit = UnitsMgr.UnitStr(UnitType.ProductWeight);
                        altAmount = UnitsMgr.Convert(deck.Weight, UnitType.ProductWeight);
                    }
                    else
                    {
                        amountUnit = UnitsMgr.UnitStr(UnitType.ProductWeight);
                        amount = UnitsMgr.Convert(deck.Weight, UnitType.ProductWeight);
                        altAmountUnit = UnitsMgr.UnitStr(UnitType.ProductWeight);
                        altAmount = UnitsMgr.Convert(deck.Weight, UnitType.ProductWeight);
                    }
                    // GetValueOrDefault treats a missing flag as false, so length and horizon are
                    // reported unless the flag is explicitly true.
                    if (!deck.CosmosLoadedNotMeasured.GetValueOrDefault())
                    {
                        length = UnitsMgr.Convert(deck.Length, UnitType.Length);
                        horizon = UnitsMgr.Convert(deck.DeckStart, UnitType.Length);
                    }
                }
                switch (deckIndex)
                {
                    case 0:
                        reportData.Deck1LoadedProduct = product;
                        reportData.Deck1LoadedAmount = amount;
                        reportData.Deck1LoadedAmountUnit = amountUnit;
                        reportData.Deck1LoadedLength = length;
                        reportData.Deck1LoadedHorizon = horizon;
                        reportData.Deck1AltLoadedAmount = altAmount;
                        reportData.Deck1AltLoadedAmountUnit = altAmountUnit;
                        break;
                    case 1:
                        reportData.Deck2LoadedProduct = product;
                        reportData.Deck2LoadedAmount = amount;
                        reportData.Deck2LoadedAmountUnit = amountUnit;
                        reportData.Deck2LoadedLength = length;
                        reportData.Deck2LoadedHorizon = horizon;
                        reportData.Deck2AltLoadedAmount = altAmount;
                        reportData.Deck2AltLoadedAmountUnit = altAmountUnit;
                        break;
                    case 2:
                        reportData.Deck3LoadedProduct = product;
                        reportData.Deck3LoadedAmount = amount;
                        reportData.Deck3LoadedAmountUnit = amountUnit;
                        reportData.Deck3LoadedLength = length;
                        reportData.Deck3LoadedHorizon = horizon;
                        reportData.Deck3AltLoadedAmount = altAmount;
                        reportData.Deck3AltLoadedAmountUnit = altAmountUnit;
                        break;
                    case 3:
                        reportData.Deck4LoadedProduct = product;
                        reportData.Deck4LoadedAmount = amount;
                        reportData.Deck4LoadedAmountUnit = amountUnit;
                        reportData.Deck4LoadedLength = length;
                        reportData.Deck4LoadedHorizon = horizon;
                        reportData.Deck4AltLoadedAmount = altAmount;
                        reportData.Deck4AltLoadedAmountUnit = altAmountUnit;
                        break;
                    case 4:
                        reportData.Deck5LoadedProduct = product;
                        reportData.Deck5LoadedAmount = amount;
                        reportData.Deck5LoadedAmountUnit = amountUnit;
                        reportData.Deck5LoadedLength = length;
                        reportData.Deck5LoadedHorizon = horizon;
                        reportData.Deck5AltLoadedAmount = altAmount;
                        reportData.Deck5AltLoadedAmountUnit = altAmountUnit;
                        break;
                    case 5:
                        reportData.Deck6LoadedProduct = product;
                        reportData.Deck6LoadedAmount = amount;
                        reportData.Deck6LoadedAmountUnit = amountUnit;
                        reportData.Deck6LoadedLength = length;
                        reportData.Deck6LoadedHorizon = horizon;
                        reportData.Deck6AltLoadedAmount = altAmount;
                        reportData.Deck6AltLoadedAmountUnit = altAmountUnit;
                        break;
                    case 6:
                        reportData.Deck7LoadedProduct = product;
                        reportData.Deck7LoadedAmount = amount;
                        reportData.Deck7LoadedAmountUnit = amountUnit;
                        reportData.Deck7LoadedLength = length;
                        reportData.Deck7LoadedHorizon = horizon;
                        reportData.Deck7AltLoadedAmount = altAmount;
                        reportData.Deck7AltLoadedAmountUnit = altAmountUnit;
                        break;
                    case 7:
                        reportData.Deck8LoadedProduct = product;
                        reportData.Deck8LoadedAmount = amount;
                        reportData.Deck8LoadedAmountUnit = amountUnit;
                        reportData.Deck8LoadedLength = length;
                        reportData.Deck8LoadedHorizon = horizon;
                        reportData.Deck8AltLoadedAmount = altAmount;
                        reportData.Deck8AltLoadedAmountUnit = altAmountUnit;
                        break;
                }
                deckIndex++;
            }

            // Both sums were built from stored deck lengths in the final pass and are converted
            // exactly once here.
            reportData.Backfill = UnitsMgr.Convert(reportData.Backfill, UnitType.Length);
            reportData.AltBackfill = UnitsMgr.Convert(reportData.AltBackfill, UnitType.Length);

            // The deck list covers every final deck, not just eight, in array order starting at
            // the collar, numbered so the bottom deck is 1. With 5 decks, Decks[0] gets DeckNumber
            // 5 and Decks[4] gets 1.
            for (int i = 0; i < fLoad.NumDecks; i++)
            {
                var deck = fLoad.Decks[i];
                var deckReport = new RPTHoleDeck();
                deckReport.DeckNumber = fLoad.NumDecks - i;
                // Amounts follow the same stemming, packaged and bulk split as the slot fields, so
                // every deck needs a non-null Explosive here.
                deckReport.ProductName = deck.Explosive.Packaged ? deck.Explosive.PackName : deck.Explosive.Abbrev;
                if (deck.Explosive.Stemming)
                {
                    deckReport.Amount = UnitsMgr.Convert(deck.Length, UnitType.Length);
                    deckReport.AmountUnit = UnitsMgr.UnitStr(UnitType.Length);
                    deckReport.AltAmount = UnitsMgr.Convert(deck.Weight, UnitType.ProductWeight);
                    deckReport.AltAmountUnit = UnitsMgr.UnitStr(UnitType.ProductWeight);
                }
                else if (deck.Explosive.Packaged)
                {
                    deckReport.Amount = deck.RoundedNItems;
                    deckReport.AmountUnit = UnitsMgr.UnitStr(UnitType.Item);
                    deckReport.AltAmount = UnitsMgr.Convert(deck.Weight, UnitType.ProductWeight);
                    deckReport.AltAmountUnit = UnitsMgr.UnitStr(UnitType.ProductWeight);
                }
                else
                {
                    deckReport.Amount = UnitsMgr.Convert(deck.Weight, UnitType.ProductWeight);
                    deckReport.AmountUnit = UnitsMgr.UnitStr(UnitType.ProductWeight);
                    deckReport.AltAmount = UnitsMgr.Convert(deck.Weight, UnitType.ProductWeight);
                    deckReport.AltAmountUnit = UnitsMgr.UnitStr(UnitType.ProductWeight);
                }
                deckReport.IsPackaged = deck.Explosive.Packaged;
                deckReport.IsStemming = deck.Explosive.Stemming;
                deckReport.IsPillow = deck.DeckType == HoleDeckType.Pillow;
                deckReport.Length = UnitsMgr.Convert(deck.Length, UnitType.Length);
                deckReport.Horizon = UnitsMgr.Convert(deck.DeckStart, UnitType.Length);
                // Tamping, Tolerance, WeightTolerance, MaxWeight and Density are copied without
                // unit conversion, unlike the slot tolerance above.
                deckReport.Tamping = deck.LoadingFactor;
                deckReport.Tolerance = deck.Tolerance;
                deckReport.WeightTolerance = deck.WeightTolerance;
                deckReport.MaxWeight = deck.MaxWeight;
                // Dip values come from the actual loading at the same index i as the final deck. A
                // null result becomes 0 or an empty string.
                deckReport.DipHorizon = aLoad.GetActualHorizon(i) ?? 0;
                deckReport.DipWeight = aLoad.GetActualWeight(i) ?? 0;
                deckReport.DipProduct = aLoad.GetActualProduct(i) ?? "";
                deckReport.Density = deck.Explosive.Density;
                reportData.Decks.Add(deckReport);
            }

            // Add initiators
            for (int i = 0; i < Loading.NumInitPoints; i++)
            {
                // Initiators come from Loading and are numbered in reverse, so with 3 points index
                // 0 gets LoadOrder 3. Their depth is copied unconverted.
                var report = new RPTInitiator()
                {
                    LoadOrder = Loading.NumInitPoints - i,
                    ProductName = Loading.InitPoints[i].Selector.Abbreviation,
                    Depth = Loading.InitPoints[i].Depth,
                };
                if (Loading.InitPoints[i].Primer != null)
                {
                    // A point with two primers whose abbreviation is P is written as 2xP.
                    report.Primer = $"{Loading.InitPoints[i].PrimerCount}x{Loading.InitPoints[i].Primer.Abbrev}";
                }
                else
                {
                    report.Primer = "";
                }
                reportData.Initiators.Add(report);
            }

            // Add the history of depth to bottom
            foreach (var depthMeas in _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.DippedLength, false))
            {
                // Each tracked dipped length becomes a depth entry carrying this hole's ID, its
                // LoadOrder as the index, the reading's timestamp and the snapshot's user.
                var item = new RPTDipHistory
                {
                    HoleID = reportData.HoleID,
                    HoleIndex = reportData.LoadOrder,
                    MeasType = "depth",
                    MeasTime = depthMeas.Timestamp,
                    SetBy = depthMeas.Snapshot.Username,
                    AsDouble = UnitsMgr.Convert((double)(depthMeas.Value), UnitType.Length),
                };
                reportData.DipHistory.Add(item);
            }
            // Add the history of hole temperature
            foreach (var depthMeas in _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.Temperature, false))
            {
                // Temperature readings are converted as temperatures, not lengths.
                var item = new RPTDipHistory
                {
                    HoleID = reportData.HoleID,
                    HoleIndex = reportData.LoadOrder,
                    MeasType = "temperature",
                    MeasTime = depthMeas.Timestamp,
                    SetBy = depthMeas.Snapshot.Username,
                    AsDouble = UnitsMgr.Convert((double)(depthMeas.Value), UnitType.Temperature),
                };
                reportData.DipHistory.Add(item);
            }
            // Add the history of depth to hole water
            foreach (var depthMeas in _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.WaterStart, false))
            {
                // Tracked WaterStart values become depth to water using the hole's current Length,
                // not its length at the time of the reading. Length 15 with WaterStart 4 gives 11
                // before conversion.
                var item = new RPTDipHistory
                {
                    HoleID = reportData.HoleID,
                    HoleIndex = reportData.LoadOrder,
                    MeasType = "depthToWater",
                    MeasTime = depthMeas.Timestamp,
                    SetBy = depthMeas.Snapshot.Username,
                    AsDouble = UnitsMgr.Convert((double)(this.Length - depthMeas.Value), UnitType.Length),
                };
                reportData.DipHistory.Add(item);
            }
            // Add the history of hole wetsides
            foreach (var depthMeas in _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.WetSides, false))
            {
                // Wet-side readings are reported as stored, unlike DepthWetSides above, which
                // subtracts WetSides from Length.
                var item = new RPTDipHistory
                {
                    HoleID = reportData.HoleID,
                    HoleIndex = reportData.LoadOrder,
                    MeasType = "wetSide",
                    MeasTime = depthMeas.Timestamp,
                    SetBy = depthMeas.Snapshot.Username,
                    AsDouble = UnitsMgr.Convert((double)(depthMeas.Value), UnitType.Length),
                };
                reportData.DipHistory.Add(item);
            }
            // Add all comment history
            foreach (var depthMeas in _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.Comment, false))
            {
                // Comment entries carry their text in AsString rather than AsDouble.
                var item = new RPTDipHistory
                {
                    HoleID = reportData.HoleID,
                    HoleIndex = reportData.LoadOrder,
                    MeasType = "comment",
                    MeasTime = depthMeas.Timestamp,
                    SetBy = depthMeas.Snapshot.Username,
                    AsString = depthMeas.ValueString,
                };
                reportData.DipHistory.Add(item);
            }
            foreach (var loadingMeas in _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.Comment, false))
            {
                // The comment history is read a second time. Each entry also becomes a loading
                // error formatted with stLoadingError7, carrying DipOrder, 0 and the entry's
                // timestamp.
                reportData.LoadingError.Add(new RPTLoadingError(DipOrder, 0, string.Format(StrResources.stLoadingError7, loadingMeas.ValueString), loadingMeas.Timestamp));
            }

            // Add the list of actual initiators
            foreach (SPCosmosInitiator item in _CosmosMeasurements.Initiators)
            {
                // Actual initiators come from _CosmosMeasurements, and the explicit
                // SPCosmosInitiator loop type casts each item. A missing depth reports as 0, and
                // the type is written as its ToString text.
                reportData.ActualInitiators.Add(new RPTActualInitiator
                {
                    HoleID = this.HoleID,
                    ProductName = item.ProductName,
                    PackName = item.PackName,
                    Abbreviation = item.Abbreviation,
                    Depth = item.Depth.GetValueOrDefault(),
                    InitiatorType = item.InitiatorType.ToString(),
                });
            }

            // Add consumption data
            var consHole = new RMConsumption();
            // A fresh RMConsumption is filled from the final loading state. Each item is turned
            // into a report row by MakeRPTConsumption, and items for which it returns null are
            // dropped.
            this.UpdateConsumption(consHole, LoadingStateType.Final);
            foreach (ConsumptionItem item in consHole.Consumption.Values)
            {
                RPTConsumption reportItem = SPBlast.MakeRPTConsumption(item, null);
                if (reportItem != null)
                {
                    reportData.Consumption.Add(reportItem);
                }
            }

            // ReportData is assigned only at the end, so if any step above throws, the previous
            // ReportData stays in place.
            ReportData = reportData;
        }
    }
}
