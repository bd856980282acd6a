/*
 * Collects SPTextImporterFieldType values into named static arrays: coordinate triples, the ID
 * field, measurement fields, numeric fields, product fields, deck fields, and alternative minimum
 * sets of design and drilled fields. Every array is built once when the type is initialized. Only
 * NOT_DRILLED_ACTUAL_FIELDS is derived from another array, so it must stay below
 * DECK_ACTUAL_FIELDS. In the numbered set families, the 0 or unsuffixed array is the union of its
 * numbered variants. readonly fixes only each field's reference, so writing into an element of a
 * public array changes it for every reader.
 */
using Galmevo.SPCommon.Imports.Text;
using System.Linq;
using static Galmevo.SPCommon.Imports.Text.SPTextImporterFieldType;

namespace Galmevo.SPCommon.Imports
{
    public partial class SPTextImporter
    {
        #region Grouped Options

        /// <summary>
        /// Required Fields.
        /// </summary>
        public static readonly SPTextImporterFieldType[] ALL_COLLAR_FIELDS = new[] { X, Y, Z };

        /// <summary>
        /// Required Fields.
        /// </summary>
        public static readonly SPTextImporterFieldType[] ALL_TOE_FIELDS = new[] { ToeX, ToeY, ToeZ };

        /// <summary>
        /// Required Fields.
        /// </summary>
        public static readonly SPTextImporterFieldType[] HOLE_ID_FIELDS = new[] { ID };

        /// <summary>
        /// Measurement Fields.
        /// </summary>
        public static readonly SPTextImporterFieldType[] MEASUREMENT_FIELDS = new SPTextImporterFieldType[] { DipLength, DrilledLength, WetDry, DepthToWater, AmountOfWater, WetSides, DepthToWetSides, Temperature, NotDrilled, Abandoned
                                                                                                             , ActualCollarCoordinates, DrilledToeCoordinates, DrilledAngle, DrilledBearing, DrilledDiameter, MeasuredDiameter, Intercepts };

        /// <summary>
        /// Eleven numeric design fields: collar and toe coordinates plus Length, Bearing, Angle,
        /// Stemming and GradeRL. Every entry also appears in ALL_DOUBLE_FIELDS, so this is a
        /// narrower numeric set. It uses Length, not DesignLength.
        /// </summary>
        private static readonly SPTextImporterFieldType[] DOUBLE_FIELDS = new[] { X, Y, Z, ToeX, ToeY, ToeZ, Length, Bearing, Angle, Stemming, GradeRL };
        /// <summary>
        /// Full MWD set of four fields. Each of the three variants below keeps ID and MwdValue and
        /// drops RelLevel, DepthDownHole or both, which gives every reduced combination of the two
        /// optional fields.
        /// </summary>
        private static readonly SPTextImporterFieldType[] MWD_FIELDS = new[] { ID, RelLevel, MwdValue, DepthDownHole };
        /// <summary>
        /// Full set minus DepthDownHole.
        /// </summary>
        private static readonly SPTextImporterFieldType[] MWD_FIELDS_1 = new[] { ID, RelLevel, MwdValue };
        /// <summary>
        /// Full set minus RelLevel.
        /// </summary>
        private static readonly SPTextImporterFieldType[] MWD_FIELDS_2 = new[] { ID, MwdValue, DepthDownHole };
        /// <summary>
        /// Smallest combination: only ID and MwdValue, with neither optional field.
        /// </summary>
        private static readonly SPTextImporterFieldType[] MWD_FIELDS_3 = new[] { ID, MwdValue };

        /// <summary>
        /// All Double Fields == as if the user had come from the import options.
        /// </summary>
        private static readonly SPTextImporterFieldType[] ALL_DOUBLE_FIELDS = new SPTextImporterFieldType[] { X, Y, Z, ToeX, ToeY, ToeZ, DesignLength, Length, Subdrill, DrilledLength
                                                                                     , Bearing, Angle, Diameter
                                                                                     , DepthToWater, AmountOfWater, Temperature, DeckWeight, Stemming, GradeRL, UpdatedLength, BenchHeight
                                                                                     , DrilledCollarX, DrilledCollarY, DrilledCollarZ, DrilledToeX, DrilledToeY, DrilledToeZ, DrilledAngle, DrilledBearing, DrilledDiameter, MeasuredDiameter
                                                                                     , DesignDeckLength1, DesignDeckLength2, DesignDeckLength3, DesignDeckLength4, DesignDeckLength5, DesignDeckLength6, DesignDeckLength7, DesignDeckLength8, DesignDeckLength9, DesignDeckLength10, DesignDeckLength11, DesignDeckLength12
                                                                                     , DesignDeckQty1, DesignDeckQty2, DesignDeckQty3, DesignDeckQty4, DesignDeckQty5, DesignDeckQty6, DesignDeckQty7, DesignDeckQty8, DesignDeckQty9, DesignDeckQty10, DesignDeckQty11, DesignDeckQty12
                                                                                     , DesignDeckWeight1, DesignDeckWeight2, DesignDeckWeight3, DesignDeckWeight4, DesignDeckWeight5, DesignDeckWeight6, DesignDeckWeight7, DesignDeckWeight8, DesignDeckWeight9, DesignDeckWeight10, DesignDeckWeight11, DesignDeckWeight12
                                                                                     , ActualDeckLength1, ActualDeckLength2, ActualDeckLength3, ActualDeckLength4, ActualDeckLength5, ActualDeckLength6, ActualDeckLength7, ActualDeckLength8, ActualDeckLength9, ActualDeckLength10, ActualDeckLength11, ActualDeckLength12
                                                                                     , ActualDeckHorizon1, ActualDeckHorizon2, ActualDeckHorizon3, ActualDeckHorizon4, ActualDeckHorizon5, ActualDeckHorizon6, ActualDeckHorizon7, ActualDeckHorizon8, ActualDeckHorizon9, ActualDeckHorizon10, ActualDeckHorizon11, ActualDeckHorizon12
                                                                                     , ActualDeckQty1, ActualDeckQty2, ActualDeckQty3, ActualDeckQty4, ActualDeckQty5, ActualDeckQty6, ActualDeckQty7, ActualDeckQty8, ActualDeckQty9, ActualDeckQty10, ActualDeckQty11, ActualDeckQty12
                                                                                     , ActualDeckWeight1, ActualDeckWeight2, ActualDeckWeight3, ActualDeckWeight4, ActualDeckWeight5, ActualDeckWeight6, ActualDeckWeight7, ActualDeckWeight8, ActualDeckWeight9, ActualDeckWeight10, ActualDeckWeight11, ActualDeckWeight12
                                                                                     , InterceptA, InterceptB, InterceptC, InterceptD, InterceptE, InterceptF, InterceptG, InterceptH, InterceptI, InterceptJ, InterceptK, InterceptL, InterceptM, InterceptN, InterceptO, InterceptP, InterceptQ, InterceptR, InterceptS, InterceptT, InterceptU, InterceptV, InterceptW, InterceptX
                                                                                     , RelLevel, MwdValue, DepthDownHole, SpecificEnergy
                                                                                     , ActualBackfillLength, ActualBackfillHorizon };

        /// <summary>
        /// 25 product fields: ActualDeckProduct1 to 12, then DesignDeckProduct1 to 12, then
        /// ActualBackfillProduct. None of them is in ALL_DOUBLE_FIELDS, so the product group and
        /// the double group do not overlap.
        /// </summary>
        public static readonly SPTextImporterFieldType[] EXPLOSIVES_FIELDS = new SPTextImporterFieldType[] { ActualDeckProduct1, ActualDeckProduct2, ActualDeckProduct3, ActualDeckProduct4, ActualDeckProduct5, ActualDeckProduct6, ActualDeckProduct7, ActualDeckProduct8, ActualDeckProduct9, ActualDeckProduct10, ActualDeckProduct11, ActualDeckProduct12
                                                                                                           , DesignDeckProduct1, DesignDeckProduct2, DesignDeckProduct3, DesignDeckProduct4, DesignDeckProduct5, DesignDeckProduct6, DesignDeckProduct7, DesignDeckProduct8, DesignDeckProduct9, DesignDeckProduct10, DesignDeckProduct11, DesignDeckProduct12, ActualBackfillProduct
                                                                                                           };

        #region DeckDataFieldTypes

        /// <summary>
        /// 51 entries grouped by kind rather than by deck: 12 products plus the backfill product,
        /// 12 lengths plus the backfill length, 12 horizons plus the backfill horizon, then 12
        /// weights. It has no ActualDeckQty fields, although ALL_DOUBLE_FIELDS does list them.
        /// NOT_DRILLED_ACTUAL_FIELDS is built from this array, so anything added here also lands
        /// there.
        /// </summary>
        public static readonly SPTextImporterFieldType[] DECK_ACTUAL_FIELDS = new SPTextImporterFieldType[] { ActualDeckProduct1, ActualDeckProduct2, ActualDeckProduct3, ActualDeckProduct4, ActualDeckProduct5, ActualDeckProduct6, ActualDeckProduct7, ActualDeckProduct8, ActualDeckProduct9, ActualDeckProduct10, ActualDeckProduct11, ActualDeckProduct12, ActualBackfillProduct
                                                                                                        , ActualDeckLength1, ActualDeckLength2, ActualDeckLength3, ActualDeckLength4, ActualDeckLength5, ActualDeckLength6, ActualDeckLength7, ActualDeckLength8, ActualDeckLength9, ActualDeckLength10, ActualDeckLength11, ActualDeckLength12, ActualBackfillLength
                                                                                                        , ActualDeckHorizon1, ActualDeckHorizon2, ActualDeckHorizon3, ActualDeckHorizon4, ActualDeckHorizon5, ActualDeckHorizon6, ActualDeckHorizon7, ActualDeckHorizon8, ActualDeckHorizon9, ActualDeckHorizon10, ActualDeckHorizon11, ActualDeckHorizon12, ActualBackfillHorizon
                                                                                                        , ActualDeckWeight1, ActualDeckWeight2, ActualDeckWeight3, ActualDeckWeight4, ActualDeckWeight5, ActualDeckWeight6, ActualDeckWeight7, ActualDeckWeight8, ActualDeckWeight9, ActualDeckWeight10, ActualDeckWeight11, ActualDeckWeight12
                                                                                                        };

        /// <summary>
        /// 36 entries: DesignDeckProduct, then DesignDeckLength, then DesignDeckWeight, each for
        /// decks 1 to 12. Unlike the per-deck DECK1_IMPORT_LOADING_DECKn arrays below, it holds no
        /// DesignDeckQty fields.
        /// </summary>
        public static readonly SPTextImporterFieldType[] DECK_DESIGN_FIELDS = new SPTextImporterFieldType[] { DesignDeckProduct1, DesignDeckProduct2, DesignDeckProduct3, DesignDeckProduct4, DesignDeckProduct5, DesignDeckProduct6, DesignDeckProduct7, DesignDeckProduct8, DesignDeckProduct9, DesignDeckProduct10, DesignDeckProduct11, DesignDeckProduct12
                                                                                                        , DesignDeckLength1, DesignDeckLength2, DesignDeckLength3, DesignDeckLength4, DesignDeckLength5, DesignDeckLength6, DesignDeckLength7, DesignDeckLength8, DesignDeckLength9, DesignDeckLength10, DesignDeckLength11, DesignDeckLength12
                                                                                                        , DesignDeckWeight1, DesignDeckWeight2, DesignDeckWeight3, DesignDeckWeight4, DesignDeckWeight5, DesignDeckWeight6, DesignDeckWeight7, DesignDeckWeight8, DesignDeckWeight9, DesignDeckWeight10, DesignDeckWeight11, DesignDeckWeight12
                                                                                                        };

        #endregion DeckDataFieldTypes

        /// <summary>
        /// 19 fields. They combine water, wet-sides and temperature readings with per-axis drilled
        /// collar and toe coordinates, drilled angle, bearing, length and both diameters, and the
        /// actual hole and material types. MEASUREMENT_FIELDS lists coordinates as the composite
        /// ActualCollarCoordinates and DrilledToeCoordinates entries, while this list names each
        /// axis separately. A membership test against one list therefore never matches the other
        /// list's coordinate entries.
        /// </summary>
        private static readonly SPTextImporterFieldType[] REQUIRES_LENGTH_CHANGE = new[] { WetDry, DepthToWater, AmountOfWater, WetSides, DepthToWetSides, Temperature, DrilledCollarX, DrilledCollarY, DrilledCollarZ, DrilledToeX, DrilledToeY, DrilledToeZ, DrilledAngle, DrilledBearing, ActualHoleType, ActualMatType, DrilledDiameter, DrilledLength, MeasuredDiameter };

        // General Requirements
        public static readonly SPTextImporterFieldType[] COSMOS_VALID_DESIGNDATA0 = new[] { X, Y, Z, ToeX, ToeY, ToeZ, Angle, Bearing, DesignLength };

        /// <summary>
        /// Three alternative six-field sets, each pairing two of the three groups in
        /// COSMOS_VALID_DESIGNDATA0: collar with toe coordinates, collar with angle, bearing and
        /// design length, and toe with angle, bearing and design length. Their union is exactly the
        /// nine fields of set 0. For example, a layout with X, Y, Z, Angle, Bearing and
        /// DesignLength matches set 2 but neither set 1 nor set 3.
        /// </summary>
        public static readonly SPTextImporterFieldType[] COSMOS_VALID_DESIGNDATA1 = new[] { X, Y, Z, ToeX, ToeY, ToeZ };
        public static readonly SPTextImporterFieldType[] COSMOS_VALID_DESIGNDATA2 = new[] { X, Y, Z, Angle, Bearing, DesignLength };
        public static readonly SPTextImporterFieldType[] COSMOS_VALID_DESIGNDATA3 = new[] { ToeX, ToeY, ToeZ, Angle, Bearing, DesignLength };

        /// <summary>
        /// Ten drilled fields, exactly the union of COSMOS_VALID_DRILLDATA1 and
        /// COSMOS_VALID_DRILLDATA2 below. All three drilled sets include DrilledDiameter.
        /// </summary>
        public static readonly SPTextImporterFieldType[] COSMOS_VALID_DRILLDATA0 = new[] { DrilledCollarX, DrilledCollarY, DrilledCollarZ, DrilledToeX, DrilledToeY, DrilledToeZ, DrilledAngle, DrilledBearing, DrilledLength, DrilledDiameter };

        /// <summary>
        /// Seven fields: drilled collar and toe coordinates with diameter, without drilled angle,
        /// bearing or length.
        /// </summary>
        public static readonly SPTextImporterFieldType[] COSMOS_VALID_DRILLDATA1 = new[] { DrilledCollarX, DrilledCollarY, DrilledCollarZ, DrilledToeX, DrilledToeY, DrilledToeZ, DrilledDiameter };
        /// <summary>
        /// Seven fields: drilled collar plus angle, bearing, length and diameter, with no toe
        /// coordinates. It shares the collar triple and DrilledDiameter with set 1.
        /// </summary>
        public static readonly SPTextImporterFieldType[] COSMOS_VALID_DRILLDATA2 = new[] { DrilledCollarX, DrilledCollarY, DrilledCollarZ, DrilledAngle, DrilledBearing, DrilledLength, DrilledDiameter };

        /// <summary>
        /// One array per design deck from 1 to 12, each holding that deck's product, length,
        /// quantity and weight in that order. Deck n's array uses only fields with suffix n, so the
        /// twelve arrays are disjoint and none of them overlaps another deck.
        /// </summary>
        public static readonly SPTextImporterFieldType[] DECK1_IMPORT_LOADING_DECK1 = new[] { DesignDeckProduct1, DesignDeckLength1, DesignDeckQty1, DesignDeckWeight1 };
        public static readonly SPTextImporterFieldType[] DECK1_IMPORT_LOADING_DECK2 = new[] { DesignDeckProduct2, DesignDeckLength2, DesignDeckQty2, DesignDeckWeight2 };
        public static readonly SPTextImporterFieldType[] DECK1_IMPORT_LOADING_DECK3 = new[] { DesignDeckProduct3, DesignDeckLength3, DesignDeckQty3, DesignDeckWeight3 };
        public static readonly SPTextImporterFieldType[] DECK1_IMPORT_LOADING_DECK4 = new[] { DesignDeckProduct4, DesignDeckLength4, DesignDeckQty4, DesignDeckWeight4 };
        public static readonly SPTextImporterFieldType[] DECK1_IMPORT_LOADING_DECK5 = new[] { DesignDeckProduct5, DesignDeckLength5, DesignDeckQty5, DesignDeckWeight5 };
        public static readonly SPTextImporterFieldType[] DECK1_IMPORT_LOADING_DECK6 = new[] { DesignDeckProduct6, DesignDeckLength6, DesignDeckQty6, DesignDeckWeight6 };
        public static readonly SPTextImporterFieldType[] DECK1_IMPORT_LOADING_DECK7 = new[] { DesignDeckProduct7, DesignDeckLength7, DesignDeckQty7, DesignDeckWeight7 };
        public static readonly SPTextImporterFieldType[] DECK1_IMPORT_LOADING_DECK8 = new[] { DesignDeckProduct8, DesignDeckLength8, DesignDeckQty8, DesignDeckWeight8 };
        public static readonly SPTextImporterFieldType[] DECK1_IMPORT_LOADING_DECK9 = new[] { DesignDeckProduct9, DesignDeckLength9, DesignDeckQty9, DesignDeckWeight9 };
        public static readonly SPTextImporterFieldType[] DECK1_IMPORT_LOADING_DECK10 = new[] { DesignDeckProduct10, DesignDeckLength10, DesignDeckQty10, DesignDeckWeight10 };
        public static readonly SPTextImporterFieldType[] DECK1_IMPORT_LOADING_DECK11 = new[] { DesignDeckProduct11, DesignDeckLength11, DesignDeckQty11, DesignDeckWeight11 };
        /// <summary>
        /// Deck 12 is the highest deck number named by any array in this group.
        /// </summary>
        public static readonly SPTextImporterFieldType[] DECK1_IMPORT_LOADING_DECK12 = new[] { DesignDeckProduct12, DesignDeckLength12, DesignDeckQty12, DesignDeckWeight12 };

        /// <summary>
        /// 63 entries: all 51 of DECK_ACTUAL_FIELDS followed by twelve more, which use Length
        /// rather than DrilledLength. Static initializers within one file run in textual order, so
        /// DECK_ACTUAL_FIELDS must stay above this line. If it were moved below, it would still be
        /// null here and Concat would throw ArgumentNullException during type initialization.
        /// ToArray takes a one-time copy, so later writes into DECK_ACTUAL_FIELDS elements do not
        /// show up in this array.
        /// </summary>
        public static readonly SPTextImporterFieldType[] NOT_DRILLED_ACTUAL_FIELDS = DECK_ACTUAL_FIELDS
                                                                             .Concat(new[] { Length, AmountOfWater, DepthToWater, Temperature, DrilledAngle, DrilledBearing
                                                                                           , DrilledCollarX, DrilledCollarY, DrilledCollarZ, DrilledToeX, DrilledToeY, DrilledToeZ
                                                                                           })
                                                                             .ToArray();

        /// <summary>
        /// Per-axis drilled collar coordinates in X, Y, Z order. All three also appear in
        /// ALL_DOUBLE_FIELDS and in REQUIRES_LENGTH_CHANGE.
        /// </summary>
        public static readonly SPTextImporterFieldType[] ACTUAL_COLLAR_FIELDS = new[] { DrilledCollarX, DrilledCollarY, DrilledCollarZ };
        /// <summary>
        /// Same axis order, but the surveyed collar fields, which appear in no other group here.
        /// </summary>
        public static readonly SPTextImporterFieldType[] MEASURED_COLLAR_FIELDS = new[] { SurveyedCollarX, SurveyedCollarY, SurveyedCollarZ };

        /// <summary>
        /// Design collar coordinates followed by ID, the same values as ALL_COLLAR_FIELDS with
        /// HOLE_ID_FIELDS appended, kept as a separate array.
        /// </summary>
        public static readonly SPTextImporterFieldType[] ALL_SURPAC_FIELDS_HOLES = new[] { X, Y, Z, ID };
        /// <summary>
        /// Coordinates only, without ID. It holds the same three values in the same order as
        /// ALL_COLLAR_FIELDS, but as a distinct array instance.
        /// </summary>
        public static readonly SPTextImporterFieldType[] ALL_SURPAC_FIELDS_STRINGS = new[] { X, Y, Z };

        #endregion Grouped Options
    }
}
