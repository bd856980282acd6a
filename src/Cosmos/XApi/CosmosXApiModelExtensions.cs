/*
 * Translates hole loading rule data between the rule model (RuleDataValue, RuleCondition, Cosmos
 * BendType) and the hole model (HoleProperty, RelationalOperator, SPTie BendType). ToValueString
 * turns a stored rule string into hole form by scaling millimetres to metres, looking up type
 * names by index and optionally converting wildcards. ToRuleValue turns it back. The other methods
 * are paired switch maps between the enums, and each of them throws ArgumentException for a value
 * it has no case for. The class holds no state, so its methods can be called in any order.
 */
using Cosmos.HoleLogic.DesignAdjustments;
using Cosmos.PlanLob.Contracts;
using Galmevo.CommonDesign;
using System;
using System.Globalization;
using System.Collections.Generic;

namespace Cosmos.XApi
{
    /// <summary>
    /// Static extension methods only; every result is computed from the arguments alone.
    /// </summary>
    internal static class CosmosXApiModelExtensions
    {
        // SPHoleType => ShotPlus hole type index
        // SPMaterialType => ShotPlus material type index
        public static string ToValueString(this RuleDataValue valueType, string value, List<string> spHoleTypes, List<string> spMaterialTypes, bool isRegex = false)
        {
            // The two lists are read only for HoleType and MaterialType, and isRegex only for
            // Pattern, so callers may pass empty lists when converting other kinds.
            switch (valueType)
            {
                case RuleDataValue.NumberMM:
                    // Rule values in millimetres become metres, e.g. "250" gives "0.25". Parsing
                    // uses the invariant culture so the decimal point does not depend on locale.
                    return (double.Parse(value, CultureInfo.InvariantCulture) * 0.001).ToString(CultureInfo.InvariantCulture);

                case RuleDataValue.HoleType:
                    // The value is an index into the hole type list; a non-numeric or out-of-range
                    // value throws.
                    return spHoleTypes[int.Parse(value)];

                // Same index lookup as for hole types, using the material list; it throws the same
                // way on bad input.
                case RuleDataValue.MaterialType:
                    return spMaterialTypes[int.Parse(value)];

                case RuleDataValue.Pattern:
                    // Only when isRegex is set is a wildcard pattern converted; otherwise it
                    // passes unchanged.
                    return isRegex ? OldHoleLoadingRules.WildCardConversion(value) : value;

                // Kinds such as Number, Delay, Factor and HoleLength pass through unscaled, so
                // their text must already be in the hole model's units.
                default:
                    return value;
            }
        }

        /// <summary>
        /// For a value to survive a round trip with ToValueString, each name's dictionary index
        /// must equal that name's position in the matching list. For example, if "Presplit" sits at
        /// list position 2, its dictionary entry must be 2.
        /// </summary>
        public static string ToRuleValue(
            this HoleProperty property,
            string value,
            Dictionary<string, int> spHoleTypes,
            Dictionary<string, int> spMaterialTypes)
        {
            switch (property)
            {
                // Reverse of ToValueString: type names map back to indexes, and a name missing
                // from the dictionary throws KeyNotFoundException.
                case HoleProperty.HoleType:
                    return spHoleTypes[value].ToString();

                case HoleProperty.MaterialType:
                    return spMaterialTypes[value].ToString();

                // Only these two properties are rescaled, matching ToRuleDataValue, which gives
                // NumberMM for both.
                case HoleProperty.ToeTolerance:
                case HoleProperty.OverdrillLength:
                    // Toe tolerance and subdrill go from metres back to millimetres, e.g. "0.25" gives "250".
                    var toeTol = double.Parse(value, CultureInfo.InvariantCulture) * 1000.0;
                    return toeTol.ToString(CultureInfo.InvariantCulture);

                // Name values come back unchanged, so a pattern that ToValueString turned into a
                // regex is not turned back into a wildcard here.
                default:
                    return value;
            }
        }
        /// <summary>
        /// Not an exact inverse of ToRuleDataValue: Subdrill and Sequence map forward, but NumberMM
        /// and MeasuredLength only map back to ToeTolerance and MeasuredLength.
        /// </summary>
        public static HoleProperty ToHoleProperty(this RuleDataValue value)
        {
            switch (value)
            {
                case RuleDataValue.Pattern:
                    return HoleProperty.Name;
                // ToRuleDataValue sends both ActualLength and Sequence to MeasuredLength, but only
                // ActualLength comes back. A Sequence rule therefore reads back as ActualLength.
                case RuleDataValue.MeasuredLength:
                    return HoleProperty.ActualLength;
                // NumberMM always returns ToeTolerance, so a rule built from OverdrillLength reads
                // back as ToeTolerance.
                case RuleDataValue.NumberMM:
                    return HoleProperty.ToeTolerance;
                case RuleDataValue.Number:
                    return HoleProperty.InitiationTime;
                case RuleDataValue.HoleType:
                    return HoleProperty.HoleType;
                case RuleDataValue.Delay:
                    return HoleProperty.DetDelay;
                case RuleDataValue.MaterialType:
                    return HoleProperty.MaterialType;
                case RuleDataValue.HoleLength:
                    return HoleProperty.Length;
                case RuleDataValue.Factor:
                    return HoleProperty.PF;
                case RuleDataValue.Grouping:
                    return HoleProperty.Tags;
                // A new RuleDataValue member lands here and throws until it is given a case, and
                // ToRuleDataValue needs the matching case.
                default:
                    throw new ArgumentException($"The specified value cannot be converted to a value of type {typeof(HoleProperty)}");
            }
        }

        /// <summary>
        /// The four operators map one to one. Is_Initiation is never produced here, even though
        /// ToRelationalOperator accepts it.
        /// </summary>
        public static RuleCondition ToRuleCondition(this RelationalOperator value)
        {
            switch (value)
            {
                case RelationalOperator.GreaterThan:
                    return RuleCondition.rcGreaterThan;
                case RelationalOperator.LessThan:
                    return RuleCondition.rcLessThan;
                case RelationalOperator.EqualTo:
                    return RuleCondition.rcEqual;
                case RelationalOperator.Like:
                    return RuleCondition.rcMatches;
                // Any other operator throws, so callers must catch ArgumentException or pass only
                // these four.
                default:
                    throw new ArgumentException($"The specified value cannot be converted to a value of type {typeof(RuleCondition)}");
            }
        }

        public static RuleDataValue ToRuleDataValue(this HoleProperty value)
        {
            switch (value)
            {
                case HoleProperty.Name:
                    return RuleDataValue.Pattern;
                case HoleProperty.ActualLength:
                    return RuleDataValue.MeasuredLength;
                case HoleProperty.ToeTolerance:
                    return RuleDataValue.NumberMM;
                case HoleProperty.OverdrillLength:
                    return RuleDataValue.NumberMM;
                case HoleProperty.InitiationTime:
                    return RuleDataValue.Number;
                case HoleProperty.HoleType:
                    return RuleDataValue.HoleType;
                case HoleProperty.DetDelay:
                    return RuleDataValue.Delay;
                case HoleProperty.MaterialType:
                    return RuleDataValue.MaterialType;
                // Sequence shares MeasuredLength with ActualLength; see ToHoleProperty for which
                // one survives the reverse map.
                case HoleProperty.Sequence:
                    return RuleDataValue.MeasuredLength;
                case HoleProperty.Length:
                    return RuleDataValue.HoleLength;
                case HoleProperty.PF:
                    return RuleDataValue.Factor;
                case HoleProperty.Tags:
                    return RuleDataValue.Grouping;
                // Properties without a case throw, including ones that ToRuleValue would simply
                // pass through.
                default:
                    throw new ArgumentException($"The specified value cannot be converted to a value of type {typeof(RuleDataValue)}");
            }
        }

        /// <summary>
        /// Two conditions collapse to Like, and ToRuleCondition maps Like only to rcMatches. So
        /// Is_Initiation becomes rcMatches after a round trip.
        /// </summary>
        public static RelationalOperator ToRelationalOperator(this RuleCondition value)
        {
            switch (value)
            {
                case RuleCondition.rcGreaterThan:
                    return RelationalOperator.GreaterThan;
                case RuleCondition.rcLessThan:
                    return RelationalOperator.LessThan;
                case RuleCondition.rcEqual:
                    return RelationalOperator.EqualTo;
                case RuleCondition.rcMatches:
                // Is_Initiation has no operator of its own and is sent as Like, so it returns as
                // Is_Like.
                case RuleCondition.Is_Initiation:
                    return RelationalOperator.Like;
                // Every other RuleCondition throws rather than picking a default operator.
                default:
                    throw new ArgumentException($"The specified value cannot be converted to a value of type {typeof(RelationalOperator)}");
            }
        }

        /// <summary>
        /// SPTie None and Cosmos Off name the same state, and the other two values keep their
        /// names.
        /// </summary>
        public static BendType ToCosmosBendType(this Galmevo.SPCommon.SPTie.BendType value)
        {
            switch (value)
            {
                case Galmevo.SPCommon.SPTie.BendType.AntiClockwise:
                    return BendType.AntiClockwise;
                case Galmevo.SPCommon.SPTie.BendType.Clockwise:
                    return BendType.Clockwise;
                case Galmevo.SPCommon.SPTie.BendType.None:
                    return BendType.Off;
                // Any SPTie value beyond these three throws.
                default:
                    throw new ArgumentException($"The specified value cannot be converted to a value of type {typeof(BendType)}");
            }
        }

        /// <summary>
        /// Exact inverse of ToCosmosBendType over the same three values, so bend settings round
        /// trip unchanged in both directions.
        /// </summary>
        public static Galmevo.SPCommon.SPTie.BendType ToShotplusBendType(this BendType value)
        {
            switch (value)
            {
                case BendType.AntiClockwise:
                    return Galmevo.SPCommon.SPTie.BendType.AntiClockwise;
                case BendType.Clockwise:
                    return Galmevo.SPCommon.SPTie.BendType.Clockwise;
                case BendType.Off:
                    return Galmevo.SPCommon.SPTie.BendType.None;
                // Unlisted values throw ArgumentException, as in the forward map.
                default:
                    throw new ArgumentException($"The specified value cannot be converted to a value of type {typeof(BendType)}");
            }
        }
    }
}
