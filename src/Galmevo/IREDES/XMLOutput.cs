/*
 * Builds output XML as a tree of IXMLWriter nodes, each made by a static Create from an input
 * XmlElement or from a given value. A node captures its value when it is created. Later,
 * Generate(doc, target, version) appends that node's element to the target, and container nodes
 * recurse into their children in array order. A missing input element becomes either an XMLNop or
 * a null writer, depending on the factory. VersionTest decides which document versions a node is
 * written for. The string format classes check text as it is read and may replace it. Elements are
 * created through IredesHelpers, so nodes with the NONE namespace pick up whatever RootNamespace
 * the wrappers have set.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;
using Calnoza.Utils.IO;
using Calnoza.Utils;

namespace Galmevo.IREDES
{
    #region X M L O U T P U T

    /// <summary>
    /// For generating the XML tree
    /// organised hierarchically
    /// </summary>

    interface IXMLWriter
    {
        /// <summary>
        /// Implementations append to target instead of returning a node, so a writer may add zero,
        /// one or several nodes.
        /// </summary>
        void Generate(XmlDocument doc, XmlNode target, DocumentVersion version);
    }

    /// <summary>
    /// Stands in for an element missing from the input, so the tree can still be built without null
    /// checks.
    /// </summary>
    class XMLNop : IXMLWriter
    {
        /// <summary>
        /// Each call returns a new instance; the class holds no state.
        /// </summary>
        public static XMLNop Create()
        {
            return new XMLNop();
        }

        /// <summary>
        /// Writes nothing, whatever the version.
        /// </summary>
        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
        }
    }


    /// <summary>
    /// Writes an element holding its children; a null name writes the children straight into the
    /// target instead.
    /// </summary>
    class XMLContainer : IXMLWriter
    {
        /// <summary>
        /// Taken from the input element's qualified Name, so it may already carry a prefix. A null
        /// value marks a container that writes in place.
        /// </summary>
        protected string _Name;
        protected Namespace _NS;
        /// <summary>
        /// Generated in array order, so output order follows the array; the array must not be null
        /// once Generate runs.
        /// </summary>
        protected IXMLWriter[] _Children;
        /// <summary>
        /// Built from the included and excluded arrays; when both are null, every version passes.
        /// </summary>
        protected VersionTest _VersionTest;

        protected XMLContainer(string name, Namespace ns, IXMLWriter[] children,
            DocumentVersion[] included, DocumentVersion[] excluded)
        {
            _Name = name;
            _Children = children;
            _NS = ns;
            _VersionTest = new VersionTest(included, excluded);
        }

        public static IXMLWriter Create(XmlElement me, Namespace ns, IXMLWriter[] children,
            DocumentVersion[] included, DocumentVersion[] excluded)
        {
            // A null input element gives XMLNop, so the element and all its children are left out
            // of the output, even children that carry defaults.
            if (me == null) return XMLNop.Create();
            return new XMLContainer(me.Name, ns, children, included, excluded);
        }

        public static IXMLWriter Create(XmlElement me, Namespace ns, IXMLWriter[] children)
        {
            if (me == null) return XMLNop.Create();
            return new XMLContainer(me.Name, ns, children, null, null);
        }



        public static IXMLWriter Create(XmlElement me, IXMLWriter[] children)
        {
            if (me == null) return XMLNop.Create();
            // The NONE namespace means the element takes the RootNamespace current at generation
            // time, not at creation time.
            return new XMLContainer(me.Name, Namespaces.NONE, children, null, null);
        }


        public static XMLContainer CreateInPlace(IXMLWriter[] children)
        {
            // The namespace is null here, but the in-place branch of Generate never reads it. With
            // no version arrays, every version passes.
            return new XMLContainer(null, null, children, null, null);
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            // A version that fails the test drops the whole subtree.
            if (!version.OK(_VersionTest)) return;
            if (_Name == null)
            {
                foreach (IXMLWriter w in _Children)
                {
                    // Children go straight into target, so their elements become siblings of
                    // whatever target already holds.
                    w.Generate(doc, target, version);
                }
            }
            else
            {
                // The element is appended only after its children are filled in.
                XmlElement me = IredesHelpers.CreateElement(doc, _Name, _NS);
                foreach (IXMLWriter w in _Children)
                {
                    w.Generate(doc, me, version);
                }

                target.AppendChild(me);
            }
        }
    }

    /// <summary>
    /// Writes its children straight into the target with no version check of its own.
    /// </summary>
    class XMLTopLevelContainer : IXMLWriter
    {
        IXMLWriter[] _Children;

        /// <summary>
        /// Unlike XMLContainer.Create, there is no null check on input here, and the children array
        /// is used as given.
        /// </summary>
        public static XMLTopLevelContainer Create(IXMLWriter[] children)
        {
            XMLTopLevelContainer ret = new XMLTopLevelContainer();
            ret._Children = children;
            return ret;
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            foreach (IXMLWriter w in _Children)
            {
                // Each child's own version test still applies, even though this container has
                // none.
                w.Generate(doc, target, version);
            }
        }
    }


    #endregion
    #region V A L I D A T I O N

    public class IredesStringFormat
    {
        /// <summary>
        /// Format instances are shared static fields; beyond their construction arguments they hold
        /// no state, so sharing them is fine.
        /// </summary>
        public static IIredesStringFormat NONE = new IredesStringFormatNone();
        /// <summary>
        /// Only the exact strings "L" or "R" pass.
        /// </summary>
        public static IIredesStringFormat LR =
            new IredesStringFormatList(new string[] { "L", "R" }, "sys type");
        /// <summary>
        /// Validate anchors these patterns with ^ and $, so the whole string must match.
        /// </summary>
        public static IIredesStringFormat INTEGER =
            new IredesStringFormatRegex("[0-9]+", "number");
        /// <summary>
        /// The pattern is only a character class, so any mix of these characters passes, for
        /// example "1,5" or "+2.0".
        /// </summary>
        public static IIredesStringFormat FLOAT =
            new IredesStringFormatRegex("[0-9.,+\\-]+", "floating point number");
        /// <summary>
        /// No minus sign is allowed, so "-1" fails. Because this format does not override Convert,
        /// the failing text is logged and then kept unchanged.
        /// </summary>
        public static IIredesStringFormat POSITIVE_FLOAT =
            new IredesStringFormatRegex("[0-9.,+]+", "positive floating point number");
        /// <summary>
        /// Longer strings are cut to the limit, e.g. 30 characters become the first 24.
        /// </summary>
        public static IIredesStringFormat SHORT_STRING = new IredesStringFormatMaximumLength(24);
        public static IIredesStringFormat MEDIUM_STRING = new IredesStringFormatMaximumLength(64);
        public static IIredesStringFormat LONG_STRING = new IredesStringFormatMaximumLength(256);
        /// <summary>
        /// Both bounds are inclusive, so "0" and "360" pass and "360.5" fails.
        /// </summary>
        public static IIredesStringFormat ANGLE = new IredesStringFormatNumberWithRange(0, 360);
        public static IIredesStringFormat BOOM_ID = new IredesStringFormatNumberWithRange(0, 100);
        /// <summary>
        /// The allowed strings come from arrays held in IredesConversions; the array reference is
        /// stored, not copied.
        /// </summary>
        public static IIredesStringFormat HOLE_TYPE =
            new IredesStringFormatList(IredesConversions._TypeOfHoleStr, "hole type");
        public static IIredesStringFormat DRILL_TYPE =
            new IredesStringFormatList(IredesConversions._DrBitTypeStr, "drill type");
        /// <summary>
        /// The same instance as NONE, so any text passes.
        /// </summary>
        public static IIredesStringFormat URI = NONE;
        /// <summary>
        /// Matches "V 1.0" or "V 11", but not "V1.0" or "V 1.234".
        /// </summary>
        public static IIredesStringFormat VERSION = new IredesStringFormatRegex("V\\s\\d+\\.\\d{1,2}", "Version");
    }


    /// <summary>
    /// Base format: reports no error and returns text unchanged. The subclasses override Validate,
    /// and only the maximum-length format overrides Convert.
    /// </summary>
    class IredesStringFormatNone : IIredesStringFormat
    {
        public virtual string Validate(string s)
        {
            return null;
        }

        public virtual string Convert(string s)
        {
            return s;
        }
    }

    class IredesStringFormatMaximumLength : IredesStringFormatNone
    {
        private int _Length;

        public IredesStringFormatMaximumLength(int length)
        {
            _Length = length;
        }

        public override string Validate(string s)
        {
            // Convert must only be called after this reports an error, since Substring throws when
            // the string is shorter than the limit.
            if (s.Length > _Length) return "'" + s + "' is longer than maximum expected length - field was truncated";
            return null;
        }

        public override string Convert(string s)
        {
            // Keeps the first _Length characters; a string exactly at the limit passed Validate
            // and never reaches this.
            return s.Substring(0, _Length);
        }
    }

    class IredesStringFormatNumberWithRange : IredesStringFormatNone
    {
        private double _Min;
        private double _Max;

        public IredesStringFormatNumberWithRange(double min, double max)
        {
            _Min = min;
            _Max = max;
        }

        public override string Validate(string s)
        {
            double value;
            // Parsed with the current culture; the bounds are inclusive.
            bool OK = double.TryParse(s, out value);
            // Example with ANGLE: "abc" gives the not-a-number message, while "400" parses and
            // then gives the range message.
            if (!OK) return "'" + s + "' is not a number";
            if ((value < _Min) || (value > _Max)) return "'" + s + "' is not within the range of " + _Min + " to " + _Max;
            return null;
        }
    }

    class IredesStringFormatList : IredesStringFormatNone
    {
        private string[] _Allowed;
        private string _Type;

        public IredesStringFormatList(string[] allowed, string type)
        {
            _Allowed = allowed;
            _Type = type;
        }

        /// <summary>
        /// Match is exact and case-sensitive.
        /// </summary>
        public override string Validate(string s)
        {
            foreach (string s1 in _Allowed)
            {
                // A null input matches no non-null entry, so it gets the error message.
                if (s == s1) return null;
            }
            return "'" + s + "' is not a valid " + _Type;
        }
    }

    class IredesStringFormatRegex : IredesStringFormatNone
    {
        private string _Regex;
        private string _Type;

        public IredesStringFormatRegex(string regex, string type)
        {
            _Regex = regex;
            _Type = type;
        }

        public override string Validate(string s)
        {
            // The pattern is anchored, so a partial match fails.
            Regex rgx = new Regex("^" + _Regex + "$");
            // The regex is compiled on every call. Example: VERSION accepts "V 1.2" but rejects
            // "V1.2", because \s needs a space.
            Match m = rgx.Match(s);
            if (m.Success) return null;
            return "'" + s + "' is not a valid " + _Type;
        }
    }

    /// <summary>
    /// Holds one named text value, read from a parent element or taken from a default and checked
    /// once when created; it is written later as an element if the version passes.
    /// </summary>
    class IredesString : IXMLWriter
    {
        private string _Name;
        private string _Value;
        private Namespace _NS;
        protected VersionTest _VersionTest;

        /// <summary>
        /// Gives the value after any conversion made during Create.
        /// </summary>
        public string Value { get { return _Value; } }

        /// <summary>
        /// Returns null when no value is found and no default is given, so callers must handle a
        /// missing writer.
        /// </summary>
        static public IredesString Create(XmlElement parent, string name, Namespace ns,
            IIredesStringFormat validation, string defaultValue, DocumentVersion[] included, DocumentVersion[] excluded)
        {
            if (parent == null)
            {
                // With no parent the default is used without validation.
                if (defaultValue == null) return null;
                IredesString ret = new IredesString();
                ret._Name = name;
                ret._NS = ns;
                ret._Value = defaultValue;
                ret._VersionTest = new VersionTest(included, excluded);
                return ret;
            }
            IredesString rmExport = new IredesString();
            rmExport._Name = name;
            rmExport._NS = ns;
            // GetValue looks only at direct children, trying the IR prefix first. An empty element
            // gives "" rather than null, so the default is not applied.
            rmExport._Value = IredesHelpers.GetValue(parent, name);
            rmExport._VersionTest = new VersionTest(included, excluded);
            if (rmExport._Value == null)
            {
                if (defaultValue == null)
                    return null;
                rmExport._Value = defaultValue;
            }
            // A value that fails its check is logged and replaced by the Convert result rather
            // than rejected.
            String errmsg = validation.Validate(rmExport._Value);
            if (errmsg != null)
            {
                LogFile.Instance.AddActiveLog(errmsg);
                // Only the maximum-length format changes the text here, by truncating it; for the
                // other formats Convert returns the text unchanged.
                rmExport._Value = validation.Convert(rmExport._Value);
            }
            return rmExport;
        }

        static public IredesString Create(XmlElement parent, string name, Namespace ns,
            IIredesStringFormat validation, string defaultValue)
        {
            return Create(parent, name, ns, validation, defaultValue, null, null);
        }

        static public IredesString Create(XmlElement parent, string name, Namespace ns,
            IIredesStringFormat validation)
        {
            return Create(parent, name, ns, validation, null, null, null);
        }

        static public IredesString Create(XmlElement parent, string name, Namespace ns)
        {
            return Create(parent, name, ns, IredesStringFormat.NONE);
        }

        static public IredesString Create(XmlElement parent, string name)
        {
            // Uses the NONE namespace, so the element is written in the root namespace.
            return Create(parent, name, Namespaces.NONE, IredesStringFormat.NONE);
        }

        /// <summary>
        /// Example: grandparent, "A", "B" reads the text of A/B, with each step a direct child.
        /// </summary>
        static public IredesString Create(XmlElement grandparent, string parent, string name, Namespace ns)
        {
            // Null when the intermediate element is absent.
            XmlElement want = IredesHelpers.Get(grandparent, parent);
            if (want == null) return null;
            return Create(want, name, ns, IredesStringFormat.NONE);
        }

        static public IredesString Create(string value, string name, Namespace ns,
            IIredesStringFormat validation)
        {
            // The parent is null, so the value is used as given without validation, and a null
            // value gives a null writer.
            return Create(null, name, ns, validation, value, null, null);
        }

        static public IredesString Create(string value, string name, Namespace ns,
            IIredesStringFormat validation,
            DocumentVersion[] include, DocumentVersion[] exclude)
        {
            return Create(null, name, ns, validation, value, include, exclude);
        }

        static public double CreateDouble(XmlElement parent, string name, Namespace ns)
        {
            // Throws NullReferenceException if the element is missing, since Create then returns
            // null.
            IXMLWriter ret = Create(parent, name, ns, IredesStringFormat.FLOAT);
            // A null result from Create fails this test, so a missing element ends in the
            // ArgumentOutOfRangeException below.
            if (ret is IredesString)
            {
                string value = (ret as IredesString)._Value;
                // Example: "1,5" becomes "1.5" and parses as 1.5. "1,234.5" keeps its comma, which
                // the invariant culture reads as a thousands separator, giving 1234.5.
                if (value.IndexOf('.') < 0) value = value.Replace(',', '.');
                return double.Parse(value, CultureInfo.InvariantCulture);
            }
            else // shouldn't happen
            {
                throw new ArgumentOutOfRangeException();
            }
        }


        /// <summary>
        /// The check is made through the version test, the reverse of DocumentVersion.OK, with the
        /// same result.
        /// </summary>
        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            if (!_VersionTest.OK(version)) return;

            target.AppendChild(IredesHelpers.CreateElementWithText(doc, _Name, _NS, _Value));
        }
    }

    /// <summary>
    /// Writes a fixed name and value given by the caller, not read from input, with no validation.
    /// </summary>
    class XMLOutputString : IXMLWriter
    {
        private string _Name;
        private string _Value;
        private Namespace _NS;

        /// <summary>
        /// Lets the caller change the text at any point before Generate runs.
        /// </summary>
        public string Value
        { set { _Value = value; } }

        public static IXMLWriter Create(string name, Namespace ns, string value)
        {
            XMLOutputString ret = new XMLOutputString();
            ret._Name = name;
            ret._Value = value;
            ret._NS = ns;
            return ret;
        }

        /// <summary>
        /// Always written, with no version filter.
        /// </summary>
        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, _Name, _NS, _Value));
        }
    }

    /// <summary>
    /// Each Generate call writes a fresh round-trip timestamp, so two runs over the same input give
    /// different text.
    /// </summary>
    class IredesDateTime : IXMLWriter
    {
        private string _Name;
        private DateTime _Value;
        private Namespace _NS;

        static public IredesDateTime Create(XmlElement parent, string name, Namespace ns, DateTime defaultValue)
        {
            IredesDateTime rmExport = new IredesDateTime();
            rmExport._Name = name;
            rmExport._NS = ns;
            // A null parent, or a missing element below, gives the default passed in.
            if (parent == null)
            {
                rmExport._Value = defaultValue;
            }
            else
            {
                String value = IredesHelpers.GetValue(parent, name);
                if (value != null)
                {
                    // Parsed with the current culture; a bad value throws.
                    rmExport._Value = DateTime.Parse(value);
                }
                else
                {
                    rmExport._Value = defaultValue;
                }
            }
            return rmExport;
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            // Writes the time of generation, not the value read in.
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, _Name, _NS, System.DateTime.Now.ToString("o")));
        }
    }

    /// <summary>
    /// The value is fixed at creation and written in round-trip "o" form, so the output carries
    /// seven fractional-second digits and the Kind's offset or suffix.
    /// </summary>
    class XMLDateTime : IXMLWriter
    {
        private string _Name;
        private DateTime _Value;
        private Namespace _NS;

        public static XMLDateTime Create(XmlElement parent, string name, Namespace ns)
        {
            XMLDateTime ret = new XMLDateTime();
            ret._Name = name;
            ret._NS = ns;
            if (parent == null)
            {
                // A missing parent or element falls back to the current time.
                ret._Value = DateTime.Now;
            }
            else
            {
                String value = IredesHelpers.GetValue(parent, name);
                if (value != null)
                {
                    // Parsed with the current culture and default styles; text with a UTC offset
                    // is converted to local time, so the written value carries the machine's
                    // offset.
                    ret._Value = DateTime.Parse(value);
                }
                else
                {
                    ret._Value = DateTime.Now;
                }
            }
            return ret;
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, _Name, _NS, _Value.ToString("o")));
        }

    }

    class XMLBoolean : IXMLWriter
    {
        private bool _Value;
        private string _Name;
        private Namespace _NS;
        private VersionTest _VersionTest;

        static public XMLBoolean Create(XmlElement parent, string name, Namespace ns, DocumentVersion[] include, DocumentVersion[] exclude)
        {
            XMLBoolean ret = new XMLBoolean();
            ret._Name = name;
            ret._NS = ns;
            // A null parent also gives null here, since Get returns null for a null element, so
            // the value becomes false.
            String value = IredesHelpers.GetValue(parent, name);
            // Absent or unreadable values become false, so output always holds "1" or "0".
            ret._Value = ((value != null) && ((value == "1") || (value.ToLower() == "true")));
            // Null arrays give a test that every version passes.
            ret._VersionTest = new VersionTest(include, exclude);
            return ret;
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            if (!version.OK(_VersionTest)) return;
            // Written as "1" or "0", never as "true" or "false".
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, _Name, _NS, _Value ? "1" : "0"));
        }
    }
    #endregion
    #region V E R S I O N I N G

    /// <summary>
    /// Versions are compared by reference, so only the shared instances in Versions match a test.
    /// </summary>
    public class DocumentVersion
    {
        private string _name;

        public DocumentVersion(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Only delegates to the test, so both call directions give the same answer.
        /// </summary>
        public bool OK(VersionTest test)
        {
            return test.OK(this);
        }

        public string Name { get { return _name; } }
    }

    /// <summary>
    /// Shared version instances. Their names are what VersionTest compares and what the wrappers
    /// write into the version attributes.
    /// </summary>
    public class Versions
    {
        // IREDES
        public static DocumentVersion Version_1_0 = new DocumentVersion("V 1.0");
        public static DocumentVersion Version_1_1 = new DocumentVersion("V 1.1");
        public static DocumentVersion Version_1_2 = new DocumentVersion("V 1.2");
        public static DocumentVersion Version_1_3 = new DocumentVersion("V 1.3");

        /// <summary>
        /// This name has no dot, so it does not match the pattern in IredesStringFormat.VERSION,
        /// which needs digits after a dot.
        /// </summary>
        public static DocumentVersion Version_11 = new DocumentVersion("V 11");  

        public static VersionTest IsVersion1_0()
        {
            // Each call returns a new test with an include list only. Example:
            // IsVersion1_0().OK(Version_1_1) is false.
            return new VersionTest(new DocumentVersion[] { Version_1_0 }, null);
        }

        public static VersionTest IsVersion1_2()
        {
            return new VersionTest(new DocumentVersion[] { Version_1_2 }, null);
        }

        public static VersionTest IsVersion1_3()
        {
            return new VersionTest(new DocumentVersion[] { Version_1_3 }, null);
        }
    }

    public class VersionTest
    {
        private DocumentVersion[] _Include;
        private DocumentVersion[] _Exclude;

        /// <summary>
        /// Either array may be null. An empty include array lets no version pass, because found
        /// stays false.
        /// </summary>
        public VersionTest(DocumentVersion[] include, DocumentVersion[] exclude)
        {
            _Include = include;
            _Exclude = exclude;
        }

        /// <summary>
        /// Null include means every version passes; exclude is checked after include, so a version
        /// in both fails. Versions match by name, as a file read gives a new version object.
        /// </summary>
        public bool OK(DocumentVersion version)
        {
            if (_Include != null)
            {
                bool found = false;
                foreach (DocumentVersion v in _Include)
                {
                    if (version.Name == v.Name)
                    {
                        found = true;
                        break;
                    }
                }
                // Example: with include { "V 1.2", "V 1.3" } and exclude { "V 1.3" }, "V 1.0"
                // fails here, "V 1.3" fails below, and only "V 1.2" passes.
                if (!found) return false;
            }
            if (_Exclude != null)
            {
                foreach (DocumentVersion v in _Exclude)
                {
                    if (version.Name == v.Name) return false;
                }
            }
            return true;
        }
    }
    #endregion
}
