/*
 * Wraps the scalar values, points, matrices, option data and header and trailer blocks of an
 * IREDES XML document. Each type's static Create reads its value from a parent element through
 * IredesHelpers. Generate appends the matching elements in the IR namespace to a target node.
 * Create and Generate must therefore use the same element names for a value to survive a round
 * trip. The text types differ only in the string format passed when reading, and the number types
 * share IRDouble and differ only in their class.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Galmevo.IREDES
{
    /// <summary>
    /// IREDES text of medium length (64 characters); a missing text reads as "".
    /// </summary>
    public class IRText
    {
        /// <summary>
        /// Starts as an empty string and the value constructor maps null to "", so Value is never
        /// null for an object made by either constructor.
        /// </summary>
        protected string _Value = "";

        public string Value { get { return _Value; } }

        public IRText() { }

        public IRText(string value)
        {
            _Value = value ?? "";
        }

        public static IRText Create(XmlElement parent, string name)
        {
            return new IRText(IredesHelpers.GetValue(parent, name, IredesStringFormat.MEDIUM_STRING));
        }

        public override string ToString()
        {
            return _Value;
        }
    }

    /// <summary>
    /// IREDES short text (24 characters).
    /// </summary>
    public class IRTextShort : IRText
    {
        public IRTextShort() { }

        public IRTextShort(string value) : base(value) { }

        /// <summary>
        /// Hides IRText.Create rather than overriding it, so the short format applies only when the
        /// call is made through IRTextShort.
        /// </summary>
        public new static IRTextShort Create(XmlElement parent, string name)
        {
            return new IRTextShort(IredesHelpers.GetValue(parent, name, IredesStringFormat.SHORT_STRING));
        }
    }

    /// <summary>
    /// IREDES long text (256 characters).
    /// </summary>
    public class IRTextLong : IRText
    {
        public IRTextLong() { }

        public IRTextLong(string value) : base(value) { }
    }

    /// <summary>
    /// Hole identifier, kept as its text.
    /// </summary>
    public class DRHoleID : IRText
    {
        public DRHoleID() { }

        public DRHoleID(string value) : base(value) { }

        /// <summary>
        /// Reads with the short string format, the same as IRTextShort, though the type derives
        /// straight from IRText.
        /// </summary>
        public new static DRHoleID Create(XmlElement parent, string name)
        {
            return new DRHoleID(IredesHelpers.GetValue(parent, name, IredesStringFormat.SHORT_STRING));
        }
    }

    /// <summary>
    /// Document version text such as "V 1.2".
    /// </summary>
    public class IRVersion : IRText
    {
        public IRVersion() { }

        public IRVersion(string value) : base(value) { }

        /// <summary>
        /// The version of a document element, from its IRVersion attribute.
        /// </summary>
        public static IRVersion Create(XmlElement parent)
        {
            // Reads an attribute of the element rather than a child element, with "" as the
            // fallback when it is missing.
            return CreateFromAttribute(parent, "IRVersion");
        }

        public new static IRVersion Create(XmlElement parent, string name)
        {
            return new IRVersion(IredesHelpers.GetValue(parent, name, IredesStringFormat.VERSION));
        }

        public static IRVersion CreateFromAttribute(XmlElement parent, string attributeName)
        {
            return new IRVersion(IredesHelpers.GetAttribute(parent, attributeName, IredesStringFormat.VERSION, ""));
        }
    }

    /// <summary>
    /// A number with a unit implied by its IREDES element.
    /// </summary>
    public class IRDouble
    {
        protected double _Value;

        public double Value { get { return _Value; } }

        public IRDouble() { }

        public IRDouble(double value)
        {
            _Value = value;
        }

        public override string ToString()
        {
            // Invariant culture keeps a dot as the decimal separator whatever the machine's
            // locale, so 1.5 is never written as "1,5".
            return _Value.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Typed wrappers with no behaviour beyond IRDouble; only the class tells these numbers apart.
    /// </summary>
    public class IRAngle : IRDouble
    {
        public IRAngle() { }
        public IRAngle(double value) : base(value) { }
    }

    public class DrillBitDia : IRDouble
    {
        public DrillBitDia() { }
        public DrillBitDia(double value) : base(value) { }
    }

    public class InvertedRadius : IRDouble
    {
        public InvertedRadius() { }
        public InvertedRadius(double value) : base(value) { }
    }

    public class DRDepthTag : IRDouble
    {
        public DRDepthTag() { }
        public DRDepthTag(double value) : base(value) { }

        public static DRDepthTag Create(XmlElement parent, string name)
        {
            // 0 is the fallback value given to GetDouble for this element.
            return new DRDepthTag(IredesHelpers.GetDouble(parent, name, 0));
        }
    }

    public class IRVelocity : IRDouble
    {
        public IRVelocity() { }
        public IRVelocity(double value) : base(value) { }

        public static IRVelocity Create(XmlElement parent, string name)
        {
            return new IRVelocity(IredesHelpers.GetDouble(parent, name, 0));
        }
    }

    /// <summary>
    /// Whole-number values: sequence number and boom id.
    /// </summary>
    public class SeqNum
    {
        protected int _Value;

        public int Value { get { return _Value; } }

        public SeqNum() { }

        public SeqNum(int value)
        {
            _Value = value;
        }

        public override string ToString()
        {
            // Invariant culture, as in IRDouble, so the text does not depend on the machine's
            // locale.
            return _Value.ToString(CultureInfo.InvariantCulture);
        }
    }

    public class DRBoomID : SeqNum
    {
        public DRBoomID() { }
        public DRBoomID(int value) : base(value) { }
    }

    /// <summary>
    /// A point: PointX, PointY and PointZ elements.
    /// </summary>
    public class IRPointType
    {
        /// <summary>
        /// Public fields that Create, Generate and AssignValues read and write directly.
        /// </summary>
        public double _PointX;
        public double _PointY;
        public double _PointZ;

        public IRPointType() { }

        public void AssignValues(double x, double y, double z)
        {
            _PointX = x;
            _PointY = y;
            _PointZ = z;
        }

        /// <summary>
        /// Reads the point element of the given name; missing coordinates read as 0.
        /// </summary>
        public static IRPointType Create(XmlElement parent, string name)
        {
            IRPointType p = new IRPointType();
            // Coordinates are read from the named child element, not from parent itself.
            XmlElement me = IredesHelpers.Get(parent, name);
            p._PointX = IredesHelpers.GetDouble(me, "PointX", 0);
            p._PointY = IredesHelpers.GetDouble(me, "PointY", 0);
            p._PointZ = IredesHelpers.GetDouble(me, "PointZ", 0);
            return p;
        }

        /// <summary>
        /// Writes the three coordinates under the target, with three decimals.
        /// </summary>
        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            // Written in X, Y, Z order straight under target; the caller supplies the enclosing
            // point element that Create later looks up by name.
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "PointX", Namespaces.IR, _PointX, "f3"));
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "PointY", Namespaces.IR, _PointY, "f3"));
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "PointZ", Namespaces.IR, _PointZ, "f3"));
        }
    }

    /// <summary>
    /// One column of a transformation matrix.
    /// </summary>
    public class IR4DVector
    {
        public double _X;
        public double _Y;
        public double _Z;
        public double _W;

        public IR4DVector() { }

        public IR4DVector(double x, double y, double z, double w)
        {
            _X = x;
            _Y = y;
            _Z = z;
            _W = w;
        }
    }

    /// <summary>
    /// TMatrix: four columns Col1..Col4 of X, Y, Z, W; identity unless read.
    /// </summary>
    public class IR4x4Matrix
    {
        /// <summary>
        /// Starts as the identity, each column holding 1 in its own position, so an unread matrix
        /// leaves coordinates unchanged.
        /// </summary>
        public IR4DVector[] _Data = new IR4DVector[]
        {
            new IR4DVector(1, 0, 0, 0), new IR4DVector(0, 1, 0, 0), new IR4DVector(0, 0, 1, 0), new IR4DVector(0, 0, 0, 1)
        };

        public IR4x4Matrix() { }

        public static IR4x4Matrix Create(XmlElement parent)
        {
            IR4x4Matrix m = new IR4x4Matrix();
            XmlElement me = IredesHelpers.Get(parent, "TMatrix");
            // With no TMatrix element the identity is returned as is.
            if (me == null) return m;
            for (int i = 0; i < 4; i++)
            {
                XmlElement col = IredesHelpers.Get(me, "Col" + (i + 1));
                // A missing ColN keeps its identity column, but a present column with a missing X,
                // Y, Z or W gets 0 there. Col2 holding only Y = 1 reads as (0, 1, 0, 0).
                if (col == null) continue;
                m._Data[i] = new IR4DVector(IredesHelpers.GetDouble(col, "X", 0), IredesHelpers.GetDouble(col, "Y", 0),
                    IredesHelpers.GetDouble(col, "Z", 0), IredesHelpers.GetDouble(col, "W", 0));
            }
            return m;
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            XmlElement me = IredesHelpers.CreateElement(doc, "TMatrix", Namespaces.IR);
            for (int i = 0; i < 4; i++)
            {
                XmlElement col = IredesHelpers.CreateElement(doc, "Col" + (i + 1), Namespaces.IR);
                // The "G" general format writes values without fixed decimals, unlike the "f3"
                // used for points.
                col.AppendChild(IredesHelpers.CreateElementWithText(doc, "X", Namespaces.IR, _Data[i]._X, "G"));
                col.AppendChild(IredesHelpers.CreateElementWithText(doc, "Y", Namespaces.IR, _Data[i]._Y, "G"));
                col.AppendChild(IredesHelpers.CreateElementWithText(doc, "Z", Namespaces.IR, _Data[i]._Z, "G"));
                col.AppendChild(IredesHelpers.CreateElementWithText(doc, "W", Namespaces.IR, _Data[i]._W, "G"));
                me.AppendChild(col);
            }
            target.AppendChild(me);
        }
    }

    /// <summary>
    /// Maker specific option data ("opt" elements) of a part, kept as read and written back.
    /// </summary>
    public class IROptionType
    {
        /// <summary>
        /// Copies of the kept elements, still owned by the document they were read from.
        /// </summary>
        private List<XmlElement> _Options = new List<XmlElement>();

        public IROptionType() { }

        /// <summary>
        /// Keeps the "opt:" child elements of the given element; a null element gives no options.
        /// </summary>
        public static IROptionType Create(XmlElement me)
        {
            IROptionType o = new IROptionType();
            if (me == null) return o;
            foreach (XmlNode n in me.ChildNodes)
            {
                // Text, comments and elements under other prefixes are skipped; only the prefix is
                // compared, not the namespace URI. CloneNode(true) copies each element with its
                // whole subtree.
                if (n is XmlElement e && e.Prefix == Namespaces.OPT.Name)
                    o._Options.Add((XmlElement)e.CloneNode(true));
            }
            return o;
        }

        public static IROptionType Create(XmlElement parent, string name)
        {
            return Create(IredesHelpers.Get(parent, name));
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            foreach (XmlElement e in _Options)
                target.AppendChild(doc.ImportNode(e, true));
        }
    }

    /// <summary>
    /// GenHead: file creation date and the IREDES version of the file.
    /// </summary>
    public class IRGenHead
    {
        /// <summary>
        /// Defaults to the time the object is made, which also serves as the fallback when
        /// FileCreateDate is missing.
        /// </summary>
        public DateTime _FileCreateDate = DateTime.Now;

        public IRGenHead() { }

        public static IRGenHead Create(XmlElement parent)
        {
            IRGenHead h = new IRGenHead();
            XmlElement me = IredesHelpers.Get(parent, "GenHead");
            h._FileCreateDate = IredesHelpers.GetDate(me, "FileCreateDate", h._FileCreateDate);
            return h;
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            XmlElement me = IredesHelpers.CreateElement(doc, "GenHead", Namespaces.IR);
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "FileCreateDate", Namespaces.IR, _FileCreateDate));
            // The version written comes from the version argument, not from anything read, so a
            // read header is written back with the version being generated.
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "IRversion", Namespaces.IR, version.Name, "V", version.Name));
            target.AppendChild(me);
        }
    }

    /// <summary>
    /// SiteHead: the site id.
    /// </summary>
    public class IRSiteHead
    {
        /// <summary>
        /// Defaults to the literal text "SiteId"; Create replaces it only when a SiteHead element
        /// exists.
        /// </summary>
        public IRText _SiteId = new IRText("SiteId");

        public IRSiteHead() { }

        public static IRSiteHead Create(XmlElement parent)
        {
            IRSiteHead h = new IRSiteHead();
            XmlElement me = IredesHelpers.Get(parent, "SiteHead");
            if (me != null)
                h._SiteId = IRText.Create(me, "SiteId");
            return h;
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            XmlElement me = IredesHelpers.CreateElement(doc, "SiteHead", Namespaces.IR);
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "SiteId", Namespaces.IR, _SiteId.Value));
            target.AppendChild(me);
        }
    }

    /// <summary>
    /// GenTrailer: file close date and the checksum, which the plan wrapper fills in once the
    /// document is complete.
    /// </summary>
    public class GenTrailer
    {
        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            XmlElement me = IredesHelpers.CreateElement(doc, "GenTrailer", Namespaces.IR);
            // DateTime.Now is taken at each call, so every Generate stamps the moment the trailer
            // is written.
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "FileCloseDate", Namespaces.IR, DateTime.Now));
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "ChkSum", Namespaces.IR, "0"));
            target.AppendChild(me);
        }
    }
}
