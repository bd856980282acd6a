/*
 * Expands a group value of SPTextImporterFieldType into the concrete fields that make it up, so
 * that one group choice can stand for several fields. The single static method is a switch with no
 * instance state. Each branch builds its result on the spot from literal entries, and only the
 * intercept branch reads anything besides its argument, namely the SPFeatures flags. The results
 * come in fixed shapes: three-field coordinate triples, a ten-field hole data set, a three-field
 * detonator set, twelve-entry per-column deck groups, six-field per-deck groups, a four-field
 * backfill group and an intercept list of variable length. None of the fields returned is itself a
 * group value, so expanding any element of a result again gives an empty array, and the expansion
 * never goes more than one level deep.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Galmevo.SPCommon.Imports.Text;
using QuateLio;

namespace Galmevo.SPCommon.Imports
{
    public partial class SPTextImporter
    {
        /// <summary>
        /// Expands a group value of SPTextImporterFieldType into the individual fields it stands
        /// for, in a fixed order. Every call returns a new array; unknown or single-field values
        /// give a zero-length array. The order inside each array is part of the contract because
        /// callers receive the fields in exactly this sequence. Reordering entries changes what a
        /// caller built on this order sees.
        /// </summary>
        public static SPTextImporterFieldType[] fieldList(SPTextImporterFieldType field)
        {
            // C# allows no fall-through between switch sections, so every section here ends in a
            // return. A new case must also return or break, or the code will not compile. The
            // order of the case labels has no effect on which one matches. A value listed twice is
            // a compile error, so each group value always has exactly one expansion.
            switch (field)
            {
                // Coordinate groups always return three fields in X, Y, Z order. Code reading them
                // by position depends on that order.
                case SPTextImporterFieldType.Coordinates:
                    // The collection initializer sets the array length from its entries, which
                    // gives length 3 here, with index 0 X, 1 Y and 2 Z. The Coordinates value
                    // itself is not part of the result. Passing X back into this method reaches
                    // the default branch.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.X,
                        SPTextImporterFieldType.Y,
                        SPTextImporterFieldType.Z
                    };
                // Toe coordinates use the same X, Y, Z order as the collar group, so both can be
                // handled by the same positional code.
                case SPTextImporterFieldType.ToeCoordinates:
                    // ToeX, ToeY and ToeZ are different enum members from X, Y and Z. Code that
                    // matches on the member rather than the index will not treat a toe field as a
                    // collar field, even though index 1 is the Y-type field in both arrays.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ToeX,
                        SPTextImporterFieldType.ToeY,
                        SPTextImporterFieldType.ToeZ
                    };
                // The hole data group returns ten independent fields in a fixed order. Adding or
                // moving one changes the position of every field after it.
                case SPTextImporterFieldType.HoleData:
                    // The positions run from index 0 Angle to index 9 GradeRL, so, for example,
                    // Diameter is always at index 2 and HoleTime at index 8. No coordinate fields
                    // are included. A caller that needs both positions and hole data has to expand
                    // Coordinates and HoleData separately.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.Angle,
                        SPTextImporterFieldType.Bearing,
                        SPTextImporterFieldType.Diameter,
                        SPTextImporterFieldType.HoleType,
                        SPTextImporterFieldType.MaterialType,
                        SPTextImporterFieldType.DesignLength,
                        SPTextImporterFieldType.Subdrill,
                        SPTextImporterFieldType.BenchHeight,
                        SPTextImporterFieldType.HoleTime,
                        SPTextImporterFieldType.GradeRL
                    };
                // The actual, drilled and surveyed collar groups and the actual and drilled toe
                // groups each keep the three-field X, Y, Z layout.
                case SPTextImporterFieldType.ActualCollarCoordinates:
                    // The trailing comma after ActualZ is allowed by C# initializer syntax and
                    // adds no element, so the length stays 3. The same holds for every other
                    // initializer below that ends in a comma.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualX,
                        SPTextImporterFieldType.ActualY,
                        SPTextImporterFieldType.ActualZ,
                    };
                case SPTextImporterFieldType.DrilledCollarCoordinates:
                    // DrilledCollarX, DrilledCollarY and DrilledCollarZ sit at indices 0 to 2.
                    // They are distinct members from the Actual and Surveyed collar fields, so one
                    // layout can hold all three collar sources side by side without any of them
                    // colliding.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DrilledCollarX,
                        SPTextImporterFieldType.DrilledCollarY,
                        SPTextImporterFieldType.DrilledCollarZ,
                    };
                case SPTextImporterFieldType.SurveyedCollarCoordinates:
                    // The surveyed collar triple gives SurveyedCollarX at index 0, SurveyedCollarY
                    // at 1 and SurveyedCollarZ at 2, which matches the X, Y, Z positions of every
                    // other coordinate group.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.SurveyedCollarX,
                        SPTextImporterFieldType.SurveyedCollarY,
                        SPTextImporterFieldType.SurveyedCollarZ,
                    };
                case SPTextImporterFieldType.ActualToeCoordinates:
                    // The actual toe triple is ActualToeX, ActualToeY and ActualToeZ at indices 0
                    // to 2. It is a separate set of members from the plain ToeX group that
                    // ToeCoordinates returns.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualToeX,
                        SPTextImporterFieldType.ActualToeY,
                        SPTextImporterFieldType.ActualToeZ,
                    };
                case SPTextImporterFieldType.DrilledToeCoordinates:
                    // The drilled toe triple is DrilledToeX, DrilledToeY and DrilledToeZ at
                    // indices 0 to 2. This is the last of the three-field coordinate groups in
                    // this switch.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DrilledToeX,
                        SPTextImporterFieldType.DrilledToeY,
                        SPTextImporterFieldType.DrilledToeZ,
                    };
                // This is the only case whose result depends on state outside the argument. Two
                // calls with the same value can return arrays of different length if SPFeatures
                // changes between them.
                case SPTextImporterFieldType.Intercepts:
                    // A list is used here because the length depends on the feature flags. It is
                    // 6, 12, 18 or 24 entries, and the order in which entries are added is the
                    // order callers get back.
                    var il = new List<SPTextImporterFieldType>();
                    // The first six entries are added whatever the flags say, so the minimum
                    // length is 6. InterceptA is always at index 0 and InterceptF always at index
                    // 5.
                    il.Add(SPTextImporterFieldType.InterceptA);
                    il.Add(SPTextImporterFieldType.InterceptB);
                    il.Add(SPTextImporterFieldType.InterceptC);
                    il.Add(SPTextImporterFieldType.InterceptD);
                    il.Add(SPTextImporterFieldType.InterceptE);
                    // InterceptF closes the base block. Anything added after this line lands at
                    // index 6 or higher, and which letter sits there depends on the flags checked
                    // below.
                    il.Add(SPTextImporterFieldType.InterceptF);
                    // These six are appended only when the 12-intercept feature is on, so the
                    // array grows from 6 to 12 entries. The flags are read on every call, so a
                    // change to SPFeatures shows up on the next call with no caching to clear.
                    if (SPFeatures.Allow12Intercepts)
                    {
                        // With the 12-intercept flag on, InterceptG takes index 6 and InterceptL
                        // takes index 11. These indices hold whether or not the 24-intercept block
                        // is added afterwards.
                        il.Add(SPTextImporterFieldType.InterceptG);
                        il.Add(SPTextImporterFieldType.InterceptH);
                        il.Add(SPTextImporterFieldType.InterceptI);
                        il.Add(SPTextImporterFieldType.InterceptJ);
                        il.Add(SPTextImporterFieldType.InterceptK);
                        il.Add(SPTextImporterFieldType.InterceptL);
                    }
                    // This check does not depend on the 12-intercept check. With only this flag
                    // on, the result is A to F followed by M to X: 18 entries with G to L skipped.
                    // With both flags on it is the full 24, A through X in order.
                    if (SPFeatures.Allow24Intercepts)
                    {
                        // The index of InterceptM depends on the earlier flag. It is 12 when both
                        // flags are on and 6 when only this one is on. For the same reason,
                        // InterceptX ends up at index 23 or at index 17. A caller therefore cannot
                        // find M to X by a fixed index without checking both flags.
                        il.Add(SPTextImporterFieldType.InterceptM);
                        il.Add(SPTextImporterFieldType.InterceptN);
                        il.Add(SPTextImporterFieldType.InterceptO);
                        il.Add(SPTextImporterFieldType.InterceptP);
                        il.Add(SPTextImporterFieldType.InterceptQ);
                        il.Add(SPTextImporterFieldType.InterceptR);
                        il.Add(SPTextImporterFieldType.InterceptS);
                        il.Add(SPTextImporterFieldType.InterceptT);
                        il.Add(SPTextImporterFieldType.InterceptU);
                        il.Add(SPTextImporterFieldType.InterceptV);
                        il.Add(SPTextImporterFieldType.InterceptW);
                        // InterceptX is the last entry in every case. When present, it is always
                        // the final element of the returned array.
                        il.Add(SPTextImporterFieldType.InterceptX);
                    }
                    // Each call builds a fresh array, so a caller can change the result without
                    // touching what later calls return.
                    return il.ToArray();
                // The detonator data group returns depth, delay and serial, in that order.
                case SPTextImporterFieldType.EBSDetData:
                    // The three entries are Depth at index 0, Delay at 1 and Serial at 2. None of
                    // them carries a deck or hole number, so this group has a single instance and
                    // is not part of the numbered series.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.Depth,
                        SPTextImporterFieldType.Delay,
                        SPTextImporterFieldType.Serial,
                    };
                // Each deck column group holds exactly 12 entries for decks 1 to 12 in ascending
                // order, so position i (starting at 0) is deck i + 1. For example, index 4 is deck
                // 5. Keep all the per-column groups the same length so a given position names the
                // same deck in each.
                case SPTextImporterFieldType.DesignDeckProducts:
                    // Twelve entries come out of the initializer, so the array length is exactly
                    // 12. For example, index 0 is DesignDeckProduct1 and index 11 is
                    // DesignDeckProduct12.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DesignDeckProduct1,
                        SPTextImporterFieldType.DesignDeckProduct2,
                        SPTextImporterFieldType.DesignDeckProduct3,
                        SPTextImporterFieldType.DesignDeckProduct4,
                        SPTextImporterFieldType.DesignDeckProduct5,
                        SPTextImporterFieldType.DesignDeckProduct6,
                        SPTextImporterFieldType.DesignDeckProduct7,
                        SPTextImporterFieldType.DesignDeckProduct8,
                        SPTextImporterFieldType.DesignDeckProduct9,
                        SPTextImporterFieldType.DesignDeckProduct10,
                        SPTextImporterFieldType.DesignDeckProduct11,
                        SPTextImporterFieldType.DesignDeckProduct12,
                    };
                case SPTextImporterFieldType.DesignDeckLengths:
                    // This follows the same 12-entry layout as the products group. For example,
                    // index 2 is DesignDeckLength3, and at index 2 the products group holds
                    // DesignDeckProduct3 for the same deck.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DesignDeckLength1,
                        SPTextImporterFieldType.DesignDeckLength2,
                        SPTextImporterFieldType.DesignDeckLength3,
                        SPTextImporterFieldType.DesignDeckLength4,
                        SPTextImporterFieldType.DesignDeckLength5,
                        SPTextImporterFieldType.DesignDeckLength6,
                        SPTextImporterFieldType.DesignDeckLength7,
                        SPTextImporterFieldType.DesignDeckLength8,
                        SPTextImporterFieldType.DesignDeckLength9,
                        SPTextImporterFieldType.DesignDeckLength10,
                        SPTextImporterFieldType.DesignDeckLength11,
                        SPTextImporterFieldType.DesignDeckLength12,
                    };
                case SPTextImporterFieldType.DesignDeckQtys:
                    // Quantities follow the deck-number order as well. For example, index 9 is
                    // DesignDeckQty10.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DesignDeckQty1,
                        SPTextImporterFieldType.DesignDeckQty2,
                        SPTextImporterFieldType.DesignDeckQty3,
                        SPTextImporterFieldType.DesignDeckQty4,
                        SPTextImporterFieldType.DesignDeckQty5,
                        SPTextImporterFieldType.DesignDeckQty6,
                        SPTextImporterFieldType.DesignDeckQty7,
                        SPTextImporterFieldType.DesignDeckQty8,
                        SPTextImporterFieldType.DesignDeckQty9,
                        SPTextImporterFieldType.DesignDeckQty10,
                        SPTextImporterFieldType.DesignDeckQty11,
                        SPTextImporterFieldType.DesignDeckQty12,
                    };
                case SPTextImporterFieldType.DesignDeckWeights:
                    // The case labels run products, lengths, quantities, weights, but that is only
                    // the order of the switch. It does not set the order of any returned array.
                    // Inside this group, index 5 is DesignDeckWeight6.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DesignDeckWeight1,
                        SPTextImporterFieldType.DesignDeckWeight2,
                        SPTextImporterFieldType.DesignDeckWeight3,
                        SPTextImporterFieldType.DesignDeckWeight4,
                        SPTextImporterFieldType.DesignDeckWeight5,
                        SPTextImporterFieldType.DesignDeckWeight6,
                        SPTextImporterFieldType.DesignDeckWeight7,
                        SPTextImporterFieldType.DesignDeckWeight8,
                        SPTextImporterFieldType.DesignDeckWeight9,
                        SPTextImporterFieldType.DesignDeckWeight10,
                        SPTextImporterFieldType.DesignDeckWeight11,
                        SPTextImporterFieldType.DesignDeckWeight12,
                    };

                // The actual deck groups mirror the design deck groups one for one: 12 entries
                // each, decks 1 to 12 in order. The same index is therefore the same deck in both
                // the design and the actual groups.
                case SPTextImporterFieldType.ActualDeckProducts:
                    // This group returns ActualDeckProduct1 through ActualDeckProduct12. They are
                    // separate members from the DesignDeckProduct fields, so a design value and an
                    // actual value for the same deck are always held as two fields.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualDeckProduct1,
                        SPTextImporterFieldType.ActualDeckProduct2,
                        SPTextImporterFieldType.ActualDeckProduct3,
                        SPTextImporterFieldType.ActualDeckProduct4,
                        SPTextImporterFieldType.ActualDeckProduct5,
                        SPTextImporterFieldType.ActualDeckProduct6,
                        SPTextImporterFieldType.ActualDeckProduct7,
                        SPTextImporterFieldType.ActualDeckProduct8,
                        SPTextImporterFieldType.ActualDeckProduct9,
                        SPTextImporterFieldType.ActualDeckProduct10,
                        SPTextImporterFieldType.ActualDeckProduct11,
                        SPTextImporterFieldType.ActualDeckProduct12,
                    };
                case SPTextImporterFieldType.ActualDeckLengths:
                    // This group has twelve entries in deck order. For example, index 7 is
                    // ActualDeckLength8.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualDeckLength1,
                        SPTextImporterFieldType.ActualDeckLength2,
                        SPTextImporterFieldType.ActualDeckLength3,
                        SPTextImporterFieldType.ActualDeckLength4,
                        SPTextImporterFieldType.ActualDeckLength5,
                        SPTextImporterFieldType.ActualDeckLength6,
                        SPTextImporterFieldType.ActualDeckLength7,
                        SPTextImporterFieldType.ActualDeckLength8,
                        SPTextImporterFieldType.ActualDeckLength9,
                        SPTextImporterFieldType.ActualDeckLength10,
                        SPTextImporterFieldType.ActualDeckLength11,
                        SPTextImporterFieldType.ActualDeckLength12,
                    };
                case SPTextImporterFieldType.ActualDeckQtys:
                    // This group has twelve entries in deck order. For example, index 3 is
                    // ActualDeckQty4.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualDeckQty1,
                        SPTextImporterFieldType.ActualDeckQty2,
                        SPTextImporterFieldType.ActualDeckQty3,
                        SPTextImporterFieldType.ActualDeckQty4,
                        SPTextImporterFieldType.ActualDeckQty5,
                        SPTextImporterFieldType.ActualDeckQty6,
                        SPTextImporterFieldType.ActualDeckQty7,
                        SPTextImporterFieldType.ActualDeckQty8,
                        SPTextImporterFieldType.ActualDeckQty9,
                        SPTextImporterFieldType.ActualDeckQty10,
                        SPTextImporterFieldType.ActualDeckQty11,
                        SPTextImporterFieldType.ActualDeckQty12,
                    };
                case SPTextImporterFieldType.ActualDeckWeights:
                    // This group has twelve entries in deck order. For example, index 11 is
                    // ActualDeckWeight12.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualDeckWeight1,
                        SPTextImporterFieldType.ActualDeckWeight2,
                        SPTextImporterFieldType.ActualDeckWeight3,
                        SPTextImporterFieldType.ActualDeckWeight4,
                        SPTextImporterFieldType.ActualDeckWeight5,
                        SPTextImporterFieldType.ActualDeckWeight6,
                        SPTextImporterFieldType.ActualDeckWeight7,
                        SPTextImporterFieldType.ActualDeckWeight8,
                        SPTextImporterFieldType.ActualDeckWeight9,
                        SPTextImporterFieldType.ActualDeckWeight10,
                        SPTextImporterFieldType.ActualDeckWeight11,
                        SPTextImporterFieldType.ActualDeckWeight12,
                    };
                // The horizons are given as a per-column group only for actual decks. Design deck
                // horizons appear here only inside the DesignDeck1 to DesignDeck12 groups.
                case SPTextImporterFieldType.ActualDeckHorizons:
                    // This group has twelve entries in deck order, from ActualDeckHorizon1 at
                    // index 0 to ActualDeckHorizon12 at index 11.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualDeckHorizon1,
                        SPTextImporterFieldType.ActualDeckHorizon2,
                        SPTextImporterFieldType.ActualDeckHorizon3,
                        SPTextImporterFieldType.ActualDeckHorizon4,
                        SPTextImporterFieldType.ActualDeckHorizon5,
                        SPTextImporterFieldType.ActualDeckHorizon6,
                        SPTextImporterFieldType.ActualDeckHorizon7,
                        SPTextImporterFieldType.ActualDeckHorizon8,
                        SPTextImporterFieldType.ActualDeckHorizon9,
                        SPTextImporterFieldType.ActualDeckHorizon10,
                        SPTextImporterFieldType.ActualDeckHorizon11,
                        SPTextImporterFieldType.ActualDeckHorizon12,
                    };
                // These comment fields are the same ones used by the DesignDeck1 to DesignDeck12
                // groups. The actual decks use their own ActualDeckComment fields instead.
                case SPTextImporterFieldType.DeckComments:
                    // This group has twelve entries in deck order. For example, index 0 is
                    // DeckComment1, which is the same member that DesignDeck1 places at its index
                    // 5.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DeckComment1,
                        SPTextImporterFieldType.DeckComment2,
                        SPTextImporterFieldType.DeckComment3,
                        SPTextImporterFieldType.DeckComment4,
                        SPTextImporterFieldType.DeckComment5,
                        SPTextImporterFieldType.DeckComment6,
                        SPTextImporterFieldType.DeckComment7,
                        SPTextImporterFieldType.DeckComment8,
                        SPTextImporterFieldType.DeckComment9,
                        SPTextImporterFieldType.DeckComment10,
                        SPTextImporterFieldType.DeckComment11,
                        SPTextImporterFieldType.DeckComment12,
                    };
                // A per-deck group always lists product, weight, length, horizon, quantity, then
                // comment. That differs from the order of the per-column groups above, so the two
                // kinds of group must not be assumed to line up by position. A design deck takes
                // its comment from DeckComment with the same number, the same field the
                // DeckComments group returns.
                case SPTextImporterFieldType.DesignDeck1:
                    // The fixed positions are index 0 product, 1 weight, 2 length, 3 horizon, 4
                    // quantity and 5 comment. Compare the column groups: DesignDeckLengths holds
                    // DesignDeckLength1 at index 0, while here it sits at index 2.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DesignDeckProduct1,
                        SPTextImporterFieldType.DesignDeckWeight1,
                        SPTextImporterFieldType.DesignDeckLength1,
                        SPTextImporterFieldType.DesignDeckHorizon1,
                        SPTextImporterFieldType.DesignDeckQty1,
                        SPTextImporterFieldType.DeckComment1,
                    };
                case SPTextImporterFieldType.DesignDeck2:
                    // Every field in this group carries suffix 2. No member from another deck
                    // number is mixed in, so the whole array describes one deck.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DesignDeckProduct2,
                        SPTextImporterFieldType.DesignDeckWeight2,
                        SPTextImporterFieldType.DesignDeckLength2,
                        SPTextImporterFieldType.DesignDeckHorizon2,
                        SPTextImporterFieldType.DesignDeckQty2,
                        SPTextImporterFieldType.DeckComment2,
                    };
                case SPTextImporterFieldType.DesignDeck3:
                    // This is the deck 3 instance of the six-field layout. For example, index 1 is
                    // DesignDeckWeight3.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DesignDeckProduct3,
                        SPTextImporterFieldType.DesignDeckWeight3,
                        SPTextImporterFieldType.DesignDeckLength3,
                        SPTextImporterFieldType.DesignDeckHorizon3,
                        SPTextImporterFieldType.DesignDeckQty3,
                        SPTextImporterFieldType.DeckComment3,
                    };
                case SPTextImporterFieldType.DesignDeck4:
                    // This is the deck 4 instance of the six-field layout. For example, index 3 is
                    // DesignDeckHorizon4.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DesignDeckProduct4,
                        SPTextImporterFieldType.DesignDeckWeight4,
                        SPTextImporterFieldType.DesignDeckLength4,
                        SPTextImporterFieldType.DesignDeckHorizon4,
                        SPTextImporterFieldType.DesignDeckQty4,
                        SPTextImporterFieldType.DeckComment4,
                    };
                case SPTextImporterFieldType.DesignDeck5:
                    // This is the deck 5 instance of the six-field layout. For example, index 4 is
                    // DesignDeckQty5.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DesignDeckProduct5,
                        SPTextImporterFieldType.DesignDeckWeight5,
                        SPTextImporterFieldType.DesignDeckLength5,
                        SPTextImporterFieldType.DesignDeckHorizon5,
                        SPTextImporterFieldType.DesignDeckQty5,
                        SPTextImporterFieldType.DeckComment5,
                    };
                case SPTextImporterFieldType.DesignDeck6:
                    // This is the deck 6 instance of the six-field layout. For example, index 5 is
                    // DeckComment6.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DesignDeckProduct6,
                        SPTextImporterFieldType.DesignDeckWeight6,
                        SPTextImporterFieldType.DesignDeckLength6,
                        SPTextImporterFieldType.DesignDeckHorizon6,
                        SPTextImporterFieldType.DesignDeckQty6,
                        SPTextImporterFieldType.DeckComment6,
                    };
                case SPTextImporterFieldType.DesignDeck7:
                    // This is the deck 7 instance of the six-field layout. For example, index 0 is
                    // DesignDeckProduct7.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DesignDeckProduct7,
                        SPTextImporterFieldType.DesignDeckWeight7,
                        SPTextImporterFieldType.DesignDeckLength7,
                        SPTextImporterFieldType.DesignDeckHorizon7,
                        SPTextImporterFieldType.DesignDeckQty7,
                        SPTextImporterFieldType.DeckComment7,
                    };
                case SPTextImporterFieldType.DesignDeck8:
                    // This is the deck 8 instance of the six-field layout. For example, index 2 is
                    // DesignDeckLength8.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DesignDeckProduct8,
                        SPTextImporterFieldType.DesignDeckWeight8,
                        SPTextImporterFieldType.DesignDeckLength8,
                        SPTextImporterFieldType.DesignDeckHorizon8,
                        SPTextImporterFieldType.DesignDeckQty8,
                        SPTextImporterFieldType.DeckComment8,
                    };
                case SPTextImporterFieldType.DesignDeck9:
                    // This is the deck 9 instance of the six-field layout. For example, index 1 is
                    // DesignDeckWeight9.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DesignDeckProduct9,
                        SPTextImporterFieldType.DesignDeckWeight9,
                        SPTextImporterFieldType.DesignDeckLength9,
                        SPTextImporterFieldType.DesignDeckHorizon9,
                        SPTextImporterFieldType.DesignDeckQty9,
                        SPTextImporterFieldType.DeckComment9,
                    };
                case SPTextImporterFieldType.DesignDeck10:
                    // This is the deck 10 instance of the six-field layout. For example, index 3
                    // is DesignDeckHorizon10.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DesignDeckProduct10,
                        SPTextImporterFieldType.DesignDeckWeight10,
                        SPTextImporterFieldType.DesignDeckLength10,
                        SPTextImporterFieldType.DesignDeckHorizon10,
                        SPTextImporterFieldType.DesignDeckQty10,
                        SPTextImporterFieldType.DeckComment10,
                    };
                case SPTextImporterFieldType.DesignDeck11:
                    // This is the deck 11 instance of the six-field layout. For example, index 4
                    // is DesignDeckQty11.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DesignDeckProduct11,
                        SPTextImporterFieldType.DesignDeckWeight11,
                        SPTextImporterFieldType.DesignDeckLength11,
                        SPTextImporterFieldType.DesignDeckHorizon11,
                        SPTextImporterFieldType.DesignDeckQty11,
                        SPTextImporterFieldType.DeckComment11,
                    };
                case SPTextImporterFieldType.DesignDeck12:
                    // Deck 12 is the last design deck in the numbered series. Its six fields all
                    // carry suffix 12, and DeckComment12 is at index 5.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.DesignDeckProduct12,
                        SPTextImporterFieldType.DesignDeckWeight12,
                        SPTextImporterFieldType.DesignDeckLength12,
                        SPTextImporterFieldType.DesignDeckHorizon12,
                        SPTextImporterFieldType.DesignDeckQty12,
                        SPTextImporterFieldType.DeckComment12,
                    };
                // The backfill group has four fields: product, length, horizon and comment, with
                // no weight or quantity. It is not numbered, so it sits outside the 1 to 12 deck
                // series.
                case SPTextImporterFieldType.ActualBackfillDeck:
                    // The positions are index 0 product, 1 length, 2 horizon and 3 comment. Length
                    // is at index 1 here, but at index 2 in the six-field deck groups. Index 2
                    // here holds the horizon, not the length. Reading index 4 or 5, as the deck
                    // layout would, throws IndexOutOfRangeException on this four-element array.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualBackfillProduct,
                        SPTextImporterFieldType.ActualBackfillLength,
                        SPTextImporterFieldType.ActualBackfillHorizon,
                        SPTextImporterFieldType.ActualBackfillComment,
                    };
                // Actual decks follow the same six-field order as design decks. Their comment
                // comes from ActualDeckCommentN, not from DeckCommentN, so design and actual
                // comments for deck N are separate fields.
                case SPTextImporterFieldType.ActualDeck1:
                    // The positions are the same as for DesignDeck1. Index 5 holds
                    // ActualDeckComment1, not DeckComment1.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualDeckProduct1,
                        SPTextImporterFieldType.ActualDeckWeight1,
                        SPTextImporterFieldType.ActualDeckLength1,
                        SPTextImporterFieldType.ActualDeckHorizon1,
                        SPTextImporterFieldType.ActualDeckQty1,
                        SPTextImporterFieldType.ActualDeckComment1,
                    };
                case SPTextImporterFieldType.ActualDeck2:
                    // Every field carries suffix 2. For example, index 2 is ActualDeckLength2.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualDeckProduct2,
                        SPTextImporterFieldType.ActualDeckWeight2,
                        SPTextImporterFieldType.ActualDeckLength2,
                        SPTextImporterFieldType.ActualDeckHorizon2,
                        SPTextImporterFieldType.ActualDeckQty2,
                        SPTextImporterFieldType.ActualDeckComment2,
                    };
                case SPTextImporterFieldType.ActualDeck3:
                    // This is the deck 3 instance. For example, index 4 is ActualDeckQty3.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualDeckProduct3,
                        SPTextImporterFieldType.ActualDeckWeight3,
                        SPTextImporterFieldType.ActualDeckLength3,
                        SPTextImporterFieldType.ActualDeckHorizon3,
                        SPTextImporterFieldType.ActualDeckQty3,
                        SPTextImporterFieldType.ActualDeckComment3,
                    };
                case SPTextImporterFieldType.ActualDeck4:
                    // This is the deck 4 instance. For example, index 1 is ActualDeckWeight4.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualDeckProduct4,
                        SPTextImporterFieldType.ActualDeckWeight4,
                        SPTextImporterFieldType.ActualDeckLength4,
                        SPTextImporterFieldType.ActualDeckHorizon4,
                        SPTextImporterFieldType.ActualDeckQty4,
                        SPTextImporterFieldType.ActualDeckComment4,
                    };
                case SPTextImporterFieldType.ActualDeck5:
                    // This is the deck 5 instance. For example, index 3 is ActualDeckHorizon5.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualDeckProduct5,
                        SPTextImporterFieldType.ActualDeckWeight5,
                        SPTextImporterFieldType.ActualDeckLength5,
                        SPTextImporterFieldType.ActualDeckHorizon5,
                        SPTextImporterFieldType.ActualDeckQty5,
                        SPTextImporterFieldType.ActualDeckComment5,
                    };
                case SPTextImporterFieldType.ActualDeck6:
                    // This is the deck 6 instance. For example, index 5 is ActualDeckComment6.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualDeckProduct6,
                        SPTextImporterFieldType.ActualDeckWeight6,
                        SPTextImporterFieldType.ActualDeckLength6,
                        SPTextImporterFieldType.ActualDeckHorizon6,
                        SPTextImporterFieldType.ActualDeckQty6,
                        SPTextImporterFieldType.ActualDeckComment6,
                    };
                case SPTextImporterFieldType.ActualDeck7:
                    // This is the deck 7 instance. For example, index 0 is ActualDeckProduct7.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualDeckProduct7,
                        SPTextImporterFieldType.ActualDeckWeight7,
                        SPTextImporterFieldType.ActualDeckLength7,
                        SPTextImporterFieldType.ActualDeckHorizon7,
                        SPTextImporterFieldType.ActualDeckQty7,
                        SPTextImporterFieldType.ActualDeckComment7,
                    };
                case SPTextImporterFieldType.ActualDeck8:
                    // This is the deck 8 instance. For example, index 2 is ActualDeckLength8.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualDeckProduct8,
                        SPTextImporterFieldType.ActualDeckWeight8,
                        SPTextImporterFieldType.ActualDeckLength8,
                        SPTextImporterFieldType.ActualDeckHorizon8,
                        SPTextImporterFieldType.ActualDeckQty8,
                        SPTextImporterFieldType.ActualDeckComment8,
                    };
                case SPTextImporterFieldType.ActualDeck9:
                    // This is the deck 9 instance. For example, index 4 is ActualDeckQty9.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualDeckProduct9,
                        SPTextImporterFieldType.ActualDeckWeight9,
                        SPTextImporterFieldType.ActualDeckLength9,
                        SPTextImporterFieldType.ActualDeckHorizon9,
                        SPTextImporterFieldType.ActualDeckQty9,
                        SPTextImporterFieldType.ActualDeckComment9,
                    };
                case SPTextImporterFieldType.ActualDeck10:
                    // This is the deck 10 instance. For example, index 1 is ActualDeckWeight10.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualDeckProduct10,
                        SPTextImporterFieldType.ActualDeckWeight10,
                        SPTextImporterFieldType.ActualDeckLength10,
                        SPTextImporterFieldType.ActualDeckHorizon10,
                        SPTextImporterFieldType.ActualDeckQty10,
                        SPTextImporterFieldType.ActualDeckComment10,
                    };
                case SPTextImporterFieldType.ActualDeck11:
                    // This is the deck 11 instance. For example, index 3 is ActualDeckHorizon11.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualDeckProduct11,
                        SPTextImporterFieldType.ActualDeckWeight11,
                        SPTextImporterFieldType.ActualDeckLength11,
                        SPTextImporterFieldType.ActualDeckHorizon11,
                        SPTextImporterFieldType.ActualDeckQty11,
                        SPTextImporterFieldType.ActualDeckComment11,
                    };
                case SPTextImporterFieldType.ActualDeck12:
                    // Deck 12 is the last actual deck. Its fields all carry suffix 12, and
                    // ActualDeckComment12 is at index 5.
                    return new SPTextImporterFieldType[]
                    {
                        SPTextImporterFieldType.ActualDeckProduct12,
                        SPTextImporterFieldType.ActualDeckWeight12,
                        SPTextImporterFieldType.ActualDeckLength12,
                        SPTextImporterFieldType.ActualDeckHorizon12,
                        SPTextImporterFieldType.ActualDeckQty12,
                        SPTextImporterFieldType.ActualDeckComment12,
                    };
                // Any value that is not a group, including a single field such as X or a group
                // with no case here, returns an empty array rather than null. Callers can loop
                // over the result without a null check, but an empty result cannot tell them
                // apart.
                default:
                    // A new zero-length array is allocated on each call that reaches this branch.
                    // Its Length is 0, so a foreach over it runs no iterations.
                    return new SPTextImporterFieldType[0];
            }
        }
    }
}
