using System.Linq;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Small null and text checks the blast, logger and WebGen code call on objects and strings.
    /// </summary>
    public static class SPExtensions
    {
        public static bool IsNull(this object value)
        {
            return value == null;
        }

        public static bool IsNotNull(this object value)
        {
            return value != null;
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNotNullOrEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>The number written in hexadecimal digits in the text (for example "1A2B").</summary>
        public static uint FromHexToUInt(this string value)
        {
            return System.Convert.ToUInt32(value, 16);
        }

        /// <summary>True when the value needs no more than maxDigits digits after the decimal point.</summary>
        public static bool HasZeroToMaxFractionDigits(this decimal value, int maxDigits)
        {
            return decimal.Round(value, maxDigits) == value;
        }

        /// <summary>True when the text is a decimal number with no more than places digits after the point.</summary>
        public static bool IsDecimalAndHasMaxDecimalPlacesOf(this string value, int places)
        {
            return decimal.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out decimal d)
                && d.HasZeroToMaxFractionDigits(places);
        }

        /// <summary>True when the text is absent or holds at most maxLength characters.</summary>
        public static bool HasZeroToMaxLength(this string value, int maxLength)
        {
            return value == null || value.Length <= maxLength;
        }

        /// <summary>The text trimmed, then cut to maxLength characters; null stays null.</summary>
        public static string TruncateWithTrim(this string value, int maxLength)
        {
            if (value == null)
                return null;
            string trimmed = value.Trim();
            return trimmed.Length <= maxLength ? trimmed : trimmed.Substring(0, maxLength).Trim();
        }

        public static bool ContainsAny(this string value, params string[] parts)
        {
            return value != null && parts.Any(p => value.Contains(p));
        }
    }
}
