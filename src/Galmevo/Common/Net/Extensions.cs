using System;
using System.Globalization;
using System.Text;

namespace Galmevo.Common.Net
{
    /// <summary>
    /// Http request parameter encoder.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Encodes both the key and value of a http url query parameter.
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static UriBuilder Add(this UriBuilder builder, string key, object value)
        {
            // Convert.ToString turns a null object into an empty string, so the parameter ends up
            // as "key=".
            return builder.Add(key, Convert.ToString(value));
        }

        /// <summary>
        /// Encodes both the key and value of a http url query parameter.
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="key"></param>
        /// <param name="format"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public static UriBuilder Add(this UriBuilder builder, string key, string format, params object[] args)
        {
            // The value is formatted with the current culture.
            return builder.Add(key, string.Format(format, args));
        }

        /// <summary>
        /// Encodes both the key and value of a http url query parameter.
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static UriBuilder Add(this UriBuilder builder, string key, string value)
        {
            if (string.IsNullOrEmpty(builder.Query))
            {
                builder.Query = key + '=' + Encode(value);
            }
            else
            {
                // The Query getter returns a leading '?' and the setter adds one, so it is
                // stripped first to avoid "??". For example, "?a=1" becomes "a=1&b=2".
                builder.Query = builder.Query.Substring(1) + '&' + key + '=' + Encode(value);
            }
            return builder;
        }

        /// <summary>
        /// Encodes a whole string using http url specific escaping.
        /// </summary>
        /// <param name="value">String to encode.</param>
        /// <returns>The encoded string.</returns>
        private static string Encode(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            StringBuilder result = new StringBuilder();

            foreach (var c in value)
            {
                result.Append(Encode(c));
            }

            return result.ToString();
        }

        /// <summary>
        /// Encodes a character using http url specific escaping.
        /// </summary>
        /// <param name="c">Character to encode.</param>
        /// <returns>The encoded character.</returns>
        /// <remarks>See http://www.ietf.org/rfc/rfc1738.txt and http://www.ietf.org/rfc/rfc2396.txt.</remarks>
        private static string Encode(char c)
        {
            // ASCII letters, digits and !()*-._ pass through unchanged.
            if ('0' <= c && c <= '9' || 'A' <= c && c <= 'Z' || 'a' <= c && c <= 'z' || '!' == c || '(' == c || ')' == c || '*' == c || '-' == c || '.' == c || '_' == c)
            {
                return c.ToString(CultureInfo.InvariantCulture);
            }
            else if (' ' == c)
            {
                // A space becomes '+', as in form encoding, not %20.
                return "+";
            }
            else if (c < 128)
            {
                // Other ASCII characters become one %XX escape, for example '&' becomes %26.
                return string.Format("%{0:X2}", (int)(c & 127));
            }
            else if (c < 2048)
            {
                // This is a two-byte UTF-8 sequence. For example, 'é' (0xE9) gives 0xC0+3 and
                // 0x80+0x29, which is %C3%A9.
                return string.Format("%{0:X2}%{1:X2}", 192 + ((int)(c >> 6) & 63), 128 + (int)(c & 63));
            }
            else if (0xD800 <= c && c <= 0xDFFF)
            {
                // Each surrogate half becomes the UTF-8 form of U+FFFD, so one character outside
                // the BMP turns into two of these escapes.
                return "%EF%BF%BD";
            }
            else
            {
                // This is a three-byte UTF-8 sequence. For example, '€' (U+20AC) gives %E2%82%AC.
                return string.Format("%{0:X2}%{1:X2}%{2:X2}", 224 + (int)(c >> 12), 128 + ((int)(c >> 6) & 63), 128 + (int)(c & 63));
            }
        }

    } // class
} // namespace
