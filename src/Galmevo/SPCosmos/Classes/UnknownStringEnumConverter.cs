/*
 * Deserializes JSON into enum or nullable enum values, mapping any unrecognized string to a member
 * named Unknown when the enum defines one. Null tokens, enums without that member, and non-string
 * tokens are left to the base StringEnumConverter.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Galmevo.SPCosmos.Classes
{
    public class UnknownStringEnumConverter : StringEnumConverter
    {
        private const string UnknownEnumStringValue = "Unknown";

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            // For a Nullable<T> type this yields T, so a nullable enum is handled as its enum.
            var isNullable = Nullable.GetUnderlyingType(objectType) != null;

            var enumType = isNullable ? Nullable.GetUnderlyingType(objectType) : objectType;

            if (!enumType.IsEnum)
            {
                throw new JsonSerializationException("Invalid Type " + enumType.FullName + " was detected.");
            }

            if (reader.TokenType == JsonToken.Null)
            {
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }

            var names = Enum.GetNames(enumType);

            // Only attempt to process the enum if the enum contains the unknown value
            if (!names.Any(x => string.Equals(x, UnknownEnumStringValue, StringComparison.OrdinalIgnoreCase)))
            {
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }

            // If it finds an unknown enum value, it will return the value UnknownEnumValue.
            if (reader.TokenType == JsonToken.String)
            {
                var enumString = reader.Value?.ToString();

                if (string.IsNullOrEmpty(enumString))
                {
                    // An empty string never maps to Unknown.
                    if (isNullable) return null;
                    throw new JsonSerializationException($"Value is null or empty string.");
                }

                // Example: with members Red and Unknown, "RED" matches Red, while "blue" matches
                // nothing and falls back to Unknown.
                var matchedName = names.FirstOrDefault(x => string.Equals(x, enumString, StringComparison.OrdinalIgnoreCase));

                if (matchedName == null) return Enum.Parse(enumType, UnknownEnumStringValue, true);

                return Enum.Parse(enumType, matchedName);
            }

            // Numeric tokens reach the base converter, so integers are not mapped to Unknown here.
            return base.ReadJson(reader, objectType, existingValue, serializer);
        }
    }
}
