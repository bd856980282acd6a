/*
 * Reads a HoleMeasurementPost with the normal member mapping, then, for Collar measurements only,
 * rewrites a bracketed three-number Value into compact, rounded form. Null values, values that
 * miss the pattern and values that fail to parse are kept as sent; other properties pass through.
 * CanWrite is false, so writing uses default serialization.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Cosmos.Holes.Contracts.Post;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cosmos.Holes.Contracts.Serialization
{
    public class HoleMeasurementPostJsonConverter : JsonConverter
    {
        /// <summary>
        /// decimal.Round uses round-half-to-even by default: 1.0005 becomes 1.000 and 1.0015
        /// becomes 1.002.
        /// </summary>
        private const int PositionDecimalPlaces = 3;

        public override bool CanRead => true;
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(HoleMeasurementPost);
        }

        // Collar values may arrive in the format "[{x}, {y}, {z}]"; these are
        // normalised and rounded to a fixed number of decimal places.
        private static readonly Regex PositionFormatRegex = new Regex(
            @"^\s*\[\s*(?<x>\-?\d+(\.\d+)?)\s*\,\s*(?<y>\-?\d+(\.\d+)?)\s*\,\s*(?<z>\-?\d+(\.\d+)?)\s*\]\s*$");

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var measurement = new HoleMeasurementPost();
            // Populate fills the instance directly and does not re-enter this class-level
            // converter, so there is no recursion.
            serializer.Populate(JObject.Load(reader).CreateReader(), measurement);

            if (measurement.Property == HoleMeasurementProperty.Collar && measurement.Value != null)
            {
                // Each number allows only an optional minus and an optional fraction; forms like
                // "+1", ".5" or "1e3" fail and leave Value unchanged.
                var match = PositionFormatRegex.Match(measurement.Value);
                // TryParse can still fail, for example on digit runs too large for decimal, which
                // also leaves the value unchanged.
                if (match.Success &&
                    decimal.TryParse(match.Groups["x"].Value, NumberStyles.Number, CultureInfo.InvariantCulture, out var x) &&
                    decimal.TryParse(match.Groups["y"].Value, NumberStyles.Number, CultureInfo.InvariantCulture, out var y) &&
                    decimal.TryParse(match.Groups["z"].Value, NumberStyles.Number, CultureInfo.InvariantCulture, out var z))
                {
                    // Spaces are removed, e.g. "[ 1.23456 , -2 , 3.5 ]" becomes "[1.235,-2,3.5]".
                    // The formatting uses the invariant culture.
                    measurement.Value = FormattableString.Invariant($"[{decimal.Round(x, PositionDecimalPlaces)},{decimal.Round(y, PositionDecimalPlaces)},{decimal.Round(z, PositionDecimalPlaces)}]");
                }
            }

            return measurement;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
