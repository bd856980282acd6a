using System;
using System.Linq;

using System.Xml;

namespace Galmevo.SPCommon.Vibration
{
    public class VibrationXmlUtils
    {

        // Adds the root element to the given vib template document
        public static XmlElement AddRootElement(XmlDocument aDoc, string aName)
        {
            // Appends under the existing document element, so the document must already have a
            // root or this throws a NullReferenceException.
            XmlElement element = aDoc.CreateElement(aName);
            aDoc.DocumentElement.AppendChild(element);
            return element;
        }


        // Adds a text element and applies the given string
        public static void AddTextElement(XmlDocument aDoc, XmlNode aParent, string aName, string aText)
        {
            // do any child nodes with the given name already exist? If not we create them
            
                
                XmlElement element = null;

                // find an explicit child of this name (ignore implied as it causes too many problems with nodes impicit within the Template.vtp file)
                foreach (XmlElement xe in aParent.ChildNodes.OfType<XmlElement>())
                {
                    // Only the first match is updated; later duplicates with the same name keep
                    // their old text.
                    if (xe.Name == aName) { element = xe; break; }
                }

                // none found, create a new element
                if (element == null)
                {
                    // add the element
                    element = aDoc.CreateElement(aName);
                    XmlText text = aDoc.CreateTextNode(aText);
                    aParent.AppendChild(element);
                    // LastChild is the element just appended, so the text lands inside it.
                    aParent.LastChild.AppendChild(text);
                }
                else
                {
                    // found existing element, update the text
                    if (element.FirstChild == null)
                    {
                        // no text node exists, add a new one
                        XmlText text = aDoc.CreateTextNode(aText);
                        // FirstChild null means an empty element such as <A/>; it gets a fresh
                        // text node.
                        element.AppendChild(text);
                    }
                    else
                    {
                        // text node exists, just update it with the new value
                        element.FirstChild.Value = aText;
                    }
                }
            
        }

        // Obtains the element text from an element to hand back to a vib template input
        public static string GetTextElement(XmlElement aParent, string aName)
        {
            foreach (XmlNode node in aParent)
            {
                if (node.Name == aName)
                {
                    // Null both for an empty element and for a missing one, so callers cannot tell
                    // them apart.
                    if (node.FirstChild == null)
                        return null;
                    else
                        return node.FirstChild.Value;
                }
            }
            return null;
        }

        // Adds in a Boolean element from the Vib template document
        public static void AddBooleanElement(XmlDocument aDoc, XmlNode aParent, string aName, Boolean b)
        {
            // Writes "True" or "False", which GetBooleanElement compares against
            // Boolean.TrueString.
            AddTextElement(aDoc, aParent, aName, b.ToString());
        }

        // Adds in a Integer element to a Vib Template document
        public static void AddIntegerElement(XmlDocument aDoc, XmlNode aParent, string aName, int i)
        {
            AddTextElement(aDoc, aParent, aName, i.ToString());
        }

        // Adds in timespan element to a Vib Template Document
        public static void AddTimeSpanElement(XmlDocument aDoc, XmlNode aParent, string aName, TimeSpan ts)
        {
            AddTextElement(aDoc, aParent, aName, ts.ToString());
        }

        // Adds in Date Time Element to a Vib Template Document
        public static void AddDateTimeElement(XmlDocument aDoc, XmlNode aParent, string aName, DateTime dt)
        {
            // Uses the current culture, so a file written on one locale may parse differently on
            // another.
            AddTextElement(aDoc, aParent, aName, dt.ToString());
        }

        public static Boolean GetBooleanElement(XmlElement aParent, string aName)
        {
            foreach (XmlNode node in aParent)
            {
                if (node.Name == aName)
                {
                    // Throws on an empty element because FirstChild is null; a missing element
                    // reads as false.
                    return (node.FirstChild.Value == Boolean.TrueString);
                }
            }
            return false;
        }

        // Get Integer Element from a file
        public static int GetIntElement(XmlElement aParent, string aName)
        {
            foreach (XmlNode node in aParent)
            {
                if (node.Name == aName)
                {
                    // Current culture parsing; non-numeric text throws FormatException.
                    return Convert.ToInt32(node.FirstChild.Value);

                }
            }

            return 0;
        }

        // get double element from a file
        public static double GetDoubleElement(XmlElement aParent, string aName)
        {
            foreach (XmlNode node in aParent)
            {
                if (node.Name == aName)
                {
                    // Current culture parsing, so "1.5" can fail or misread on a comma-decimal
                    // locale.
                    return Convert.ToDouble(node.FirstChild.Value);
                }

            }

            return 0.0;
        }
        // get datetime from a file
        public static DateTime GetDateTimeElement(XmlElement aParent, string aName)
        {
            foreach (XmlNode node in aParent)
            {
                if (node.Name == aName)
                {
                    DateTime test;
                    if (DateTime.TryParse(node.FirstChild.Value, out test))
                        return test;
                    else
                        return DateTime.Now;

                }
            }
            // A missing element also yields the current time, so two reads of the same file
            // differ.
            return DateTime.Now;
        }

        // Get timespan element from a vib gemplate file
        public static TimeSpan GetTimeSpanElement(XmlElement aParent, string aName)
        {
            foreach (XmlNode node in aParent)
            {
                if (node.Name == aName)
                {
                    TimeSpan test;
                    if (TimeSpan.TryParse(node.FirstChild.Value, out test))
                        return test;
                    else
                        return TimeSpan.Zero;

                }
            }
            return TimeSpan.Zero;
        }

        //get GUID element from an xmlfil
        public static Guid GetGuidElement(XmlElement aParent, string aName)
        {
            foreach (XmlNode node in aParent)
            {
                if (node.Name == aName)
                {
                    // Malformed text throws FormatException; an empty element throws because
                    // FirstChild is null.
                    return new Guid(node.FirstChild.Value);
                }
            }
            return Guid.Empty;
        }

        public static XmlNode FindChild(XmlNode parent, string aName)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                if (node.Name == aName)
                    return node;
            }
            return null;
        }
    }
}
