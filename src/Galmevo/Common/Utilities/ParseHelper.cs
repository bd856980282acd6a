using System;
using System.Globalization;

namespace Galmevo.Common.Utilities
{
    /// <summary>
    /// Parses text into numbers and flags without throwing; each returns false for text that does
    /// not parse.
    /// </summary>
    public static class ParseHelper
    {
        /// <summary>
        /// Parses in the current culture.
        /// </summary>
        public static bool TryParseInt(string value, out int result)
        {
            return int.TryParse(value, NumberStyles.Integer, NumberFormatInfo.CurrentInfo, out result);
        }

        public static bool TryParseInt(string value, IFormatProvider formatProvider, out int result)
        {
            return int.TryParse(value, NumberStyles.Integer, formatProvider, out result);
        }

        /// <summary>
        /// Accepts "true"/"false" in any case.
        /// </summary>
        public static bool TryParseBool(string value, out bool result)
        {
            return bool.TryParse(value, out result);
        }

        public static bool TryParseDouble(string value, IFormatProvider formatProvider, out double result)
        {
            return double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, formatProvider, out result);
        }

        public static bool TryParseDecimal(string value, IFormatProvider formatProvider, out decimal result)
        {
            return decimal.TryParse(value, NumberStyles.Number, formatProvider, out result);
        }
    }
}
