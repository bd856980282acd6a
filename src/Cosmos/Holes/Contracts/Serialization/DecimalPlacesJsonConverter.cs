using System;
using Newtonsoft.Json;

namespace Cosmos.Holes.Contracts.Serialization
{
    /// <summary>
    /// Json.Net JsonConverter to set the precision for all decimal or double PUT and POST values
    /// Add a new instance of this converter to your JsonConvert when deserializing objects so we can round all decimals to 'decimalPlaces'
    /// </summary>
    public class DecimalPlacesJsonConverter : JsonConverter
    {
        /// <summary>
        /// Places used to round both reads and writes.
        /// </summary>
        private readonly int decimalPlaces;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="decimalPlaces">Number of decimal places to use when rounding (must be >= 0)</param>
        public DecimalPlacesJsonConverter(int decimalPlaces)
        {
            // Math.Round rejects negative digits. Checking here makes the error appear at
            // construction instead of on the first value.
            if (decimalPlaces < 0)
            {
                throw new ArgumentOutOfRangeException("decimalPlaces", "Value must be greater than or equal to zero (0).");
            }

            this.decimalPlaces = decimalPlaces;
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="T:Newtonsoft.Json.JsonConverter" /> can read JSON.
        /// </summary>
        public override bool CanRead
        {
            get { return true; }
        }

        /// <summary>
        /// Determines whether this instance can convert the specified object type.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <returns>true if this instance can convert the specified object type; otherwise, false.</returns>
        public override bool CanConvert(Type objectType)
        {
            // Unwraps a nullable type so that float?, double? and decimal? are handled too.
            if (objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                // handle nullables
                objectType = Nullable.GetUnderlyingType(objectType);
            }

            var typeCode = Type.GetTypeCode(objectType);

            var supportedTypes = new[]
            {
                TypeCode.Single,
                TypeCode.Double,
                TypeCode.Decimal
            };

            return Array.IndexOf(supportedTypes, typeCode) > -1;
        }

        /// <summary>
        /// Reads the JSON representation of the object.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="existingValue">The existing value of object being read.</param>
        /// <param name="serializer">The calling serializer.</param>
        /// <returns>The object value.</returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Only Float tokens are rounded. Integer tokens carry no fraction, and other tokens
            // pass through unchanged.
            if (reader.TokenType == JsonToken.Float)
            {
                if (objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    // handle nullables
                    objectType = Nullable.GetUnderlyingType(objectType);
                }

                // NOTE: You cannot set the Math.Round MidpointRoundingMode to 'AwayFromZero' as columns such as strata require rounding that is 'To Even'.

                var value = Math.Round((double)reader.Value, decimalPlaces);

                switch (Type.GetTypeCode(objectType))
                {
                    case TypeCode.Decimal:
                        // The value is rounded as a double before conversion, so decimal targets
                        // also go through double precision first.
                        return (decimal)value;
                    case TypeCode.Double:
                        return value;
                    case TypeCode.Single:
                        return (float)value;
                }
            }
            else if (reader.TokenType == JsonToken.Integer)
            {
                if (objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    // handle nullables
                    objectType = Nullable.GetUnderlyingType(objectType);
                }

                // Integer tokens are read as long and converted without rounding.
                var value = (long)reader.Value;

                switch (Type.GetTypeCode(objectType))
                {
                    case TypeCode.Decimal:
                        return Convert.ToDecimal(value);
                    case TypeCode.Double:
                        return Convert.ToDouble(value);
                    case TypeCode.Single:
                        return Convert.ToSingle(value);
                }
            }

            // Null and other tokens are returned as the reader gave them.
            return reader.Value;
        }

        /// <summary>
        /// Writes the JSON representation of the object.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="value">The value.</param>
        /// <param name="serializer">The calling serializer.</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Null is written as JSON null.
            if (value == null)
            {
                writer.WriteValue(value);
                return;
            }

            if (value is decimal)
            {
                // Math.Round on decimal also rounds half to even. With 2 places, 2.345m becomes
                // 2.34.
                writer.WriteValue(Math.Round((decimal)value, decimalPlaces));
            }

            if (value is double)
            {
                writer.WriteValue(Math.Round((double)value, decimalPlaces));
            }

            if (value is float)
            {
                // The float is rounded through the double overload and then cast back, so the
                // result can carry float representation noise.
                writer.WriteValue((float)Math.Round((float)value, decimalPlaces));
            }
        }
    }
}
