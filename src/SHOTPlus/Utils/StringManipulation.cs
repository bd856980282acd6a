using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SHOTPlus.Utils
{
    public static class StringManipulation
    {
        public static string GetFormNameForDisplay(this Form form)
        {
            string result = null;

            if (form != null)
            {
                result = form.Name;

                // remove the leading frm
                if (result.Length > 3 && result.StartsWith("frm", StringComparison.OrdinalIgnoreCase))
                    result = result.Substring(3);

                result = GetItemNameForDisplay(result);
            }

            return result;
        }

        /// <summary>Parses the name of the item, capitalising the first character then splittting into separate words 
        /// every time there is a capital character not preceeded by another capital character or there is an underscore.. </summary>
        /// <remarks>
        /// ABC = ABC
        /// ABCDef = ABC Def
        /// aBCDef = ABC Def
        /// CD_EFGHij = CD EFG Hij
        /// CDEFGHij = CDEFG Hij 
        /// 
        /// Character Type Prefix, i.e. left character is lower case, right character is upper case, or right character is a number.
        /// Or the previous character is an upper case, the current character is an upper case, and the next character is a lower case.
        /// </remarks>
        public static string GetItemNameForDisplay(string name)
        {
            // trim the entire string first
            name = name?.Trim();

            if (!string.IsNullOrEmpty(name))
            {
                // capitalise the first character
                // this is done before the insertion of characters (below) so that
                // said inserted characters aren't themselves capitalised
                if (name.Length >= 1)
                    name = char.ToUpper(name[0]) + name.Substring(1);

                // Appends a space after a lower case letter before a capital or digit, after a
                // capital that starts a new capitalised word, and after a digit before a
                // non-digit; an underscore is replaced by a space. For example, CD_EFGHij becomes
                // "CD EFG Hij".
                name = Regex.Replace(name, "([a-z](?=[A-Z]|[0-9])|[A-Z](?=[A-Z][a-z]|[0-9])|[0-9](?=[^0-9]))|_", "$1 ");
            }

            return name;
        }

        public static string IntToGb(long value, int decimalPlaces = 1)
        {
            string[] suffixes = new string[] { "bytes", "kb", "Mb", "Gb", "Tb", "Pb", "Eb", "Zb", "Yb" };

            if (decimalPlaces < 0)
                throw new ArgumentOutOfRangeException("decimalPlaces");

            // A negative value is formatted as its magnitude with a leading minus; long.MinValue
            // cannot be negated and overflows here.
            if (value < 0)
                return "-" + IntToGb(-value, decimalPlaces);

            // Zero is handled before the logarithm, since Math.Log of zero is negative infinity.
            if (value == 0)
                return string.Format("{0:n" + decimalPlaces + "} bytes", 0);

            int order = (int)Math.Log(value, 1024);
            // Divides by 1024^order using a bit shift; for 1536 bytes, order is 1 and the value
            // becomes 1.5, shown as "1.5 kb".
            decimal adjustedValue = (decimal)value / (1L << (order * 10));

            // Values that would round to 1000 or more step up one unit, so 1,023,900 bytes shows
            // as "1.0 Mb" rather than "999.9 kb".
            if (Math.Round(adjustedValue, decimalPlaces) >= 1000)
            {
                order += 1;
                adjustedValue /= 1024;
            }

            return string.Format("{0:n" + decimalPlaces + "} {1}", adjustedValue, suffixes[order]);
        }
    }
}
