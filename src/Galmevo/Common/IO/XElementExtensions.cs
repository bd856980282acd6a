/*
 * Reads typed values from XML attributes and child elements, and most readers turn a missing or
 * unparseable value into an InvalidFileFormatException that names the element and the attribute or
 * child. Every attribute reader goes through StringAttribute and every element reader through
 * StringElement, then parses that string, with invariant culture where the parser takes one.
 * Element readers come in two forms: the required form throws when the child is missing, while the
 * overloads taking a default return that default for a missing or self-closing child and still
 * throw for text that does not parse. Guid and enum parsing go through the two private try-helpers
 * at the end.
 */
using System;
using System.Xml.Linq;
using System.Globalization;
using System.ComponentModel;

namespace Galmevo.Common.IO
{
    public static class XElementExtensions
    {
        /// <summary>
        /// Returns the raw text, which may be empty; only a missing attribute is an error.
        /// </summary>
        public static string StringAttribute(this XElement element, XName name)
        {
            var attribute = element.Attribute(name);
            if (attribute == null)
            {
                // The message names the element, then the attribute, e.g. "'item' is missing 'id'
                // attribute."
                throw new InvalidFileFormatException(String.Format("'{0}' is missing '{1}' attribute.", element.Name, name));
            }
            return attribute.Value;
        }

        public static Guid GuidAttribute(this XElement element, XName name)
        {
            Guid result;
            // A missing attribute throws from StringAttribute before parsing; text that new Guid
            // rejects throws here instead.
            if (!GuidTryParse(element.StringAttribute(name), out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} attribute is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static bool BoolAttribute(this XElement element, XName name)
        {
            bool result;
            // Boolean.TryParse accepts only "true" or "false" in any letter case, so "1" or "yes"
            // throws.
            if (!Boolean.TryParse(element.StringAttribute(name), out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} attribute is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static T EnumAttribute<T>(this XElement element, XName name) where T : struct
        {
            // The struct constraint still admits non-enum types such as int, so this runtime check
            // rejects them.
            if (!typeof(T).IsEnum)
            { throw new ArgumentException("Method can only be called with generic parameter of type Enum."); }

            T result;
            // Enum.Parse is case-sensitive here and also accepts a numeric string, even one
            // matching no named member.
            if (!EnumTryParse<T>(element.StringAttribute(name), out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} attribute is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static int IntAttribute(this XElement element, XName name)
        {
            int result;
            // NumberStyles.Number with invariant culture allows a sign, surrounding spaces and
            // thousands separators, so "1,000" gives 1000; IntElement uses Float, which rejects
            // that text.
            if (!Int32.TryParse(element.StringAttribute(name), NumberStyles.Number, CultureInfo.InvariantCulture, out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} attribute is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static double DoubleAttribute(this XElement element, XName name)
        {
            double result;
            // Float with invariant culture needs "." as the decimal point, so "1.5" parses and
            // "1,5" throws.
            if (!Double.TryParse(element.StringAttribute(name), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} attribute is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static float FloatAttribute(this XElement element, XName name)
        {
            float result;
            if (!Single.TryParse(element.StringAttribute(name), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} attribute is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static Decimal DecimalAttribute(this XElement element, XName name)
        {
            Decimal result;
            if (!Decimal.TryParse(element.StringAttribute(name), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} attribute is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static DateTime DateTimeAttribute(this XElement element, XName name)
        {
            DateTime result;
            // Parsed with invariant culture rather than the current one, so the same text reads
            // the same whatever the machine's culture.
            if (!DateTime.TryParse(element.StringAttribute(name), CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} attribute is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        /// <summary>
        /// Uses the type's TypeConverter for types without a dedicated reader; conversion errors
        /// propagate as the converter throws them rather than as InvalidFileFormatException.
        /// </summary>
        public static T TypeConvertibleAttribute<T>(this XElement element, string name)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof (T));
            if (converter == null)
            { throw new ArgumentException("Specified type does not have a type converter"); }

            T result;
            var attributeValue = element.StringAttribute(name);
            // The cast assumes the converter returns a T; ConvertFromString without a culture
            // argument uses the current culture for culture-aware converters.
            result = (T)converter.ConvertFromString(attributeValue);

            return result;
        }

        public static string StringElement(this XElement element, XName name)
        {
            return StringElement(element, name, false);
        }

        /// <summary>
        /// A missing child throws unless optional, in which case null is returned; a present child
        /// gives its Value, which is all its descendant text joined.
        /// </summary>
        public static string StringElement(this XElement element, XName name, bool optional)
        {
            var child = element.Element(name);
            if (child == null)
            {
                if (!optional)
                {
                    throw new InvalidFileFormatException(String.Format("'{0}' is missing '{1}' element.", element.Name, name));
                }
                else
                {
                    return null;
                }
            }
            // IsEmpty is true only for a self-closing child, so <a/> gives null while <a></a>
            // gives an empty string.
            if (child.IsEmpty)
            {
                return null;
            }
            return child.Value;
        }

        public static Guid GuidElement(this XElement element, XName name)
        {
            Guid result;
            // An empty or self-closing child yields null, which new Guid rejects, so it throws as
            // invalid rather than as missing.
            if (!GuidTryParse(element.StringElement(name), out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} element is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static bool BoolElement(this XElement element, XName name)
        {
            bool result;
            // A missing child throws from StringElement as missing; a self-closing one returns
            // null, which TryParse rejects, so it throws as invalid.
            if (!Boolean.TryParse(element.StringElement(name), out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} element is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static bool? BoolElement(this XElement element, XName name, bool? defaultValue)
        {
            // Optional read: a missing or self-closing child returns defaultValue, while present
            // text must parse.
            var strResult = element.StringElement(name, true);
            if (strResult == null)
            {
                return defaultValue;
            }
            bool result;
            if (!Boolean.TryParse(strResult, out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} element is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static int IntElement(this XElement element, XName name)
        {
            int result;
            // Float with invariant culture lets an integer be written as "1e3" (1000) but not with
            // thousands separators, unlike IntAttribute.
            if (!Int32.TryParse(element.StringElement(name), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} element is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static int? IntElement(this XElement element, XName name, int? defaultValue)
        {
            var strResult = element.StringElement(name, true);
            if (strResult == null)
            {
                return defaultValue;
            }
            int result;
            if (!Int32.TryParse(strResult, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} element is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static double DoubleElement(this XElement element, XName name)
        {
            double result;
            if (!Double.TryParse(element.StringElement(name), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} element is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        /// <summary>
        /// Same default-on-missing rule as the other nullable readers; a child holding only
        /// whitespace is present, so its text must parse and throws here.
        /// </summary>
        public static double? DoubleElement(this XElement element, XName name, double? defaultValue)
        {
            var strResult = element.StringElement(name, true);
            if (strResult == null)
            {
                return defaultValue;
            }
            double result;
            if (!Double.TryParse(strResult, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} element is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static float FloatElement(this XElement element, XName name)
        {
            float result;
            // Single holds about seven significant digits, so a long value in the text is rounded
            // rather than rejected.
            if (!Single.TryParse(element.StringElement(name), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} element is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static float? FloatElement(this XElement element, XName name, float? defaultValue)
        {
            var strResult = element.StringElement(name, true);
            if (strResult == null)
            {
                return defaultValue;
            }
            float result;
            if (!Single.TryParse(strResult, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} element is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static Decimal DecimalElement(this XElement element, XName name)
        {
            var result = new decimal();
            // Decimal keeps the written digits exactly, so "0.1" stays 0.1 rather than becoming
            // the nearest binary fraction as with double.
            if (!Decimal.TryParse(element.StringElement(name), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} attribute is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static decimal? DecimalElement(this XElement element, XName name, decimal? defaultValue)
        {
            var strResult = element.StringElement(name, true);
            if (strResult == null)
            {
                return defaultValue;
            }
            decimal result;
            if (!Decimal.TryParse(strResult, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} attribute is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static DateTime DateTimeElement(this XElement element, XName name)
        {
            DateTime result;
            // Required form: a missing child throws as missing, and a self-closing one as invalid,
            // since null does not parse.
            if (!DateTime.TryParse(element.StringElement(name), CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} element is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static DateTime? DateTimeElement(this XElement element, XName name, DateTime? defaultValue)
        {
            var strResult = element.StringElement(name, true);
            if (strResult == null)
            {
                return defaultValue;
            }
            DateTime result;
            if (!DateTime.TryParse(strResult, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} element is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        public static T EnumElement<T>(this XElement element, XName name) where T : struct
        {
            if (!typeof(T).IsEnum)
            { throw new ArgumentException("Method can only be called with generic parameter of type Enum."); }

            T result;
            // StringElement returns null for a self-closing child; Enum.Parse throws on null, so
            // that case also ends here as invalid.
            if (!EnumTryParse<T>(element.StringElement(name), out result))
            {
                throw new InvalidFileFormatException(String.Format("{1} attribute is invalid on '{0}'.", element.Name, name));
            }
            return result;
        }

        #region Utility Functions

        /// <summary>
        /// Turns the Guid constructor's exception into a false result with Guid.Empty, so callers
        /// can branch instead of catching.
        /// </summary>
        private static bool GuidTryParse(string input, out Guid result)
        {
            try
            {
                result = new Guid(input);
                return true;
            }
            catch (Exception)
            {
                result = Guid.Empty;
                return false;
            }
        }

        /// <summary>
        /// Any Enum.Parse failure, whether an unknown name or null input, gives false and
        /// default(TEnum), which callers treat as invalid.
        /// </summary>
        private static bool EnumTryParse<TEnum>(string value, out TEnum result) where TEnum : struct
        {
            try
            {
                result = (TEnum)Enum.Parse(typeof(TEnum), value);
                return true;
            }
            catch (Exception)
            {
                result = default(TEnum);
                return false;
            }
        }

        #endregion
    }
}
