/*
 * Builds and reads XML elements. Creation puts a name either in a shared default namespace or
 * under a prefixed Namespace, and turns doubles, dates and booleans into culture-independent text.
 * Reading looks elements up by name or by a '/'-separated path, and turns their text back into
 * values, with a default returned when the element is absent. The date and boolean writers produce
 * text that GetDate and GetBoolean accept.
 */
using System;
using System.Xml;
using System.Globalization;

namespace Calnoza.Utils.IO
{
	public class XmlHelpers
	{
		#region Fields

		/// <summary>
		/// Shared by every caller; element creation with Namespaces.NONE uses it, so it should be
		/// set before such elements are created.
		/// </summary>
		static private string _RootNamespace;

		#endregion

		#region Properties

		static public string RootNamespace
		{
			set
			{
				XmlHelpers._RootNamespace = value;
			}

			get
			{
				return XmlHelpers._RootNamespace;
			}
		}

		#endregion
		#region Public Implementation

		static public XmlElement CreateElement(XmlDocument doc, string name, Namespace ns)
		{
			// Namespace does not overload ==, so this is reference equality; only the static NONE
			// instance takes this branch, not another Namespace("", "").
			if (ns == Namespaces.NONE)
			{
				return doc.CreateElement(name, _RootNamespace);
			}
			else
			{
				// Adds the prefix only when it is not already present: with prefix "a", "x"
				// becomes "a:x" and "a:x" stays the same.
				if (!name.StartsWith(ns.Name + ":"))
				{
					name = ns.Name + ":" + name;
				}
				return doc.CreateElement(name, ns.URL);
			}
		}

		static public XmlElement CreateElementWithText(XmlDocument doc, string name, Namespace ns, string value, string attributeName, string attributeValue)
		{
			XmlElement result;
			if (ns == Namespaces.NONE)
			{
				result = doc.CreateElement(name, _RootNamespace);
			}
			else
			{
				if (!name.StartsWith(ns.Name + ":"))
				{
					name = ns.Name + ":" + name;
				}
				result = doc.CreateElement(name, ns.URL);
			}

			result.InnerText = value;
			result.SetAttribute(attributeName, attributeValue);
			return result;
		}

		static public XmlElement CreateElementWithText(XmlDocument doc, string name, Namespace ns, double value, string format)
		{
			// Invariant formatting keeps '.' as the decimal separator, matching GetDouble's parse.
			return CreateElementWithText(doc, name, ns, value.ToString(format, CultureInfo.InvariantCulture.NumberFormat));
		}

		static public XmlElement CreateElementWithText(XmlDocument doc, string name, Namespace ns, DateTime value)
		{
			// The round-trip "o" format keeps the DateTimeKind information that GetDate's
			// RoundtripKind parse restores.
			return CreateElementWithText(doc, name, ns, value.ToString("o"));
		}

		static public XmlElement CreateElementWithText(XmlDocument doc, string name, Namespace ns, bool value)
		{
			return CreateElementWithText(doc, name, ns, value ? "true" : "false"); 
		}

		static public XmlElement CreateElementWithText(XmlDocument doc, string name, Namespace ns, string value)
		{
			XmlElement result;
			if (ns == Namespaces.NONE)
			{
				result = doc.CreateElement(name, _RootNamespace);
			}
			else
			{
				if (!name.StartsWith(ns.Name + ":"))
				{
					name = ns.Name + ":" + name;
				}
				result = doc.CreateElement(name, ns.URL);
			}

			result.InnerText = value;
			return result;
		}

		/// <summary>
		/// Returns the xml element with a given node name.
		/// Supports the directory notation for xml elements. Example, "Age/Years"
		/// </summary>
		static public XmlElement Get(XmlElement element, string name)
		{
			if (name.Contains("/"))
			{
				// Splits at the first '/' only, so "Age/Years/Days" resolves "Age" and then
				// recurses on "Years/Days".
				string[] parts = name.Split(new char[] { '/' }, 2);
				XmlElement child = Get(element, parts[0]);
				if (child == null)
					return null;

				return Get(child, parts[1]);
			}

            if (element == null)
                return null;

			// The indexer returns the first direct child element with that name, or null.
			return element[name];
		}

		static public XmlElement Get(XmlElement element, string name, int position)
		{
            if (element == null)
                return null;

			// Searches all descendants in document order, not only direct children; an
			// out-of-range position yields null.
			XmlNodeList lall = element.GetElementsByTagName(name);
			if (position < lall.Count)
				return (XmlElement)lall[position];

			return null;
		}

		static public string GetValue(XmlElement element, string name)
		{
			XmlElement result;
			result = Get(element, name);
			if (result == null)
				return null;

			return result.InnerText;
		}

		static public double GetDouble(XmlElement element, string name, double defaultValue)
		{
			XmlElement result;
			result = Get(element, name);
			if (result == null)
				return defaultValue;

			return double.Parse(result.InnerText, CultureInfo.InvariantCulture.NumberFormat);
		}

		static public int GetInt(XmlElement element, string name, int defaultValue)
		{
			XmlElement result;
			result = Get(element, name);
			if (result == null)
				return defaultValue;
			// Parsed with the current culture, unlike GetDouble.
			return	int.Parse(result.InnerText);
		}

		static public bool GetBoolean(XmlElement element, string name, bool defaultValue)
		{
			XmlElement result;
			result = Get(element, name);
			if (result == null)
				return defaultValue;

			// Only "1" or a case-insensitive "true" yield true; any other text yields false.
			return (result.InnerText == "1" || result.InnerText.ToLower()  == "true");
		}

		static public DateTime GetDate(XmlElement element, string name, DateTime defaultValue)
		{
			XmlElement result;
			result = Get(element, name);
			if (result == null)
				return defaultValue;

			return DateTime.Parse(result.InnerText, null, DateTimeStyles.RoundtripKind);
		}

		/// <summary>
		/// Checks direct children only and does not apply the '/' path notation that Get supports.
		/// </summary>
		static public bool HasChild(XmlElement element, string name)
		{
			if (element == null)
				return false;

            return element[name] != null;
		}

		static public XmlNodeList GetList(XmlElement element, string name)
		{
            return element.GetElementsByTagName(name);
		}
		#endregion
	}

	public class Namespaces
	{
		public Namespaces()
		{
		}

		/// <summary>
		/// The sentinel that CreateElement* compare against by reference to choose the root
		/// namespace.
		/// </summary>
		public static Namespace NONE = new Namespace("", "");
	}

	public class Namespace
	{
		private string _Name;
		private string _URL;

		public string Name
		{
			get
			{
				return _Name;
			}
		}

		public string URL
		{
			get
			{
				return _URL;
			}
		}

		public Namespace(string name, string url)
		{
			_Name = name;
			_URL = url;
		}
	}
}
