/*
 * Reads typed values out of an XML DOM. Get walks a slash-separated path of child element names.
 * The public name-based getters use it to find a child, return a default or throw FormatException
 * when the child is missing, and pass a found element to a single-element overload. That overload
 * checks a type attribute such as Integer, Float, ScaledInteger, String, Structure or Vector
 * before parsing the inner text. The private getters skip the type check, log a warning through
 * LogFile and return the default when an element is missing. RootNamespace is a static property
 * shared by every caller.
 */
using Calnoza.Utils.IO;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Galmevo.EVLibrary.FileImport3D
{
    internal class XmlHelpers
    {

        private static string _RootNamespace;

        public static string RootNamespace
        {
            get { return XmlHelpers._RootNamespace; }
            set { XmlHelpers._RootNamespace = value; }
        }

        /// <summary>
        /// Splits the name at the first slash and recurses, so "a/b/c" first finds child a and then
        /// looks up "b/c" under it. Each step takes the first direct child element with that name,
        /// and a missing step or a null element gives null.
        /// </summary>
        public static XmlElement Get(XmlElement element, string name)
        {
            if (name.Contains("/"))
            {
                string[] path = name.Split(new char[] { '/' }, 2);
                XmlElement child = Get(element, path[0]);
                if (child == null)
                {
                    return null;
                }
                return Get(child, path[1]);
            }
            if (element == null)
            {
                return null;
            }

            return element[name];
        }

        /// <summary>
        /// Unlike the path overload, this searches descendants at any depth in document order and
        /// returns the one at the zero-based position. A position at or beyond the count gives
        /// null, and the name is a plain tag name with no slash handling.
        /// </summary>
        public static XmlElement Get(XmlElement element, string name, int position)
        {
            if (element == null)
            {
                return null;
            }
            XmlNodeList nodes = element.GetElementsByTagName(name);
            if (position < nodes.Count)
            {
                return nodes[position] as XmlElement;
            }
            return null;
        }

        private static string GetValue(XmlElement element, string name)
        {
            XmlElement child = Get(element, name);
            if (child == null)
            {
                return null;
            }
            return child.InnerText;
        }

        /// <summary>
        /// Parses with the invariant culture, so "1.5" reads as 1.5 on any machine; text that does
        /// not parse throws.
        /// </summary>
        private static double GetDouble(XmlElement element, string name, double defaultValue)
        {
            XmlElement child = Get(element, name);
            if (child == null)
            {
                LogFile.Add(LogLevel.Warning, "Element " + name + " not found");
                return defaultValue;
            }
            return double.Parse(child.InnerText, CultureInfo.InvariantCulture);
        }

        private static int GetInt(XmlElement element, string name, int defaultValue)
        {
            XmlElement child = Get(element, name);
            if (child == null)
            {
                LogFile.Add(LogLevel.Warning, "Element " + name + " not found");
                return defaultValue;
            }
            // Unlike GetDouble, this parses with the current culture.
            return int.Parse(child.InnerText);
        }

        private static bool GetBoolean(XmlElement element, string name, bool defaultValue)
        {
            XmlElement child = Get(element, name);
            if (child == null)
            {
                LogFile.Add(LogLevel.Warning, "Element " + name + " not found");
                return defaultValue;
            }
            // Accepts "1" or "true" in any letter case. Any other text, including "0" or "yes",
            // gives false, and only a missing element yields the default.
            return child.InnerText == "1" || child.InnerText.ToLower() == "true";
        }

        private static DateTime GetDate(XmlElement element, string name, DateTime defaultValue)
        {
            XmlElement child = Get(element, name);
            if (child == null)
            {
                LogFile.Add(LogLevel.Warning, "Element " + name + " not found");
                return defaultValue;
            }
            // RoundtripKind keeps the kind the text implies: a trailing Z gives a UTC value and
            // text with no offset gives an unspecified kind.
            return DateTime.Parse(child.InnerText, null, DateTimeStyles.RoundtripKind);
        }

        // Connection Data methods

        public static string GetAttribute(XmlElement element, string attributeName, bool mandatory, string defaultValue)
        {
            // The static type of defaultValue chooses which of these overloads runs and so how the
            // text is parsed. Each one throws when a mandatory attribute is missing and otherwise
            // returns the default.
            XmlAttribute attr = element.Attributes[attributeName];
            if (attr == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + attributeName);
                }
                return defaultValue;
            }
            return element.Attributes[attributeName].Value;
        }

        public static double GetAttribute(XmlElement element, string attributeName, bool mandatory, double defaultValue)
        {
            XmlAttribute attr = element.Attributes[attributeName];
            if (attr == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + attributeName);
                }
                return defaultValue;
            }
            // Invariant culture, so "3.25" parses the same on every machine.
            return double.Parse(element.Attributes[attributeName].Value, CultureInfo.InvariantCulture);
        }

        public static long GetAttribute(XmlElement element, string attributeName, bool mandatory, long defaultValue)
        {
            XmlAttribute attr = element.Attributes[attributeName];
            if (attr == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + attributeName);
                }
                return defaultValue;
            }
            return long.Parse(element.Attributes[attributeName].Value, CultureInfo.InvariantCulture);
        }

        public static ulong GetAttribute(XmlElement element, string attributeName, bool mandatory, ulong defaultValue)
        {
            XmlAttribute attr = element.Attributes[attributeName];
            if (attr == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + attributeName);
                }
                return defaultValue;
            }
            return ulong.Parse(element.Attributes[attributeName].Value, CultureInfo.InvariantCulture);
        }


        // Data Element Methods

        public static bool GetBool(XmlElement element, string name, bool mandatory, bool defaultValue)
        {
            // The name-based getters below mostly follow this shape: resolve a possibly
            // slash-separated name with Get, handle a missing child, then delegate to the
            // single-element overload. GetVector instead returns null.
            XmlElement child = Get(element, name);
            if (child == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + name);
                }
                return defaultValue;
            }
            return GetBool(child);
        }

        /// <summary>
        /// Requires type="Integer", and a missing type attribute throws because GetAttribute is
        /// called as mandatory. Empty text is false, and otherwise only the value 1 is true, so "2"
        /// gives false. int.Parse's default style allows surrounding white space, so the "0" plus
        /// newline case above parses to 0.
        /// </summary>
        public static bool GetBool(XmlElement el)
        {
            // Note that malformed files have:
            // <nameSpace:xxx type="Integer">0
            // </nameSpace:xxx>
            //ID there are newline etc.
            string dataType = GetAttribute(el, "type", true, "");
            if (dataType != "Integer")
            {
                throw new FormatException("Incorrect data type: " + dataType);
            }
            if (string.IsNullOrEmpty(el.InnerText))
            {
                return false;
            }
            return int.Parse(el.InnerText) == 1;
        }

        /// <summary>
        /// Reads a signed Int32 and casts it. Outside a checked context -1 becomes 4294967295, and
        /// text above int.MaxValue fails to parse.
        /// </summary>
        public static uint GetUInt32(XmlElement element, string name, bool mandatory, int defaultValue)
        {
            return (uint)GetInt32(element, name, mandatory, defaultValue);
        }

        public static uint GetUInt32(XmlElement element, string name, bool mandatory, ushort defaultValue)
        {
            return (uint)GetInt32(element, name, mandatory, (int)defaultValue);
        }

        public static int GetInt32(XmlElement element, string name, bool mandatory, int defaultValue)
        {
            XmlElement child = Get(element, name);
            if (child == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + name);
                }
                return defaultValue;
            }
            return GetInt32(child);
        }

        /// <summary>
        /// Same type rule as GetBool. Empty text gives 0 rather than the caller's default, since
        /// the default applies only when the element is missing.
        /// </summary>
        public static int GetInt32(XmlElement el)
        {
            // Note that malformed files have:
            // <nameSpace:xxx type="Integer">0
            // </nameSpace:xxx>
            // ID there are newline etc.
            string dataType = GetAttribute(el, "type", true, "");
            if (dataType != "Integer")
            {
                throw new FormatException("Incorrect data type: " + dataType);
            }
            if (string.IsNullOrEmpty(el.InnerText))
            {
                return 0;
            }
            return int.Parse(el.InnerText, CultureInfo.InvariantCulture);
        }

        public static long GetInt64(XmlElement element, string name, bool mandatory, long defaultValue)
        {
            XmlElement child = Get(element, name);
            if (child == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + name);
                }
                return defaultValue;
            }
            return GetInt64(child);
        }

        /// <summary>
        /// The 64-bit counterpart of GetInt32, with the same type and empty-text rules.
        /// </summary>
        public static long GetInt64(XmlElement el)
        {
            // Note that malformed files have:
            // <nameSpace:xxx type="Integer">0
            // </nameSpace:xxx>
            // ID there are newline etc.
            string dataType = GetAttribute(el, "type", true, "");
            if (dataType != "Integer")
            {
                throw new FormatException("Incorrect data type: " + dataType);
            }
            if (string.IsNullOrEmpty(el.InnerText))
            {
                return 0;
            }
            return long.Parse(el.InnerText, CultureInfo.InvariantCulture);
        }

        public static double GetFloat(XmlElement element, string name, bool mandatory, double defaultValue)
        {
            XmlElement child = Get(element, name);
            if (child == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + name);
                }
                return defaultValue;
            }
            return GetFloat(child);
        }

        /// <summary>
        /// Requires type="Float", so an element typed Integer that holds "3" throws;
        /// GetUnknownFloat accepts either type.
        /// </summary>
        public static double GetFloat(XmlElement el)
        {
            string dataType = GetAttribute(el, "type", true, "");
            if (dataType != "Float")
            {
                throw new FormatException("Incorrect data type: " + dataType);
            }
            if (string.IsNullOrEmpty(el.InnerText))
            {
                return 0;
            }
            return double.Parse(el.InnerText, CultureInfo.InvariantCulture);
        }

        public static double GetUnknownFloat(XmlElement element, string name, bool mandatory, double defaultValue)
        {
            XmlElement child = Get(element, name);
            if (child == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + name);
                }
                return defaultValue;
            }
            return GetUnknownFloat(child);
        }

        /// <summary>
        /// Accepts three type values and returns each as a double. For ScaledInteger it returns the
        /// Value of ScaledInteger.CreateFromXml. Integer and Float are parsed from the text, with
        /// empty text giving 0. Any other type, or a missing type attribute, throws
        /// FormatException.
        /// </summary>
        public static double GetUnknownFloat(XmlElement el)
        {
            string dataType = GetAttribute(el, "type", true, "");
            if (dataType == "ScaledInteger")
            {
                return ScaledInteger.CreateFromXml(el).Value;
            }
            if (dataType == "Integer")
            {
                if (string.IsNullOrEmpty(el.InnerText))
                {
                    return 0;
                }
                return int.Parse(el.InnerText, CultureInfo.InvariantCulture);
            }
            if (dataType == "Float")
            {
                if (string.IsNullOrEmpty(el.InnerText))
                {
                    return 0;
                }
                return double.Parse(el.InnerText, CultureInfo.InvariantCulture);
            }
            throw new FormatException("Incorrect data type: " + dataType);
        }


        public static string GetString(XmlElement element, string name, bool mandatory, string defaultValue)
        {
            XmlElement child = Get(element, name);
            if (child == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + name);
                }
                return defaultValue;
            }
            return GetString(child);
        }

        /// <summary>
        /// Returns the text unchanged, white space included; an empty element gives "" rather than
        /// the default.
        /// </summary>
        public static string GetString(XmlElement el)
        {
            string dataType = GetAttribute(el, "type", true, "");
            if (dataType != "String")
            {
                throw new FormatException("Invalid data type: " + dataType);
            }
            return el.InnerText;
        }

        public static DateTime GetDateTime(XmlElement element, string name, bool mandatory, DateTime defaultValue)
        {
            XmlElement child = Get(element, name);
            if (child == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + name);
                }
                return defaultValue;
            }
            return GetDateTime(child);
        }


        /// <summary>
        /// Requires a Structure element with the mandatory children dateTimeValue, typed Float, and
        /// isAtomicClockReferenced, typed Integer; either one missing or mistyped throws
        /// FormatException. Reading the second child enforces those rules, but its value does not
        /// change the result. The result counts dateTimeValue seconds from the epoch below, so
        /// 86400 gives midnight one day after it.
        /// </summary>
        public static DateTime GetDateTime(XmlElement el)
        {
            string dataType = GetAttribute(el, "type", true, "");
            if (dataType != "Structure")
            {
                throw new FormatException("Invalid data type: " + dataType);
            }
            double dateTimeValue = GetFloat(el, "dateTimeValue", true, 0);
            int isAtomicClockReferenced = GetInt32(el, "isAtomicClockReferenced", true, 0);
            // Only support UTC times at present:

            // 	the GPS epoch as measured in UTC (0000 hours, 6 January 1980) 
            DateTime epoch = new DateTime(1980, 1, 6);
            return epoch.AddSeconds(dateTimeValue);
        }

        public static List<string> GetVector(XmlElement element, string name)
        {
            XmlElement child = Get(element, name);
            if (child == null)
            {
                return null;
            }
            return GetVector(child);
        }

        /// <summary>
        /// Collects the InnerText of every child node in document order, text and comment nodes
        /// included, and an element with no children gives an empty list. The name-based overload
        /// has no mandatory flag and returns null for a missing child, so callers must tell null
        /// from empty.
        /// </summary>
        public static List<string> GetVector(XmlElement el)
        {
            string dataType = GetAttribute(el, "type", true, "");
            if (dataType != "Vector")
            {
                throw new FormatException("Invalid data type: " + dataType);
            }
            List<string> items = new List<string>();
            foreach (XmlNode child in el.ChildNodes)
            {
                items.Add(child.InnerText);
            }
            return items;
        }

        /// <summary>
        /// Checks only direct children and does not split on slashes the way Get does, so "a/b"
        /// never matches. A null element gives false.
        /// </summary>
        public static bool HasChild(XmlElement element, string name)
        {
            return element != null && element[name] != null;
        }


        /// <summary>
        /// Returns descendants at any depth with the tag name, not only direct children; a null
        /// element throws NullReferenceException.
        /// </summary>
        public static XmlNodeList GetList(XmlElement element, string name)
        {
            XmlNodeList list = element.GetElementsByTagName(name);
            return list;
        }
    }
}
