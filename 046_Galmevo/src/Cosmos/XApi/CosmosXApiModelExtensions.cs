using Cosmos.HoleLogic.DesignAdjustments;
using Cosmos.PlanLob.Contracts;
using Galmevo.CommonDesign;
using System;
using System.Globalization;
using System.Collections.Generic;

namespace Cosmos.XApi
{
    internal static class CosmosXApiModelExtensions
    {
        // HoleType => ShotPlus hole type index
        // MaterialType => ShotPlus material type index
        public static string ToValueString(this RuleDataValue valueType, string value, List<string> spHoleTypes, List<string> spMaterialTypes, bool isRegex = false)
        {
            switch (valueType)
            {
                case RuleDataValue.HoleDiameter:
                    // Rule diameters in millimetres become metres, e.g. "250" gives "0.25". Parsing
                    // uses the invariant culture so the decimal point does not depend on locale.
                    return (double.Parse(value, CultureInfo.InvariantCulture) * 0.001).ToString(CultureInfo.InvariantCulture);

                case RuleDataValue.HoleType:
                    // The value is an index into the hole type list; a non-numeric or out-of-range
                    // value throws.
                    return spHoleTypes[int.Parse(value)];

                case RuleDataValue.MaterialType:
                    return spMaterialTypes[int.Parse(value)];

                case RuleDataValue.HoleID:
                    // Only when isRegex is set is a wildcard pattern converted; otherwise it
                    // passes unchanged.
                    return isRegex ? OldHoleLoadingRules.WildCardConversion(value) : value;

                default:
                    return value;
            }
        }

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

                case HoleProperty.Diameter:
                    // The diameter goes from metres back to millimetres, e.g. "0.25" gives "250".
                    var diameter = double.Parse(value, CultureInfo.InvariantCulture) * 1000.0;
                    return diameter.ToString(CultureInfo.InvariantCulture);

                default:
                    return value;
            }
        }

        /// <summary>
        /// The platform's hole property that a rule value tests; ToRuleDataValue is its inverse.
        /// </summary>
        public static HoleProperty ToHoleProperty(this RuleDataValue value)
        {
            switch (value)
            {
                case RuleDataValue.HoleID:
                    return HoleProperty.Name;
                case RuleDataValue.HoleLength:
                    return HoleProperty.Length;
                case RuleDataValue.HoleDiameter:
                    return HoleProperty.Diameter;
                case RuleDataValue.HoleAngle:
                    return HoleProperty.Angle;
                case RuleDataValue.HoleType:
                    return HoleProperty.HoleType;
                case RuleDataValue.MaterialType:
                    return HoleProperty.MaterialType;
                case RuleDataValue.WaterColLength:
                    return HoleProperty.AmountOfWater;
                case RuleDataValue.WetSideLen:
                    return HoleProperty.WetSides;
                case RuleDataValue.IsWet:
                    return HoleProperty.Wet;
                default:
                    throw new ArgumentException($"The specified value cannot be converted to a value of type {typeof(HoleProperty)}");
            }
        }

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
                    return RuleCondition.rcIncludes;
                case RelationalOperator.RegEx:
                    return RuleCondition.rcMatches;
                default:
                    throw new ArgumentException($"The specified value cannot be converted to a value of type {typeof(RuleCondition)}");
            }
        }

        public static RuleDataValue ToRuleDataValue(this HoleProperty value)
        {
            switch (value)
            {
                case HoleProperty.Name:
                    return RuleDataValue.HoleID;
                case HoleProperty.Length:
                    return RuleDataValue.HoleLength;
                case HoleProperty.Diameter:
                    return RuleDataValue.HoleDiameter;
                case HoleProperty.Angle:
                    return RuleDataValue.HoleAngle;
                case HoleProperty.HoleType:
                    return RuleDataValue.HoleType;
                case HoleProperty.MaterialType:
                    return RuleDataValue.MaterialType;
                case HoleProperty.AmountOfWater:
                    return RuleDataValue.WaterColLength;
                case HoleProperty.WetSides:
                    return RuleDataValue.WetSideLen;
                case HoleProperty.Wet:
                    return RuleDataValue.IsWet;
                default:
                    throw new ArgumentException($"The specified value cannot be converted to a value of type {typeof(RuleDataValue)}");
            }
        }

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
                case RuleCondition.rcIncludes:
                    return RelationalOperator.Like;
                case RuleCondition.rcMatches:
                    return RelationalOperator.RegEx;
                default:
                    throw new ArgumentException($"The specified value cannot be converted to a value of type {typeof(RelationalOperator)}");
            }
        }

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
                default:
                    throw new ArgumentException($"The specified value cannot be converted to a value of type {typeof(BendType)}");
            }
        }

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
                default:
                    throw new ArgumentException($"The specified value cannot be converted to a value of type {typeof(BendType)}");
            }
        }
    }
}
