/*
 * Applies one parsed import row to a hole. Each field the active format defines is read with
 * `_Parser.Cell`, converted through `LocalParse` and `UnitsMgr.ConvertExternal`, and written onto
 * the hole. Design values, design decks and the design snapshot are applied only while the hole is
 * in Design mode. Drilled, surveyed and water fields, intercepts and actual decks then move the
 * hole into updated or actuals mode, and a final snapshot records the row's operator and time.
 * Rule reapplication stays suppressed through `_CosmosPreventReapplyRules` until the late
 * recalculation steps, and the `finally` block clears it again. Rows that cannot be applied are
 * reported through `_Errors`, `_NotDrilledIntoActualsHoles` and `_ActualsIntoNotDrilledHoles`
 * rather than thrown.
 */
using System;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.RMLibrary;
using QuateLio;
using Galmevo.SPCommon.Imports.Text;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Properties;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Imports
{
    public partial class SPTextImporter
    {
        // =====================================================================
        private bool HoleFromRow(BaseHole hole, string[] row, IHoleDesignData holeDesignData, SPBaseBlast project, bool isNew, DateTime dateOfMeasurement, string dataName, bool designDecksValid, bool actualDecksValid, int lineNum,
                               out bool holeUpdated, out bool hasMeasurement, out bool wasRedrill)
        {
            // Receives the redrill number that `GetRedrillId` hands back in the redrill step; it
            // is not read anywhere else.
            int id = 0;
            string strValue;
            // All three out flags start false, and each branch that changes the hole or records a
            // measured value raises the matching flag. The caller gets its only feedback through
            // them, because the method itself always returns true.
            holeUpdated = false;
            hasMeasurement = false;
            wasRedrill = false;

            // Hole ID.
            if (_Parser.Format.HasField(SPTextImporterFieldType.ID))
                hole.HoleID = (_Parser.Cell(row, SPTextImporterFieldType.ID) ?? "").Trim();
            else
            {
                // Without an ID column the hole takes the shared next-ID value from the context.
                // That value is then advanced by one step through `ChangeHoleIDHole`, so each
                // following row without an ID gets the next identifier in turn. This state
                // persists across rows and across imports.
                hole.HoleID = BlastContext.Context.SPDesignData.NextHoleID.Trim();
                BlastContext.Context.SPDesignData.NextHoleID = BaseHole.ChangeHoleIDHole(BlastContext.Context.SPDesignData.NextHoleID, 1).Trim();
            }

            // Operator.
            string @operator = null;
            // The measurement time defaults to the current local time. The Date and Time columns
            // below can replace it, and whatever value results becomes the snapshot time and the
            // source of every `DrillDataUtc` stamp in this method.
            DateTime timeDone = DateTime.Now;
            if (_Parser.Format.HasField(SPTextImporterFieldType.Operator))
                @operator = (_Parser.Cell(row, SPTextImporterFieldType.Operator) ?? "").Trim();

            // Date of measurement.
            {
                // date
                if (_Parser.Format.HasField(SPTextImporterFieldType.Date))
                {
                    DateTime importDate;
                    // An unparseable or missing date leaves `timeDone` unchanged and raises no
                    // error. A date-only string parses to midnight of that day.
                    if (DateTime.TryParse((_Parser.Cell(row, SPTextImporterFieldType.Date) ?? ""), out importDate))
                        timeDone = importDate;
                }

                // time
                if (_Parser.Format.HasField(SPTextImporterFieldType.Time))
                {
                    TimeSpan importTime;
                    if (TimeSpan.TryParse((_Parser.Cell(row, SPTextImporterFieldType.Time) ?? ""), out importTime))
                    {
                        // Truncating to the date before adding the parsed `TimeSpan` lets the Time
                        // column replace any time of day that came from the Date column. For
                        // example, a time of 14:30 gives the imported date (or today, when no date
                        // parsed) at 14:30.
                        timeDone = timeDone.Date;
                        timeDone = timeDone.Add(importTime);
                    }
                }
            }

            // Comment
            if (_Parser.Format.HasField(SPTextImporterFieldType.Comment))
            {
                // Once the Comment column exists, the hole comment is always overwritten: a
                // missing cell becomes an empty string and clears the existing comment.
                hole.Comment = (_Parser.Cell(row, SPTextImporterFieldType.Comment) ?? "").Trim();
                holeUpdated = true;
            }

            // Preserve some initial values.
            var startCoords = new T3DVector(hole.Coords);
            // Collar and toe positions are captured before any edits. Later steps compare the
            // current positions against them with a 0.01 tolerance to decide whether strata
            // surfaces must be invalidated for holes on manual intercepts.
            var startToePt = new T3DVector(hole.ToePt);

            // The `try`/`finally` makes sure `_CosmosPreventReapplyRules` is cleared even if an
            // assignment below throws, so the hole is not left with rule reapplication disabled.
            try
            {
                // Rules are kept from reapplying while many properties are set one after another.
                // The flag is cleared at the recalculation stage near the end.
                hole._CosmosPreventReapplyRules = true;
                // Redrill of.
                if (_Parser.Format.HasField(SPTextImporterFieldType.RedrillOf))
                {
                    string holeId;
                    // The non-short-circuit `&` always calls `IsRedrillOf`, even for existing
                    // holes. The redrill link itself is only made for new holes.
                    if (IsRedrillOf(row, out holeId) & isNew)
                    {
                        // The parent is matched on trimmed, upper-cased hole IDs, so case and
                        // surrounding spaces in the file do not matter. The first match among all
                        // project holes wins.
                        BaseHole inputDesignHole = (from x in project.Nodes.OfType<BaseHole>() where x.HoleID.Trim().ToUpper() == holeId.Trim().ToUpper() select x).FirstOrDefault();
                        // The hole is never linked to itself, and a link that already points at
                        // the same parent is left alone. In that case none of the flags are raised
                        // and `SetCommonValues` is not called again.
                        if ((inputDesignHole != null) && (inputDesignHole != hole) && hole.RedrillOf != inputDesignHole)
                        {
                            hole.RedrillOf = inputDesignHole;
                            holeUpdated = true;
                            hole.SetCommonValues(inputDesignHole);
                            wasRedrill = true;
                        }
                    }
                }

                // Design RL.
                switch (hole.DesignMode)
                {
                    // Only holes still in Design mode take the design columns. Holes in any other
                    // mode skip this whole block, including the design decks and the design
                    // snapshot.
                    case DesignModeType.Design:
                        // Z.
                        if (isNew && SPFeatures.AdvDrilling)
                        {
                            // Custom coords might have been imported, so only replace RL if not both TCoord components exist in the import file.
                            if (!(_Parser.Format.HasField(SPTextImporterFieldType.Z) && _Parser.Format.HasField(SPTextImporterFieldType.DrilledCollarZ) && _Parser.Format.HasField(SPTextImporterFieldType.ActualZ)))
                            {
                                // For new holes with advanced drilling, the collar Z is reset to
                                // the design RL unless the file carries all three of Z,
                                // DrilledCollarZ and ActualZ.
                                hole.Coords.Z = holeDesignData.RL;
                                holeUpdated = true;
                            }
                        }

                        // Design bearing.
                        if (_Parser.Format.HasField(SPTextImporterFieldType.Bearing))
                        {
                            // A blank or whitespace bearing cell leaves the existing design
                            // bearing and slice direction untouched.
                            strValue = _Parser.Cell(row, SPTextImporterFieldType.Bearing);
                            if (strValue != null && strValue.Trim() != "")
                            {
                                // The bearing is converted from the file's external angle units,
                                // and `SliceDir` is kept equal to the new design bearing.
                                hole.DesignBearing = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.Bearing)), UnitType.Angle);
                                hole.SliceDir = (double)hole.DesignBearing;
                                holeUpdated = true;
                            }
                        }

                        // Design angle.
                        if (_Parser.Format.HasField(SPTextImporterFieldType.Angle))
                        {
                            strValue = _Parser.Cell(row, SPTextImporterFieldType.Angle);
                            if (strValue != null && strValue.Trim() != "")
                            {
                                // Negative angles after unit conversion are clamped to 0.
                                hole.DesignAngle = Math.Max(0, UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.Angle)), UnitType.Angle));
                                holeUpdated = true;
                            }
                        }

                        // Material type.
                        if (_Parser.Format.HasField(SPTextImporterFieldType.MaterialType))
                        {
                            strValue = _Parser.Cell(row, SPTextImporterFieldType.MaterialType);
                            if (!string.IsNullOrWhiteSpace(strValue))
                            {
                                strValue = strValue.ToLower().Trim();
                                // Material types are first matched by name, case-insensitive and
                                // trimmed, against the project's list, and the list index is
                                // stored. Only when no name matches is the cell tried as a number.
                                string materialType = _Project.SPDefaultValues.MaterialTypes.FirstOrDefault(x => x.ToLower().Trim() == strValue);
                                if (materialType != null)
                                {
                                    hole.MaterialType = _Project.SPDefaultValues.MaterialTypes.IndexOf(materialType);
                                    holeUpdated = true;
                                }
                                else
                                {
                                    int intValue;
                                    if (int.TryParse(strValue, out intValue))
                                    {
                                        // Numeric material types are 1-based in the file and
                                        // clamped to the valid range before conversion to 0-based.
                                        // With a maximum of 10, "3" gives 2, "0" gives 0, and "25"
                                        // gives 9. A non-numeric, unmatched value changes nothing.
                                        hole.MaterialType = Math.Min(Math.Max(1, intValue), CDDefinitions.MAX_MATERIAL_TYPES) - 1;
                                        holeUpdated = true;
                                    }
                                }
                            }
                        }

                        // Design drill length.
                        if (_Parser.Format.HasField(SPTextImporterFieldType.DesignLength))
                        {
                            strValue = _Parser.Cell(row, SPTextImporterFieldType.DesignLength);
                            if (strValue != null && strValue.Trim() != "")
                            {
                                // Design length is converted as a length, so file values in
                                // external units are stored in internal units.
                                hole.DesignLength = UnitsMgr.ConvertExternal(LocalParse(strValue), UnitType.Length);
                                holeUpdated = true;
                            }
                        }

                        // Design Bench Height.
                        if (_Parser.Format.HasField(SPTextImporterFieldType.BenchHeight))
                        {
                            strValue = _Parser.Cell(row, SPTextImporterFieldType.BenchHeight);
                            if (strValue != null && strValue.Trim() != "")
                            {
                                hole.DesignBenchHeight = UnitsMgr.ConvertExternal(LocalParse(strValue), UnitType.Length);
                                holeUpdated = true;
                            }
                        }

                        // Design collar coords.
                        if (_Parser.Format.HasField(SPTextImporterFieldType.X) || _Parser.Format.HasField(SPTextImporterFieldType.Y) || _Parser.Format.HasField(SPTextImporterFieldType.Z))
                        {
                            // Design collar coordinates are replaced only when both X and Y cells
                            // hold values. If the Z column is absent, the design RL supplies Z.
                            if (!String.IsNullOrWhiteSpace(_Parser.Cell(row, SPTextImporterFieldType.X)) && !String.IsNullOrWhiteSpace(_Parser.Cell(row, SPTextImporterFieldType.Y)))
                            {
                                // A fresh vector replaces any previous design collar, so no
                                // component survives from the old value.
                                hole.DesignCoords = new T3DVector();
                                if (_Parser.Format.HasField(SPTextImporterFieldType.X))
                                {
                                    hole.DesignCoords.X = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.X)), UnitType.Length);
                                }
                                if (_Parser.Format.HasField(SPTextImporterFieldType.Y))
                                {
                                    hole.DesignCoords.Y = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.Y)), UnitType.Length);
                                }
                                if (_Parser.Format.HasField(SPTextImporterFieldType.Z))
                                {
                                    hole.DesignCoords.Z = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.Z)), UnitType.Length);
                                }
                                else
                                {
                                    hole.DesignCoords.Z = holeDesignData.RL;
                                }
                                // After the collar moves, redrill status is rechecked and
                                // intercepts are invalidated. Strata surfaces are invalidated too,
                                // but only for manual-intercept holes whose collar moved more than
                                // 0.01 from its starting position.
                                hole.CheckForReDrill(false);
                                hole.Invalidate(SPInvalidationSet.INVLD_INTERCEPTS);
                                if (hole.GetUseManualIntercepts() && !hole.Coords.Equals(startCoords, 0.01))
                                {
                                    hole.Invalidate(SPInvalidationSet.INVLD_STRATA_SURF);
                                }
                                holeUpdated = true;
                            }
                        }

                        // Design toe coords.
                        if (_Parser.Format.HasField(SPTextImporterFieldType.ToeZ))
                        {
                            // The way the toe is derived depends on the format. An X column means
                            // the toe point is calculated from the row. Without X, and with no
                            // Length column while a bench surface is available, the hole is built
                            // from the toe point and the surface. Otherwise it is built from the
                            // toe point alone.
                            if (_Parser.Format.HasField(SPTextImporterFieldType.X))
                                CalculateToePointFromRow(hole, row, dateOfMeasurement);
                            else if (!_Parser.Format.HasField(SPTextImporterFieldType.Length) && _Project.SurfaceMgr.BenchSurfaceAvailable)
                                CalculateHoleFromToePointAndSurfaceFromRow(hole, row, dateOfMeasurement);
                            else
                                CalculateHoleFromToePointFromRow(hole, row, dateOfMeasurement);

                            hole.CheckForReDrill(false);

                            // Manual-intercept holes need strata surfaces rebuilt if either the
                            // collar or the toe moved by more than the 0.01 tolerance.
                            if (hole.GetUseManualIntercepts() && (!hole.Coords.Equals(startCoords, 0.01) || !hole.ToePt.Equals(startToePt, 0.01)))
                            {
                                hole.Invalidate(SPInvalidationSet.INVLD_STRATA_SURF);
                            }

                            holeUpdated = true;
                        }

                        // Design subdrill.
                        if (_Parser.Format.HasField(SPTextImporterFieldType.Subdrill))
                        {
                            strValue = _Parser.Cell(row, SPTextImporterFieldType.Subdrill);
                            if (strValue != null && strValue.Trim() != "")
                            {
                                hole.DesignSubDrill = UnitsMgr.ConvertExternal(LocalParse(strValue), UnitType.Length);
                                // Grade RL is the collar Z minus the vertical depth of the hole
                                // above the subdrill, with the angle taken from vertical and in
                                // radians. For example, Z 100, length 12, subdrill 2 and angle 0
                                // give 100 − 10 × 1 = 90.
                                hole.DesignGradeRL = hole.DesignCoords.Z - (hole.DesignLength - hole.DesignSubDrill) * Math.Cos((double)hole.DesignAngle);
                                holeUpdated = true;
                            }
                        }

                        // Design Grade RL.
                        if (_Parser.Format.HasField(SPTextImporterFieldType.GradeRL))
                        {
                            // A blank Grade RL cell parses to null and clears the design grade RL.
                            // `holeUpdated` is still raised because the column exists.
                            double? gradeRL = NullableLocalParse(_Parser.Cell(row, SPTextImporterFieldType.GradeRL));
                            hole.DesignGradeRL = gradeRL.HasValue ? UnitsMgr.ConvertExternal(gradeRL, UnitType.Length) : null;
                            if (gradeRL.HasValue && Math.Cos(hole.Angle) != 0)
                            {
                                // This inverts the grade formula to recover the subdrill. For
                                // example, Z 100, grade 90, length 12 and angle 0 give 12 − (100 −
                                // 90) / 1 = 2.
                                hole.DesignSubDrill = hole.DesignLength - (hole.DesignCoords.Z - (double)hole.DesignGradeRL) / Math.Cos((double)hole.DesignAngle);
                            }
                            holeUpdated = true;
                        }

                        // Diameter.
                        if (_Parser.Format.HasField(SPTextImporterFieldType.Diameter))
                        {
                            double? diameter = NullableLocalParse(_Parser.Cell(row, SPTextImporterFieldType.Diameter));

                            // A blank diameter cell leaves the design diameter unchanged.
                            if (diameter != null)
                            {
                                // Adjust for metric holes specified in metres
                                if (UnitsMgr.IsMetric && diameter < 1)
                                    diameter = diameter * 1000;

                                // In metric mode, values below 1 were multiplied by 1000 just
                                // above, treating them as metres. For example, 0.115 becomes 115
                                // before conversion as a diameter unit.
                                hole.DesignDiameter = UnitsMgr.ConvertExternal(diameter, UnitType.Diameter);
                                holeUpdated = true;
                            }
                        }
                        // Design decks are rebuilt only when the format has a design deck field
                        // and the caller has passed `designDecksValid`.
                        if (_Parser.Format.HasAnyField(DECK_DESIGN_FIELDS) && designDecksValid)
                        {
                            int numDecks = GetNumDesignDecks();
                            if (numDecks > 0)
                            {
                                // The existing decks are cleared, and the loading is switched to
                                // Manual so each deck's length can be set directly. It returns to
                                // Simple once all decks are placed.
                                hole.Loading.ClearDecks();
                                hole.Loading.LoadingType = HoleLoadingType.Manual;
                                // `currentHorizon` starts at the hole length and drops by each
                                // deck's length as decks are stacked. For example, with length 15,
                                // a first deck whose horizon is 10 gets length 5, and the horizon
                                // moves to 10.
                                double currentHorizon = hole.Length;
                                for (int i = 0; i < numDecks; i++)
                                {
                                    // A deck slot with a blank product is skipped, and the loop
                                    // continues with the next slot.
                                    string productLookup = _Parser.Cell(row, DeckField(SPTextImporterFieldType.DesignDeckProduct1, i))?.Trim();
                                    if (!String.IsNullOrWhiteSpace(productLookup))
                                    {
                                        double? length = null;
                                        // Only a null cell leaves a deck value unset. Each present
                                        // value is converted with its own unit type, except
                                        // quantity, which is used as parsed.
                                        if (_Parser.Cell(row, DeckField(SPTextImporterFieldType.DesignDeckLength1, i)) != null)
                                        {
                                            length = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, DeckField(SPTextImporterFieldType.DesignDeckLength1, i))), UnitType.Length);
                                        }
                                        double? weight = null;
                                        if (_Parser.Cell(row, DeckField(SPTextImporterFieldType.DesignDeckWeight1, i)) != null)
                                        {
                                            weight = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, DeckField(SPTextImporterFieldType.DesignDeckWeight1, i))), UnitType.DeckWeight);
                                        }
                                        double? horizon = null;
                                        if (_Parser.Cell(row, DeckField(SPTextImporterFieldType.DesignDeckHorizon1, i)) != null)
                                        {
                                            horizon = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, DeckField(SPTextImporterFieldType.DesignDeckHorizon1, i))), UnitType.Length);
                                        }
                                        double? items = null;
                                        if (_Parser.Cell(row, DeckField(SPTextImporterFieldType.DesignDeckQty1, i)) != null)
                                        {
                                            items = LocalParse(_Parser.Cell(row, DeckField(SPTextImporterFieldType.DesignDeckQty1, i)));
                                        }

                                        // When the loading is empty, its existing `Decks[0]` is
                                        // reused. Otherwise the new deck is inserted at index 0,
                                        // so the last deck read ends up first in the list.
                                        HoleLoadingDeck newDeck = hole.Loading.IsEmpty ? hole.Loading.Decks[0] : hole.Loading.AddDeck(0, HoleDeckType.Standard);
                                        newDeck.Explosive = _Project.Resources.GetResource(_Lookup.GetLookup(productLookup)) as ExplResource;
                                        newDeck.DeckType = HoleDeckType.Standard;
                                        // Only one sizing value is applied per deck, in the order
                                        // length, weight, item count, then horizon. A horizon only
                                        // counts when it lies below the current horizon.
                                        if (length != null)
                                        {
                                            newDeck.Length = (double)length;
                                        }
                                        else if (weight != null)
                                        {
                                            newDeck.Weight = (double)weight;
                                        }
                                        else if (items != null)
                                        {
                                            newDeck.NItems = (double)items;
                                        }
                                        else if (horizon != null && currentHorizon > horizon)
                                        {
                                            newDeck.Length = currentHorizon - (double)horizon;
                                        }
                                        // After whichever value was set, the deck's weight and
                                        // item count are brought in line. The resulting length
                                        // then lowers `currentHorizon` for the next deck.
                                        newDeck.UpdateDeckWeightNitems();
                                        currentHorizon -= newDeck.Length;
                                    }
                                }
                                hole.Loading.UpdatePositions();
                                hole.Loading.LoadingType = HoleLoadingType.Simple;
                                // With a DesignLength column, the loading is stretched or shrunk
                                // to the hole length. Without one, the hole length is taken from
                                // the total loading length instead.
                                if (_Parser.Format.HasField(SPTextImporterFieldType.DesignLength))
                                {
                                    hole.Loading.Length = hole.Length;
                                }
                                else
                                {
                                    hole.LengthSetter(hole.Loading.Length);
                                }
                                hole.Loading.SetManualLoading(false);
                                // The rebuilt loading also becomes the hole's loading template,
                                // and manual loading is switched off first.
                                hole.LoadingTemplate = hole.Loading;
                                holeUpdated = true;
                            }
                            // Deck comment n is written to the deck at `Count − 1 − (n − 1)`,
                            // which counts back from the end of the list. With 3 decks, comment 1
                            // goes to `Decks[2]` and comment 3 to `Decks[0]`. Comments beyond the
                            // deck count are ignored.
                            for (int i = 0; i < 12; i++)
                            {
                                if (_Parser.Format.HasField(DeckField(SPTextImporterFieldType.DeckComment1, i)) && hole.Loading.Decks.Count > i)
                                {
                                    hole.Loading.Decks[hole.Loading.Decks.Count - 1 - i].Comment = _Parser.Cell(row, DeckField(SPTextImporterFieldType.DeckComment1, i));
                                    holeUpdated = true;
                                }
                            }
                        }

                        // Summarise.
                        hole.MakeSnapshot(HoleUpdateSource.Import, @operator, timeDone, null, false);
                        // The design snapshot is recorded with the row's operator and time before
                        // leaving the Design case. The actual fields below are captured again by
                        // the final snapshot.
                        break;
                }

                // Material type.
                if (_Parser.Format.HasField(SPTextImporterFieldType.MaterialType))
                {
                    // Material type is applied here for holes in any mode, using the same
                    // name-then-number resolution as in the design block.
                    strValue = _Parser.Cell(row, SPTextImporterFieldType.MaterialType);
                    if (!string.IsNullOrWhiteSpace(strValue))
                    {
                        strValue = strValue.ToLower().Trim();
                        string materialType = _Project.SPDefaultValues.MaterialTypes.FirstOrDefault(x => x.ToLower().Trim() == strValue);
                        if (materialType != null)
                        {
                            hole.MaterialType = _Project.SPDefaultValues.MaterialTypes.IndexOf(materialType);
                            holeUpdated = true;
                        }
                        else
                        {
                            int intValue;
                            if (int.TryParse(strValue, out intValue))
                            {
                                hole.MaterialType = Math.Min(Math.Max(1, intValue), CDDefinitions.MAX_MATERIAL_TYPES) - 1;
                                holeUpdated = true;
                            }
                        }
                    }
                }

                // Hole type.  Always indexed from 1 in the text file, so convert to 0-based index here.
                if (_Parser.Format.HasField(SPTextImporterFieldType.HoleType))
                {
                    string tempValue = _Parser.Cell(row, SPTextImporterFieldType.HoleType)?.Trim();
                    if (!string.IsNullOrEmpty(tempValue))
                    {
                        // A hole type is resolved from a case-insensitive name against the
                        // context's hole type names first. Failing that, it is read as a 1-based
                        // number clamped to the maximum hole type count, so "2" gives index 1. Any
                        // other text gives -1 and leaves the hole type unchanged.
                        int harnessIndex = Array.FindIndex(BlastContext.Context.HoleTypeNames, x => string.Equals(tempValue, x, StringComparison.OrdinalIgnoreCase));
                        if (harnessIndex < 0)
                        {
                            if (int.TryParse(tempValue, out harnessIndex))
                            {
                                harnessIndex = Math.Min(Math.Max(1, harnessIndex), CDDefinitions.MAX_HOLE_TYPES) - 1;
                            }
                            else
                            {
                                harnessIndex = -1;
                            }
                        }
                        if (harnessIndex > -1)
                        {
                            // The hole type
                            hole.HoleType = harnessIndex;
                            holeUpdated = true;
                        }
                    }
                }

                // Hole time.
                if (_Parser.Format.HasField(SPTextImporterFieldType.HoleTime))
                {
                    // A hole time is only applied when the cell parses to a number and the hole
                    // contains EBS. Otherwise the column is ignored.
                    double? programTime = NullableLocalParse(_Parser.Cell(row, SPTextImporterFieldType.HoleTime));
                    if (programTime.HasValue && hole.ContainsEBS())
                    {
                        // The overwrite question is asked at most once per importer. It is asked
                        // the first time a hole already has a defined program time, and the answer
                        // in `_OverwriteExistingEbsHoleTime` then applies to every later row.
                        if (hole.ProgramTime != ISResource.EBS_UNDEF_TIME && !_HasWarnedOverwriteExistingEbsHoleTime)
                        {
                            _OverwriteExistingEbsHoleTime = XtraMessageBox.Show(StrResources.stOverwriteExistingHoleTime, StrResources.stConfirmation,
                                                                              MessageBoxButtons.YesNo) == DialogResult.Yes;
                            _HasWarnedOverwriteExistingEbsHoleTime = true;
                        }

                        // Manual horizon timing needs the strata blasting feature, strata timing
                        // enabled on the project, and a nonzero active horizon. When any of these
                        // is missing, the shared active horizon is reset to 0, which also affects
                        // later rows.
                        bool allowManualTiming = SPFeatures.StrataBlasting && project.SPDesignData.EBSStrataTiming && BlastContext.Context.ActiveHorizon != 0;
                        if (!allowManualTiming)
                        {
                            BlastContext.Context.ActiveHorizon = 0;
                        }
                        // The time is written when the hole had no defined time or overwriting was
                        // approved. The horizon is switched to manual before the program time is
                        // assigned.
                        if (hole.ProgramTime == ISResource.EBS_UNDEF_TIME || _OverwriteExistingEbsHoleTime)
                        {
                            hole.SetHorizonToManual(BlastContext.Context.ActiveHorizon);
                            hole.ProgramTime = (double)programTime;
                            holeUpdated = true;
                        }
                    }

                }

                // `spHole` is null when the hole is not an `SPHole`. Only the specific energy
                // block checks this; the blocks after it use `spHole` directly.
                SPHole spHole = hole as SPHole;

                // Specific Energy
                if (_Parser.Format.HasField(SPTextImporterFieldType.SpecificEnergy))
                {
                    // This is a value from an MWD file
                    double value = LocalParse(_Parser.Cell(row, SPTextImporterFieldType.SpecificEnergy));
                    if (spHole != null)
                    {
                        // The gamma log container is created when the hole has no gamma log, so
                        // the MWD series can be attached to it.
                        if (spHole.GammaLog == null)
                        {
                            spHole.SPGammaLog = new SPGammaLog();
                        }
                        // Series are keyed by `dataName`. Every row imported under the same data
                        // name appends to one existing series instead of creating a new one.
                        HoleLogData holeLog = spHole.GetMWDProfileData(dataName);
                        if (holeLog == null)
                        {
                            holeLog = new HoleLogData(dataName, SPGammaLog.GammaLogDataSource.Text);
                            spHole.SPGammaLog.LogData.Add(holeLog);
                        }
                        // Two points, one at depth 0 and one at the hole length, give a constant
                        // profile of the single imported value over the whole hole.
                        holeLog.Data.Add(new HoleLogDataItem(0.0, value));
                        holeLog.Data.Add(new HoleLogDataItem(hole.Length, value));
                        holeUpdated = true;
                    }
                }

                // Not Drilled
                if (_Parser.Format.HasField(SPTextImporterFieldType.NotDrilled))
                {
                    // `BooleanFromRow` returns null for an unrecognised value, and in that case
                    // the not-drilled state is left as it is.
                    bool? notDrilled = BooleanFromRow(row, SPTextImporterFieldType.NotDrilled);
                    if (notDrilled != null)
                    {
                        // Marking a hole not drilled is refused when the hole already has actual
                        // data. Its ID is instead collected in `_NotDrilledIntoActualsHoles` for
                        // the caller.
                        if ((bool)notDrilled && spHole.HasActualData())
                        {
                            _NotDrilledIntoActualsHoles.Add(hole.HoleID);
                        }
                        else
                        {
                            // Setting not drilled puts the hole into updated mode. Clearing it
                            // sends the hole back to Design mode only if no actual data exists.
                            spHole.NotDrilled = (bool)notDrilled;
                            if (spHole.NotDrilled)
                            {
                                hole.EnterUpdatedMode(true);
                            }
                            else if (!spHole.HasActualData())
                            {
                                hole.DesignMode = DesignModeType.Design;
                            }
                            holeUpdated = true;
                            hasMeasurement = true;
                        }
                    }
                }

                // A hole that ends up not drilled but whose row still carries values in the
                // not-drilled actual fields is listed in `_ActualsIntoNotDrilledHoles`. Those
                // values are then skipped by the `!NotDrilled` guards below.
                if (spHole.NotDrilled && _Parser.HasAnyValues(row, NOT_DRILLED_ACTUAL_FIELDS))
                {
                    _ActualsIntoNotDrilledHoles.Add(hole.HoleID);
                }

                // Abandoned
                if (_Parser.Format.HasField(SPTextImporterFieldType.Abandoned))
                {
                    bool? abandoned = BooleanFromRow(row, SPTextImporterFieldType.Abandoned);
                    if (abandoned != null)
                    {
                        // Abandoned follows the same pattern as not drilled, except that there is
                        // no refusal for holes that already have actual data.
                        spHole.IsAbandoned = (bool)abandoned;
                        if (spHole.IsAbandoned)
                        {
                            hole.EnterUpdatedMode(true);
                        }
                        else if (!spHole.HasActualData())
                        {
                            hole.DesignMode = DesignModeType.Design;
                        }
                        holeUpdated = true;
                        hasMeasurement = true;
                    }
                }

                // Drilled bearing.
                if (_Parser.Format.HasField(SPTextImporterFieldType.DrilledBearing) && !spHole.NotDrilled)
                {
                    strValue = _Parser.Cell(row, SPTextImporterFieldType.DrilledBearing);
                    if (!string.IsNullOrWhiteSpace(strValue))
                    {
                        // Each drilled measurement enters updated mode before writing, and stamps
                        // `DrillDataUtc` from the row time converted to UTC.
                        hole.EnterUpdatedMode(true);
                        hole.DrilledBearing = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.DrilledBearing)), UnitType.Angle);
                        hole.DrillDataUtc = timeDone.ToUniversalTime();
                        hole.Invalidate(SPInvalidationSet.INVLD_INTERCEPTS);
                        holeUpdated = true;
                        hasMeasurement = true;
                    }
                }

                // Drilled angle.
                if (_Parser.Format.HasField(SPTextImporterFieldType.DrilledAngle) && !spHole.NotDrilled)
                {
                    strValue = _Parser.Cell(row, SPTextImporterFieldType.DrilledAngle);
                    if (!string.IsNullOrWhiteSpace(strValue))
                    {
                        hole.EnterUpdatedMode(true);
                        // As with the design angle, negative drilled angles are clamped to 0 after
                        // conversion.
                        hole.DrilledAngle = Math.Max(0, UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.DrilledAngle)), UnitType.Angle));
                        hole.DrillDataUtc = timeDone.ToUniversalTime();
                        hole.Invalidate(SPInvalidationSet.INVLD_INTERCEPTS);
                        holeUpdated = true;
                        hasMeasurement = true;
                    }
                }

                // Drilled collar coords.
                if (_Parser.Format.HasField(SPTextImporterFieldType.DrilledCollarX) || _Parser.Format.HasField(SPTextImporterFieldType.DrilledCollarY) || _Parser.Format.HasField(SPTextImporterFieldType.DrilledCollarZ))
                {
                    if (!spHole.NotDrilled)
                    {
                        // The drilled collar is touched only when some actual collar cell has a
                        // value. The vector is created on first use, and each axis is set
                        // independently, so an axis left blank keeps its previous value.
                        if (_Parser.HasAnyValues(row, ACTUAL_COLLAR_FIELDS))
                        {
                            if (hole.DrilledCoords == null)
                                hole.DrilledCoords = new T3DVector();
                            strValue = _Parser.Cell(row, SPTextImporterFieldType.DrilledCollarX);
                            if (!string.IsNullOrWhiteSpace(strValue))
                            {
                                hole.EnterUpdatedMode(true);
                                // Any imported drilled collar component locks the collar.
                                hole.CollarLocked = true;
                                hole.DrilledCoords.X = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.DrilledCollarX)), UnitType.Length);
                                holeUpdated = true;
                                hasMeasurement = true;
                            }
                            strValue = _Parser.Cell(row, SPTextImporterFieldType.DrilledCollarY);
                            if (!string.IsNullOrWhiteSpace(strValue))
                            {
                                hole.EnterUpdatedMode(true);
                                hole.CollarLocked = true;
                                hole.DrilledCoords.Y = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.DrilledCollarY)), UnitType.Length);
                                holeUpdated = true;
                                hasMeasurement = true;
                            }
                            strValue = _Parser.Cell(row, SPTextImporterFieldType.DrilledCollarZ);
                            if (!string.IsNullOrWhiteSpace(strValue))
                            {
                                hole.EnterUpdatedMode(true);
                                hole.CollarLocked = true;
                                hole.DrilledCoords.Z = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.DrilledCollarZ)), UnitType.Length);
                                holeUpdated = true;
                                hasMeasurement = true;
                            }
                            hole.DrillDataUtc = timeDone.ToUniversalTime();
                        }
                        // Intercepts are invalidated whenever the hole is drilled and the format
                        // has a drilled collar column, even if this row left those cells empty.
                        hole.Invalidate(SPInvalidationSet.INVLD_INTERCEPTS);
                        if (hole.GetUseManualIntercepts() && !hole.Coords.Equals(startCoords, 0.01))
                        {
                            hole.Invalidate(SPInvalidationSet.INVLD_STRATA_SURF);
                        }
                    }
                }

                // Drilled toe coords.
                if (_Parser.Format.HasField(SPTextImporterFieldType.DrilledToeX) || _Parser.Format.HasField(SPTextImporterFieldType.DrilledToeY) || _Parser.Format.HasField(SPTextImporterFieldType.DrilledToeZ))
                {
                    if (!spHole.NotDrilled)
                    {
                        // A drilled toe needs all three cells, X, Y and Z. With any one of them
                        // blank, nothing about the toe changes.
                        strValue = _Parser.Cell(row, SPTextImporterFieldType.DrilledToeX);
                        if (!string.IsNullOrWhiteSpace(strValue))
                        {
                            strValue = _Parser.Cell(row, SPTextImporterFieldType.DrilledToeY);
                            if (!string.IsNullOrWhiteSpace(strValue))
                            {
                                strValue = _Parser.Cell(row, SPTextImporterFieldType.DrilledToeZ);
                                if (!string.IsNullOrWhiteSpace(strValue))
                                {
                                    hole.EnterUpdatedMode(true);

                                    var toe = new T3DVector(
                                        UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.DrilledToeX)), UnitType.Length),
                                        UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.DrilledToeY)), UnitType.Length),
                                        UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.DrilledToeZ)), UnitType.Length));
                                    // The toe is stored from a second vector built from `toe`,
                                    // because `toe` itself is then turned into the collar-to-toe
                                    // vector by subtracting the collar.
                                    hole.DrilledToe = new T3DVector(toe);

                                    if (hole.DrilledCoords != null)
                                    {
                                        // With a drilled collar known, the length, bearing and
                                        // angle are derived from the collar-to-toe vector. The
                                        // bearing is wrapped into the range 0 to 2π, so a
                                        // horizontal angle of −π/2 becomes 3π/2. The drilled angle
                                        // is π minus the vector's vertical angle.
                                        toe.SubVector(hole.DrilledCoords);
                                        var newDrilledLength = toe.Magnitude();
                                        var newDrilledBearing = (toe.HorzAngle() + (2 * Math.PI)) % (2 * Math.PI);
                                        var newDrilledAngle = Math.PI - toe.VertAngle();

                                        hole.DrilledLength = newDrilledLength;
                                        hole.DrilledAngle = newDrilledAngle;
                                        hole.DrilledBearing = newDrilledBearing;
                                        hole.DrillDataUtc = timeDone.ToUniversalTime();
                                    }

                                    hole.Invalidate(SPInvalidationSet.INVLD_INTERCEPTS);
                                    // Strata surfaces are rebuilt for manual-intercept holes only
                                    // if the collar or toe moved beyond 0.01 from where they
                                    // started.
                                    if (hole.GetUseManualIntercepts())
                                    {
                                        if (!hole.Coords.Equals(startCoords, 0.01) || !hole.ToePt.Equals(startToePt, 0.01))
                                        {
                                            hole.Invalidate(SPInvalidationSet.INVLD_STRATA_SURF);
                                        }
                                    }

                                    holeUpdated = true;
                                    hasMeasurement = true;
                                }
                            }
                        }
                    }
                }

                // Surveyed collar coordinates
                if (_Parser.HasAnyValues(row, MEASURED_COLLAR_FIELDS))
                {
                    // Surveyed collar coordinates need all three cells, X, Y and Z. When they are
                    // all present, `MeasuredCoords` is replaced with a new vector and the collar
                    // is locked.
                    strValue = _Parser.Cell(row, SPTextImporterFieldType.SurveyedCollarX);
                    if (!string.IsNullOrWhiteSpace(strValue))
                    {
                        strValue = _Parser.Cell(row, SPTextImporterFieldType.SurveyedCollarY);
                        if (!string.IsNullOrWhiteSpace(strValue))
                        {
                            strValue = _Parser.Cell(row, SPTextImporterFieldType.SurveyedCollarZ);
                            if (!string.IsNullOrWhiteSpace(strValue))
                            {
                                hole.EnterUpdatedMode(true);
                                hole.CollarLocked = true;
                                hole.MeasuredCoords = new T3DVector(UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.SurveyedCollarX)), UnitType.Length),
                                        UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.SurveyedCollarY)), UnitType.Length),
                                        UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.SurveyedCollarZ)), UnitType.Length));
                                holeUpdated = true;
                                hasMeasurement = true;
                                hole.DrillDataUtc = timeDone.ToUniversalTime();
                            }
                        }
                    }
                }

                // Redrill.
                if (_Parser.Format.HasField(SPTextImporterFieldType.IsRedrilled) && IsRedrilledFromRow(row))
                {
                    // The original is found by an exact, case-sensitive match on hole ID among
                    // holes with redrill number 0. The hole then gets the ID and number that
                    // `GetRedrillId` provides.
                    var originalHole = (from x in project.Nodes.OfType<BaseHole>() where x.RedrillNum == 0 && x.HoleID == hole.HoleID select x).FirstOrDefault();
                    if (originalHole != null)
                    {
                        hole.RedrillOf = originalHole;
                        hole.HoleID = originalHole.GetRedrillId(out id);
                        hole.RedrillNum = id;
                        holeUpdated = true;
                    }
                }

                // Hole Temperature
                if (_Parser.Format.HasField(SPTextImporterFieldType.Temperature) && !spHole.NotDrilled)
                {
                    strValue = _Parser.Cell(row, SPTextImporterFieldType.Temperature);
                    if (!string.IsNullOrWhiteSpace(strValue))
                    {
                        hole.EnterUpdatedMode(true);
                        // Temperature is converted with the temperature unit type and counts as a
                        // measurement.
                        hole.Temperature = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, SPTextImporterFieldType.Temperature)), UnitType.Temperature);
                        holeUpdated = true;
                        hasMeasurement = true;
                    }
                }

                // Actual hole type.  Always indexed from 1 in the text file, so convert to 0-based index here.
                if (_Parser.Format.HasField(SPTextImporterFieldType.ActualHoleType) && !spHole.NotDrilled)
                {
                    string tempValue = _Parser.Cell(row, SPTextImporterFieldType.ActualHoleType)?.Trim();
                    if (!string.IsNullOrEmpty(tempValue))
                    {
                        // Actual hole type uses the same name-then-number resolution as the hole
                        // type above, but also enters updated mode.
                        int harnessIndex = Array.FindIndex(BlastContext.Context.HoleTypeNames, x => string.Equals(tempValue, x, StringComparison.OrdinalIgnoreCase));
                        if (harnessIndex < 0)
                        {
                            if (int.TryParse(tempValue, out harnessIndex))
                            {
                                harnessIndex = Math.Min(Math.Max(1, harnessIndex), CDDefinitions.MAX_HOLE_TYPES) - 1;
                            }
                            else
                            {
                                harnessIndex = -1;
                            }
                        }
                        if (harnessIndex > -1)
                        {
                            // Has valid hole type
                            hole.EnterUpdatedMode(true);
                            hole.HoleType = harnessIndex;
                            holeUpdated = true;
                        }
                    }
                }

                // Actual material type.
                if (_Parser.Format.HasField(SPTextImporterFieldType.ActualMatType) && !spHole.NotDrilled)
                {
                    strValue = _Parser.Cell(row, SPTextImporterFieldType.ActualMatType);
                    if (!string.IsNullOrWhiteSpace(strValue))
                    {
                        strValue = strValue.ToLower().Trim();
                        // Actual material type is matched by name only; unlike the design material
                        // type, there is no numeric fallback, so an unmatched value changes
                        // nothing.
                        string materialType = _Project.SPDefaultValues.MaterialTypes.FirstOrDefault(x => x.ToLower().Trim() == strValue);
                        if (materialType != null)
                        {
                            hole.EnterUpdatedMode(true);
                            hole.MaterialType = _Project.SPDefaultValues.MaterialTypes.IndexOf(materialType);
                            holeUpdated = true;
                        }
                    }
                }

                // Drilled diameter.
                if (_Parser.Format.HasField(SPTextImporterFieldType.DrilledDiameter) && !spHole.NotDrilled)
                {
                    strValue = _Parser.Cell(row, SPTextImporterFieldType.DrilledDiameter);
                    if (!string.IsNullOrWhiteSpace(strValue))
                    {
                        // Drilled diameter gets the same metric metres adjustment as the design
                        // diameter, so 0.1 becomes 100 before conversion.
                        double drilledDiameter = LocalParse(strValue);

                        // Adjust for metric holes specified in metres
                        if (UnitsMgr.IsMetric && drilledDiameter < 1)
                            drilledDiameter = drilledDiameter * 1000;

                        hole.EnterUpdatedMode(true);
                        hole.DrilledDiameter = UnitsMgr.ConvertExternal(drilledDiameter, UnitType.Diameter);
                        hole.DrillDataUtc = timeDone.ToUniversalTime();
                        holeUpdated = true;
                        hasMeasurement = true;
                    }
                }

                // Measured diameter.
                if (_Parser.Format.HasField(SPTextImporterFieldType.MeasuredDiameter) && !spHole.NotDrilled)
                {
                    strValue = _Parser.Cell(row, SPTextImporterFieldType.MeasuredDiameter);
                    if (!string.IsNullOrWhiteSpace(strValue))
                    {
                        // Measured diameter follows the drilled-diameter handling but does not
                        // stamp `DrillDataUtc`.
                        double measuredDiameter = LocalParse(strValue);

                        // Adjust for metric holes specified in metres
                        if (UnitsMgr.IsMetric && measuredDiameter < 1)
                            measuredDiameter = measuredDiameter * 1000;

                        hole.EnterUpdatedMode(true);
                        hole.MeasuredDiameter = UnitsMgr.ConvertExternal(measuredDiameter, UnitType.Diameter);
                        holeUpdated = true;
                        hasMeasurement = true;
                    }
                }

                // With a new hole, override grade rl - this is overwritten on drilling.
                if (isNew && (hole.DesignCoords != null) && (hole.DesignLength != null) && (hole.DesignSubDrill != null) && hole.DrillMethod != DrillingMethodType.Straight)
                {
                    // For new holes that are not drilled Straight, grade RL is recomputed with the
                    // formula used for the design subdrill. It uses `DesignAngle` when set and the
                    // current `Angle` otherwise.
                    hole.DesignGradeRL = hole.DesignCoords.Z - ((double)hole.DesignLength - (double)hole.DesignSubDrill) * Math.Cos((double)(hole.DesignAngle != null ? hole.DesignAngle : hole.Angle));
                }

                // Drilled intercepts.
                if (_Parser.Format.HasAnyField(new SPTextImporterFieldType[]
                {
                    SPTextImporterFieldType.InterceptA, SPTextImporterFieldType.InterceptB, SPTextImporterFieldType.InterceptC,
                    SPTextImporterFieldType.InterceptD, SPTextImporterFieldType.InterceptE, SPTextImporterFieldType.InterceptF,
                    SPTextImporterFieldType.InterceptG, SPTextImporterFieldType.InterceptH, SPTextImporterFieldType.InterceptI,
                    SPTextImporterFieldType.InterceptJ, SPTextImporterFieldType.InterceptK, SPTextImporterFieldType.InterceptL,
                    SPTextImporterFieldType.InterceptM, SPTextImporterFieldType.InterceptN, SPTextImporterFieldType.InterceptO,
                    SPTextImporterFieldType.InterceptP, SPTextImporterFieldType.InterceptQ, SPTextImporterFieldType.InterceptR,
                    SPTextImporterFieldType.InterceptS, SPTextImporterFieldType.InterceptT, SPTextImporterFieldType.InterceptU,
                    SPTextImporterFieldType.InterceptV, SPTextImporterFieldType.InterceptW, SPTextImporterFieldType.InterceptX,
                }))
                {
                    // Each strata intercept starts at −1000. The columns are read by offset from
                    // `InterceptA` through `StrataField`.
                    bool availableStrata = false;
                    bool[] interceptNotDrilled = new bool[CDDefinitions.MAX_STRATA];
                    double[] readIntercepts = new double[CDDefinitions.MAX_STRATA];
                    for (int i = 0; i < CDDefinitions.MAX_STRATA; i++)
                        readIntercepts[i] = -1000;
                    for (int i = 0; i < CDDefinitions.MAX_STRATA; i++)
                    {
                        double? importValue = null;
                        if (_Parser.Cell(row, StrataField(SPTextImporterFieldType.InterceptA, i)) != null)
                        {
                            importValue = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, StrataField(SPTextImporterFieldType.InterceptA, i))), UnitType.Length);
                            // A present cell with a converted value becomes a real intercept and
                            // sets its `ActualIntercepts` flag. A cell that is absent, or whose
                            // converted value is null, is marked as not drilled.
                            if (importValue != null)
                            {
                                readIntercepts[i] = importValue.Value;
                                spHole.ActualIntercepts[i] = true;
                                availableStrata = true;
                            }
                            else
                            {
                                interceptNotDrilled[i] = true;
                            }
                        }
                        else
                        {
                            interceptNotDrilled[i] = true;
                        }
                    }
                    // Update intercepts if any where found.
                    if (availableStrata)
                    {
                        // Any following blank intercepts are considered bottom and top of hole.
                        for (int i = CDDefinitions.MAX_INTERCEPTS - 1; i >= 0; i--)
                        {
                            // A run of blank intercepts at the end becomes 1000, and a run at the
                            // start stays at −1000; neither counts as actual. For example, with
                            // only B and C filled, A is −1000 and D onward is 1000. Blank
                            // intercepts between filled ones keep −1000 and keep their existing
                            // actual flags.
                            if (!interceptNotDrilled[i])
                                break;
                            readIntercepts[i] = 1000;
                            spHole.ActualIntercepts[i] = false;
                        }
                        for (int i = 0; i < CDDefinitions.MAX_INTERCEPTS; i++)
                        {
                            if (!interceptNotDrilled[i])
                                break;
                            readIntercepts[i] = -1000;
                            spHole.ActualIntercepts[i] = false;
                        }

                        // Write out the intercepts
                        hole.EnterUpdatedMode(true);
                        for (int i = 0; i < CDDefinitions.MAX_INTERCEPTS; i++)
                        {
                            // Intercepts flagged in `CosmosIntercepts` are left untouched, and
                            // only the others take the imported values.
                            if (!spHole.CosmosIntercepts[i])
                                spHole.Intercepts[i] = readIntercepts[i];
                        }
                        hole.Invalidate(SPInvalidationSet.INVLD_INTERCEPTS);
                        // Vertically drilled holes also need their drill surfaces rebuilt after
                        // their intercepts change.
                        if (hole.DrillMethod == DrillingMethodType.Vertical)
                        {
                            hole.Invalidate(SPInvalidationSet.INVLD_DRILLSURFACES);
                        }
                        // Imported intercepts switch the hole to manual intercepts before
                        // `CheckIntercepts` runs.
                        spHole.UseManualIntercepts = true;
                        spHole.CheckIntercepts();
                        holeUpdated = true;
                        hasMeasurement = true;
                    }
                }

                // This flag records whether a drilled or dip length changed, and it feeds the
                // length recalculation after the water fields.
                bool drillLengthUpdated = false;

                // Drilled length.
                if (_Parser.Format.HasField(SPTextImporterFieldType.DrilledLength) && !spHole.NotDrilled)
                {
                    strValue = _Parser.Cell(row, SPTextImporterFieldType.DrilledLength);
                    if (strValue != null && strValue.Trim() != "")
                    {
                        hole.EnterUpdatedMode(true);
                        hole.DrilledLength = UnitsMgr.ConvertExternal(LocalParse(strValue), UnitType.Length);
                        hole.DrillDataUtc = timeDone.ToUniversalTime();
                        drillLengthUpdated = true;
                        holeUpdated = true;
                        hasMeasurement = true;
                    }
                }

                // Dip Length.
                if (_Parser.Format.HasField(SPTextImporterFieldType.DipLength) && !spHole.NotDrilled)
                {
                    strValue = _Parser.Cell(row, SPTextImporterFieldType.DipLength);
                    if (strValue != null && strValue.Trim() != "")
                    {
                        hole.EnterUpdatedMode(true);
                        // Dip length is stored as the hole's measured length.
                        hole.MeasuredLength = UnitsMgr.ConvertExternal(LocalParse(strValue), UnitType.Length);
                        drillLengthUpdated = true;
                        holeUpdated = true;
                        hasMeasurement = true;
                    }
                }

                // Depth to water.
                if (_Parser.Format.HasField(SPTextImporterFieldType.DepthToWater) && !spHole.NotDrilled)
                {
                    strValue = _Parser.Cell(row, SPTextImporterFieldType.DepthToWater);
                    if (strValue != null && strValue.Trim() != "")
                    {
                        hole.EnterUpdatedMode(true);
                        hole.DepthToWater = UnitsMgr.ConvertExternal(LocalParse(strValue), UnitType.Length);
                        // Ensure wet sides and water amount are consistent.
                        if (hole.DepthToWater != null)
                        {
                            // A depth to water beyond the hole length is discarded, together with
                            // the wet sides.
                            if (hole.DepthToWater > hole.Length)
                            {
                                hole.DepthToWater = null;
                                hole.WetSidesEx = null;
                            }
                            if (hole.AmtWater != null)
                            {
                                // Depth to water and amount of water above 0.01 both suppress wet
                                // sides, so only one description of water is kept.
                                if (hole.AmtWater > 0.01)
                                {
                                    hole.WetSidesEx = null;
                                }
                            }
                            hole.AssumeWetEx = false;
                            holeUpdated = true;
                            hasMeasurement = true;
                        }
                    }
                }

                // Amount of water.
                if (_Parser.Format.HasField(SPTextImporterFieldType.AmountOfWater) && !spHole.NotDrilled)
                {
                    strValue = _Parser.Cell(row, SPTextImporterFieldType.AmountOfWater);
                    if (strValue != null && strValue.Trim() != "")
                    {
                        hole.EnterUpdatedMode(true);
                        // Amount of water is converted as a length. When it is above 0.01 it
                        // clears wet sides, and it always turns off assumed wet.
                        hole.AmtWaterEx = UnitsMgr.ConvertExternal(LocalParse(strValue), UnitType.Length);
                        // Ensure wet sides and water amount are consistent.
                        if (hole.AmtWater != null)
                        {
                            if (hole.AmtWater > 0.01)
                            {
                                hole.WetSidesEx = null;
                            }
                        }
                        hole.AssumeWetEx = false;
                        holeUpdated = true;
                        hasMeasurement = true;
                    }
                }

                // Wet sides.
                if (_Parser.Format.HasField(SPTextImporterFieldType.WetSides) && !spHole.NotDrilled)
                {
                    strValue = _Parser.Cell(row, SPTextImporterFieldType.WetSides);
                    if (strValue != null && strValue.Trim() != "")
                    {
                        hole.EnterUpdatedMode(true);
                        // Wet sides above 0.01 clear the amount of water. Wet sides are then
                        // capped at the hole length, and a negative value clears them.
                        hole.WetSides = UnitsMgr.ConvertExternal(LocalParse(strValue), UnitType.Length);
                        // Ensure wet sides and water amount are consistent.
                        if (hole.WetSides > 0.01)
                        {
                            hole.AmtWaterEx = null;
                        }
                        if (hole.WetSidesEx > hole.Length)
                        {
                            hole.WetSidesEx = hole.Length;
                        }
                        if (hole.WetSidesEx < 0)
                        {
                            hole.WetSidesEx = null;
                        }
                        hole.AssumeWetEx = false;
                        holeUpdated = true;
                        hasMeasurement = true;
                    }
                }

                // Depth to wet sides.
                if (_Parser.Format.HasField(SPTextImporterFieldType.DepthToWetSides) && !spHole.NotDrilled)
                {
                    strValue = _Parser.Cell(row, SPTextImporterFieldType.DepthToWetSides);
                    if (strValue != null && strValue.Trim() != "")
                    {
                        hole.EnterUpdatedMode(true);
                        double dtws = UnitsMgr.ConvertExternal(LocalParse(strValue), UnitType.Length);
                        // Ensure wet sides and water amount are consistent.
                        hole.WetSides = Math.Max(0.0, hole.Length - dtws);
                        if (hole.WetSides > 0.01)
                        {
                            hole.AmtWaterEx = null;
                        }
                        if (hole.WetSidesEx > hole.Length)
                        {
                            hole.WetSidesEx = hole.Length;
                        }
                        if (hole.WetSidesEx < 0)
                        {
                            hole.WetSidesEx = null;
                        }
                        hole.AssumeWetEx = false;
                        holeUpdated = true;
                        hasMeasurement = true;
                    }
                }

                // Wet/dry.
                if (_Parser.Format.HasField(SPTextImporterFieldType.WetDry) && !spHole.NotDrilled)
                {
                    string sWetDry = _Parser.Cell(row, SPTextImporterFieldType.WetDry);
                    if (sWetDry != null)
                    {
                        bool wetDry;
                        // A value that parses as a boolean is used as it is. Any other text is
                        // true only if it equals "dry", ignoring case, so "wet" and other words
                        // count as false.
                        wetDry = bool.TryParse(sWetDry, out bool fromString) ? fromString : string.Equals(sWetDry, "dry", StringComparison.OrdinalIgnoreCase);
                        hole.EnterUpdatedMode(true);
                        if (wetDry)
                        {
                            // A dry hole has its depth to water set to the full hole length.
                            hole.DepthToWater = hole.Length;
                        }
                        else if (string.IsNullOrWhiteSpace(_Parser.Cell(row, SPTextImporterFieldType.DepthToWater))
                            && string.IsNullOrWhiteSpace(_Parser.Cell(row, SPTextImporterFieldType.AmountOfWater)))
                        {
                            // A wet hole with neither a depth to water nor an amount of water in
                            // the row is flagged to assume wet.
                            hole.AssumeWetEx = true;
                        }
                        holeUpdated = true;
                        hasMeasurement = true;
                    }
                }

                // Rules may reapply from here on, so that best-data selection and the length
                // recalculation see the final values.
                hole._CosmosPreventReapplyRules = false;

                // Update Best Data.
                hole.UpdateBestAvailableData(false, false);

                // Update Length.
                if (drillLengthUpdated ||
                    _Parser.Format.HasAnyField(new SPTextImporterFieldType[] { 
                        SPTextImporterFieldType.HoleType, SPTextImporterFieldType.MaterialType, SPTextImporterFieldType.WetDry,
                        SPTextImporterFieldType.DepthToWater, SPTextImporterFieldType.AmountOfWater, SPTextImporterFieldType.WetSides, 
                        SPTextImporterFieldType.DepthToWetSides, SPTextImporterFieldType.Temperature, SPTextImporterFieldType.Abandoned, 
                        SPTextImporterFieldType.NotDrilled, SPTextImporterFieldType.DrilledCollarX, SPTextImporterFieldType.DrilledCollarY,
                        SPTextImporterFieldType.DrilledCollarZ, SPTextImporterFieldType.DrilledToeX, SPTextImporterFieldType.DrilledToeY,
                        SPTextImporterFieldType.DrilledToeZ, SPTextImporterFieldType.DrilledAngle, SPTextImporterFieldType.DrilledBearing,
                        SPTextImporterFieldType.ActualHoleType, SPTextImporterFieldType.ActualMatType, SPTextImporterFieldType.DrilledDiameter,
                        SPTextImporterFieldType.MeasuredDiameter, SPTextImporterFieldType.InterceptA, SPTextImporterFieldType.InterceptB,
                        SPTextImporterFieldType.InterceptC, SPTextImporterFieldType.InterceptD, SPTextImporterFieldType.InterceptE,
                        SPTextImporterFieldType.InterceptF, SPTextImporterFieldType.InterceptG, SPTextImporterFieldType.InterceptH,
                        SPTextImporterFieldType.InterceptI, SPTextImporterFieldType.InterceptJ, SPTextImporterFieldType.InterceptK,
                        SPTextImporterFieldType.InterceptL, SPTextImporterFieldType.InterceptM, SPTextImporterFieldType.InterceptN,
                        SPTextImporterFieldType.InterceptO, SPTextImporterFieldType.InterceptP, SPTextImporterFieldType.InterceptQ,
                        SPTextImporterFieldType.InterceptR, SPTextImporterFieldType.InterceptS, SPTextImporterFieldType.InterceptT,
                        SPTextImporterFieldType.InterceptU, SPTextImporterFieldType.InterceptV, SPTextImporterFieldType.InterceptW,
                        SPTextImporterFieldType.InterceptX}))
                {
                    // Length-dependent values are recalculated when a length was read, or when the
                    // format has any of these fields, even if their cells were blank in this row.
                    hole.AfterLengthChange(true, true);
                }

                // Deck.
                if (_Parser.Format.HasAnyField(DECK_ACTUAL_FIELDS) && actualDecksValid && !spHole.NotDrilled)
                {
                    // Actual decks are rebuilt only when the format has an actual deck field, the
                    // caller passed `actualDecksValid`, and the hole is not marked not drilled.
                    int numDecks = GetNumActualDecks();
                    bool hasEntered = _Parser.Format.HasField(SPTextImporterFieldType.ActualBackfillProduct)
                        || _Parser.Format.HasField(SPTextImporterFieldType.ActualBackfillLength)
                        || _Parser.Format.HasField(SPTextImporterFieldType.ActualBackfillHorizon);

                    // Reset decks.
                    double currentHorizon = hole.Length;
                    // The hole enters actuals mode, any previous actual decks are cleared, and
                    // logged detonators are added back before the imported decks are stacked.
                    hole.EnterActualsMode();
                    hole.ActualLoading.Clear();
                    hole.AddLoggedDetsToActual();

                    // if there is anything to add
                    if (numDecks != 0)
                    {
                        bool changedPositionsOnDets = true;
                        bool skipDecks = false;
                        if (hasEntered)
                        {
                            // Entered backfill is placed first and moves `currentHorizon` through
                            // `ref`. If that placement fails, every imported deck for this row is
                            // skipped.
                            if (!AddEnteredBackfillToActuals(hole, row, lineNum, ref currentHorizon))
                            {
                                skipDecks = true;
                            }
                        }
                        if (!skipDecks)
                        {
                            for (int i = 0; i < numDecks; i++)
                            {
                                // Deck reading stops at the first slot that has no product, or
                                // that has a product but no length, horizon, weight or quantity.
                                if (string.IsNullOrWhiteSpace(_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckProduct1, i)))
                                    || (string.IsNullOrWhiteSpace(_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckLength1, i)))
                                    && string.IsNullOrWhiteSpace(_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckHorizon1, i)))
                                    && string.IsNullOrWhiteSpace(_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckWeight1, i)))
                                    && string.IsNullOrWhiteSpace(_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckQty1, i)))))
                                {
                                    break;
                                }
                                string productLookup = _Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckProduct1, i))?.Trim();
                                if (string.IsNullOrEmpty(productLookup))
                                {
                                    break;
                                }
                                double? length = null;
                                if (_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckLength1, i)) != null)
                                {
                                    length = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckLength1, i))), UnitType.Length);
                                }
                                double? weight = null;
                                if (_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckWeight1, i)) != null)
                                {
                                    weight = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckWeight1, i))), UnitType.DeckWeight);
                                }
                                double? horizon = null;
                                if (_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckHorizon1, i)) != null)
                                {
                                    horizon = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckHorizon1, i))), UnitType.Length);
                                }
                                double? items = null;
                                // Quantities are rounded before validation, and `Math.Round`
                                // rounds halves to even. So 0.6 becomes 1 and passes, while 0.5
                                // and 0.4 become 0 and fail the 0.99 minimum below.
                                if (_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckQty1, i)) != null)
                                {
                                    // The quantity is rounded to a whole count.
                                    items = Math.Round(LocalParse(_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckQty1, i))));
                                }

                                // Eliminate negative lengths or quantities.
                                if ((length != null && length < 0.1 || weight != null && weight < 0.1 || horizon != null && horizon < 0.1 && !IsLastDeck(i, row, numDecks - 1))
                                     || (items != null && items < 0.99))
                                {
                                    // Value parse has failed.
                                    _Errors.Add(string.Format(StrResources.stDeckImportInvalid, lineNum, _Parser.Cell(row, SPTextImporterFieldType.ID), i + 1));
                                    // A deck with length, weight or quantity under its minimum, or
                                    // a horizon under 0.1 that is not on the last deck, is
                                    // reported with the line number, hole ID and 1-based deck
                                    // number. The actual loading is then emptied back to the hole
                                    // length, and no further decks are read.
                                    hole.ActualLoading.EmptyHole();
                                    hole.ActualLoading.Length = hole.Length;
                                    break;
                                }

                                // Each actual deck is inserted at index 0, so decks read later sit
                                // earlier in the list.
                                HoleLoadingDeck newDeck = hole.ActualLoading.AddDeck(0, HoleDeckType.Standard);
                                if (_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckComment1, i)) != null)
                                {
                                    newDeck.Comment = _Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckComment1, i));
                                }
                                if (!string.IsNullOrEmpty(productLookup))
                                {
                                    newDeck.Explosive = _Project.Resources.GetResource(_Lookup.GetLookup(productLookup)) as ExplResource;
                                    newDeck.ActualsEnteredForProperties |= DeckProperties.NameExpl;
                                }
                                bool positionSet = false;
                                // A horizon takes precedence over a length for placing a deck. The
                                // deck length is the drop from `currentHorizon`, floored at 0. For
                                // example, 15 to 11 gives a length of 4. A horizon above the
                                // current one gives a length of 0 but still becomes the new
                                // current horizon.
                                if (horizon != null)
                                {
                                    if (currentHorizon - (double)horizon >= 0)
                                    {
                                        newDeck.Length = currentHorizon - (double)horizon;
                                    }
                                    else
                                    {
                                        newDeck.Length = 0;
                                    }
                                    newDeck.ActualsEnteredForProperties |= DeckProperties.Horizon;
                                    currentHorizon = (double)horizon;
                                    positionSet = true;
                                }
                                else if (length != null)
                                {
                                    newDeck.Length = length.Value;
                                    newDeck.ActualsEnteredForProperties |= DeckProperties.Length;
                                    currentHorizon -= length.Value;
                                    positionSet = true;
                                }

                                if (weight != null)
                                {
                                    // A weight with no position switches the loading to Manual,
                                    // sets the weight, and then switches to Advanced. The horizon
                                    // drops by whatever length results, and the overrun check
                                    // after the loop is turned off.
                                    if (!positionSet)
                                    {
                                        hole.ActualLoading.LoadingType = HoleLoadingType.Manual;
                                        positionSet = true;
                                        newDeck.Weight = weight.Value;
                                        hole.ActualLoading.LoadingType = HoleLoadingType.Advanced;
                                        currentHorizon -= newDeck.Length;
                                        changedPositionsOnDets = false;
                                    }
                                    else
                                    {
                                        newDeck.Weight = weight.Value;
                                    }
                                    newDeck.ActualsEnteredForProperties |= DeckProperties.Weight;
                                }
                                if (items != null)
                                {
                                    // Item counts follow the weight handling: with no position
                                    // they size the deck themselves and turn off the overrun
                                    // check, and otherwise they only set the count.
                                    if (!positionSet)
                                    {
                                        hole.ActualLoading.LoadingType = HoleLoadingType.Manual;
                                        positionSet = true;
                                        newDeck.NItems = items.Value;
                                        hole.ActualLoading.LoadingType = HoleLoadingType.Advanced;
                                        currentHorizon -= newDeck.Length;
                                        changedPositionsOnDets = false;
                                    }
                                    else
                                    {
                                        newDeck.NItems = items.Value;
                                    }
                                    newDeck.ActualsEnteredForProperties |= DeckProperties.NItems;
                                }
                                // A final deck with no position fills whatever remains down to
                                // horizon 0.
                                if (!positionSet && i == numDecks - 1)
                                {
                                    // Last deck in hole.
                                    newDeck.Length = currentHorizon;
                                    currentHorizon = 0;
                                }
                            }
                            // An overrun of 0.1 or more is only treated as an error when the hole
                            // has a measured or drilled length, since those decks cannot reflow.
                            // Unmeasured holes keep the loading as it is.
                            if (currentHorizon <= -0.1 && changedPositionsOnDets)
                            {
                                if (hole.MeasuredLength != null || hole.DrilledLength != null)
                                {
                                    // Has been measured, deck won't reflow so things are too long.
                                    hole.ActualLoading.EmptyHole();
                                    hole.ActualLoading.Inconsistent = true;
                                    hole.ActualLoading.Length = hole.Length;
                                    _Errors.Add(string.Format(StrResources.stSumDecksTooLong, lineNum, _Parser.Cell(row, SPTextImporterFieldType.ID)));
                                    currentHorizon = 0;
                                }
                            }
                        }
                        // Even a row rejected by the validation above raises `holeUpdated`,
                        // because the actual loading was cleared.
                        holeUpdated = true;
                    }
                    else if (hasEntered)
                    {
                        // Add backfill.
                        AddEnteredBackfillToActuals(hole, row, lineNum, ref currentHorizon);
                        // With no deck slots but backfill columns present, only the backfill is
                        // placed, and its result is not checked.
                        holeUpdated = true;
                    }

                    // Finish top deck.
                    if (hole.ActualLoading.Decks.Count == 0 ||
                        (currentHorizon > 0.1 &&
                        (!hole.ActualLoading.Decks[0].IsNonExplosive || (hole.ActualLoading.Decks[0].ActualsEnteredForProperties & DeckProperties.Horizon) != 0)))
                    {
                        // Any space left above 0.1 is filled with an air deck at the front of the
                        // list. The same happens when no decks exist, or when the front deck is
                        // explosive or had its horizon entered.
                        HoleLoadingDeck lastDeck = hole.ActualLoading.AddDeck(0, HoleDeckType.Standard);
                        lastDeck.Length = currentHorizon;
                        lastDeck.Explosive = BlastContext.Context.Resources.GetAirResource();
                        lastDeck.ActualsEnteredForProperties |= DeckProperties.NameExpl;
                        holeUpdated = true;
                    }

                    // Reduce gaps.
                    if (hole.MeasuredLength != null || hole.DrilledLength != null)
                    {
                        // Has been measured, deck won't reflow so things are too long.
                        if (hole.ActualLoading.Length > hole.Length)
                        {
                            double fixedLength = 0;
                            double reflowLength = 0;
                            // A deck is fixed when its length was entered, or when it is bounded
                            // by horizons: its own horizon, or it is deck 0, together with the
                            // next deck's horizon, or it is the last deck. All other decks are
                            // reflowable.
                            for (int i = hole.ActualLoading.NumDecks - 1; i >= 0; i--)
                            {
                                if (hole.ActualLoading.Decks[i].ActualsEnteredForProperties.HasFlag(DeckProperties.Length) ||
                                        (i == 0 || hole.ActualLoading.Decks[i].ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon))
                                        && (i == hole.ActualLoading.NumDecks - 1 || hole.ActualLoading.Decks[i + 1].ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon)))
                                {
                                    fixedLength += hole.ActualLoading.Decks[i].Length;
                                }
                                else
                                {
                                    reflowLength += hole.ActualLoading.Decks[i].Length;
                                }
                            }
                            // The overrun has to fit within the reflowable decks. If it is longer
                            // than them, the loading is emptied, marked inconsistent, and reported
                            // as too long.
                            double shortenDifference = hole.ActualLoading.Length - hole.Length;
                            // The reflowable decks cannot absorb an overrun longer than
                            // themselves.
                            if (shortenDifference > reflowLength)
                            {
                                // Everything has been fixed too long.
                                hole.ActualLoading.EmptyHole();
                                hole.ActualLoading.Inconsistent = true;
                                hole.ActualLoading.Length = hole.Length;
                                _Errors.Add(string.Format(StrResources.stSumDecksTooLong, lineNum, _Parser.Cell(row, SPTextImporterFieldType.ID)));
                            }
                            else if (reflowLength != 0)
                            {
                                // Can be reflown.
                                double mult = (reflowLength - shortenDifference) / reflowLength;
                                // Reflowable decks are scaled in proportion. For example, loading
                                // 20, hole 18 and reflowable 8 give a factor of (8 − 2) / 8 =
                                // 0.75, so the reflowable decks shrink to 6 and the loading to 18.
                                for (int i = hole.ActualLoading.NumDecks - 1; i >= 0; i--)
                                {
                                    // This test is the exact negation of the fixed-deck test
                                    // above, so only the decks counted in `reflowLength` are
                                    // scaled.
                                    if (!hole.ActualLoading.Decks[i].ActualsEnteredForProperties.HasFlag(DeckProperties.Length) &&
                                        (i != 0 && !hole.ActualLoading.Decks[i].ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon)
                                        || i != hole.ActualLoading.NumDecks - 1 && !hole.ActualLoading.Decks[i + 1].ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon)))
                                    {
                                        hole.ActualLoading.Decks[i].Length *= mult;
                                    }
                                }
                            }
                        }
                    }
                }
                // Deck comments are applied here to the hole's loading for holes in any mode. They
                // use the same end-counted indexing as the design block, but they do not raise
                // `holeUpdated`.
                for (int i = 0; i < 12; i++)
                {
                    if (_Parser.Format.HasField(DeckField(SPTextImporterFieldType.DeckComment1, i)) && hole.Loading.Decks.Count > i)
                    {
                        hole.Loading.Decks[hole.Loading.Decks.Count - 1 - i].Comment = _Parser.Cell(row, DeckField(SPTextImporterFieldType.DeckComment1, i));
                    }
                }

                // The final snapshot records the combined result of this row under the row's
                // operator and time.
                hole.MakeSnapshot(HoleUpdateSource.Import, @operator, timeDone, null, false);
            }
            finally
            {
                // This runs on both normal exit and exceptions, so rules can reapply to the hole
                // afterwards.
                hole._CosmosPreventReapplyRules = false;
            }
            // The result is always true; the caller learns what happened only through the out
            // flags and the error and ID lists.
            return true;
        }
    }
}
