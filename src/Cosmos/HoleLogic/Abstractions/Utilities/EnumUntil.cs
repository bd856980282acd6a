/*
 * Finds an enum member by name, ignoring case, and returns the given default when the name is
 * blank or matches no member.
 */
using System;
using System.Linq;

namespace Cosmos.HoleLogic.Abstractions.Utilities
{
    public static class EnumUntil
    {
        public static TEnum GetEnumByNameOrDefault<TEnum>(string enumNameToSearch, TEnum defaultValue)
            where TEnum : Enum
        {
            var enumName = GetEnumName(typeof(TEnum), enumNameToSearch);

            return enumName == null ? defaultValue : (TEnum)Enum.Parse(typeof(TEnum), enumName);
        }


        private static string GetEnumName(Type enumType, string enumNameToSearch)
        {
            // Null, empty or whitespace-only input gives null, so the caller returns the default
            // value.
            if (string.IsNullOrWhiteSpace(enumNameToSearch))
            {
                return null;
            }

            // Only a declared name found here reaches Enum.Parse, so any other text gives the
            // default.
            return Enum.GetNames(enumType).FirstOrDefault(x => string.Equals(x, enumNameToSearch, StringComparison.OrdinalIgnoreCase));
        }
    }
}
