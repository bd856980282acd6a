/*
 * Decides whether a design-adjustment rule applies to a hole. IsTriggered parses each trigger's
 * property and test names into HoleProperty and RelationalOperator, then reads the hole's value
 * with GetValue. It compares by the value's runtime type: strings go through Compare, booleans
 * allow only equality tests, and anything else is converted to decimal. A trigger that cannot be
 * parsed or evaluated makes the rule not apply. DeepCopy copies the triggers and, through its own
 * DeepCopy, the action.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Cosmos.HoleLogic.Abstractions;
using Cosmos.HoleLogic.Abstractions.Rules;

namespace Cosmos.HoleLogic.DesignAdjustments
{
    /// <summary>
    /// Applies Action to the holes that meet every condition in Trigger.
    /// </summary>
    public class HoleRule : IHoleRule
    {
        public string Name { get; set; }

        public HolePropertyValueTrigger[] Trigger { get; set; }

        public IHoleAction Action { get; set; }

        public bool GeneratedFromTolerance { get; set; }

        /// <summary>
        /// Forwards to the typed DeepCopy, so callers holding an IHoleRule still get a HoleRule
        /// copy.
        /// </summary>
        IHoleRule IHoleRule.DeepCopy() => DeepCopy();

        public HoleRule DeepCopy()
        {
            // A null Trigger or Action stays null in the copy, and so does each null entry inside
            // Trigger.
            return new HoleRule
            {
                Name = Name,
                Trigger = Trigger?.Select(x => x?.DeepCopy()).ToArray(),
                Action = Action?.DeepCopy(),
                GeneratedFromTolerance = GeneratedFromTolerance
            };
        }

        /// <summary>
        /// True when every trigger holds; a trigger naming an unknown property or test, or a
        /// property the hole has no value for, does not hold.
        /// </summary>
        public bool IsTriggered(DesignAdjustmentsHole hole)
        {
            if (hole == null)
                throw new ArgumentNullException(nameof(hole));

            // A null Trigger array counts as empty, and All over an empty sequence is true, so
            // such a rule fires for every hole. A single null entry makes the whole rule false.
            return (Trigger ?? new HolePropertyValueTrigger[0]).All(x => x != null && IsTriggered(x, hole));
        }

        private static bool IsTriggered(HolePropertyValueTrigger trigger, DesignAdjustmentsHole hole)
        {
            // Names match case-insensitively, so "length" and "LENGTH" both parse. An unknown name
            // makes this trigger false rather than throwing.
            if (!Enum.TryParse(trigger.Property, true, out HoleProperty property) ||
                !Enum.TryParse(trigger.Test, true, out RelationalOperator test))
                return false;

            var value = GetValue(property, hole);
            if (value == null)
                return false;

            // A missing trigger Value is compared as the empty string.
            if (value is string text)
                return Compare(text, test, trigger.Value ?? string.Empty);

            // Booleans support only EqualTo and NotEqualTo. Any other test, or a Value that is not
            // "true" or "false" in any case, yields false.
            if (value is bool flag)
            {
                if (!bool.TryParse(trigger.Value, out var expected))
                    return false;
                return test == RelationalOperator.EqualTo ? flag == expected
                    : test == RelationalOperator.NotEqualTo && flag != expected;
            }

            // Every remaining value, such as the int charge count or a decimal length, becomes
            // decimal. RegEx and Like then match against its invariant text, so a count of 3 is
            // matched as "3".
            var number = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            if (test == RelationalOperator.RegEx || test == RelationalOperator.Like)
                return Compare(number.ToString(CultureInfo.InvariantCulture), test, trigger.Value ?? string.Empty);
            // The limit is parsed with Float style and the invariant culture, so "1.5e2" reads as
            // 150, while "1,5" fails to parse and the trigger is false.
            if (!decimal.TryParse(trigger.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var limit))
                return false;

            // Example: a length of 12 with test GreaterThan and Value "10" gives true. Any test
            // not listed here gives false.
            switch (test)
            {
                case RelationalOperator.LessThan: return number < limit;
                case RelationalOperator.LessThanOrEqualTo: return number <= limit;
                case RelationalOperator.EqualTo: return number == limit;
                case RelationalOperator.NotEqualTo: return number != limit;
                case RelationalOperator.GreaterThanOrEqualTo: return number >= limit;
                case RelationalOperator.GreaterThan: return number > limit;
                default: return false;
            }
        }

        private static bool Compare(string text, RelationalOperator test, string expected)
        {
            switch (test)
            {
                case RelationalOperator.EqualTo:
                    return string.Equals(text, expected, StringComparison.OrdinalIgnoreCase);
                case RelationalOperator.NotEqualTo:
                    return !string.Equals(text, expected, StringComparison.OrdinalIgnoreCase);
                case RelationalOperator.RegEx:
                    // This match is case-sensitive and unanchored, so the pattern "B" matches any
                    // text containing "B".
                    return Regex.IsMatch(text, expected);
                case RelationalOperator.Like:
                    // '*' stands for any run of characters and '?' for one character.
                    var pattern = "^" + Regex.Escape(expected).Replace("\\*", ".*").Replace("\\?", ".") + "$";
                    // Example: Value "P?-*" escapes to P\?-\* and becomes ^P.-.*$, which matches
                    // "p1-north": case is ignored and the whole text must match.
                    return Regex.IsMatch(text, pattern, RegexOptions.IgnoreCase);
                default:
                    return false;
            }
        }

        /// <summary>
        /// When an optional part of the hole (Actual, BestAvailable, Design or the charge list) is
        /// null, the result is null, and IsTriggered then treats the trigger as not holding.
        /// Properties not listed here also give null.
        /// </summary>
        private static object GetValue(HoleProperty property, DesignAdjustmentsHole hole)
        {
            switch (property)
            {
                case HoleProperty.HoleType: return hole.HoleType;
                case HoleProperty.MaterialType: return hole.MaterialType;
                case HoleProperty.Name: return hole.Name;
                case HoleProperty.AmountOfWater: return hole.Actual?.AmountOfWater;
                case HoleProperty.OverdrillLength: return hole.OverdrillLength;
                case HoleProperty.UnderdrillLength: return hole.UnderdrillLength;
#pragma warning disable CS0612
                case HoleProperty.ActualLength: return hole.BestActualLength;
                case HoleProperty.ActualDiameter: return hole.BestActualDiameter;
#pragma warning restore CS0612
                case HoleProperty.Angle: return hole.BestAvailable?.Angle;
                case HoleProperty.Diameter: return hole.BestAvailable?.Diameter;
                case HoleProperty.Length: return hole.BestAvailable?.Length;
                case HoleProperty.NumberOfCharges: return hole.AdjustedDesignCharges?.Count;
                case HoleProperty.WetSides: return hole.Actual?.LengthOfWetSides;
                case HoleProperty.Wet: return hole.Wet;
                case HoleProperty.DesignBreakthrough: return hole.Design?.Breakthrough;
                case HoleProperty.ActualBreakthrough: return hole.Actual?.Breakthrough;
                default: return null;
            }
        }
    }
}
