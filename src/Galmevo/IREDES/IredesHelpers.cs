/*
 * Static helpers that build and read IREDES XML through System.Xml. The create methods give each
 * new element its namespace prefix and URI, or the shared RootNamespace when the namespace is
 * NONE. The read methods find a child by its plain name or by its "IR:"-prefixed name. They then
 * turn its text into a string, number, boolean or date, or check it against a string format. A
 * missing element gives a default, and most typed getters log it. All state is static and shared
 * by every caller: the DEBUG flag, and RootNamespace, which must be set before any NONE element is
 * created.
 */
using System.Xml;
using System.Globalization;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Galmevo.IREDES
{
    public class IredesHelpers
    {
        /// <summary>
        /// When set, every create and get call writes a debug log entry before doing its work.
        /// </summary>
        public static bool DEBUG;

        /// <summary>
        /// Namespace URI given to elements created with Namespaces.NONE.
        /// </summary>
        static private string _RootNamespace;

        static public string RootNamespace
        {
            set { _RootNamespace = value; }
            get { return _RootNamespace; }
        }

        /// <summary>
        /// The prefix is added only when it is missing, so "Hole" with IR becomes "IR:Hole" and
        /// "IR:Hole" stays as it is. The element is created in the Namespace's URL.
        /// </summary>
        static public XmlElement CreateElement(XmlDocument doc, string name, Namespace ns)
        {
            if (DEBUG)
            {
                LogFile.Add(LogLevel.Debug, "Creating " + name + " (" + ns.Name + ")...");
            }
            
            // NONE elements are created with the name as given, unprefixed, in RootNamespace.
            if (ns == Namespaces.NONE)
            {
                if (name.Contains(":"))
                {
                    LogFile.Instance.AddActiveLog("Removed namespace from: " + name);
                }
                return doc.CreateElement(name, _RootNamespace);
            }

            if (!name.StartsWith(ns.Name + ":"))
            {
                name = ns.Name + ":" + name;
            }
            return doc.CreateElement(name, ns.URL);
        }

        /// <summary>
        /// Same as CreateElement, but also sets the element's text and one attribute. The attribute
        /// is set without a namespace.
        /// </summary>
        static public XmlElement CreateElementWithText(XmlDocument doc, string name, Namespace ns, string value, string attributeName, string attributeValue)
        {
            if (DEBUG)
            {
                LogFile.Add(LogLevel.Debug, "Creating " + name + " (" + ns.Name + ") with " + value + "...");
            }

            XmlElement ret;
            if (ns == Namespaces.NONE)
            {
                if (name.Contains(":"))
                {
                    LogFile.Instance.AddActiveLog("Removed namespace from: " + name);
                }
                ret = doc.CreateElement(name, _RootNamespace);
            }
            else
            {
                if (!name.StartsWith(ns.Name + ":"))
                {
                    name = ns.Name + ":" + name;
                }
                ret = doc.CreateElement(name, ns.URL);
            }
            ret.InnerText = value;
            ret.SetAttribute(attributeName, attributeValue);
            return ret;
        }

        /// <summary>
        /// Builds the element as CreateElement does and sets its inner text. The typed overloads
        /// below all end here.
        /// </summary>
        static public XmlElement CreateElementWithText(XmlDocument doc, string name, Namespace ns, string value)
        {
            if (DEBUG)
            {
                LogFile.Add(LogLevel.Debug, "Creating " + name + " (" + ns.Name + ") with " + value + "...");
            }

            XmlElement ret;
            if (ns == Namespaces.NONE)
            {
                if (name.Contains(":"))
                {
                    LogFile.Instance.AddActiveLog("Removed namespace from: " + name);
                }
                ret = doc.CreateElement(name, _RootNamespace);
            }
            else
            {
                if (!name.StartsWith(ns.Name + ":"))
                {
                    name = ns.Name + ":" + name;
                }
                ret = doc.CreateElement(name, ns.URL);
            }
            ret.InnerText = value;
            return ret;
        }

        static public XmlElement CreateElementWithText(XmlDocument doc, string name, Namespace ns, double value, string format)
        {
            // Uses the invariant culture, so 2.5 with format "0.00" always gives "2.50", whatever
            // the machine's culture is.
            return CreateElementWithText(doc, name, ns, value.ToString(format, CultureInfo.InvariantCulture.NumberFormat));
        }

        static public XmlElement CreateElementWithText(XmlDocument doc, string name, Namespace ns, DateTime value)
        {
            // The round-trip "o" pattern can be read back by internalGetDate, which parses with
            // RoundtripKind.
            return CreateElementWithText(doc, name, ns, value.ToString("o"));
        }

        /// <summary>
        /// Looks only at direct children and returns the first match. An "IR:"-prefixed child wins
        /// over an unprefixed one with the same name.
        /// </summary>
        static public XmlElement Get(XmlElement element, string name)
        {
            if (DEBUG)
            {
                LogFile.Add(LogLevel.Debug, "Getting " + name + "...");
            }

            // check for multiple levels
            if (name.Contains('/'))
            {
                // The path splits at the first slash only, so "A/B/C" looks up "A" and then
                // recurses with "B/C". A missing level gives null.
                string[] names = name.Split(new char[] { '/' }, 2);
                XmlElement top = Get(element, names[0]);
                if (top == null) return null;
                return Get(top, names[1]);
            }


            if (element == null) return null;

            XmlElement ret = element["IR:" + name];
            if (ret != null) return ret;

            return element[name];
        }

        /// <summary>
        /// Searches all descendants, not only children. The "IR:" name is tried only when the plain
        /// name matches nothing, and a position past the end gives null.
        /// </summary>
        public static XmlElement Get(XmlElement element, string name, int position)
        {
            if (DEBUG)
            {
                LogFile.Add(LogLevel.Debug, "Getting " + name + " in position " + position.ToString() + "...");
            }

            if (element == null) return null;
            XmlNodeList nodes = element.GetElementsByTagName(name);
            if (nodes.Count == 0)
            {
                nodes = element.GetElementsByTagName("IR:" + name);
            }
            if (position < nodes.Count)
            {
                return (XmlElement)nodes[position];
            }
            else
            {
                return null;
            }
        }

        public static string GetValue(XmlElement element, string name)
        {
            XmlElement child = Get(element, name);
            if (child == null) return null;
            return child.InnerText;
        }

        /// <summary>
        /// A missing element logs a message and returns the default. Text that is present but not a
        /// number throws, because it is parsed with the invariant culture ("1.5" and not "1,5").
        /// </summary>
        public static double GetDouble(XmlElement element, string name, double defaultValue = 0)
        {
            XmlElement child = Get(element, name);
            if (child == null)
            {
                LogFile.Instance.AddActiveLog("Element " + name + " not found");
                return defaultValue;
            }
            return double.Parse(child.InnerText, CultureInfo.InvariantCulture);
        }




        public static int GetInt(XmlElement element, string name, int defaultValue = 0)
        {
            XmlElement child = Get(element, name);
            if (child == null)
            {
                LogFile.Instance.AddActiveLog("Element " + name + " not found");
                return defaultValue;
            }
            // Unlike GetDouble, this uses the current culture.
            return int.Parse(child.InnerText);
        }

        public static bool GetBoolean(XmlElement element, string name, bool defaultValue)
        {
            XmlElement child = Get(element, name);
            if (child == null)
            {
                LogFile.Instance.AddActiveLog("Element " + name + " not found");
                return defaultValue;
            }

            // Only "1" or "true" in any case count as true. Any other text, such as "yes" or "0",
            // is false.
            return child.InnerText == "1" || child.InnerText.ToLower() == "true";
        }

        /// <summary>
        /// RoundtripKind keeps the UTC, local or unspecified kind written in the text.
        /// </summary>
        public static DateTime internalGetDate(string innerText)
        {
            return DateTime.Parse(innerText, null, DateTimeStyles.RoundtripKind);
        }

        /// <summary>
        /// Fallback reader that takes the first five numeric fields as year, month, day, hour and
        /// minute. Seconds are set to 0, and any offset fields after the minute are ignored.
        /// </summary>
        public static DateTime safeGetDate(string innerText)
        {
            // expects a 4 digit year so it can be parsed
            char[] delineators = {'-', 'T', ':', '+', '-'};
            string[] tempInnerText = innerText.Split(delineators, StringSplitOptions.RemoveEmptyEntries);

            // A two-digit year gets "20" in front, so "24" becomes year 2024.
            if (tempInnerText[0].Length == 2)
            {
                tempInnerText[0] = "20" + tempInnerText[0];
            }

            // Text with fewer than five fields throws here.
            return new DateTime(int.Parse(tempInnerText[0]), int.Parse(tempInnerText[1]), int.Parse(tempInnerText[2]), int.Parse(tempInnerText[3]), int.Parse(tempInnerText[4]), 0);
        }


        /// <summary>
        /// The round-trip parse is tried first, then safeGetDate. If both fail, the second
        /// exception reaches the caller.
        /// </summary>
        static public DateTime GetDate(XmlElement element, string name, DateTime defaultValue)
        {
            XmlElement child = Get(element, name);
            if (child == null)
            {
                LogFile.Instance.AddActiveLog("Element " + name + " not found");
                return defaultValue;
            }

            try
            {
                return internalGetDate(child.InnerText);
            }
            catch (Exception)
            {
                return safeGetDate(child.InnerText);
            }
        }

        /// <summary>
        /// A missing element returns defaultValue without logging. A non-null result from Validate
        /// is taken as an error message: it is logged, and the converted text is returned in place
        /// of the original.
        /// </summary>
        static public string GetValue(XmlElement element, string name, IIredesStringFormat format, string defaultValue = null)
        {
            XmlElement child = Get(element, name);
            if (child == null) return defaultValue;

            // The text is checked against the given format.
            string errorType = format.Validate(child.InnerText);
            if (errorType != null)
            {
                LogFile.Instance.AddActiveLog(errorType);
                return format.Convert(child.InnerText);
            }
            return child.InnerText;
        }




        /// <summary>
        /// Element must not be null. A missing attribute gives an empty string, not null.
        /// </summary>
        public static string GetAttribute(XmlElement element, string attributeName)
        {
            if (element.Attributes[attributeName] != null)
            {
                return element.Attributes[attributeName].Value;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Unlike the overload above, a null element or a missing attribute returns defaultValue.
        /// </summary>
        public static string GetAttribute(XmlElement element, string attributeName, IIredesStringFormat format, string defaultValue)
        {
            if (element == null) return defaultValue;

            // A missing attribute gives the default; a present one is checked against the given
            // format.
            if (element.Attributes[attributeName] == null) return defaultValue;
            string valueStr = element.Attributes[attributeName].Value;
            string errorType = format.Validate(valueStr);
            if (errorType != null)
            {
                LogFile.Instance.AddActiveLog(errorType);
                return format.Convert(valueStr);
            }
            return valueStr;
        }

        /// <summary>
        /// Checks direct children only, under both the plain and the "IR:" name.
        /// </summary>
        static public bool HasChild(XmlElement element, string name)
        {
            return (element != null) && ((element[name] != null) || (element["IR:" + name] != null));
        }

        /// <summary>
        /// Searches all descendants and tries the "IR:" name only when the plain name matches none.
        /// </summary>
        static public XmlNodeList GetList(XmlElement element, string name)
        {
            XmlNodeList nodes = element.GetElementsByTagName(name);
            if ((nodes == null) || (nodes.Count == 0))
            {
                nodes = element.GetElementsByTagName("IR:" + name);
            }
            return nodes;
        }

        /// <summary>
        /// Binds the IR and opt prefixes so XPath queries that use them can resolve.
        /// </summary>
        static public XmlNamespaceManager NamespaceManager(XmlNameTable nameTable)
        {
            XmlNamespaceManager ret = new XmlNamespaceManager(nameTable);
            ret.AddNamespace(Namespaces.IR.Name, Namespaces.IR.URL);
            ret.AddNamespace(Namespaces.OPT.Name, Namespaces.OPT.URL);
            return ret;
        }
    }
}
