/*
 * Writes the holes of a blast as delimited text, one row per hole, in columns the caller picks as
 * SPTextExporterFieldType values. Static helpers hold the field catalogue: which fields each
 * selection category offers, how group fields expand, which fields clash, and which header
 * placeholders exist. An instance records the blast and, when it is built, the largest detonator
 * and deck counts of any SPHole. Save writes an optional header block and a column row, then calls
 * writeItem for each hole. writeItem gets every value for that hole from fieldMap, keyed by
 * display name, and writes only the chosen ones. The header and every row use the same two maxima,
 * so their counts of repeated cells agree.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Collections;
using System.Text;

using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using QuateLio;
using Galmevo.WinForms;

namespace Galmevo.SPCommon.Exports.Text
{
    /// <summary>
    /// Utility class to export blast out into a delimited text file
    /// </summary>
    internal class SPTextExporter
    {
        /// <summary>
        /// The extension is stored without a leading dot, and FILE_FILTER holds the same extension
        /// in wildcard form. If one of them changes, the other needs the same change so that both
        /// still name the same files.
        /// </summary>
        public const string FILE_EXT = "spx";
        public const string FILE_FILTER = "*.spx";

        /// <summary>
        /// The blast whose holes are written and whose nodes set the size of the repeated columns.
        /// Only the constructor assigns it. fieldMap also reads its file header title and its blast
        /// header settings, and casts it to SPBlast for the two hole volume columns, so the volume
        /// lines expect an SPBlast here.
        /// </summary>
        private SPBaseBlast _Project = null;
        /// <summary>
        /// The largest number of initiation points in the updated loading of any SPHole in
        /// _Project. The header expansion in Save and the detonator block in writeItem both loop
        /// from 1 to this value, and fieldMap pads every detonator list to it. When it is 0, the
        /// detonator block writes no cells at all.
        /// </summary>
        private int _MaxInitiationPoints = 0;
        /// <summary>
        /// The largest deck count in the updated loading of any SPHole. fieldMap pads its per-deck
        /// lists to this value, the full deck block to four times it and the as-loaded block to six
        /// times it. A blast whose widest hole has 3 decks therefore gets lists of 3, 12 and 18
        /// cells.
        /// </summary>
        private int _MaxDecks = 0;

        /// <summary>
        /// The detonator fields that are written as one block, one set of cells per initiation
        /// point.
        /// </summary>
        public SPTextExporterFieldType[] DetTypes = new SPTextExporterFieldType[]
            {
                                   SPTextExporterFieldType.Depth,
                                   SPTextExporterFieldType.Serial,
                                   SPTextExporterFieldType.Delay,
            };

        /// <summary>
        /// Gives the display name of a field, and that text is used in two places. Save uses it as
        /// the column heading. writeItem uses it as the key into the Hashtable built by fieldMap. A
        /// display name and the matching fieldMap key must therefore be exactly the same string, or
        /// the column comes out empty.
        /// </summary>
        SPTextExporterFieldConverter _FieldConverter;

        /// <summary>
        /// Building an exporter sizes the columns at once. The blast must already hold its final
        /// loading when it is passed in, because later edits to that loading are not seen by this
        /// instance and the padding counts stay as first measured.
        /// </summary>
        public SPTextExporter(SPBaseBlast project)
        {
            _FieldConverter = new SPTextExporterFieldConverter();

            // This must be assigned before calculateMaxes runs, because that method walks
            // _Project.Nodes. A null project throws a NullReferenceException there, during
            // construction.
            _Project = project;

            calculateMaxes();
        }

        /// <summary>
        /// Gives the fields offered in each selection category. Category 7 holds drilled data, and
        /// any unknown category gives an empty list. The toe columns appear only when advanced
        /// loading rules are on.
        /// </summary>
        public static SPTextExporterFieldType[] AvailableFields(int category)
        {
            // Every list that is not empty starts with ID. Each call builds a fresh array, so a
            // caller may change the result without affecting later calls. Case 7 sits between 2
            // and 3 in the source, but the order of cases has no effect on which list a number
            // returns.
            switch (category)
            {
                // Identity columns only: the hole ID, the file title joined to the hole ID, the
                // plan name and the hole guid, each built by fieldMap under its own key.
                case 0: return new SPTextExporterFieldType[] {
                                   SPTextExporterFieldType.ID,
                                   SPTextExporterFieldType.Title_HoleID,
                                   SPTextExporterFieldType.PlanName,
                                   SPTextExporterFieldType.HoleBlastIQGuid,
                                };
                case 1:
                    {
                        // Built as a List rather than an array literal because the toe entry
                        // depends on a feature flag. SPFeatures is read at call time, so the same
                        // category can give a different list after the flag changes.
                        List<SPTextExporterFieldType> results = new List<SPTextExporterFieldType>();
                        results.Add(SPTextExporterFieldType.ID);
                        results.Add(SPTextExporterFieldType.Title_HoleID);
                        results.Add(SPTextExporterFieldType.PlanName);
                        results.Add(SPTextExporterFieldType.HoleBlastIQGuid);
                        // Coordinates is a group field that fieldList turns into X, Y and Z.
                        // HoleData, further down, is also a group, and its size depends on several
                        // feature flags.
                        results.Add(SPTextExporterFieldType.Coordinates);
                        if (SPFeatures.AdvLoadingRules)
                            results.Add(SPTextExporterFieldType.ToeCoordinates);
                        // Hole type and material type each appear twice: as a one-based number and
                        // as a text name. fieldMap fills both from the same zero-based index
                        // stored on the hole.
                        results.Add(SPTextExporterFieldType.HoleType);
                        results.Add(SPTextExporterFieldType.MaterialType);
                        results.Add(SPTextExporterFieldType.HoleTypeText);
                        results.Add(SPTextExporterFieldType.MaterialTypeText);
                        // Subdrill and bench height come from nullable design values. fieldMap
                        // writes 0 in the deck length format when one is missing, not a blank
                        // cell.
                        results.Add(SPTextExporterFieldType.DesignLength);
                        results.Add(SPTextExporterFieldType.Subdrill);
                        results.Add(SPTextExporterFieldType.BenchHeight);
                        results.Add(SPTextExporterFieldType.HoleData);
                        // The design volume is not stored on the hole. fieldMap asks the blast's
                        // VolumeCalc for it and converts the result to volume units.
                        results.Add(SPTextExporterFieldType.HoleVolumeDesign);

                        return results.ToArray();
                    }
                // Measured and surveyed data: dip and first lengths, water state, status flags,
                // actual types, intercepts and the surveyed collar. The flag fields are written as
                // YES or left blank. Intercepts is a group whose size depends on feature flags.
                case 2: return new SPTextExporterFieldType[] {
                                   SPTextExporterFieldType.ID,
                                   SPTextExporterFieldType.DipLength,
                                   SPTextExporterFieldType.FirstLength,
                                   SPTextExporterFieldType.WetDry,
                                   SPTextExporterFieldType.DepthToWater,
                                   SPTextExporterFieldType.AmountOfWater,
                                   SPTextExporterFieldType.WetSides,
                                   SPTextExporterFieldType.DepthToWetSides,
                                   SPTextExporterFieldType.Temperature,
                                   SPTextExporterFieldType.NotDrilled,
                                   SPTextExporterFieldType.Abandoned,
                                   SPTextExporterFieldType.PotentialMisfire,
                                   SPTextExporterFieldType.ActualHoleType,
                                   SPTextExporterFieldType.ActualMatType,
                                   SPTextExporterFieldType.Intercepts,
                                   SPTextExporterFieldType.HoleVolumeActual,
                                   SPTextExporterFieldType.SurveyedCollarX,
                                   SPTextExporterFieldType.SurveyedCollarY,
                                   SPTextExporterFieldType.SurveyedCollarZ,
                                   SPTextExporterFieldType.MeasuredDiameter,
                                };
                // Drilled data. The collar and toe entries are groups of three coordinates each,
                // and they are blank when no drilled data exists. In fieldMap a missing drilled
                // length becomes 0, while a missing drilled angle, bearing or diameter becomes a
                // blank cell.
                case 7: return new SPTextExporterFieldType[] {
                                   SPTextExporterFieldType.ID,

                                   SPTextExporterFieldType.DrilledCollarCoordinates,
                                   SPTextExporterFieldType.DrilledToeCoordinates,
                                   SPTextExporterFieldType.DrilledLength,
                                   SPTextExporterFieldType.DrilledAngle,
                                   SPTextExporterFieldType.DrilledBearing,
                                   SPTextExporterFieldType.DrilledDiameter,
                                   SPTextExporterFieldType.NotDrilled,
                                   SPTextExporterFieldType.RedrillOf,
                                };
                // Design loading: Comment followed by twelve deck groups. fieldList expands each
                // DesignDeckN into six fields, so choosing all twelve gives 72 deck columns.
                case 3: return new SPTextExporterFieldType[] {
                                   SPTextExporterFieldType.ID,
                                   SPTextExporterFieldType.Comment,
                                   SPTextExporterFieldType.DesignDeck1,
                                   SPTextExporterFieldType.DesignDeck2,
                                   SPTextExporterFieldType.DesignDeck3,
                                   SPTextExporterFieldType.DesignDeck4,
                                   SPTextExporterFieldType.DesignDeck5,
                                   SPTextExporterFieldType.DesignDeck6,
                                   SPTextExporterFieldType.DesignDeck7,
                                   SPTextExporterFieldType.DesignDeck8,
                                   SPTextExporterFieldType.DesignDeck9,
                                   SPTextExporterFieldType.DesignDeck10,
                                   SPTextExporterFieldType.DesignDeck11,
                                   SPTextExporterFieldType.DesignDeck12,
                                };
                // Updated loading. The design backfill group, with four fields, comes before the
                // twelve updated deck groups, so choosing all of them gives 4 + 72 = 76 deck
                // columns. fieldMap reads the DesignBackfill values from the updated loading, not
                // from the design loading.
                case 4: return new SPTextExporterFieldType[] {
                                   SPTextExporterFieldType.ID,
                                   SPTextExporterFieldType.Comment,
                                   SPTextExporterFieldType.DesignBackfillDeck,
                                   SPTextExporterFieldType.UpdatedDeck1,
                                   SPTextExporterFieldType.UpdatedDeck2,
                                   SPTextExporterFieldType.UpdatedDeck3,
                                   SPTextExporterFieldType.UpdatedDeck4,
                                   SPTextExporterFieldType.UpdatedDeck5,
                                   SPTextExporterFieldType.UpdatedDeck6,
                                   SPTextExporterFieldType.UpdatedDeck7,
                                   SPTextExporterFieldType.UpdatedDeck8,
                                   SPTextExporterFieldType.UpdatedDeck9,
                                   SPTextExporterFieldType.UpdatedDeck10,
                                   SPTextExporterFieldType.UpdatedDeck11,
                                   SPTextExporterFieldType.UpdatedDeck12,
                                };
                // Actual loading: the actual backfill group and then twelve actual deck groups.
                // Unlike categories 3 and 4, this list has no Comment field.
                case 5: return new SPTextExporterFieldType[] {
                                   SPTextExporterFieldType.ID,
                                   SPTextExporterFieldType.ActualBackfillDeck,
                                   SPTextExporterFieldType.ActualDeck1,
                                   SPTextExporterFieldType.ActualDeck2,
                                   SPTextExporterFieldType.ActualDeck3,
                                   SPTextExporterFieldType.ActualDeck4,
                                   SPTextExporterFieldType.ActualDeck5,
                                   SPTextExporterFieldType.ActualDeck6,
                                   SPTextExporterFieldType.ActualDeck7,
                                   SPTextExporterFieldType.ActualDeck8,
                                   SPTextExporterFieldType.ActualDeck9,
                                   SPTextExporterFieldType.ActualDeck10,
                                   SPTextExporterFieldType.ActualDeck11,
                                   SPTextExporterFieldType.ActualDeck12,
                                };
                // Electronic detonator data. EBSDetData expands to Depth, Delay and Serial, which
                // are the fields that writeItem writes as a repeated block with one set of cells
                // per initiation point.
                case 6: return new SPTextExporterFieldType[] {
                                   SPTextExporterFieldType.ID,
                                   SPTextExporterFieldType.EBSDetData,
                                   SPTextExporterFieldType.EbsHoleTime,
                                };
                // An unknown category gives an empty array rather than null, so callers can loop
                // over the result without a null check.
                default: return new SPTextExporterFieldType[] { };

            }
        }
        /// <summary>
        /// Maps each bracketed placeholder to the localised text that replaceHeaderValues looks
        /// for.
        /// </summary>
        public static System.Collections.Hashtable headerMap()
        {
            // A new table is built on each call. The keys are fixed bracketed names. The values
            // wrap resource strings in brackets, so the value side follows the UI language.
            Hashtable headers = new Hashtable();

            // The value has to be built as "[" + resource + "]", exactly as replaceHeaderValues
            // builds its search text. A value built any other way would not be found by that
            // method's Replace calls.
            headers.Add("[Title]", "[" + Properties.StrResources.stExportTitle + "]");
            headers.Add("[Description]", "[" + Properties.StrResources.stExportDescription + "]");
            headers.Add("[Date]", "[" + Properties.StrResources.stExportDate + "]"); ;
            headers.Add("[Author]", "[" + Properties.StrResources.stExportAuthor + "]");

            return headers;
        }

        /// <summary>
        /// Expands a group field into the fields it stands for. The contents depend on feature
        /// flags. Intercepts give 6, 12 or 24 fields by SPFeatures, for example. A field that is
        /// not a group gives an empty list.
        /// </summary>
        public static SPTextExporterFieldType[] fieldList(SPTextExporterFieldType field)
        {
            // Only the listed cases are groups. Each returns a fresh array whose order is kept as
            // written. Every member of these lists is a single field, so a caller needs only one
            // level of expansion.
            switch (field)
            {
                // The design collar. fieldMap stores these three values under the literal keys X,
                // Y and Z rather than resource strings, so the converter's display text for these
                // fields must be exactly those letters.
                case SPTextExporterFieldType.Coordinates:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.X, 
                                                SPTextExporterFieldType.Y, 
                                                SPTextExporterFieldType.Z,
                            };

                // The design toe. fieldMap writes all three cells blank when the hole has no
                // design toe.
                case SPTextExporterFieldType.ToeCoordinates:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.ToeX, 
                                                SPTextExporterFieldType.ToeY, 
                                                SPTextExporterFieldType.ToeZ,
                            };
                case SPTextExporterFieldType.HoleData:
                    {
                        // The length of this list depends on three feature flags. With every flag
                        // off it holds 13 fields. UseBML adds three, AdvLoadingRules adds six and
                        // UseMaterialType adds two, giving 24 fields when all flags are on.
                        List<SPTextExporterFieldType> results = new List<SPTextExporterFieldType>();
                        // HoleData starts with ID, and category 1 lists ID as well. A selection
                        // that holds both therefore carries the ID column twice.
                        results.Add(SPTextExporterFieldType.ID);
                        results.Add(SPTextExporterFieldType.DesignLength);
                        // Backfill and redrill come right after the design length. fieldMap gives
                        // them values only when the hole has a dip length, and leaves both blank
                        // otherwise.
                        if (SPFeatures.UseBML)
                        {
                            results.Add(SPTextExporterFieldType.Backfill);
                            results.Add(SPTextExporterFieldType.Redrill);
                        }
                        results.Add(SPTextExporterFieldType.Angle);
                        results.Add(SPTextExporterFieldType.GradeRL);
                        results.Add(SPTextExporterFieldType.Diameter);
                        results.Add(SPTextExporterFieldType.Bearing);
                        results.Add(SPTextExporterFieldType.HoleWeight);
                        results.Add(SPTextExporterFieldType.HoleTime);
                        results.Add(SPTextExporterFieldType.Layer);

                        // The same six water and temperature fields are also offered on their own
                        // in category 2.
                        if (SPFeatures.AdvLoadingRules)
                        {
                            results.Add(SPTextExporterFieldType.WetDry);
                            results.Add(SPTextExporterFieldType.DepthToWater);
                            results.Add(SPTextExporterFieldType.AmountOfWater);
                            results.Add(SPTextExporterFieldType.WetSides);
                            results.Add(SPTextExporterFieldType.DepthToWetSides);
                            results.Add(SPTextExporterFieldType.Temperature);

                        }
                        results.Add(SPTextExporterFieldType.HoleType);
                        results.Add(SPTextExporterFieldType.HoleTypeText);
                        // The material type number and its text are added together as a pair, or
                        // not at all.
                        if (SPFeatures.UseMaterialType)
                        {
                            results.Add(SPTextExporterFieldType.MaterialType);
                            results.Add(SPTextExporterFieldType.MaterialTypeText);
                        }
                        // fieldMap gates the comment value by the same UseBML flag, so the column
                        // and its value appear or disappear together.
                        if (SPFeatures.UseBML)
                        {
                            results.Add(SPTextExporterFieldType.Comment);
                        }
                        // The two angle fields always end this list, whatever the flags are.
                        results.Add(SPTextExporterFieldType.HorizontalAngle);
                        results.Add(SPTextExporterFieldType.VerticalAngle);

                        return results.ToArray();
                    }

                // The order here is Depth, Delay, Serial, which differs from DetTypes. The order
                // of the cells written by writeItem and Save comes from the order of these fields
                // in format.newFields, not from either array.
                case SPTextExporterFieldType.EBSDetData:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.Depth,
                                                SPTextExporterFieldType.Delay, 
                                                SPTextExporterFieldType.Serial,
                            };
                // Twelve single product columns for the design loading. Product N reads deck
                // number N - 1 in fieldMap.
                case SPTextExporterFieldType.DesignDeckProducts:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.DesignDeckProduct1, 
                                                SPTextExporterFieldType.DesignDeckProduct2, 
                                                SPTextExporterFieldType.DesignDeckProduct3, 
                                                SPTextExporterFieldType.DesignDeckProduct4, 
                                                SPTextExporterFieldType.DesignDeckProduct5, 
                                                SPTextExporterFieldType.DesignDeckProduct6, 
                                                SPTextExporterFieldType.DesignDeckProduct7, 
                                                SPTextExporterFieldType.DesignDeckProduct8, 
                                                SPTextExporterFieldType.DesignDeckProduct9, 
                                                SPTextExporterFieldType.DesignDeckProduct10, 
                                                SPTextExporterFieldType.DesignDeckProduct11, 
                                                SPTextExporterFieldType.DesignDeckProduct12, 
                                            };
                // Twelve design deck lengths. fieldMap writes 0 in the deck length format for a
                // deck the hole does not have.
                case SPTextExporterFieldType.DesignDeckLengths:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.DesignDeckLength1, 
                                                SPTextExporterFieldType.DesignDeckLength2, 
                                                SPTextExporterFieldType.DesignDeckLength3, 
                                                SPTextExporterFieldType.DesignDeckLength4, 
                                                SPTextExporterFieldType.DesignDeckLength5, 
                                                SPTextExporterFieldType.DesignDeckLength6, 
                                                SPTextExporterFieldType.DesignDeckLength7, 
                                                SPTextExporterFieldType.DesignDeckLength8, 
                                                SPTextExporterFieldType.DesignDeckLength9, 
                                                SPTextExporterFieldType.DesignDeckLength10, 
                                                SPTextExporterFieldType.DesignDeckLength11, 
                                                SPTextExporterFieldType.DesignDeckLength12, 
                                            };
                // Twelve design deck quantities, written with one decimal place, so a deck the
                // hole lacks shows 0.0.
                case SPTextExporterFieldType.DesignDeckQtys:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.DesignDeckQty1, 
                                                SPTextExporterFieldType.DesignDeckQty2, 
                                                SPTextExporterFieldType.DesignDeckQty3, 
                                                SPTextExporterFieldType.DesignDeckQty4, 
                                                SPTextExporterFieldType.DesignDeckQty5, 
                                                SPTextExporterFieldType.DesignDeckQty6, 
                                                SPTextExporterFieldType.DesignDeckQty7, 
                                                SPTextExporterFieldType.DesignDeckQty8, 
                                                SPTextExporterFieldType.DesignDeckQty9, 
                                                SPTextExporterFieldType.DesignDeckQty10, 
                                                SPTextExporterFieldType.DesignDeckQty11, 
                                                SPTextExporterFieldType.DesignDeckQty12, 
                                            };
                // Twelve design deck weights, converted to deck weight units. A deck the hole
                // lacks gives 0.
                case SPTextExporterFieldType.DesignDeckWeights:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.DesignDeckWeight1, 
                                                SPTextExporterFieldType.DesignDeckWeight2, 
                                                SPTextExporterFieldType.DesignDeckWeight3, 
                                                SPTextExporterFieldType.DesignDeckWeight4, 
                                                SPTextExporterFieldType.DesignDeckWeight5, 
                                                SPTextExporterFieldType.DesignDeckWeight6, 
                                                SPTextExporterFieldType.DesignDeckWeight7, 
                                                SPTextExporterFieldType.DesignDeckWeight8, 
                                                SPTextExporterFieldType.DesignDeckWeight9, 
                                                SPTextExporterFieldType.DesignDeckWeight10, 
                                                SPTextExporterFieldType.DesignDeckWeight11, 
                                                SPTextExporterFieldType.DesignDeckWeight12, 
                                            };
                // The updated products and lengths lead with the design backfill entry. That makes
                // 13 fields, while the other deck groups have 12.
                case SPTextExporterFieldType.UpdatedDeckProducts:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.DesignBackfillProduct, 
                                                SPTextExporterFieldType.UpdatedDeckProduct1, 
                                                SPTextExporterFieldType.UpdatedDeckProduct2, 
                                                SPTextExporterFieldType.UpdatedDeckProduct3, 
                                                SPTextExporterFieldType.UpdatedDeckProduct4, 
                                                SPTextExporterFieldType.UpdatedDeckProduct5, 
                                                SPTextExporterFieldType.UpdatedDeckProduct6, 
                                                SPTextExporterFieldType.UpdatedDeckProduct7, 
                                                SPTextExporterFieldType.UpdatedDeckProduct8, 
                                                SPTextExporterFieldType.UpdatedDeckProduct9, 
                                                SPTextExporterFieldType.UpdatedDeckProduct10, 
                                                SPTextExporterFieldType.UpdatedDeckProduct11, 
                                                SPTextExporterFieldType.UpdatedDeckProduct12, 
                                            };
                // This list has the same leading backfill entry as the updated products, so it
                // also holds 13 fields.
                case SPTextExporterFieldType.UpdatedDeckLengths:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.DesignBackfillLength,
                                                SPTextExporterFieldType.UpdatedDeckLength1, 
                                                SPTextExporterFieldType.UpdatedDeckLength2, 
                                                SPTextExporterFieldType.UpdatedDeckLength3, 
                                                SPTextExporterFieldType.UpdatedDeckLength4, 
                                                SPTextExporterFieldType.UpdatedDeckLength5, 
                                                SPTextExporterFieldType.UpdatedDeckLength6, 
                                                SPTextExporterFieldType.UpdatedDeckLength7, 
                                                SPTextExporterFieldType.UpdatedDeckLength8, 
                                                SPTextExporterFieldType.UpdatedDeckLength9, 
                                                SPTextExporterFieldType.UpdatedDeckLength10, 
                                                SPTextExporterFieldType.UpdatedDeckLength11, 
                                                SPTextExporterFieldType.UpdatedDeckLength12, 
                                            };
                // There is no backfill entry here, so the updated quantities give 12 fields,
                // against 13 for updated products and lengths.
                case SPTextExporterFieldType.UpdatedDeckQtys:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.UpdatedDeckQty1, 
                                                SPTextExporterFieldType.UpdatedDeckQty2, 
                                                SPTextExporterFieldType.UpdatedDeckQty3, 
                                                SPTextExporterFieldType.UpdatedDeckQty4, 
                                                SPTextExporterFieldType.UpdatedDeckQty5, 
                                                SPTextExporterFieldType.UpdatedDeckQty6, 
                                                SPTextExporterFieldType.UpdatedDeckQty7, 
                                                SPTextExporterFieldType.UpdatedDeckQty8, 
                                                SPTextExporterFieldType.UpdatedDeckQty9, 
                                                SPTextExporterFieldType.UpdatedDeckQty10, 
                                                SPTextExporterFieldType.UpdatedDeckQty11, 
                                                SPTextExporterFieldType.UpdatedDeckQty12, 
                                            };
                // The updated weights also have no backfill entry, giving 12 fields.
                case SPTextExporterFieldType.UpdatedDeckWeights:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.UpdatedDeckWeight1, 
                                                SPTextExporterFieldType.UpdatedDeckWeight2, 
                                                SPTextExporterFieldType.UpdatedDeckWeight3, 
                                                SPTextExporterFieldType.UpdatedDeckWeight4, 
                                                SPTextExporterFieldType.UpdatedDeckWeight5, 
                                                SPTextExporterFieldType.UpdatedDeckWeight6, 
                                                SPTextExporterFieldType.UpdatedDeckWeight7, 
                                                SPTextExporterFieldType.UpdatedDeckWeight8, 
                                                SPTextExporterFieldType.UpdatedDeckWeight9, 
                                                SPTextExporterFieldType.UpdatedDeckWeight10, 
                                                SPTextExporterFieldType.UpdatedDeckWeight11, 
                                                SPTextExporterFieldType.UpdatedDeckWeight12, 
                                            };
                // None of the four actual deck lists below starts with a backfill entry, so each
                // holds exactly 12 fields.
                case SPTextExporterFieldType.ActualDeckProducts:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.ActualDeckProduct1, 
                                                SPTextExporterFieldType.ActualDeckProduct2, 
                                                SPTextExporterFieldType.ActualDeckProduct3, 
                                                SPTextExporterFieldType.ActualDeckProduct4, 
                                                SPTextExporterFieldType.ActualDeckProduct5, 
                                                SPTextExporterFieldType.ActualDeckProduct6, 
                                                SPTextExporterFieldType.ActualDeckProduct7, 
                                                SPTextExporterFieldType.ActualDeckProduct8, 
                                                SPTextExporterFieldType.ActualDeckProduct9, 
                                                SPTextExporterFieldType.ActualDeckProduct10, 
                                                SPTextExporterFieldType.ActualDeckProduct11, 
                                                SPTextExporterFieldType.ActualDeckProduct12, 
                                            };
                // Actual lengths may be blank for a single deck. fieldMap stores null for an
                // actual deck that is missing or that was loaded but not measured.
                case SPTextExporterFieldType.ActualDeckLengths:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.ActualDeckLength1, 
                                                SPTextExporterFieldType.ActualDeckLength2, 
                                                SPTextExporterFieldType.ActualDeckLength3, 
                                                SPTextExporterFieldType.ActualDeckLength4, 
                                                SPTextExporterFieldType.ActualDeckLength5, 
                                                SPTextExporterFieldType.ActualDeckLength6, 
                                                SPTextExporterFieldType.ActualDeckLength7, 
                                                SPTextExporterFieldType.ActualDeckLength8, 
                                                SPTextExporterFieldType.ActualDeckLength9, 
                                                SPTextExporterFieldType.ActualDeckLength10, 
                                                SPTextExporterFieldType.ActualDeckLength11, 
                                                SPTextExporterFieldType.ActualDeckLength12, 
                                            };
                // A missing actual deck gives a quantity of 0. Actual lengths give a blank cell in
                // the same case.
                case SPTextExporterFieldType.ActualDeckQtys:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.ActualDeckQty1, 
                                                SPTextExporterFieldType.ActualDeckQty2, 
                                                SPTextExporterFieldType.ActualDeckQty3, 
                                                SPTextExporterFieldType.ActualDeckQty4, 
                                                SPTextExporterFieldType.ActualDeckQty5, 
                                                SPTextExporterFieldType.ActualDeckQty6, 
                                                SPTextExporterFieldType.ActualDeckQty7, 
                                                SPTextExporterFieldType.ActualDeckQty8, 
                                                SPTextExporterFieldType.ActualDeckQty9, 
                                                SPTextExporterFieldType.ActualDeckQty10, 
                                                SPTextExporterFieldType.ActualDeckQty11, 
                                                SPTextExporterFieldType.ActualDeckQty12, 
                                            };
                // Actual weights also use 0 for a missing deck.
                case SPTextExporterFieldType.ActualDeckWeights:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.ActualDeckWeight1, 
                                                SPTextExporterFieldType.ActualDeckWeight2, 
                                                SPTextExporterFieldType.ActualDeckWeight3, 
                                                SPTextExporterFieldType.ActualDeckWeight4, 
                                                SPTextExporterFieldType.ActualDeckWeight5, 
                                                SPTextExporterFieldType.ActualDeckWeight6, 
                                                SPTextExporterFieldType.ActualDeckWeight7, 
                                                SPTextExporterFieldType.ActualDeckWeight8, 
                                                SPTextExporterFieldType.ActualDeckWeight9, 
                                                SPTextExporterFieldType.ActualDeckWeight10, 
                                                SPTextExporterFieldType.ActualDeckWeight11, 
                                                SPTextExporterFieldType.ActualDeckWeight12, 
                                            };
                // Only the actual loading has a horizons group. Design and updated horizons are
                // reached through their per-deck groups.
                case SPTextExporterFieldType.ActualDeckHorizons:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.ActualDeckHorizon1, 
                                                SPTextExporterFieldType.ActualDeckHorizon2, 
                                                SPTextExporterFieldType.ActualDeckHorizon3, 
                                                SPTextExporterFieldType.ActualDeckHorizon4, 
                                                SPTextExporterFieldType.ActualDeckHorizon5, 
                                                SPTextExporterFieldType.ActualDeckHorizon6, 
                                                SPTextExporterFieldType.ActualDeckHorizon7, 
                                                SPTextExporterFieldType.ActualDeckHorizon8, 
                                                SPTextExporterFieldType.ActualDeckHorizon9, 
                                                SPTextExporterFieldType.ActualDeckHorizon10, 
                                                SPTextExporterFieldType.ActualDeckHorizon11, 
                                                SPTextExporterFieldType.ActualDeckHorizon12, 
                                            };
                // These are the design loading's deck comments, the same fields that end each
                // DesignDeckN group.
                case SPTextExporterFieldType.DeckComments:
                    return new SPTextExporterFieldType[] 
                            {
                                                SPTextExporterFieldType.DeckComment1, 
                                                SPTextExporterFieldType.DeckComment2, 
                                                SPTextExporterFieldType.DeckComment3, 
                                                SPTextExporterFieldType.DeckComment4, 
                                                SPTextExporterFieldType.DeckComment5, 
                                                SPTextExporterFieldType.DeckComment6, 
                                                SPTextExporterFieldType.DeckComment7, 
                                                SPTextExporterFieldType.DeckComment8, 
                                                SPTextExporterFieldType.DeckComment9, 
                                                SPTextExporterFieldType.DeckComment10, 
                                                SPTextExporterFieldType.DeckComment11, 
                                                SPTextExporterFieldType.DeckComment12, 
                                            };
                // A to F are always present. G to L need Allow12Intercepts and M to X need
                // Allow24Intercepts. The two flags are tested separately, so with only the second
                // flag on, the list holds 18 fields: A to F, then M to X.
                case SPTextExporterFieldType.Intercepts:
                    {
                    List<SPTextExporterFieldType> results = new List<SPTextExporterFieldType>();

                    results.Add(SPTextExporterFieldType.InterceptA);
                    results.Add(SPTextExporterFieldType.InterceptB);
                    results.Add(SPTextExporterFieldType.InterceptC);
                    results.Add(SPTextExporterFieldType.InterceptD);
                    results.Add(SPTextExporterFieldType.InterceptE);
                    results.Add(SPTextExporterFieldType.InterceptF);

                    if (SPFeatures.Allow12Intercepts)
                    {
                        results.Add(SPTextExporterFieldType.InterceptG);
                        results.Add(SPTextExporterFieldType.InterceptH);
                        results.Add(SPTextExporterFieldType.InterceptI);
                        results.Add(SPTextExporterFieldType.InterceptJ);
                        results.Add(SPTextExporterFieldType.InterceptK);
                        results.Add(SPTextExporterFieldType.InterceptL);

                    }

                    if (SPFeatures.Allow24Intercepts)
                    {
                        results.Add(SPTextExporterFieldType.InterceptM);
                        results.Add(SPTextExporterFieldType.InterceptN);
                        results.Add(SPTextExporterFieldType.InterceptO);
                        results.Add(SPTextExporterFieldType.InterceptP);
                        results.Add(SPTextExporterFieldType.InterceptQ);
                        results.Add(SPTextExporterFieldType.InterceptR);
                        results.Add(SPTextExporterFieldType.InterceptS);
                        results.Add(SPTextExporterFieldType.InterceptT);
                        results.Add(SPTextExporterFieldType.InterceptU);
                        results.Add(SPTextExporterFieldType.InterceptV);
                        results.Add(SPTextExporterFieldType.InterceptW);
                        results.Add(SPTextExporterFieldType.InterceptX);
                    }

                    return results.ToArray();
                    }

                // The backfill group holds four fields: product, length, horizon and comment. It
                // has no weight and no quantity.
                case SPTextExporterFieldType.DesignBackfillDeck:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.DesignBackfillProduct, 
                                                SPTextExporterFieldType.DesignBackfillLength, 
                                                SPTextExporterFieldType.DesignBackfillHorizon, 
                                                SPTextExporterFieldType.DesignBackfillComment, 
                                           };
                // Each design deck group holds six fields in this order: product, weight, length,
                // horizon, quantity, comment. The groups for decks 2 to 12 repeat the same order
                // with their own number.
                case SPTextExporterFieldType.DesignDeck1:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.DesignDeckProduct1, 
                                                SPTextExporterFieldType.DesignDeckWeight1, 
                                                SPTextExporterFieldType.DesignDeckLength1, 
                                                SPTextExporterFieldType.DesignDeckHorizon1, 
                                                SPTextExporterFieldType.DesignDeckQty1, 
                                                SPTextExporterFieldType.DeckComment1 
                                            };
                case SPTextExporterFieldType.DesignDeck2:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.DesignDeckProduct2, 
                                                SPTextExporterFieldType.DesignDeckWeight2, 
                                                SPTextExporterFieldType.DesignDeckLength2, 
                                                SPTextExporterFieldType.DesignDeckHorizon2, 
                                                SPTextExporterFieldType.DesignDeckQty2, 
                                                SPTextExporterFieldType.DeckComment2 
                                            };
                case SPTextExporterFieldType.DesignDeck3:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.DesignDeckProduct3, 
                                                SPTextExporterFieldType.DesignDeckWeight3, 
                                                SPTextExporterFieldType.DesignDeckLength3, 
                                                SPTextExporterFieldType.DesignDeckHorizon3, 
                                                SPTextExporterFieldType.DesignDeckQty3, 
                                                SPTextExporterFieldType.DeckComment3 
                                            };
                case SPTextExporterFieldType.DesignDeck4:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.DesignDeckProduct4, 
                                                SPTextExporterFieldType.DesignDeckWeight4, 
                                                SPTextExporterFieldType.DesignDeckLength4, 
                                                SPTextExporterFieldType.DesignDeckHorizon4, 
                                                SPTextExporterFieldType.DesignDeckQty4, 
                                                SPTextExporterFieldType.DeckComment4 
                                            };
                case SPTextExporterFieldType.DesignDeck5:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.DesignDeckProduct5, 
                                                SPTextExporterFieldType.DesignDeckWeight5, 
                                                SPTextExporterFieldType.DesignDeckLength5, 
                                                SPTextExporterFieldType.DesignDeckHorizon5, 
                                                SPTextExporterFieldType.DesignDeckQty5, 
                                                SPTextExporterFieldType.DeckComment5 
                                            };
                case SPTextExporterFieldType.DesignDeck6:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.DesignDeckProduct6, 
                                                SPTextExporterFieldType.DesignDeckWeight6, 
                                                SPTextExporterFieldType.DesignDeckLength6, 
                                                SPTextExporterFieldType.DesignDeckHorizon6, 
                                                SPTextExporterFieldType.DesignDeckQty6, 
                                                SPTextExporterFieldType.DeckComment6 
                                            };
                case SPTextExporterFieldType.DesignDeck7:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.DesignDeckProduct7, 
                                                SPTextExporterFieldType.DesignDeckWeight7, 
                                                SPTextExporterFieldType.DesignDeckLength7, 
                                                SPTextExporterFieldType.DesignDeckHorizon7, 
                                                SPTextExporterFieldType.DesignDeckQty7, 
                                                SPTextExporterFieldType.DeckComment7 
                                            };
                case SPTextExporterFieldType.DesignDeck8:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.DesignDeckProduct8, 
                                                SPTextExporterFieldType.DesignDeckWeight8, 
                                                SPTextExporterFieldType.DesignDeckLength8, 
                                                SPTextExporterFieldType.DesignDeckHorizon8, 
                                                SPTextExporterFieldType.DesignDeckQty8, 
                                                SPTextExporterFieldType.DeckComment8 
                                            };
                case SPTextExporterFieldType.DesignDeck9:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.DesignDeckProduct9, 
                                                SPTextExporterFieldType.DesignDeckWeight9, 
                                                SPTextExporterFieldType.DesignDeckLength9, 
                                                SPTextExporterFieldType.DesignDeckHorizon9, 
                                                SPTextExporterFieldType.DesignDeckQty9, 
                                                SPTextExporterFieldType.DeckComment9 
                                            };
                case SPTextExporterFieldType.DesignDeck10:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.DesignDeckProduct10, 
                                                SPTextExporterFieldType.DesignDeckWeight10, 
                                                SPTextExporterFieldType.DesignDeckLength10, 
                                                SPTextExporterFieldType.DesignDeckHorizon10, 
                                                SPTextExporterFieldType.DesignDeckQty10, 
                                                SPTextExporterFieldType.DeckComment10 
                                            };
                case SPTextExporterFieldType.DesignDeck11:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.DesignDeckProduct11, 
                                                SPTextExporterFieldType.DesignDeckWeight11, 
                                                SPTextExporterFieldType.DesignDeckLength11, 
                                                SPTextExporterFieldType.DesignDeckHorizon11, 
                                                SPTextExporterFieldType.DesignDeckQty11, 
                                                SPTextExporterFieldType.DeckComment11 
                                            };
                case SPTextExporterFieldType.DesignDeck12:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.DesignDeckProduct12, 
                                                SPTextExporterFieldType.DesignDeckWeight12, 
                                                SPTextExporterFieldType.DesignDeckLength12, 
                                                SPTextExporterFieldType.DesignDeckHorizon12, 
                                                SPTextExporterFieldType.DesignDeckQty12, 
                                                SPTextExporterFieldType.DeckComment12 
                                            };
                // Updated deck groups keep the same six-field order, but they end with
                // UpdatedDeckComment instead of the design DeckComment.
                case SPTextExporterFieldType.UpdatedDeck1:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.UpdatedDeckProduct1, 
                                                SPTextExporterFieldType.UpdatedDeckWeight1, 
                                                SPTextExporterFieldType.UpdatedDeckLength1, 
                                                SPTextExporterFieldType.UpdatedDeckHorizon1, 
                                                SPTextExporterFieldType.UpdatedDeckQty1, 
                                                SPTextExporterFieldType.UpdatedDeckComment1 
                                            };
                case SPTextExporterFieldType.UpdatedDeck2:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.UpdatedDeckProduct2, 
                                                SPTextExporterFieldType.UpdatedDeckWeight2, 
                                                SPTextExporterFieldType.UpdatedDeckLength2, 
                                                SPTextExporterFieldType.UpdatedDeckHorizon2, 
                                                SPTextExporterFieldType.UpdatedDeckQty2, 
                                                SPTextExporterFieldType.UpdatedDeckComment2 
                                            };
                case SPTextExporterFieldType.UpdatedDeck3:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.UpdatedDeckProduct3, 
                                                SPTextExporterFieldType.UpdatedDeckWeight3, 
                                                SPTextExporterFieldType.UpdatedDeckLength3, 
                                                SPTextExporterFieldType.UpdatedDeckHorizon3, 
                                                SPTextExporterFieldType.UpdatedDeckQty3, 
                                                SPTextExporterFieldType.UpdatedDeckComment3 
                                            };
                case SPTextExporterFieldType.UpdatedDeck4:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.UpdatedDeckProduct4, 
                                                SPTextExporterFieldType.UpdatedDeckWeight4, 
                                                SPTextExporterFieldType.UpdatedDeckLength4, 
                                                SPTextExporterFieldType.UpdatedDeckHorizon4, 
                                                SPTextExporterFieldType.UpdatedDeckQty4, 
                                                SPTextExporterFieldType.UpdatedDeckComment4 
                                            };
                case SPTextExporterFieldType.UpdatedDeck5:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.UpdatedDeckProduct5, 
                                                SPTextExporterFieldType.UpdatedDeckWeight5, 
                                                SPTextExporterFieldType.UpdatedDeckLength5, 
                                                SPTextExporterFieldType.UpdatedDeckHorizon5, 
                                                SPTextExporterFieldType.UpdatedDeckQty5, 
                                                SPTextExporterFieldType.UpdatedDeckComment5 
                                            };
                case SPTextExporterFieldType.UpdatedDeck6:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.UpdatedDeckProduct6, 
                                                SPTextExporterFieldType.UpdatedDeckWeight6, 
                                                SPTextExporterFieldType.UpdatedDeckLength6, 
                                                SPTextExporterFieldType.UpdatedDeckHorizon6, 
                                                SPTextExporterFieldType.UpdatedDeckQty6, 
                                                SPTextExporterFieldType.UpdatedDeckComment6 
                                            };
                case SPTextExporterFieldType.UpdatedDeck7:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.UpdatedDeckProduct7, 
                                                SPTextExporterFieldType.UpdatedDeckWeight7, 
                                                SPTextExporterFieldType.UpdatedDeckLength7, 
                                                SPTextExporterFieldType.UpdatedDeckHorizon7, 
                                                SPTextExporterFieldType.UpdatedDeckQty7, 
                                                SPTextExporterFieldType.UpdatedDeckComment7 
                                            };
                case SPTextExporterFieldType.UpdatedDeck8:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.UpdatedDeckProduct8, 
                                                SPTextExporterFieldType.UpdatedDeckWeight8, 
                                                SPTextExporterFieldType.UpdatedDeckLength8, 
                                                SPTextExporterFieldType.UpdatedDeckHorizon8, 
                                                SPTextExporterFieldType.UpdatedDeckQty8, 
                                                SPTextExporterFieldType.UpdatedDeckComment8 
                                            };
                case SPTextExporterFieldType.UpdatedDeck9:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.UpdatedDeckProduct9, 
                                                SPTextExporterFieldType.UpdatedDeckWeight9, 
                                                SPTextExporterFieldType.UpdatedDeckLength9, 
                                                SPTextExporterFieldType.UpdatedDeckHorizon9, 
                                                SPTextExporterFieldType.UpdatedDeckQty9, 
                                                SPTextExporterFieldType.UpdatedDeckComment9 
                                            };
                case SPTextExporterFieldType.UpdatedDeck10:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.UpdatedDeckProduct10, 
                                                SPTextExporterFieldType.UpdatedDeckWeight10, 
                                                SPTextExporterFieldType.UpdatedDeckLength10, 
                                                SPTextExporterFieldType.UpdatedDeckHorizon10, 
                                                SPTextExporterFieldType.UpdatedDeckQty10, 
                                                SPTextExporterFieldType.UpdatedDeckComment10 
                                            };
                case SPTextExporterFieldType.UpdatedDeck11:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.UpdatedDeckProduct11, 
                                                SPTextExporterFieldType.UpdatedDeckWeight11, 
                                                SPTextExporterFieldType.UpdatedDeckLength11, 
                                                SPTextExporterFieldType.UpdatedDeckHorizon11, 
                                                SPTextExporterFieldType.UpdatedDeckQty11, 
                                                SPTextExporterFieldType.UpdatedDeckComment11 
                                            };
                case SPTextExporterFieldType.UpdatedDeck12:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.UpdatedDeckProduct12, 
                                                SPTextExporterFieldType.UpdatedDeckWeight12, 
                                                SPTextExporterFieldType.UpdatedDeckLength12, 
                                                SPTextExporterFieldType.UpdatedDeckHorizon12, 
                                                SPTextExporterFieldType.UpdatedDeckQty12,
                                                SPTextExporterFieldType.UpdatedDeckComment12 
                                            };
                // The actual backfill group has the same four fields as the design backfill group,
                // taken from the actual loading.
                case SPTextExporterFieldType.ActualBackfillDeck:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.ActualBackfillProduct, 
                                                SPTextExporterFieldType.ActualBackfillLength, 
                                                SPTextExporterFieldType.ActualBackfillHorizon, 
                                                SPTextExporterFieldType.ActualBackfillComment, 
                                           };
                // Actual deck groups use the same six-field order as the design and updated
                // groups, with ActualDeckComment last.
                case SPTextExporterFieldType.ActualDeck1:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.ActualDeckProduct1, 
                                                SPTextExporterFieldType.ActualDeckWeight1, 
                                                SPTextExporterFieldType.ActualDeckLength1, 
                                                SPTextExporterFieldType.ActualDeckHorizon1, 
                                                SPTextExporterFieldType.ActualDeckQty1, 
                                                SPTextExporterFieldType.ActualDeckComment1 
                                            };
                case SPTextExporterFieldType.ActualDeck2:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.ActualDeckProduct2, 
                                                SPTextExporterFieldType.ActualDeckWeight2, 
                                                SPTextExporterFieldType.ActualDeckLength2, 
                                                SPTextExporterFieldType.ActualDeckHorizon2, 
                                                SPTextExporterFieldType.ActualDeckQty2, 
                                                SPTextExporterFieldType.ActualDeckComment2 
                                            };
                case SPTextExporterFieldType.ActualDeck3:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.ActualDeckProduct3, 
                                                SPTextExporterFieldType.ActualDeckWeight3, 
                                                SPTextExporterFieldType.ActualDeckLength3, 
                                                SPTextExporterFieldType.ActualDeckHorizon3, 
                                                SPTextExporterFieldType.ActualDeckQty3, 
                                                SPTextExporterFieldType.ActualDeckComment3 
                                            };
                case SPTextExporterFieldType.ActualDeck4:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.ActualDeckProduct4, 
                                                SPTextExporterFieldType.ActualDeckWeight4, 
                                                SPTextExporterFieldType.ActualDeckLength4, 
                                                SPTextExporterFieldType.ActualDeckHorizon4, 
                                                SPTextExporterFieldType.ActualDeckQty4, 
                                                SPTextExporterFieldType.ActualDeckComment4 
                                            };
                case SPTextExporterFieldType.ActualDeck5:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.ActualDeckProduct5, 
                                                SPTextExporterFieldType.ActualDeckWeight5, 
                                                SPTextExporterFieldType.ActualDeckLength5, 
                                                SPTextExporterFieldType.ActualDeckHorizon5, 
                                                SPTextExporterFieldType.ActualDeckQty5, 
                                                SPTextExporterFieldType.ActualDeckComment5 
                                            };
                case SPTextExporterFieldType.ActualDeck6:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.ActualDeckProduct6, 
                                                SPTextExporterFieldType.ActualDeckWeight6, 
                                                SPTextExporterFieldType.ActualDeckLength6, 
                                                SPTextExporterFieldType.ActualDeckHorizon6, 
                                                SPTextExporterFieldType.ActualDeckQty6, 
                                                SPTextExporterFieldType.ActualDeckComment6 
                                            };
                case SPTextExporterFieldType.ActualDeck7:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.ActualDeckProduct7, 
                                                SPTextExporterFieldType.ActualDeckWeight7, 
                                                SPTextExporterFieldType.ActualDeckLength7, 
                                                SPTextExporterFieldType.ActualDeckHorizon7, 
                                                SPTextExporterFieldType.ActualDeckQty7, 
                                                SPTextExporterFieldType.ActualDeckComment7 
                                            };
                case SPTextExporterFieldType.ActualDeck8:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.ActualDeckProduct8, 
                                                SPTextExporterFieldType.ActualDeckWeight8, 
                                                SPTextExporterFieldType.ActualDeckLength8, 
                                                SPTextExporterFieldType.ActualDeckHorizon8, 
                                                SPTextExporterFieldType.ActualDeckQty8, 
                                                SPTextExporterFieldType.ActualDeckComment8 
                                            };
                case SPTextExporterFieldType.ActualDeck9:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.ActualDeckProduct9, 
                                                SPTextExporterFieldType.ActualDeckWeight9, 
                                                SPTextExporterFieldType.ActualDeckLength9, 
                                                SPTextExporterFieldType.ActualDeckHorizon9, 
                                                SPTextExporterFieldType.ActualDeckQty9, 
                                                SPTextExporterFieldType.ActualDeckComment9 
                                            };
                case SPTextExporterFieldType.ActualDeck10:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.ActualDeckProduct10, 
                                                SPTextExporterFieldType.ActualDeckWeight10, 
                                                SPTextExporterFieldType.ActualDeckLength10, 
                                                SPTextExporterFieldType.ActualDeckHorizon10, 
                                                SPTextExporterFieldType.ActualDeckQty10, 
                                                SPTextExporterFieldType.ActualDeckComment10 
                                            };
                case SPTextExporterFieldType.ActualDeck11:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.ActualDeckProduct11, 
                                                SPTextExporterFieldType.ActualDeckWeight11, 
                                                SPTextExporterFieldType.ActualDeckLength11, 
                                                SPTextExporterFieldType.ActualDeckHorizon11, 
                                                SPTextExporterFieldType.ActualDeckQty11, 
                                                SPTextExporterFieldType.ActualDeckComment11 
                                            };
                case SPTextExporterFieldType.ActualDeck12:
                    return new SPTextExporterFieldType[] 
                              { 
                                                SPTextExporterFieldType.ActualDeckProduct12, 
                                                SPTextExporterFieldType.ActualDeckWeight12, 
                                                SPTextExporterFieldType.ActualDeckLength12, 
                                                SPTextExporterFieldType.ActualDeckHorizon12, 
                                                SPTextExporterFieldType.ActualDeckQty12,
                                                SPTextExporterFieldType.ActualDeckComment12 
                                            };
                // fieldMap fills these three from the drilled coordinates and writes 0 with three
                // decimals when there are none.
                case SPTextExporterFieldType.ActualCollarCoordinates:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.ActualX, 
                                                SPTextExporterFieldType.ActualY, 
                                                SPTextExporterFieldType.ActualZ,
                            };
                // These are the same drilled coordinates as ActualCollarCoordinates, but they are
                // blank when missing and use the SMALL_COORD format.
                case SPTextExporterFieldType.DrilledCollarCoordinates:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.DrilledCollarX, 
                                                SPTextExporterFieldType.DrilledCollarY, 
                                                SPTextExporterFieldType.DrilledCollarZ,
                            };
                // Drilled toe values with the same 0 fallback and three-decimal format as
                // ActualCollarCoordinates.
                case SPTextExporterFieldType.ActualToeCoordinates:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.ActualToeX, 
                                                SPTextExporterFieldType.ActualToeY, 
                                                SPTextExporterFieldType.ActualToeZ,
                            };
                // Drilled toe values that are blank when missing, in the SMALL_COORD format.
                case SPTextExporterFieldType.DrilledToeCoordinates:
                    return new SPTextExporterFieldType[] 
                            { 
                                                SPTextExporterFieldType.DrilledToeX, 
                                                SPTextExporterFieldType.DrilledToeY, 
                                                SPTextExporterFieldType.DrilledToeZ,
                            };


                // A field that is not a group expands to an empty array, so an empty result tells
                // a single field apart from a group.
                default: return new SPTextExporterFieldType[] { };
            }
        }

        /// <summary>
        /// Depth, Delay and Serial cannot be chosen together with EbsInitiationPoints, and each
        /// side excludes the other.
        /// </summary>
        public static SPTextExporterFieldType[] excludeFields(SPTextExporterFieldType field)
        {
            // The rule works in both directions. EbsInitiationPoints excludes all three detonator
            // fields, and each of those three excludes only EbsInitiationPoints, not the other
            // two.
            if (field == SPTextExporterFieldType.EbsInitiationPoints)
                return new SPTextExporterFieldType[] 
                            { 
                                SPTextExporterFieldType.Depth,
                                SPTextExporterFieldType.Delay, 
                                SPTextExporterFieldType.Serial 
                            };
            else if (field == SPTextExporterFieldType.Depth ||
                     field == SPTextExporterFieldType.Delay ||
                     field == SPTextExporterFieldType.Serial)
            {
                return new SPTextExporterFieldType[] 
                            { 
                                SPTextExporterFieldType.EbsInitiationPoints, 
                            };
            }
            // Any field with no conflict gets an empty array, never null.
            return new SPTextExporterFieldType[] { };
        }

        /// <summary>
        /// Writes an optional header block and column row, then one row per hole. Holes are limited
        /// to selected ones when SelectedOnly is set and are sorted by hole ID. It throws when no
        /// blast context is open.
        /// </summary>
        public void Save(StreamWriter writer, SPTextExporterFormat format)
        {
            // This is checked before anything is written, so when it fails the output stays empty.
            // The header text comes from this context, which need not be the blast passed to the
            // constructor.
            if (BlastContext.Context == null)
            {
                throw new Exception(Properties.StrResources.stExportNoProjectOpen);
            }

            // IncludeHeaders controls both the free-text header block and the row of column names.
            // When it is off, only the data rows are written.
            if (format.IncludeHeaders)
            {
                // Placeholders are replaced before writing. A template that is only whitespace
                // writes nothing.
                string content = replaceHeaderValues(format.header, BlastContext.Context.FileHeader);
                // Trim is used only for the emptiness test. The untrimmed text is what gets
                // written, so leading and trailing spaces from the template are kept.
                if (!string.IsNullOrEmpty(content.Trim()))
                {
                    writer.Write(content);
                    // Makes sure the column row starts on its own line.
                    if (!content.EndsWith("\n"))
                        writer.WriteLine();
                }
                // When detonator fields are chosen, their headers are expanded to one column per
                // point and field, e.g. "Depth 1". This matches the block written by writeItem.
                var detTypes = format.newFields.Where(x => DetTypes.Contains(x)).ToArray();
                // When no detonator field is chosen, the single join in the else branch builds the
                // column row in one step.
                if (detTypes.Length != 0)
                {
                    // Treat frag header expand
                    bool firstFragExpand = false;
                    // This tells whether any column name has been placed yet, so the first name
                    // gets no leading delimiter. content is reassigned at that first name, which
                    // discards the header block text that was already written above.
                    bool firstHeaderEntry = true;
                    foreach (SPTextExporterFieldType fragType in format.newFields)
                    {
                        if (DetTypes.Contains(fragType))
                        {
                            if (!firstFragExpand)
                            {
                                firstFragExpand = true;
                                // Expands only at the first detonator field. Later ones are
                                // skipped so the header stays in line with writeItem.
                                for (int i = 1; i <= _MaxInitiationPoints; i++)
                                {
                                    // Point numbers start at 1, and j is one-based here, hence
                                    // detTypes[j - 1]. With three points and Depth, Serial and
                                    // Delay chosen, the loops make 3 × 3 = 9 labels, ending with
                                    // the Delay label for point 3.
                                    for (int j = 1; j <= detTypes.Length; j++)
                                    {
                                        if (firstHeaderEntry)
                                        {
                                            // The point number is added after a space, and quoting
                                            // is applied to the whole label. A delimiter inside a
                                            // display name therefore causes the numbered label to
                                            // be quoted.
                                            content = quotedIfNecessary((_FieldConverter.Display(detTypes[j - 1])) + " " + i.ToString(), format);
                                        }
                                        else
                                        {
                                            // Joining the current text with one new label adds the
                                            // delimiter and then that label to the end.
                                            content = string.Join(format.delimiter, content,
                                                quotedIfNecessary((_FieldConverter.Display(detTypes[j - 1])) + " " + i.ToString(), format));
                                        }
                                        firstHeaderEntry = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A non-detonator field keeps its own place in the order, so any field
                            // chosen after the first detonator field is written after the whole
                            // detonator block.
                            if (firstHeaderEntry)
                            {
                                // Falls back to the enum name when the converter has no display
                                // text.
                                content = quotedIfNecessary(_FieldConverter.Display(fragType) ?? fragType.ToString(), format);
                            }
                            else
                            {
                                content = string.Join(format.delimiter, content, 
                                     quotedIfNecessary(_FieldConverter.Display(fragType) ?? fragType.ToString(), format));
                            }
                            firstHeaderEntry = false;
                        }
                    }
                }
                else
                {
                    // Display may give null, and the enum name is then used as the heading.
                    // writeItem writes an empty cell for such a field, so that column has a
                    // heading but no data.
                    content = string.Join(format.delimiter, 
                        format.newFields.Select(x => quotedIfNecessary(_FieldConverter.Display(x) ?? x.ToString(), format)));
                }
                // WriteLine always ends the column row with a newline. With no fields chosen, this
                // writes an empty line.
                writer.WriteLine(content);
            }
            // Only holes from _Project are written, while the header text comes from the current
            // blast context.
            List<Galmevo.CommonDesign.BaseHole> holes = _Project.Holes().Where(x=>!format.SelectedOnly || x.Selected).ToList();
            // Rows are written in the order CompareHoleID gives, not in storage order or in the
            // order holes were selected.
            holes.Sort(SPBaseBlast.CompareHoleID);
            foreach (Galmevo.CommonDesign.BaseHole hole in holes)
            {
                // fieldMap runs again for each hole inside writeItem, so every value of every hole
                // is built, even when only a few columns are chosen.
                writeItem(writer, hole, format);
            }
        }

        /// <summary>
        /// Puts the title, description and author into their bracketed placeholders. The date
        /// placeholder gets today's date in the current culture's short form, not the file's date.
        /// </summary>
        private string replaceHeaderValues(string template, IFileHeader headers)
        {
            // Each Replace swaps every match in the template. A null Title, Description or Author
            // removes its placeholder, because string.Replace treats a null replacement as empty.
            // A null template throws. The date is read from the clock on each call.
            return template.Replace("[" + Properties.StrResources.stExportTitle + "]", headers.Title)
                .Replace("[" + Properties.StrResources.stExportDescription + "]", headers.Description)
                .Replace("[" + Properties.StrResources.stExportAuthor + "]", headers.Author)
                .Replace("[" + Properties.StrResources.stExportDate + "]", DateTime.Now.ToShortDateString());
        }

        /// <summary>
        /// Pads the list in place and returns the same list. A list already longer than len is left
        /// as it is.
        /// </summary>
        private ArrayList setArrayLength(ArrayList a, int len, string pad)
        {
            // Pads with the given text until the count reaches len. With len 0 nothing is added.
            // For example, a list of two items with len 5 gets three pads.
            while (a.Count < len)
            {
                a.Add(pad);
            }

            return a;
        }

        // Position decks according to LoadingController method
        internal static int GetDeckPosition(HoleLoading loading, int deckIndex)
        {
            // Reads the last deck, so the loading must hold at least one deck. Backfill is taken
            // as always sitting in the final slot.
            if (loading.Decks[loading.Decks.Count - 1].DeckType == HoleDeckType.BackFill)
            {
                // When backfill is last, deck numbers count back from the stored end and skip the
                // backfill. With four stored decks and backfill at index 3, deck 0 gives 4 - 0 - 2
                // = 2, deck 2 gives 0, and -1 gives 3, which is the backfill.
                if (deckIndex != -1)
                    return loading.Decks.Count - deckIndex - 2;
                else
                    return loading.Decks.Count - 1;
            }

            // Without backfill, the last stored deck is deck 0. With four decks, deck 0 gives 3
            // and deck 3 gives 0. A number past the end gives a negative position, for example
            // deck 5 gives -2, which callers must check.
            if (deckIndex != -1)
                return loading.Decks.Count - deckIndex - 1;

            // When there is no backfill deck, -1 has no position, and that is signalled by
            // returning -1.
            return -1;
        }

        /// <summary>
        /// Matches any string made only of digits, dots and signs, so "1.2.3" or "--" also match.
        /// </summary>
        private static Regex isNumberRegex = new Regex(@"^[\d.\-+]+$");

        /// <summary>
        /// Builds one value per export column for a single hole, keyed by the column's display
        /// name. writeItem looks values up with _FieldConverter.Display(field), so every key here
        /// must equal a converter display string. Hashtable.Add throws on a repeated key, so no two
        /// resource strings used as keys may be equal. A value is a string, an ArrayList (for
        /// multi-column fields) or null.
        /// </summary>
        private Hashtable fieldMap(BaseHole hole,
                HoleLoading holeLoading,
                HoleLoading holeDesignLoading,
                HoleLoading holeActualLoading)
        {
            // These formats are looked up by name once per fieldMap call, which means once per
            // hole. The local functions below use them.
            string FMT_DRILLED_BEARING = UIEditControlsMgr.DecimalFormatStr("BEARING");
            string FMT_DECK_LENGTH = UIEditControlsMgr.DecimalFormatStr("DECK_LENGTH");
            string FMT_DECK_WEIGHT = UIEditControlsMgr.DecimalFormatStr("DECK_WEIGHT");
            string FMT_FIRING_TIME = UIEditControlsMgr.DecimalFormatStr("DELAY_TIME");
            string FMT_DEPTH = UIEditControlsMgr.DecimalFormatStr("DEPTH");

            //---------------------------------------------#
            // Delegates for loading (returns null if object not in correct state)
            int GetValidDeckIndex(HoleLoading loading, int deckIndex)
            {
                // Reads the last deck, so the loading must hold at least one deck.
                if (loading.Decks[loading.Decks.Count - 1].DeckType == HoleDeckType.BackFill)
                {
                    // This is the same arithmetic as GetDeckPosition. The deck helpers in fieldMap
                    // all call this local copy, so a change to the deck numbering has to be made
                    // in both places to keep them in agreement.
                    if (deckIndex != -1)
                        return loading.Decks.Count - deckIndex - 2;
                    else
                        return loading.Decks.Count - 1;
                }
                else
                {
                    // For example, with three decks and no backfill, deck 0 is stored index 2 and
                    // deck 2 is stored index 0.
                    if (deckIndex != -1)
                        return loading.Decks.Count - deckIndex - 1;
                    else
                        return -1;
                }
            }

            // Gives "" for a deck number past the end of the loading, or for a deck with no
            // explosive. Short holes therefore still fill all twelve product columns.
            string GetValidExplosiveName(HoleLoading loading, int deckIndex)
            {
                int inx = GetValidDeckIndex(loading, deckIndex);

                // A deck past the end gives a negative index. Deck 5 of a three-deck loading gives
                // 3 - 5 - 1 = -3, which the first test catches. The second test compares against
                // NumDecks.
                if (inx < 0 || inx >= loading.NumDecks)
                    return "";

                // A missing deck and a deck with no explosive both give the same empty cell, so
                // the two cases cannot be told apart in the file.
                return loading.Decks[inx].Explosive?.Name ?? "";
            }

            string GetValidDeckComment(HoleLoading loading, int deckIndex)
            {
                int inx = GetValidDeckIndex(loading, deckIndex);

                if (inx < 0 || inx >= loading.NumDecks)
                    return "";

                // The comment is returned as stored. A null comment goes into the table as null,
                // and writeItem then leaves that cell empty after its delimiter.
                return loading.Decks[inx].Comment;
            }

            // Actual loading gives null when the deck is missing or was loaded but not measured,
            // so the column comes out blank. Design and updated loading give 0 instead, and
            // callers depend on that when they call .Value without a check.
            double? GetValidDeckLength(HoleLoading loading, int deckIndex)
            {
                // The loading's own type decides what a missing deck gives: null for actual
                // loading, 0 for any other type.
                if (loading.LoadingType == HoleLoadingType.Actual)
                {
                    int inx = GetValidDeckIndex(loading, deckIndex);
                    // A null CosmosLoadedNotMeasured counts as measured, so only an explicit true
                    // makes the length blank.
                    if (inx < 0 || inx >= loading.NumDecks || (loading.Decks[inx].CosmosLoadedNotMeasured ?? false))
                        return null;
                    return loading.Decks[inx].Length;
                }
                else
                {
                    int inx = GetValidDeckIndex(loading, deckIndex);
                    // A missing design or updated deck gives 0. Callers then convert and format it
                    // like any other length.
                    if (inx < 0 || inx >= loading.NumDecks)
                        return 0;
                    return loading.Decks[inx].Length;
                }
            }

            // Follows the same null-versus-0 rule as GetValidDeckLength. A null here is only
            // possible for actual loading.
            double? GetValidDeckHorizon(HoleLoading loading, int deckIndex)
            {
                if (loading.LoadingType == HoleLoadingType.Actual)
                {
                    int inx = GetValidDeckIndex(loading, deckIndex);
                    if (inx < 0 || inx >= loading.NumDecks || (loading.Decks[inx].CosmosLoadedNotMeasured ?? false))
                        return null;
                    // The horizon value is the deck's DeckStart.
                    return loading.Decks[inx].DeckStart;
                }
                else
                {
                    int inx = GetValidDeckIndex(loading, deckIndex);
                    if (inx < 0 || inx >= loading.NumDecks)
                        return 0;
                    return loading.Decks[inx].DeckStart;
                }
            }

            // Returns 0 for a missing deck, so the quantity column shows "0.0" rather than a
            // blank.
            double GetValidDeckQty(HoleLoading loading, int deckIndex)
            {
                int inx = GetValidDeckIndex(loading, deckIndex);

                if (inx < 0 || inx >= loading.NumDecks)
                    return 0;

                // The quantity is the deck's RoundedNItems value.
                return loading.Decks[inx].RoundedNItems;
            }

            double GetValidDeckWeight(HoleLoading loading, int deckIndex)
            {
                int inx = GetValidDeckIndex(loading, deckIndex);

                if (inx < 0 || inx >= loading.NumDecks)
                    return 0;

                // The weight is returned in stored units. Callers convert it with
                // UnitType.DeckWeight before formatting.
                return loading.Decks[inx].Weight;
            }

            // Keeps null as null so that writeItem matches none of its type branches. The actual
            // deck length cell is then left empty after the delimiter.
            object GetValidDeckLengthValue(HoleLoading loading, int deckIndex)
            {
                double? length = GetValidDeckLength(loading, deckIndex);
                if (length is null)
                    return null;

                // A length that is not null is converted to length units and formatted as text.
                // For actual decks the table therefore holds either a string or null.
                return UnitsMgr.Convert(length.Value, UnitType.Length).ToString(FMT_DECK_LENGTH);
            }

            object GetValidDeckHorizonValue(HoleLoading loading, int deckIndex)
            {
                double? horizon = GetValidDeckHorizon(loading, deckIndex);
                if (horizon is null)
                    return null;

                // Horizons use the deck length format. There is no separate horizon format.
                return UnitsMgr.Convert(horizon.Value, UnitType.Length).ToString(FMT_DECK_LENGTH);
            }

            #region BlastIT 2.5.10
            // Takes the hole type from the latest Actuals snapshot that changed it, and falls back
            // to the design hole type when there is none. The hole must be an SPHole with an
            // SPBlast owner.
            string GetActualHoleType()
            {
                var data = hole as SPHole;

                // Picks the last snapshot in list order that is in Actual design mode and whose
                // change mask includes the hole type. Any earlier matching snapshots are ignored.
                var holeParamSnapShot = data.LoadingTracking.Snapshots.Where(bsf => bsf.DesignMode == DesignModeType.Actual
                                                                            && bsf.ChangeMask.HasFlag(HoleParamChangeMask.HoleType)).LastOrDefault();

                // When no snapshot matches, the hole's current type is used.
                int holeType = holeParamSnapShot?.HoleType ?? hole.HoleType;

                // The name comes from the owning SPBlast's HoleTypeNames. The HoleTypeText column
                // reads its names from a different list, the hole defaults of the current context.
                return (hole.Owner as SPBlast).HoleTypeNames[holeType];
            }

            // Same snapshot rule as GetActualHoleType, applied to material type.
            string GetActualMaterialType()
            {
                var data = hole as SPHole;

                var holeParamSnapShot = data.LoadingTracking.Snapshots.Where(bsf => bsf.DesignMode == DesignModeType.Actual
                                                                        && bsf.ChangeMask.HasFlag(HoleParamChangeMask.MatType)).LastOrDefault();


                // As with the hole type, when no snapshot matches, the hole's current material
                // type is used.
                int materialType = holeParamSnapShot?.MaterialType ?? hole.MaterialType;

                // Material names here come from the owning blast's default values.
                // MaterialTypeText reads its names from BlastContext.Context instead.
                return (hole.Owner as SPBlast).SPDefaultValues.MaterialTypes[materialType];
            }
            #endregion
            // Intercepts whose magnitude is over 999 are written blank. So 1000 or -1000 gives "",
            // while 12.5 is converted and formatted as a depth.
            string GetValidIntercept(double intercept)
            {
                if (Math.Abs(intercept) > 999)
                    return "";
                else
                    return UnitsMgr.Convert(intercept, UnitType.Length).ToString(FMT_DEPTH);
            }
            //---------------------------------------------#


            string FMT_VOLUME = UIEditControlsMgr.DecimalFormatStr("HOLE_VOLUME");
            // A fixed one-decimal format for deck quantities, so a quantity of 3 is written as
            // 3.0.
            string FMT_FLOAT_1 = "F1";

            // Keys are compared as ordinary strings, so case and spacing in the resource text must
            // match the converter's display text exactly.
            Hashtable results = new Hashtable();

            string FMT_COORD = UIEditControlsMgr.DecimalFormatStr("SMALL_COORD");

            // A missing design collar gives three blank cells rather than zeros, so columns stay
            // aligned.
            T3DVector coords = hole.DesignCoords;
            // A null collar still adds three keys, each holding an empty string, so the lookups in
            // writeItem find a value and write blank cells.
            if (coords == null)
            {
                // These three keys are literal letters, not resource strings. The toe keys below
                // use resource strings.
                results.Add("X", "");
                results.Add("Y", "");
                results.Add("Z", "");
            }
            else
            {
                // Each coordinate is converted to length units and written in the SMALL_COORD
                // format.
                results.Add("X", UnitsMgr.Convert(coords.X, UnitType.Length).ToString(FMT_COORD));
                results.Add("Y", UnitsMgr.Convert(coords.Y, UnitType.Length).ToString(FMT_COORD));
                results.Add("Z", UnitsMgr.Convert(coords.Z, UnitType.Length).ToString(FMT_COORD));
            }

            T3DVector toeCoords = hole.DesignToe;
            if (toeCoords == null)
            {
                results.Add(Properties.StrResources.stExportToeX, "");
                results.Add(Properties.StrResources.stExportToeY, "");
                results.Add(Properties.StrResources.stExportToeZ, "");
            }
            else
            {
                results.Add(Properties.StrResources.stExportToeX, UnitsMgr.Convert(toeCoords.X, UnitType.Length).ToString(FMT_COORD));
                results.Add(Properties.StrResources.stExportToeY, UnitsMgr.Convert(toeCoords.Y, UnitType.Length).ToString(FMT_COORD));
                results.Add(Properties.StrResources.stExportToeZ, UnitsMgr.Convert(toeCoords.Z, UnitType.Length).ToString(FMT_COORD));
            }

            // ID and Title_HoleID are also literal keys, so their display names must be these
            // exact strings.
            results.Add("ID", hole.HoleID);
            // Joins the file title and hole ID with an underscore, e.g. "A" and "7" give "A_7".
            results.Add("Title_HoleID", _Project.FileHeader.Title + "_" + hole.HoleID);
            // When CosmosSettings is null the value is null, and writeItem writes it as an empty
            // cell.
            results.Add(Properties.StrResources.stExportPlanName, _Project.BlastHeader.CosmosSettings?.PlanName);
            // A hole that is not an SPHole or has no guid is written as the empty Guid string.
            results.Add(Properties.StrResources.stExportHoleBlastIQGuid, ((hole as SPHole)?.CosmosGuid ?? Guid.Empty).ToString());
            // The current hole length is converted to length units and written in the depth
            // format.
            results.Add(Properties.StrResources.stExportLength, UnitsMgr.Convert(hole.Length, UnitType.Length).ToString(FMT_DEPTH));
            // The angle is converted to angle units and then written in the HOLE_ANGLE format.
            results.Add(Properties.StrResources.stExportAngle, UnitsMgr.Convert(hole.Angle, UnitType.Angle).ToString(UIEditControlsMgr.DecimalFormatStr("HOLE_ANGLE")));
            // Grade level always has two decimals here. Most other values use named formats.
            results.Add(Properties.StrResources.stExportGradeRL, hole.DesignGradeRL is null ? "" : UnitsMgr.Convert((double)hole.DesignGradeRL, UnitType.Length).ToString("F2"));
            results.Add(Properties.StrResources.stExportDiameter, UnitsMgr.Convert(hole.Diameter, UnitType.Diameter).ToString(UIEditControlsMgr.DecimalFormatStr("DIAMETER")));
            // Bearing, horizontal angle and vertical angle all share the BEARING format.
            results.Add(Properties.StrResources.stExportBearing, UnitsMgr.Convert(hole.Bearing, UnitType.Bearing).ToString(FMT_DRILLED_BEARING));
            results.Add(Properties.StrResources.stExportHoleWeight, UnitsMgr.Convert(hole.ExplWeight, UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            // The firing time is not converted to other units and always shows one decimal.
            results.Add(Properties.StrResources.stExportHoleTime, hole.FirstFiringTime.ToString("F1"));
            // Layer must not be null, since its Name is read directly.
            results.Add(Properties.StrResources.stExportLayer, hole.Layer.Name);
            results.Add(Properties.StrResources.stExportHorizontalAngle, UnitsMgr.Convert(hole.HorizontalAngle, UnitType.Angle).ToString(FMT_DRILLED_BEARING));
            results.Add(Properties.StrResources.stExportVerticalAngle, UnitsMgr.Convert(hole.VerticalAngle, UnitType.Angle).ToString(FMT_DRILLED_BEARING));
            // Written as the text of a bool, so only a KnownWater state gives True and every other
            // state gives False.
            results.Add(Properties.StrResources.stExportWetDry, (hole.WetState == WetStateType.KnownWater).ToString());

            // Each water value is blank when not set. Otherwise it is converted to length units
            // and written in the depth format.
            results.Add(Properties.StrResources.stExportDepthToWater, hole.DepthToWater is null ? "" : UnitsMgr.Convert(hole.DepthToWater.Value, UnitType.Length).ToString(FMT_DEPTH));
            results.Add(Properties.StrResources.stExportAmountOfWater, hole.AmtWaterEx is null ? "" : UnitsMgr.Convert(hole.AmtWaterEx.Value, UnitType.Length).ToString(FMT_DEPTH));
            results.Add(Properties.StrResources.stExportWetSides, hole.WetSidesEx is null ? "" : UnitsMgr.Convert(hole.WetSidesEx.Value, UnitType.Length).ToString(FMT_DEPTH));
            // This is a depth from the collar, worked out from the hole length. A 12 length with 3
            // of wet sides gives 9. It is blank whenever wet sides is unknown.
            results.Add(Properties.StrResources.stExportDepthToWetSides, hole.WetSidesEx is null ? "" : UnitsMgr.Convert(hole.Length - hole.WetSidesEx.Value, UnitType.Length).ToString(FMT_DEPTH));

            // Hole and material types are written one-based, so internal type 0 is exported as
            // "1". The text columns use the zero-based index.
            results.Add(Properties.StrResources.stExportHoleType, (hole.HoleType + 1).ToString());
            results.Add(Properties.StrResources.stExportMaterialType, (hole.MaterialType + 1).ToString());
            // The names come from BlastContext.Context rather than from _Project, and they are
            // looked up with the zero-based type.
            results.Add(Properties.StrResources.stExportHoleTypeText, BlastContext.Context.SPDesignData.HoleDefaults[hole.HoleType].Name);
            results.Add(Properties.StrResources.stExportMaterialTypeText, BlastContext.Context.SPDefaultValues.MaterialTypes[hole.MaterialType]);
            // Temperature is blank when not set. Otherwise it is converted to temperature units
            // and written in the TEMPERATURE format.
            if (hole.Temperature is null)
            {
                results.Add(Properties.StrResources.stExportTemperature, "");
            }
            else
            {
                results.Add(Properties.StrResources.stExportTemperature, UnitsMgr.Convert(hole.Temperature.Value, UnitType.Temperature).ToString(UIEditControlsMgr.DecimalFormatStr("TEMPERATURE")));
            }
            // Flags are written as "YES" or as an empty cell, never as "NO".
            results.Add(Properties.StrResources.stExportNotDrilled, (hole as SPHole).NotDrilled ? "YES" : "");
            // Abandoned and potential misfire follow the same rule: YES, or a blank cell.
            results.Add(Properties.StrResources.stExportAbandoned, (hole as SPHole).IsAbandoned ? "YES" : "");
            results.Add(Properties.StrResources.stExportPotentialMisfire, (hole as SPHole).IsPotentialMisfire ? "YES" : "");
            // The redrill link shows the other hole's ID, or a blank cell when there is no link.
            results.Add(Properties.StrResources.stExportRedrillOf, ((hole as SPHole).RedrillOf != null ? (hole as SPHole).RedrillOf.HoleID : ""));
            // A drilled angle, bearing or diameter that was not recorded gives a blank cell. The
            // Actual columns further down show 0 for the same missing values.
            if (hole.DrilledAngle is null)
            {
                results.Add(Properties.StrResources.stExportDrilledAngle, "");
            }
            else
            {
                results.Add(Properties.StrResources.stExportDrilledAngle, UnitsMgr.Convert(hole.DrilledAngle.Value, UnitType.Angle).ToString(UIEditControlsMgr.DecimalFormatStr("HOLE_ANGLE")));
            }
            if (hole.DrilledBearing is null)
            {
                results.Add(Properties.StrResources.stExportDrilledBearing, "");
            }
            else
            {
                results.Add(Properties.StrResources.stExportDrilledBearing, UnitsMgr.Convert(hole.DrilledBearing.Value, UnitType.Bearing).ToString(FMT_DRILLED_BEARING));
            }
            if (hole.DrilledDiameter is null)
            {
                results.Add(Properties.StrResources.stExportDrilledDiameter, "");
            }
            else
            {
                results.Add(Properties.StrResources.stExportDrilledDiameter, UnitsMgr.Convert(hole.DrilledDiameter.Value, UnitType.Diameter).ToString(UIEditControlsMgr.DecimalFormatStr("DIAMETER")));
            }
            // The drilled collar and toe each give three blank cells when missing, and both use
            // the SMALL_COORD format.
            if (hole.DrilledCoords == null)
            {
                results.Add(Properties.StrResources.stExportDrilledCollarX, "");
                results.Add(Properties.StrResources.stExportDrilledCollarY, "");
                results.Add(Properties.StrResources.stExportDrilledCollarZ, "");
            }
            else
            {
                results.Add(Properties.StrResources.stExportDrilledCollarX, UnitsMgr.Convert(hole.DrilledCoords.X, UnitType.Length).ToString(FMT_COORD));
                results.Add(Properties.StrResources.stExportDrilledCollarY, UnitsMgr.Convert(hole.DrilledCoords.Y, UnitType.Length).ToString(FMT_COORD));
                results.Add(Properties.StrResources.stExportDrilledCollarZ, UnitsMgr.Convert(hole.DrilledCoords.Z, UnitType.Length).ToString(FMT_COORD));
            }

            if (hole.DrilledToe == null)
            {
                results.Add(Properties.StrResources.stExportDrilledToeX, "");
                results.Add(Properties.StrResources.stExportDrilledToeY, "");
                results.Add(Properties.StrResources.stExportDrilledToeZ, "");
            }
            else
            {
                results.Add(Properties.StrResources.stExportDrilledToeX, UnitsMgr.Convert(hole.DrilledToe.X, UnitType.Length).ToString(FMT_COORD));
                results.Add(Properties.StrResources.stExportDrilledToeY, UnitsMgr.Convert(hole.DrilledToe.Y, UnitType.Length).ToString(FMT_COORD));
                results.Add(Properties.StrResources.stExportDrilledToeZ, UnitsMgr.Convert(hole.DrilledToe.Z, UnitType.Length).ToString(FMT_COORD));
            }

            // The surveyed collar values come from MeasuredCoords and follow the same
            // blank-when-missing rule.
            if (hole.MeasuredCoords == null)
            {
                results.Add(Properties.StrResources.stExportSurveyedCollarX, "");
                results.Add(Properties.StrResources.stExportSurveyedCollarY, "");
                results.Add(Properties.StrResources.stExportSurveyedCollarZ, "");
            }
            else
            {
                results.Add(Properties.StrResources.stExportSurveyedCollarX, UnitsMgr.Convert(hole.MeasuredCoords.X, UnitType.Length).ToString(FMT_COORD));
                results.Add(Properties.StrResources.stExportSurveyedCollarY, UnitsMgr.Convert(hole.MeasuredCoords.Y, UnitType.Length).ToString(FMT_COORD));
                results.Add(Properties.StrResources.stExportSurveyedCollarZ, UnitsMgr.Convert(hole.MeasuredCoords.Z, UnitType.Length).ToString(FMT_COORD));
            }
            // A missing measured diameter gives a blank cell here, while the actual diameter
            // column further down shows 0.
            if (hole.MeasuredDiameter is null)
            {
                results.Add(Properties.StrResources.stExportMeasuredDiameter, "");
            }
            else
            {
                results.Add(Properties.StrResources.stExportMeasuredDiameter, UnitsMgr.Convert(hole.MeasuredDiameter.Value, UnitType.Diameter).ToString(UIEditControlsMgr.DecimalFormatStr("DIAMETER")));
            }

            // Without UseBML no comment key is added. A Comment column then finds nothing and
            // writes an empty cell.
            if (SPFeatures.UseBML)
            {
                results.Add(Properties.StrResources.stExportComment, hole.Comment);
            }
            // The programmed firing time uses the DELAY_TIME format and is not converted to other
            // units.
            results.Add(Properties.StrResources.stExportEbsHoleTime, hole.ProgramTime.ToString(FMT_FIRING_TIME));

            // Each list below gets one entry per initiation point. The points are taken in reverse
            // of their stored order.
            ArrayList depths = new ArrayList();
            ArrayList times = new ArrayList();
            ArrayList serials = new ArrayList();
            ArrayList strings = new ArrayList();
            ArrayList pts = new ArrayList();
            // Points are read from the last stored to the first, so cell 1 of each detonator list
            // holds the last stored point.
            for (int i = holeLoading.InitPoints.Count - 1; i >= 0; i--)
            {
                InitiationPoint pt = holeLoading.InitPoints[i];

                // Depths are converted to depth units but written in the deck length format.
                depths.Add(UnitsMgr.Convert(pt.Depth, UnitType.Depth).ToString(FMT_DECK_LENGTH));
                times.Add(pt.ProgramTime.ToString(FMT_FIRING_TIME));
                // The serial is written in hexadecimal, e.g. 255 becomes "FF".
                serials.Add(pt.IkonID.ToString("X"));
                // pts gets the same firing time text as times. It supplies the values for the
                // EbsInitiationPoints column.
                pts.Add(pt.ProgramTime.ToString(FMT_FIRING_TIME));
            }
            // Every hole's lists are padded to the blast-wide maximum, so each row has the same
            // number of detonator cells. writeItem indexes up to _MaxInitiationPoints and depends
            // on this.
            results.Add(Properties.StrResources.stExportDetDepth, setArrayLength(depths, _MaxInitiationPoints, ""));
            results.Add(Properties.StrResources.stExportDetDelay, setArrayLength(times, _MaxInitiationPoints, ""));
            results.Add(Properties.StrResources.stExportDetSerial, setArrayLength(serials, _MaxInitiationPoints, ""));
            results.Add(Properties.StrResources.stExportEBSInitiationPoints, setArrayLength(pts, _MaxInitiationPoints, ""));

            ArrayList lengths = new ArrayList();
            ArrayList weights = new ArrayList();
            ArrayList expStr = new ArrayList();
            ArrayList fullDeckStr = new ArrayList();
            // Decks are read in reverse of their stored order, matching the deck numbering used by
            // GetValidDeckIndex.
            for (int i = holeLoading.Decks.Count - 1; i >= 0; i--)
            {
                HoleLoadingDeck deck = holeLoading.Decks[i];

                lengths.Add(UnitsMgr.Convert(deck.Length, UnitType.Length).ToString(FMT_DECK_LENGTH));
                weights.Add(UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight).ToString(FMT_DECK_LENGTH));
                expStr.Add(deck.Explosive?.Name ?? "");

                // Each deck adds four cells in this order: length, weight, start, product.
                fullDeckStr.Add(UnitsMgr.Convert(deck.Length, UnitType.Length).ToString(FMT_DECK_LENGTH));
                fullDeckStr.Add(UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
                fullDeckStr.Add(UnitsMgr.Convert(deck.DeckStart, UnitType.Length).ToString(FMT_DECK_LENGTH));
                fullDeckStr.Add(deck.Explosive?.Name ?? "");
            }
            // These updated-loading lists are padded to _MaxDecks, which is measured from the
            // updated loading of each SPHole, so the list for an SPHole never exceeds it.
            results.Add(Properties.StrResources.stExportUpdatedDeckLength, setArrayLength(lengths, _MaxDecks, ""));
            results.Add(Properties.StrResources.stExportUpdatedDeckWeight, setArrayLength(weights, _MaxDecks, ""));
            results.Add(Properties.StrResources.stExportUpdatedDeckContents, setArrayLength(expStr, _MaxDecks, ""));
            // Each deck gives four values (length, weight, start, product), so the padding is 4 ×
            // _MaxDecks. With 3 decks at most, that is 12 cells.
            results.Add(Properties.StrResources.stExportUpdatedDecks, setArrayLength(fullDeckStr, 4 * _MaxDecks, ""));

            // The same four lists again, built from the design loading. Design decks are not
            // counted in _MaxDecks. A hole with more design decks than that gets a list longer
            // than the padding, and setArrayLength leaves such a list at its full length.
            ArrayList lengths2 = new ArrayList();
            ArrayList weights2 = new ArrayList();
            ArrayList expStr2 = new ArrayList();
            ArrayList fullDeckStr2 = new ArrayList();
            for (int i = holeDesignLoading.Decks.Count - 1; i >= 0; i--)
            {
                HoleLoadingDeck deck = holeDesignLoading.Decks[i];

                lengths2.Add(UnitsMgr.Convert(deck.Length, UnitType.Length).ToString(FMT_DECK_LENGTH));
                weights2.Add(UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight).ToString(FMT_DECK_LENGTH));
                expStr2.Add(deck.Explosive?.Name ?? "");

                fullDeckStr2.Add(UnitsMgr.Convert(deck.Length, UnitType.Length).ToString(FMT_DECK_LENGTH));
                fullDeckStr2.Add(UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
                fullDeckStr2.Add(UnitsMgr.Convert(deck.DeckStart, UnitType.Length).ToString(FMT_DECK_LENGTH));
                fullDeckStr2.Add(deck.Explosive?.Name ?? "");
            }
            results.Add(Properties.StrResources.stExportDeckLength, setArrayLength(lengths2, _MaxDecks, ""));
            results.Add(Properties.StrResources.stExportDeckWeight, setArrayLength(weights2, _MaxDecks, ""));
            results.Add(Properties.StrResources.stExportDeckContents, setArrayLength(expStr2, _MaxDecks, ""));
            results.Add(Properties.StrResources.stExportDecks, setArrayLength(fullDeckStr2, 4 * _MaxDecks, ""));

            // Falls back to the current length when there is no separate design length.
            results.Add(Properties.StrResources.stExportActualDesignLength, UnitsMgr.Convert(hole.DesignLength ?? hole.Length, UnitType.Length).ToString(FMT_DECK_LENGTH));

            // Backfill and redrill are only written once a dip length exists. Without one, all
            // three cells are blank.
            if (hole.MeasuredLength is null)
            {
                results.Add(Properties.StrResources.stExportDipLength, string.Empty);
                results.Add(Properties.StrResources.stExportBackfill, string.Empty);
                results.Add(Properties.StrResources.stExportRedrill, string.Empty);
            }
            else
            {
                // Backfill and redrill values are written only in this branch, converted to length
                // units.
                results.Add(Properties.StrResources.stExportDipLength, UnitsMgr.Convert(hole.MeasuredLength.Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
                results.Add(Properties.StrResources.stExportBackfill, UnitsMgr.Convert(hole.Backfill, UnitType.Length).ToString(FMT_DECK_LENGTH));
                results.Add(Properties.StrResources.stExportRedrill, UnitsMgr.Convert(hole.Redrill, UnitType.Length).ToString(FMT_DECK_LENGTH));
            }

            // First length is blank when it was not recorded.
            if (hole.FirstLength is null)
            {
                results.Add(Properties.StrResources.stExportFirstLength, string.Empty);
            }
            else
            {
                results.Add(Properties.StrResources.stExportFirstLength, UnitsMgr.Convert(hole.FirstLength.Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            }

            // Builds six cells per deck: actual weight, actual horizon, actual product, initiating
            // resource, primer or the no-booster text, then "1" or "0" for whether a point
            // initiates that deck. It is padded to 6 × _MaxDecks.
            ArrayList asLoaded = new ArrayList();
            // i counts decks forward while deckInx walks the stored decks backwards, so the first
            // six cells belong to the last stored deck. With three decks, i = 0, 1, 2 gives
            // deckInx = 2, 1, 0.
            for (int i = 0; i < holeLoading.NumDecks; i++)
            {
                int deckInx = (holeLoading.NumDecks - 1) - i;
                HoleLoadingDeck deck = holeLoading.Decks[deckInx];

                // For each deck the three actual cells come first, and they are added only for an
                // SPHole.
                if (hole as SPHole is SPHole holeData)
                {
                    // A null actual weight is stored as null. writeItem turns it into an empty
                    // cell through StripCharacters.
                    double? totalWeight = holeActualLoading.GetActualWeight(deckInx);
                    asLoaded.Add(totalWeight is null ? null : UnitsMgr.Convert(totalWeight.Value, UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));

                    // GetActualHorizon gives the horizon, held in a variable named totalLength. A
                    // null result gives an empty cell.
                    double? totalLength = holeActualLoading.GetActualHorizon(deckInx);
                    asLoaded.Add(totalLength is null ? null : UnitsMgr.Convert(totalLength.Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
                    // The product is added exactly as returned, and writeItem reads every element
                    // of this list as a string.
                    asLoaded.Add(holeActualLoading.GetActualProduct(deckInx));
                }

                InitiationPoint initiationPoint = null;
                int matchIndex = -1;

                // Takes the first initiation point in FinalLoading whose DeckInx matches. Any
                // later points on the same deck are not exported here.
                for (int j = 0; j < hole.FinalLoading.NumInitPoints; j++)
                {
                    // The search runs over hole.FinalLoading and compares each point's DeckInx
                    // with the stored index deckInx. It stops at the first match.
                    initiationPoint = hole.FinalLoading.InitPoints[j];
                    if (initiationPoint.DeckInx == deckInx)
                    {
                        matchIndex = j;
                        break;
                    }
                }

                // When no point initiates this deck, the resource and primer cells are blank and
                // the flag cell is 0.
                if (matchIndex == -1)
                {
                    asLoaded.Add("");
                    asLoaded.Add("");
                    asLoaded.Add("0");
                }
                else
                {
                    // Only the first resource of the selector is exported.
                    asLoaded.Add(initiationPoint.Selector.Resources[0].Name);

                    // A point with no primer shows the no-booster text rather than a blank cell.
                    if (initiationPoint.Primer == null)
                        asLoaded.Add(Properties.StrResources.stNoBooster);
                    else
                        asLoaded.Add(initiationPoint.Primer.Name);

                    asLoaded.Add("1");
                }
            }
            // Six cells per deck, padded to 6 × _MaxDecks. For example, a blast whose widest hole
            // has three decks gets 18 cells.
            results.Add(Properties.StrResources.stExportActualAsLoaded, setArrayLength(asLoaded, 6 * _MaxDecks, ""));

            // These three lengths show 0 in the deck length format when the value is missing, not
            // a blank cell.
            results.Add(Properties.StrResources.stExportDrilledLength, UnitsMgr.Convert(hole.DrilledLength ?? 0, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportSubdrill, UnitsMgr.Convert(hole.DesignSubDrill ?? 0, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportBenchHeight, UnitsMgr.Convert(hole.DesignBenchHeight ?? 0, UnitType.Length).ToString(FMT_DECK_LENGTH));

            // Unlike the DrilledCollar columns, these write 0 with three decimals when there is no
            // drilled data, not a blank.
            results.Add(Properties.StrResources.stExportActualX, UnitsMgr.Convert(hole.DrilledCoords?.X ?? 0, UnitType.Length).ToString("f3"));
            results.Add(Properties.StrResources.stExportActualY, UnitsMgr.Convert(hole.DrilledCoords?.Y ?? 0, UnitType.Length).ToString("f3"));
            results.Add(Properties.StrResources.stExportActualZ, UnitsMgr.Convert(hole.DrilledCoords?.Z ?? 0, UnitType.Length).ToString("f3"));
            results.Add(Properties.StrResources.stExportActualToeX, UnitsMgr.Convert(hole.DrilledToe?.X ?? 0, UnitType.Length).ToString("f3"));
            results.Add(Properties.StrResources.stExportActualToeY, UnitsMgr.Convert(hole.DrilledToe?.Y ?? 0, UnitType.Length).ToString("f3"));
            results.Add(Properties.StrResources.stExportActualToeZ, UnitsMgr.Convert(hole.DrilledToe?.Z ?? 0, UnitType.Length).ToString("f3"));
            // Angle and bearing are written as whole numbers here (f0). The drilled columns above
            // use the named formats.
            results.Add(Properties.StrResources.stExportActualAngle, UnitsMgr.Convert(hole.DrilledAngle ?? 0, UnitType.Angle).ToString("f0"));
            results.Add(Properties.StrResources.stExportActualBearing, UnitsMgr.Convert(hole.DrilledBearing ?? 0, UnitType.Bearing).ToString("f0"));
            results.Add(Properties.StrResources.stExportActualHoleType, GetActualHoleType());
            #region Actual Mat Type Change
            results.Add(Properties.StrResources.stExportActualMatType, GetActualMaterialType());
            #endregion
            // A missing measured diameter gives 0 with no decimals.
            results.Add(Properties.StrResources.stExportActualDiameter, UnitsMgr.Convert(hole.MeasuredDiameter ?? 0, UnitType.Diameter).ToString("f0"));
            // Design product N reads deck number N - 1, counted back from the stored end and
            // skipping a backfill deck when one is last.
            results.Add(Properties.StrResources.stExportDeckProduct1, GetValidExplosiveName(holeDesignLoading, 0));
            results.Add(Properties.StrResources.stExportDeckProduct2, GetValidExplosiveName(holeDesignLoading, 1));
            results.Add(Properties.StrResources.stExportDeckProduct3, GetValidExplosiveName(holeDesignLoading, 2));
            results.Add(Properties.StrResources.stExportDeckProduct4, GetValidExplosiveName(holeDesignLoading, 3));
            results.Add(Properties.StrResources.stExportDeckProduct5, GetValidExplosiveName(holeDesignLoading, 4));
            results.Add(Properties.StrResources.stExportDeckProduct6, GetValidExplosiveName(holeDesignLoading, 5));
            results.Add(Properties.StrResources.stExportDeckProduct7, GetValidExplosiveName(holeDesignLoading, 6));
            results.Add(Properties.StrResources.stExportDeckProduct8, GetValidExplosiveName(holeDesignLoading, 7));
            results.Add(Properties.StrResources.stExportDeckProduct9, GetValidExplosiveName(holeDesignLoading, 8));
            results.Add(Properties.StrResources.stExportDeckProduct10, GetValidExplosiveName(holeDesignLoading, 9));
            results.Add(Properties.StrResources.stExportDeckProduct11, GetValidExplosiveName(holeDesignLoading, 10));
            results.Add(Properties.StrResources.stExportDeckProduct12, GetValidExplosiveName(holeDesignLoading, 11));
            // GetValidDeckLength never gives null for design loading, so .Value is safe only as
            // long as this loading is not actual loading.
            results.Add(Properties.StrResources.stExportDeckLength1, UnitsMgr.Convert(GetValidDeckLength(holeDesignLoading, 0).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckLength2, UnitsMgr.Convert(GetValidDeckLength(holeDesignLoading, 1).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckLength3, UnitsMgr.Convert(GetValidDeckLength(holeDesignLoading, 2).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckLength4, UnitsMgr.Convert(GetValidDeckLength(holeDesignLoading, 3).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckLength5, UnitsMgr.Convert(GetValidDeckLength(holeDesignLoading, 4).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckLength6, UnitsMgr.Convert(GetValidDeckLength(holeDesignLoading, 5).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckLength7, UnitsMgr.Convert(GetValidDeckLength(holeDesignLoading, 6).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckLength8, UnitsMgr.Convert(GetValidDeckLength(holeDesignLoading, 7).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            // hole.DesignLoading is the same object that writeItem passes in as holeDesignLoading,
            // so decks 9 to 12 read the same loading as decks 1 to 8.
            results.Add(Properties.StrResources.stExportDeckLength9, UnitsMgr.Convert(GetValidDeckLength(hole.DesignLoading, 8).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckLength10, UnitsMgr.Convert(GetValidDeckLength(hole.DesignLoading, 9).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckLength11, UnitsMgr.Convert(GetValidDeckLength(hole.DesignLoading, 10).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckLength12, UnitsMgr.Convert(GetValidDeckLength(hole.DesignLoading, 11).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));

            // Design horizons follow the same rule as design lengths: 0 for a missing deck.
            results.Add(Properties.StrResources.stExportDeckHorizon1, UnitsMgr.Convert(GetValidDeckHorizon(holeDesignLoading, 0).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckHorizon2, UnitsMgr.Convert(GetValidDeckHorizon(holeDesignLoading, 1).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckHorizon3, UnitsMgr.Convert(GetValidDeckHorizon(holeDesignLoading, 2).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckHorizon4, UnitsMgr.Convert(GetValidDeckHorizon(holeDesignLoading, 3).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckHorizon5, UnitsMgr.Convert(GetValidDeckHorizon(holeDesignLoading, 4).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckHorizon6, UnitsMgr.Convert(GetValidDeckHorizon(holeDesignLoading, 5).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckHorizon7, UnitsMgr.Convert(GetValidDeckHorizon(holeDesignLoading, 6).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckHorizon8, UnitsMgr.Convert(GetValidDeckHorizon(holeDesignLoading, 7).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckHorizon9, UnitsMgr.Convert(GetValidDeckHorizon(hole.DesignLoading, 8).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckHorizon10, UnitsMgr.Convert(GetValidDeckHorizon(hole.DesignLoading, 9).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckHorizon11, UnitsMgr.Convert(GetValidDeckHorizon(hole.DesignLoading, 10).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportDeckHorizon12, UnitsMgr.Convert(GetValidDeckHorizon(hole.DesignLoading, 11).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));

            // Quantities show 0.0 for any deck the design loading lacks.
            results.Add(Properties.StrResources.stExportDeckQty1, GetValidDeckQty(holeDesignLoading, 0).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportDeckQty2, GetValidDeckQty(holeDesignLoading, 1).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportDeckQty3, GetValidDeckQty(holeDesignLoading, 2).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportDeckQty4, GetValidDeckQty(holeDesignLoading, 3).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportDeckQty5, GetValidDeckQty(holeDesignLoading, 4).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportDeckQty6, GetValidDeckQty(holeDesignLoading, 5).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportDeckQty7, GetValidDeckQty(holeDesignLoading, 6).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportDeckQty8, GetValidDeckQty(holeDesignLoading, 7).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportDeckQty9, GetValidDeckQty(holeDesignLoading, 8).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportDeckQty10, GetValidDeckQty(holeDesignLoading, 9).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportDeckQty11, GetValidDeckQty(holeDesignLoading, 10).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportDeckQty12, GetValidDeckQty(holeDesignLoading, 11).ToString(FMT_FLOAT_1));

            results.Add(Properties.StrResources.stExportDeckWeight1, UnitsMgr.Convert(GetValidDeckWeight(holeDesignLoading, 0), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportDeckWeight2, UnitsMgr.Convert(GetValidDeckWeight(holeDesignLoading, 1), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportDeckWeight3, UnitsMgr.Convert(GetValidDeckWeight(holeDesignLoading, 2), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportDeckWeight4, UnitsMgr.Convert(GetValidDeckWeight(holeDesignLoading, 3), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportDeckWeight5, UnitsMgr.Convert(GetValidDeckWeight(holeDesignLoading, 4), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportDeckWeight6, UnitsMgr.Convert(GetValidDeckWeight(holeDesignLoading, 5), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportDeckWeight7, UnitsMgr.Convert(GetValidDeckWeight(holeDesignLoading, 6), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportDeckWeight8, UnitsMgr.Convert(GetValidDeckWeight(holeDesignLoading, 7), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportDeckWeight9, UnitsMgr.Convert(GetValidDeckWeight(holeDesignLoading, 8), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportDeckWeight10, UnitsMgr.Convert(GetValidDeckWeight(holeDesignLoading, 9), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportDeckWeight11, UnitsMgr.Convert(GetValidDeckWeight(holeDesignLoading, 10), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportDeckWeight12, UnitsMgr.Convert(GetValidDeckWeight(holeDesignLoading, 11), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            // Updated values are read from holeLoading, which is the hole's Loading.
            results.Add(Properties.StrResources.stExportUpdatedDeckProduct1, GetValidExplosiveName(holeLoading, 0));
            results.Add(Properties.StrResources.stExportUpdatedDeckProduct2, GetValidExplosiveName(holeLoading, 1));
            results.Add(Properties.StrResources.stExportUpdatedDeckProduct3, GetValidExplosiveName(holeLoading, 2));
            results.Add(Properties.StrResources.stExportUpdatedDeckProduct4, GetValidExplosiveName(holeLoading, 3));
            results.Add(Properties.StrResources.stExportUpdatedDeckProduct5, GetValidExplosiveName(holeLoading, 4));
            results.Add(Properties.StrResources.stExportUpdatedDeckProduct6, GetValidExplosiveName(holeLoading, 5));
            results.Add(Properties.StrResources.stExportUpdatedDeckProduct7, GetValidExplosiveName(holeLoading, 6));
            results.Add(Properties.StrResources.stExportUpdatedDeckProduct8, GetValidExplosiveName(holeLoading, 7));
            results.Add(Properties.StrResources.stExportUpdatedDeckProduct9, GetValidExplosiveName(holeLoading, 8));
            results.Add(Properties.StrResources.stExportUpdatedDeckProduct10, GetValidExplosiveName(holeLoading, 9));
            results.Add(Properties.StrResources.stExportUpdatedDeckProduct11, GetValidExplosiveName(holeLoading, 10));
            results.Add(Properties.StrResources.stExportUpdatedDeckProduct12, GetValidExplosiveName(holeLoading, 11));
            results.Add(Properties.StrResources.stExportUpdatedDeckLength1, UnitsMgr.Convert(GetValidDeckLength(holeLoading, 0).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckLength2, UnitsMgr.Convert(GetValidDeckLength(holeLoading, 1).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckLength3, UnitsMgr.Convert(GetValidDeckLength(holeLoading, 2).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckLength4, UnitsMgr.Convert(GetValidDeckLength(holeLoading, 3).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckLength5, UnitsMgr.Convert(GetValidDeckLength(holeLoading, 4).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckLength6, UnitsMgr.Convert(GetValidDeckLength(holeLoading, 5).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckLength7, UnitsMgr.Convert(GetValidDeckLength(holeLoading, 6).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckLength8, UnitsMgr.Convert(GetValidDeckLength(holeLoading, 7).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckLength9, UnitsMgr.Convert(GetValidDeckLength(holeLoading, 8).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            // hole.Loading is the same object that writeItem passes in as holeLoading.
            results.Add(Properties.StrResources.stExportUpdatedDeckLength10, UnitsMgr.Convert(GetValidDeckLength(hole.Loading, 9).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckLength11, UnitsMgr.Convert(GetValidDeckLength(hole.Loading, 10).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckLength12, UnitsMgr.Convert(GetValidDeckLength(hole.Loading, 11).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckHorizon1, UnitsMgr.Convert(GetValidDeckHorizon(holeLoading, 0).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckHorizon2, UnitsMgr.Convert(GetValidDeckHorizon(holeLoading, 1).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckHorizon3, UnitsMgr.Convert(GetValidDeckHorizon(holeLoading, 2).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckHorizon4, UnitsMgr.Convert(GetValidDeckHorizon(holeLoading, 3).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckHorizon5, UnitsMgr.Convert(GetValidDeckHorizon(holeLoading, 4).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckHorizon6, UnitsMgr.Convert(GetValidDeckHorizon(holeLoading, 5).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckHorizon7, UnitsMgr.Convert(GetValidDeckHorizon(holeLoading, 6).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckHorizon8, UnitsMgr.Convert(GetValidDeckHorizon(holeLoading, 7).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckHorizon9, UnitsMgr.Convert(GetValidDeckHorizon(holeLoading, 8).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckHorizon10, UnitsMgr.Convert(GetValidDeckHorizon(hole.Loading, 9).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckHorizon11, UnitsMgr.Convert(GetValidDeckHorizon(hole.Loading, 10).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckHorizon12, UnitsMgr.Convert(GetValidDeckHorizon(hole.Loading, 11).Value, UnitType.Length).ToString(FMT_DECK_LENGTH));
            results.Add(Properties.StrResources.stExportUpdatedDeckQty1, GetValidDeckQty(holeLoading, 0).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportUpdatedDeckQty2, GetValidDeckQty(holeLoading, 1).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportUpdatedDeckQty3, GetValidDeckQty(holeLoading, 2).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportUpdatedDeckQty4, GetValidDeckQty(holeLoading, 3).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportUpdatedDeckQty5, GetValidDeckQty(holeLoading, 4).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportUpdatedDeckQty6, GetValidDeckQty(holeLoading, 5).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportUpdatedDeckQty7, GetValidDeckQty(holeLoading, 6).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportUpdatedDeckQty8, GetValidDeckQty(holeLoading, 7).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportUpdatedDeckQty9, GetValidDeckQty(holeLoading, 8).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportUpdatedDeckQty10, GetValidDeckQty(holeLoading, 9).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportUpdatedDeckQty11, GetValidDeckQty(holeLoading, 10).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportUpdatedDeckQty12, GetValidDeckQty(holeLoading, 11).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportUpdatedDeckWeight1, UnitsMgr.Convert(GetValidDeckWeight(holeLoading, 0), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportUpdatedDeckWeight2, UnitsMgr.Convert(GetValidDeckWeight(holeLoading, 1), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportUpdatedDeckWeight3, UnitsMgr.Convert(GetValidDeckWeight(holeLoading, 2), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportUpdatedDeckWeight4, UnitsMgr.Convert(GetValidDeckWeight(holeLoading, 3), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportUpdatedDeckWeight5, UnitsMgr.Convert(GetValidDeckWeight(holeLoading, 4), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportUpdatedDeckWeight6, UnitsMgr.Convert(GetValidDeckWeight(holeLoading, 5), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportUpdatedDeckWeight7, UnitsMgr.Convert(GetValidDeckWeight(holeLoading, 6), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportUpdatedDeckWeight8, UnitsMgr.Convert(GetValidDeckWeight(holeLoading, 7), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportUpdatedDeckWeight9, UnitsMgr.Convert(GetValidDeckWeight(holeLoading, 8), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportUpdatedDeckWeight10, UnitsMgr.Convert(GetValidDeckWeight(holeLoading, 9), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportUpdatedDeckWeight11, UnitsMgr.Convert(GetValidDeckWeight(holeLoading, 10), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportUpdatedDeckWeight12, UnitsMgr.Convert(GetValidDeckWeight(holeLoading, 11), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            // Updated deck comments may be null, and a null comment writes an empty cell.
            results.Add(Properties.StrResources.stExportUpdatedDeckComment1, GetValidDeckComment(holeLoading, 0));
            results.Add(Properties.StrResources.stExportUpdatedDeckComment2, GetValidDeckComment(holeLoading, 1));
            results.Add(Properties.StrResources.stExportUpdatedDeckComment3, GetValidDeckComment(holeLoading, 2));
            results.Add(Properties.StrResources.stExportUpdatedDeckComment4, GetValidDeckComment(holeLoading, 3));
            results.Add(Properties.StrResources.stExportUpdatedDeckComment5, GetValidDeckComment(holeLoading, 4));
            results.Add(Properties.StrResources.stExportUpdatedDeckComment6, GetValidDeckComment(holeLoading, 5));
            results.Add(Properties.StrResources.stExportUpdatedDeckComment7, GetValidDeckComment(holeLoading, 6));
            results.Add(Properties.StrResources.stExportUpdatedDeckComment8, GetValidDeckComment(holeLoading, 7));
            results.Add(Properties.StrResources.stExportUpdatedDeckComment9, GetValidDeckComment(holeLoading, 8));
            results.Add(Properties.StrResources.stExportUpdatedDeckComment10, GetValidDeckComment(holeLoading, 9));
            results.Add(Properties.StrResources.stExportUpdatedDeckComment11, GetValidDeckComment(holeLoading, 10));
            results.Add(Properties.StrResources.stExportUpdatedDeckComment12, GetValidDeckComment(holeLoading, 11));

            // Actual products come from the actual loading, with empty text for any deck that is
            // missing.
            results.Add(Properties.StrResources.stExportActDeckProduct1, GetValidExplosiveName(holeActualLoading, 0));
            results.Add(Properties.StrResources.stExportActDeckProduct2, GetValidExplosiveName(holeActualLoading, 1));
            results.Add(Properties.StrResources.stExportActDeckProduct3, GetValidExplosiveName(holeActualLoading, 2));
            results.Add(Properties.StrResources.stExportActDeckProduct4, GetValidExplosiveName(holeActualLoading, 3));
            results.Add(Properties.StrResources.stExportActDeckProduct5, GetValidExplosiveName(holeActualLoading, 4));
            results.Add(Properties.StrResources.stExportActDeckProduct6, GetValidExplosiveName(holeActualLoading, 5));
            results.Add(Properties.StrResources.stExportActDeckProduct7, GetValidExplosiveName(holeActualLoading, 6));
            results.Add(Properties.StrResources.stExportActDeckProduct8, GetValidExplosiveName(holeActualLoading, 7));
            results.Add(Properties.StrResources.stExportActDeckProduct9, GetValidExplosiveName(holeActualLoading, 8));
            results.Add(Properties.StrResources.stExportActDeckProduct10, GetValidExplosiveName(holeActualLoading, 9));
            results.Add(Properties.StrResources.stExportActDeckProduct11, GetValidExplosiveName(holeActualLoading, 10));
            results.Add(Properties.StrResources.stExportActDeckProduct12, GetValidExplosiveName(holeActualLoading, 11));
            // these could be null
            results.Add(Properties.StrResources.stExportActDeckLength1, GetValidDeckLengthValue(holeActualLoading, 0));
            results.Add(Properties.StrResources.stExportActDeckLength2, GetValidDeckLengthValue(holeActualLoading, 1));
            results.Add(Properties.StrResources.stExportActDeckLength3, GetValidDeckLengthValue(holeActualLoading, 2));
            results.Add(Properties.StrResources.stExportActDeckLength4, GetValidDeckLengthValue(holeActualLoading, 3));
            results.Add(Properties.StrResources.stExportActDeckLength5, GetValidDeckLengthValue(holeActualLoading, 4));
            results.Add(Properties.StrResources.stExportActDeckLength6, GetValidDeckLengthValue(holeActualLoading, 5));
            results.Add(Properties.StrResources.stExportActDeckLength7, GetValidDeckLengthValue(holeActualLoading, 6));
            results.Add(Properties.StrResources.stExportActDeckLength8, GetValidDeckLengthValue(holeActualLoading, 7));
            results.Add(Properties.StrResources.stExportActDeckLength9, GetValidDeckLengthValue(holeActualLoading, 8));
            results.Add(Properties.StrResources.stExportActDeckLength10, GetValidDeckLengthValue(holeActualLoading, 9));
            results.Add(Properties.StrResources.stExportActDeckLength11, GetValidDeckLengthValue(holeActualLoading, 10));
            results.Add(Properties.StrResources.stExportActDeckLength12, GetValidDeckLengthValue(holeActualLoading, 11));
            // Actual horizons may also be null, for a deck that is missing or was not measured.
            results.Add(Properties.StrResources.stExportActDeckHorizon1, GetValidDeckHorizonValue(holeActualLoading, 0));
            results.Add(Properties.StrResources.stExportActDeckHorizon2, GetValidDeckHorizonValue(holeActualLoading, 1));
            results.Add(Properties.StrResources.stExportActDeckHorizon3, GetValidDeckHorizonValue(holeActualLoading, 2));
            results.Add(Properties.StrResources.stExportActDeckHorizon4, GetValidDeckHorizonValue(holeActualLoading, 3));
            results.Add(Properties.StrResources.stExportActDeckHorizon5, GetValidDeckHorizonValue(holeActualLoading, 4));
            results.Add(Properties.StrResources.stExportActDeckHorizon6, GetValidDeckHorizonValue(holeActualLoading, 5));
            results.Add(Properties.StrResources.stExportActDeckHorizon7, GetValidDeckHorizonValue(holeActualLoading, 6));
            results.Add(Properties.StrResources.stExportActDeckHorizon8, GetValidDeckHorizonValue(holeActualLoading, 7));
            results.Add(Properties.StrResources.stExportActDeckHorizon9, GetValidDeckHorizonValue(holeActualLoading, 8));
            results.Add(Properties.StrResources.stExportActDeckHorizon10, GetValidDeckHorizonValue(holeActualLoading, 9));
            results.Add(Properties.StrResources.stExportActDeckHorizon11, GetValidDeckHorizonValue(holeActualLoading, 10));
            results.Add(Properties.StrResources.stExportActDeckHorizon12, GetValidDeckHorizonValue(holeActualLoading, 11));
            // Actual quantities and weights use 0 for a missing deck, unlike actual lengths and
            // horizons, which give a blank cell.
            results.Add(Properties.StrResources.stExportActDeckQty1, GetValidDeckQty(holeActualLoading, 0).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportActDeckQty2, GetValidDeckQty(holeActualLoading, 1).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportActDeckQty3, GetValidDeckQty(holeActualLoading, 2).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportActDeckQty4, GetValidDeckQty(holeActualLoading, 3).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportActDeckQty5, GetValidDeckQty(holeActualLoading, 4).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportActDeckQty6, GetValidDeckQty(holeActualLoading, 5).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportActDeckQty7, GetValidDeckQty(holeActualLoading, 6).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportActDeckQty8, GetValidDeckQty(holeActualLoading, 7).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportActDeckQty9, GetValidDeckQty(holeActualLoading, 8).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportActDeckQty10, GetValidDeckQty(holeActualLoading, 9).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportActDeckQty11, GetValidDeckQty(holeActualLoading, 10).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportActDeckQty12, GetValidDeckQty(holeActualLoading, 11).ToString(FMT_FLOAT_1));
            results.Add(Properties.StrResources.stExportActDeckWeight1, UnitsMgr.Convert(GetValidDeckWeight(holeActualLoading, 0), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportActDeckWeight2, UnitsMgr.Convert(GetValidDeckWeight(holeActualLoading, 1), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportActDeckWeight3, UnitsMgr.Convert(GetValidDeckWeight(holeActualLoading, 2), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportActDeckWeight4, UnitsMgr.Convert(GetValidDeckWeight(holeActualLoading, 3), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportActDeckWeight5, UnitsMgr.Convert(GetValidDeckWeight(holeActualLoading, 4), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportActDeckWeight6, UnitsMgr.Convert(GetValidDeckWeight(holeActualLoading, 5), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportActDeckWeight7, UnitsMgr.Convert(GetValidDeckWeight(holeActualLoading, 6), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportActDeckWeight8, UnitsMgr.Convert(GetValidDeckWeight(holeActualLoading, 7), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportActDeckWeight9, UnitsMgr.Convert(GetValidDeckWeight(holeActualLoading, 8), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportActDeckWeight10, UnitsMgr.Convert(GetValidDeckWeight(holeActualLoading, 9), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportActDeckWeight11, UnitsMgr.Convert(GetValidDeckWeight(holeActualLoading, 10), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            results.Add(Properties.StrResources.stExportActDeckWeight12, UnitsMgr.Convert(GetValidDeckWeight(holeActualLoading, 11), UnitType.DeckWeight).ToString(FMT_DECK_WEIGHT));
            // Reads the first stored deck of the actual loading as stemming, so that loading must
            // have at least one deck.
            results.Add(Properties.StrResources.stExportActStemming, UnitsMgr.Convert(holeActualLoading.Decks[0].Length, UnitType.Length).ToString(FMT_DECK_LENGTH));
            // Design comments come from the design loading, the same DeckComment fields used in
            // the design deck groups.
            results.Add(Properties.StrResources.stExportDeckComment1, GetValidDeckComment(holeDesignLoading, 0));
            results.Add(Properties.StrResources.stExportDeckComment2, GetValidDeckComment(holeDesignLoading, 1));
            results.Add(Properties.StrResources.stExportDeckComment3, GetValidDeckComment(holeDesignLoading, 2));
            results.Add(Properties.StrResources.stExportDeckComment4, GetValidDeckComment(holeDesignLoading, 3));
            results.Add(Properties.StrResources.stExportDeckComment5, GetValidDeckComment(holeDesignLoading, 4));
            results.Add(Properties.StrResources.stExportDeckComment6, GetValidDeckComment(holeDesignLoading, 5));
            results.Add(Properties.StrResources.stExportDeckComment7, GetValidDeckComment(holeDesignLoading, 6));
            results.Add(Properties.StrResources.stExportDeckComment8, GetValidDeckComment(holeDesignLoading, 7));
            results.Add(Properties.StrResources.stExportDeckComment9, GetValidDeckComment(holeDesignLoading, 8));
            results.Add(Properties.StrResources.stExportDeckComment10, GetValidDeckComment(holeDesignLoading, 9));
            results.Add(Properties.StrResources.stExportDeckComment11, GetValidDeckComment(holeDesignLoading, 10));
            results.Add(Properties.StrResources.stExportDeckComment12, GetValidDeckComment(holeDesignLoading, 11));
            results.Add(Properties.StrResources.stExportActualDeckComment1, GetValidDeckComment(holeActualLoading, 0));
            results.Add(Properties.StrResources.stExportActualDeckComment2, GetValidDeckComment(holeActualLoading, 1));
            results.Add(Properties.StrResources.stExportActualDeckComment3, GetValidDeckComment(holeActualLoading, 2));
            results.Add(Properties.StrResources.stExportActualDeckComment4, GetValidDeckComment(holeActualLoading, 3));
            results.Add(Properties.StrResources.stExportActualDeckComment5, GetValidDeckComment(holeActualLoading, 4));
            results.Add(Properties.StrResources.stExportActualDeckComment6, GetValidDeckComment(holeActualLoading, 5));
            results.Add(Properties.StrResources.stExportActualDeckComment7, GetValidDeckComment(holeActualLoading, 6));
            results.Add(Properties.StrResources.stExportActualDeckComment8, GetValidDeckComment(holeActualLoading, 7));
            results.Add(Properties.StrResources.stExportActualDeckComment9, GetValidDeckComment(holeActualLoading, 8));
            results.Add(Properties.StrResources.stExportActualDeckComment10, GetValidDeckComment(holeActualLoading, 9));
            results.Add(Properties.StrResources.stExportActualDeckComment11, GetValidDeckComment(holeActualLoading, 10));
            results.Add(Properties.StrResources.stExportActualDeckComment12, GetValidDeckComment(holeActualLoading, 11));
            // -1 picks the backfill deck when the last deck is backfill. Otherwise the index is -1
            // and the result is "" or, for length and horizon, 0. These values are stored as
            // doubles, not strings, so writeItem writes them with plain ToString and no unit
            // conversion or quoting.
            results.Add(Properties.StrResources.stExportDesignBackfillComment, GetValidDeckComment(holeLoading, -1));
            // For actual loading a missing backfill gives null, which writeItem leaves as an empty
            // cell. Any other value is written as a double with ToString.
            results.Add(Properties.StrResources.stExportDesignBackfillHorizon, GetValidDeckHorizon(holeLoading, -1));
            results.Add(Properties.StrResources.stExportDesignBackfillLength, GetValidDeckLength(holeLoading, -1));
            results.Add(Properties.StrResources.stExportDesignBackfillProduct, GetValidExplosiveName(holeLoading, -1));
            results.Add(Properties.StrResources.stExportActualBackfillComment, GetValidDeckComment(holeActualLoading, -1));
            results.Add(Properties.StrResources.stExportActualBackfillHorizon, GetValidDeckHorizon(holeActualLoading, -1));
            results.Add(Properties.StrResources.stExportActualBackfillLength, GetValidDeckLength(holeActualLoading, -1));
            results.Add(Properties.StrResources.stExportActualBackfillProduct, GetValidExplosiveName(holeActualLoading, -1));

            // Reads all 24 intercept slots whatever the feature flags are. The hole must be an
            // SPHole whose Intercepts holds at least 24 values.
            results.Add(Properties.StrResources.stExportInterceptA, GetValidIntercept((hole as SPHole).Intercepts[0]));
            results.Add(Properties.StrResources.stExportInterceptB, GetValidIntercept((hole as SPHole).Intercepts[1]));
            results.Add(Properties.StrResources.stExportInterceptC, GetValidIntercept((hole as SPHole).Intercepts[2]));
            results.Add(Properties.StrResources.stExportInterceptD, GetValidIntercept((hole as SPHole).Intercepts[3]));
            results.Add(Properties.StrResources.stExportInterceptE, GetValidIntercept((hole as SPHole).Intercepts[4]));
            results.Add(Properties.StrResources.stExportInterceptF, GetValidIntercept((hole as SPHole).Intercepts[5]));
            results.Add(Properties.StrResources.stExportInterceptG, GetValidIntercept((hole as SPHole).Intercepts[6]));
            results.Add(Properties.StrResources.stExportInterceptH, GetValidIntercept((hole as SPHole).Intercepts[7]));
            results.Add(Properties.StrResources.stExportInterceptI, GetValidIntercept((hole as SPHole).Intercepts[8]));
            results.Add(Properties.StrResources.stExportInterceptJ, GetValidIntercept((hole as SPHole).Intercepts[9]));
            results.Add(Properties.StrResources.stExportInterceptK, GetValidIntercept((hole as SPHole).Intercepts[10]));
            results.Add(Properties.StrResources.stExportInterceptL, GetValidIntercept((hole as SPHole).Intercepts[11]));
            results.Add(Properties.StrResources.stExportInterceptM, GetValidIntercept((hole as SPHole).Intercepts[12]));
            results.Add(Properties.StrResources.stExportInterceptN, GetValidIntercept((hole as SPHole).Intercepts[13]));
            results.Add(Properties.StrResources.stExportInterceptO, GetValidIntercept((hole as SPHole).Intercepts[14]));
            results.Add(Properties.StrResources.stExportInterceptP, GetValidIntercept((hole as SPHole).Intercepts[15]));
            results.Add(Properties.StrResources.stExportInterceptQ, GetValidIntercept((hole as SPHole).Intercepts[16]));
            results.Add(Properties.StrResources.stExportInterceptR, GetValidIntercept((hole as SPHole).Intercepts[17]));
            results.Add(Properties.StrResources.stExportIntercept_S, GetValidIntercept((hole as SPHole).Intercepts[18]));
            results.Add(Properties.StrResources.stExportInterceptT, GetValidIntercept((hole as SPHole).Intercepts[19]));
            results.Add(Properties.StrResources.stExportInterceptU, GetValidIntercept((hole as SPHole).Intercepts[20]));
            results.Add(Properties.StrResources.stExportInterceptV, GetValidIntercept((hole as SPHole).Intercepts[21]));
            results.Add(Properties.StrResources.stExportInterceptW, GetValidIntercept((hole as SPHole).Intercepts[22]));
            results.Add(Properties.StrResources.stExportInterceptX, GetValidIntercept((hole as SPHole).Intercepts[23]));
            // The volumes come from the blast's VolumeCalc, so _Project must be an SPBlast.
            results.Add(Properties.StrResources.stExportHoleVolumeActual, UnitsMgr.Convert((_Project as SPBlast).VolumeCalc.ActualHoleVolume(hole as SPHole), UnitType.Volume).ToString(FMT_VOLUME));
            // The volume is converted to volume units and written in the HOLE_VOLUME format.
            results.Add(Properties.StrResources.stExportHoleVolumeDesign, UnitsMgr.Convert((_Project as SPBlast).VolumeCalc.DesignHoleVolume(hole as SPHole), UnitType.Volume).ToString(FMT_VOLUME));

            // A new table is returned for each hole, and nothing from it is kept after writeItem
            // returns.
            return results;
        }

        /// <summary>
        /// The result depends only on the character set checked by isNumberRegex, not on whether
        /// the string parses as a number.
        /// </summary>
        private bool isNumber(string s)
        {
            // Regex.Match throws ArgumentNullException when the string is null.
            return isNumberRegex.Match(s).Success;
        }

        /// <summary>
        /// Clean up after BlastIT and RockOn.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        private string StripCharacters(string source)
        {
            //API (Slash &nbsp; after SNDRF) uses \u00A0 as the space for item names and this then shows as ? in the text export, replace
            return source?.Replace('\u00A0', ' ') ?? "";
        }

        /// <summary>
        /// Writes one row for a hole, in the order of format.newFields. The first Depth, Serial or
        /// Delay field met writes the whole detonator block. The block is ordered by point, then by
        /// detonator field, e.g. Depth 1, Delay 1, Depth 2, Delay 2. Later detonator fields add
        /// nothing. This must match the header order built in Save.
        /// </summary>
        private void writeItem(StreamWriter writer, BaseHole hole, SPTextExporterFormat format)
        {
            // Values always come from the updated loading for detonators and deck lists, whatever
            // the chosen group.
            Hashtable fields = fieldMap(hole, hole.Loading, hole.DesignLoading, hole.ActualLoading);
            // first stays true until a cell is written, so the first cell of the row gets no
            // leading delimiter.
            bool first = true;
            bool outputFragsOrDets = false;//detonators are output as a "block" after the holedata
            // The detonator fields in the order they were chosen. Save builds the same array for
            // the header.
            var detTypes = format.newFields.Where(x => DetTypes.Contains(x)).ToArray();
            foreach (SPTextExporterFieldType field in format.newFields)
            {
                // Display may return null for a field the converter does not name.
                string fieldName = _FieldConverter.Display(field);
                if (DetTypes.Contains(field))
                {
                    if (!outputFragsOrDets)
                    {
                        outputFragsOrDets = true;
                        for (int i = 1; i <= _MaxInitiationPoints; i++)
                        {
                            // j is zero-based here and one-based in Save, but both loops walk
                            // detTypes in the same order. The count check below uses the list of
                            // the detonator field met first, while the value comes from the list
                            // for detTypes[j]. All four detonator lists share the same padded
                            // length.
                            for (int j = 0; j < detTypes.Length; j++)
                            {
                                // The lists are padded to _MaxInitiationPoints, so i - 1 is always
                                // a valid index. This check only matters if that padding changes.
                                if (!(fields[fieldName] is ArrayList) || i <= (fields[fieldName] as ArrayList).Count)
                                {
                                    if (!first)
                                        writer.Write(format.delimiter);
                                    first = false;
                                    // Copies the list for detTypes[j] into a List<string>. Every
                                    // element must be a string, which is what fieldMap adds.
                                    var detTypeValue = new List<string>();
                                    foreach (string value in fields[_FieldConverter.Display(detTypes[j])] as ArrayList)
                                    {
                                        detTypeValue.Add(value);
                                    }
                                    // i - 1 turns the one-based point number into a list index.
                                    writer.Write(quotedIfNecessary(StripCharacters(detTypeValue[i - 1]), format));
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A delimiter goes before every field except the first one written. A null or
                    // unknown value still gets its delimiter, so the column count is kept.
                    if (!first)
                        writer.Write(format.delimiter);
                    // A field with no display name still writes a cell: an empty one, or a pair of
                    // quotes under QuoteAllFields.
                    if (fieldName == null)
                    {
                        first = false;
                        writer.Write(quotedIfNecessary("", format));
                    }
                    else if (fields[fieldName] is double)
                    {
                        // Doubles are written with the current culture and no quoting. A decimal
                        // comma could then clash with a comma delimiter.
                        double d = (double)fields[fieldName];
                        first = false;
                        // The double is written with ToString and does not go through
                        // quotedIfNecessary.
                        writer.Write(d.ToString());

                    }
                    else if (fields[fieldName] is string)
                    {
                        first = false;
                        // Text values have no-break spaces replaced by StripCharacters before any
                        // quoting is decided.
                        writer.Write(quotedIfNecessary(StripCharacters(fields[fieldName] as string), format));
                    }
                    else if (fields[fieldName] is ArrayList)
                    {
                        bool first_in_list = true;
                        // An ArrayList fills several adjacent columns. An empty list writes
                        // nothing after its leading delimiter.
                        foreach (string value in fields[fieldName] as ArrayList)
                        {
                            if (!first_in_list)
                            {
                                // Inside a list, each value after the first is preceded by the
                                // delimiter. The first value uses the delimiter already written
                                // before the field.
                                writer.Write(format.delimiter);
                            }
                            first = false;
                            first_in_list = false;
                            // A null element becomes an empty cell, since StripCharacters turns
                            // null into an empty string.
                            writer.Write(quotedIfNecessary(StripCharacters(value), format));
                        }
                    }
                }
            }
            // Ends the row, even when no cell was written.
            writer.WriteLine();
        }

        /// <summary>
        /// Scans only SPHole nodes and uses their updated loading. These maxima set how many
        /// detonator and deck columns every row and the header get.
        /// </summary>
        private void calculateMaxes()
        {
            // Both counts start at 0. A blast with no SPHole leaves them at 0, so no padded
            // detonator or deck-list cells are written.
            _MaxInitiationPoints = 0;
            _MaxDecks = 0;

            // This scans _Project.Nodes, while Save writes the holes from _Project.Holes(). Only
            // SPHole nodes are counted.
            foreach (BaseNode node in _Project.Nodes)
            {
                if (node is SPHole)
                {
                    SPHole hole = node as SPHole;
                    // The counts come from the updated loading, the same loading that writeItem
                    // passes in as holeLoading.
                    _MaxInitiationPoints = Math.Max(hole.Loading.InitPoints.Count, _MaxInitiationPoints);
                    _MaxDecks = Math.Max(hole.Loading.Decks.Count, _MaxDecks);
                }
            }
        }

        /// <summary>
        /// Null becomes an empty cell. Quotes inside a value are doubled. Under QuoteAllFields
        /// every value is quoted. Otherwise a value is quoted only when it contains the delimiter,
        /// so with "," a,b becomes "a,b" and say "x" stays as it is.
        /// </summary>
        private string quotedIfNecessary(string s, SPTextExporterFormat format)
        {
            // Null gives an empty cell, even under QuoteAllFields. Under QuoteAllFields, 5 becomes
            // "5" and a"b becomes "a""b". Without it, a value is quoted only when it contains the
            // delimiter, so a value with a line break but no delimiter stays unquoted.
            if (s == null)
                return "";
            else if (format.EuroFormat.Equals(SPTextExporterEuroFormat.QuoteAllFields))
                return "\"" + s.Replace("\"", "\"\"") + "\"";
            else if (s.Contains(format.delimiter))
                return "\"" + s.Replace("\"", "\"\"") + "\"";
            else
                return s;
        }
    }
}
