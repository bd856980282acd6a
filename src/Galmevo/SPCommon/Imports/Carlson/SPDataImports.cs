using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using Calnoza;
using Calnoza.Utils;

namespace Galmevo.SPCommon.Imports.Carlson
{
    /// <summary>
    /// Pairs a blast design hole with an imported survey hole. Instances sort by the design hole's
    /// ID using a logical string comparison, so "2" comes before "10" rather than after it as a
    /// plain ordinal sort would place it.
    /// </summary>
    public class CarlsonConnections : IComparable
    {
        public SPHole _Hole;
        public CarlsonHole _Data;

        public CarlsonConnections(SPHole hole, CarlsonHole data)
        {
            _Hole = hole;
            _Data = data;
        }

        public override string ToString()
        {
            return _Hole.HoleID + " <-> " + _Data._Definition.name.ToString();
        }

        /// <summary>
        /// Throws InvalidCastException if obj is not a CarlsonConnections, and a null obj fails
        /// when its hole is read. Only the design hole ID takes part, so two pairings on the same
        /// hole compare as equal whatever survey hole they hold.
        /// </summary>
        public int CompareTo(object obj)
        {
            CarlsonConnections theOther = (CarlsonConnections)obj;
            return StringLogicalComparer.Compare(_Hole.HoleID, theOther._Hole.HoleID);
        }
    }

    /// <summary>
    /// XML helper class, used in several data export classes.
    /// </summary>
    internal class XmlHelpers
    {
        /// <summary>
        /// Process-wide static state shared by every user of these helpers. None of the methods
        /// shown read it, so setting it does not change how elements are looked up by name.
        /// </summary>
        private static string _RootNamespace;

        /// <summary>
        /// Root namespace of XML elements.
        /// </summary>
        public static string RootNamespace
        {
            set { _RootNamespace = value; }
            get { return _RootNamespace; }
        }

        ///<summary>
        /// Get XML element from parent XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="name">Name of element to get from parent element.</param>
        ///<return>XML element with name, "name" from "element".</return>
        public static XmlElement Get(XmlElement element, string name)
        {
            // A name such as "a/b/c" is split only at the first slash, giving "a" and "b/c". The
            // remainder is resolved recursively one level at a time, and null is returned as soon
            // as any step is missing.
            if (name.Contains("/"))
            {
                string[] names = name.Split(new char[] { '/' }, 2);
                XmlElement parent = Get(element, names[0]);
                if (parent == null)
                {
                    return null;
                }
                return Get(parent, names[1]);
            }
            // The null check follows the path branch so that a missing intermediate parent in a
            // path, or a null root, yields null rather than an exception.
            if (element == null)
            {
                return null;
            }
            // The indexer returns only the first direct child with this name, or null when there
            // is none.
            return element[name];
        }

        ///<summary>
        /// Get XML element from parent XML element at position.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="name">Name of element to get from parent element.</param>
        ///<return>XML element with name, "name" from "element" at "position".</return>
        public static XmlElement Get(XmlElement element, string name, int position)
        {
            if (element == null)
            {
                return null;
            }

            // GetElementsByTagName searches every descendant in document order, not only direct
            // children. This differs from the single-name overload, which looks at direct children
            // only.
            var nl = element.GetElementsByTagName(name);
            // A negative position is not rejected here and reaches the node list indexer
            // unchecked.
            if (position < nl.Count)
            {
                return (XmlElement)nl[position];
            }
            return null;
        }

        ///<summary>
        /// Get inner text of XML element from parent XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="name">Name of element to get from parent element.</param>
        ///<return>Inner text of XML element with name, "name" from "element".</return>
        private static string GetValue(XmlElement element, string name)
        {
            XmlElement e = Get(element, name);
            if (e == null)
            {
                return null;
            }
            return e.InnerText;
        }

        ///<summary>
        /// Get double value XML element from parent XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="name">Name of element to get from parent element.</param>
        ///<param name="defaultValue">Default value in case element is not found.</param>
        ///<return>double value XML element with name, "name" from "element".</return>
        private static double GetDouble(XmlElement element, string name, double defaultValue)
        {
            XmlElement e = Get(element, name);
            if (e != null)
            {
                // Invariant culture makes "1.5" parse the same on every machine locale. Text that
                // is present but empty or not numeric throws FormatException instead of returning
                // the default.
                return double.Parse(e.InnerText, CultureInfo.InvariantCulture);
            }
            return defaultValue;
        }

        ///<summary>
        /// Get int value XML element from parent XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="name">Name of element to get from parent element.</param>
        ///<param name="defaultValue">Default value in case element is not found.</param>
        ///<return>int value XML element with name, "name" from "element".</return>
        private static int GetInt(XmlElement element, string name, int defaultValue)
        {
            XmlElement e = Get(element, name);
            if (e != null)
            {
                // Unlike the other numeric readers, this parse uses the current culture.
                return int.Parse(e.InnerText);
            }
            return defaultValue;
        }

        ///<summary>
        /// Get bool value XML element from parent XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="name">Name of element to get from parent element.</param>
        ///<param name="defaultValue">Default value in case element is not found.</param>
        ///<return>bool value XML element with name, "name" from "element".</return>
        private static bool GetBoolean(XmlElement element, string name, bool defaultValue)
        {
            XmlElement e = Get(element, name);
            if (e != null)
            {
                // Only "1" or "true" in any letter case count as true. Any other text, including
                // "yes", reads as false rather than as the default.
                return e.InnerText == "1" || e.InnerText.ToLower() == "true";
            }
            return defaultValue;
        }

        ///<summary>
        /// Get DateTime value XML element from parent XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="name">Name of element to get from parent element.</param>
        ///<param name="defaultValue">Default value in case element is not found.</param>
        ///<return>DateTime value XML element with name, "name" from "element".</return>
        private static DateTime GetDate(XmlElement element, string name, DateTime defaultValue)
        {
            XmlElement e = Get(element, name);
            if (e != null)
            {
                // RoundtripKind keeps the UTC or local kind given by an offset or "Z" suffix. A
                // null provider means the current culture is used.
                return DateTime.Parse(e.InnerText, null, DateTimeStyles.RoundtripKind);
            }
            return defaultValue;
        }

        ///<summary>
        /// Get attribute value from XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="attributeName">Name of attribute to get from parent element.</param>
        ///<param name="mandatory">Throw exception if attribute does not exist.</param>
        ///<param name="defaultValue">Default value in case element is not found.</param>
        ///<return>Attribute value XML element with name, "attributeName" from "element".</return>
        public static string GetAttribute(XmlElement element, string attributeName, bool mandatory, string defaultValue)
        {

            // A null element throws here. The mandatory flag only decides what happens when the
            // attribute itself is absent.
            XmlAttribute att = element.Attributes[attributeName];

            if (att == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + attributeName);
                }

                return defaultValue;
            }
            return element.Attributes[attributeName].Value;
        }

        ///<summary>
        /// Get attribute value from XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="attributeName">Name of attribute to get from parent element.</param>
        ///<param name="defaultValue">Default value in case element is not found.</param>
        ///<return>Attribute value as double XML element with name, "attributeName" from "element".</return>
        public static double GetAttribute(XmlElement element, string attributeName, bool mandatory, double defaultValue)
        {
            XmlAttribute att = element.Attributes[attributeName];

            if (att == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + attributeName);
                }

                return defaultValue;
            }

            // The attribute is parsed with invariant culture. Unlike the element readers, an empty
            // attribute value is not mapped to 0 and throws FormatException.
            return double.Parse(element.Attributes[attributeName].Value, CultureInfo.InvariantCulture);
        }

        ///<summary>
        /// Get attribute value from XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="attributeName">Name of attribute to get from parent element.</param>
        ///<param name="defaultValue">Default value in case element is not found.</param>
        ///<return>Attribute value as long XML element with name, "attributeName" from "element".</return>
        public static long GetAttribute(XmlElement element, string attributeName, bool mandatory, long defaultValue)
        {
            XmlAttribute att = element.Attributes[attributeName];

            if (att == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + attributeName);
                }

                return defaultValue;
            }

            return long.Parse(element.Attributes[attributeName].Value, CultureInfo.InvariantCulture);
        }

        ///<summary>
        /// Get attribute value from XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="attributeName">Name of attribute to get from parent element.</param>
        ///<param name="defaultValue">Default value in case element is not found.</param>
        ///<return>Attribute value as ulong XML element with name, "attributeName" from "element".</return>
        public static ulong GetAttribute(XmlElement element, string attributeName, bool mandatory, ulong defaultValue)
        {
            XmlAttribute att = element.Attributes[attributeName];

            if (att == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + attributeName);
                }

                return defaultValue;
            }

            // A negative value, or one above ulong.MaxValue, throws an exception here and is never
            // wrapped around.
            return ulong.Parse(element.Attributes[attributeName].Value, CultureInfo.InvariantCulture);
        }

        ///<summary>
        /// Get bool value for XML element, name, from parent XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="name">Name of element to get bool value from.</param>
        ///<param name="defaultValue">Default value in case element is not found.</param>
        ///<return>bool value from an XML element, "name", from parent element, "element".</return>
        public static bool GetBool(XmlElement element, string name, bool mandatory, bool defaultValue)
        {
            XmlElement el = Get(element, name);

            if (el == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + name);
                }

                return defaultValue;
            }

            return GetBool(el);
        }

        ///<summary>
        /// Get bool value for XML element.
        ///</summary>
        ///<param name="el">XML element to get bool value from.</param>
        ///<return>bool value from an XML element.</return>
        public static bool GetBool(XmlElement el)
        {
            // An empty element reads as false. Otherwise Convert.ToBoolean accepts only "true" or
            // "false" in any case and surrounding whitespace, so "1" throws, unlike the private
            // GetBoolean.
            if (String.IsNullOrEmpty(el.InnerText))
            {
                return false;
            }

            return Convert.ToBoolean(el.InnerText);
        }

        ///<summary>
        /// Get uint value for XML element, name, from parent XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="name">Name of element to get int value from.</param>
        ///<param name="defaultValue">Default value in case element is not found.</param>
        ///<return>Uint value from an XML element, "name", from parent element, "element".</return>
        public static uint GetUInt32(XmlElement element, string name, bool mandatory, int defaultValue)
        {
            // The cast is unchecked by default, so a negative value in the XML wraps around. For
            // example, -1 becomes 4294967295.
            return (uint)GetInt32(element, name, mandatory, defaultValue);
        }

        ///<summary>
        /// Get uint value for XML element, name, from parent XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="name">Name of element to get int value from.</param>
        ///<param name="defaultValue">Default value in case element is not found.</param>
        ///<return>Uint value from an XML element, "name", from parent element, "element".</return>
        public static uint GetUInt32(XmlElement element, string name, bool mandatory, ushort defaultValue)
        {
            // The ushort default is widened to int so that both GetUInt32 overloads share one
            // parser.
            return (uint)GetInt32(element, name, mandatory, (int)defaultValue);
        }

        ///<summary>
        /// Get int value for XML element, name, from parent XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="name">Name of element to get int value from.</param>
        ///<param name="defaultValue">Default value in case element is not found.</param>
        ///<return>Int value from an XML element, "name", from parent element, "element".</return>
        public static int GetInt32(XmlElement element, string name, bool mandatory, int defaultValue)
        {
            XmlElement el = Get(element, name);

            if (el == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + name);
                }

                return defaultValue;
            }

            return GetInt32(el);
        }

        ///<summary>
        /// Get int value for XML element.
        ///</summary>
        ///<param name="el">XML element to get int value from.</param>
        ///<return>Int value from an XML element.</return>
        public static int GetInt32(XmlElement el)
        {
            // An element that is present but empty reads as 0 rather than as the caller's default
            // value. The default applies only when the element is missing.
            if (string.IsNullOrEmpty(el.InnerText))
            {
                return 0;
            }

            return Int32.Parse(el.InnerText, CultureInfo.InvariantCulture);
        }

        ///<summary>
        /// Get Long value for XML element, name, from parent XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="name">Name of element to get int value from.</param>
        ///<param name="defaultValue">Default value in case element is not found.</param>
        ///<return>Long value from an XML element, "name", from parent element, "element".</return>
        public static long GetInt64(XmlElement element, string name, bool mandatory, long defaultValue)
        {
            XmlElement el = Get(element, name);

            if (el == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + name);
                }

                return defaultValue;
            }

            return GetInt64(el);
        }

        ///<summary>Get long value for XML element.
        ///</summary>
        ///<param name="el">XML element to get int value from.</param>
        ///<return>Long value from an XML element.</return>
        public static long GetInt64(XmlElement el)
        {
            if (String.IsNullOrEmpty(el.InnerText))
            {
                return 0;
            }

            return Int64.Parse(el.InnerText, CultureInfo.InvariantCulture);
        }

        ///<summary>
        /// Get float value for XML element, name, from parent XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="name">Name of element to get float value from.</param>
        ///<param name="defaultValue">Default value in case element is not found.</param>
        ///<return>Float value from an XML element, "name", from parent element, "element".</return>
        public static double GetFloat(XmlElement element, string name, bool mandatory, double defaultValue)
        {
            XmlElement el = Get(element, name);

            if (el == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + name);
                }

                return defaultValue;
            }

            return GetFloat(el);
        }

        ///<summary>
        /// Get float value for XML element.
        ///</summary>
        ///<param name="el">XML element to get float value from.</param>
        ///<return>Float value from an XML element.</return>
        public static double GetFloat(XmlElement el)
        {
            if (String.IsNullOrEmpty(el.InnerText))
            {
                return 0;
            }

            // The name says float, but the value is parsed and returned as a double. Empty text
            // gives 0, the same rule as the integer readers.
            return Double.Parse(el.InnerText, CultureInfo.InvariantCulture);
        }


        ///<summary>
        /// Get string value for XML element, name, from parent XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="name">Name of element to get string value from.</param>
        ///<param name="defaultValue">Default value in case element is not found.</param>
        ///<return>string value from an XML element, "name", from parent element, "element".</return>
        public static string GetString(XmlElement element, string name, bool mandatory, string defaultValue)
        {
            XmlElement el = Get(element, name);

            if (el == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + name);
                }

                return defaultValue;
            }

            return GetString(el);
        }

        ///<summary>
        /// Get string value for XML element.
        ///</summary>
        ///<param name="el">XML element to get string value from.</param>
        ///<return>String value from an XML element.</return>
        public static string GetString(XmlElement el)
        {
            return el.InnerText;
        }

        ///<summary>
        /// Get DateTime value for XML element, name, from parent XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="name">Name of element to get DateTime value from.</param>
        ///<param name="defaultValue">Default value in case element is not found.</param>
        ///<return>DateTime value from an XML element, "name", from parent element, "element".</return>
        public static DateTime GetDateTime(XmlElement element, string name, bool mandatory, DateTime defaultValue)
        {
            XmlElement el = Get(element, name);

            if (el == null)
            {
                if (mandatory)
                {
                    throw new FormatException("Missing mandatory field :" + name);
                }

                return defaultValue;
            }
            var strValue = el.InnerText;

            // Unlike the private GetDate, this uses invariant culture, so the same text parses the
            // same way on any machine.
            return DateTime.Parse(strValue, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        ///<summary>
        /// Check whether parent XML element has child XML element.
        ///</summary>
        ///<param name="element">Parent element.</param>
        ///<param name="name">Name of child element to check.</param>
        ///<return>true/false, whether parent XML element has child XML element with name "name".</return>
        public static bool HasChild(XmlElement element, string name)
        {
            // The check covers direct children only, so a path with '/' is not resolved here the
            // way Get resolves it.
            return element != null && element[name] != null;
        }

        /// <summary>
        /// Matching is by qualified Name, prefix included, and covers direct children only. Because
        /// the query is lazy, it is evaluated again on each enumeration, and a null element throws
        /// only at that point.
        /// </summary>
        public static IEnumerable<XmlElement> GetList(XmlElement element, string name)
        {
            return element.ChildNodes.OfType<XmlElement>()
                .Where(x => x.Name == name);
        }

        ///<summary>
        /// Creates XML element with text, with name "name", text value "value", 
        /// within XMLDocument, doc.
        ///</summary>
        ///<param name="doc">XML document.</param>
        ///<param name="name">Element name.</param>
        ///<param name="value">Element inner text.</param>
        ///<return>XML element created with parameters, "name" and "value".</return>
        public static XmlElement CreateElementWithText(XmlDocument doc, string name, string value)
        {
            XmlElement el = doc.CreateElement(name);
            // Assigning InnerText escapes markup characters, so a value such as "a<b" is stored as
            // text and not parsed as XML.
            el.InnerText = value;
            return el;
        }
    }
}
