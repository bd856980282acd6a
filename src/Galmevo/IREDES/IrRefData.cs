/*
 * Reads and writes the reference blocks of an IREDES drill plan: screen info, hole sequences, boom
 * sequences, and the tunnel line and laser references. Each class has a static Create that looks
 * up its own child element under the given parent and fills a new instance from it. Every class
 * except Sequence has a Generate that builds its element and appends it to a target node. Creation
 * nests: DRPLrefData and DRigRefType read ScreenInfo from inside their own element, and BoomSeq
 * reads Sequence from inside its element.
 */
using System;
using System.Xml;

namespace Galmevo.IREDES
{
    /// <summary>
    /// ScreenInfo --- page 51 of the IRIFD Documentationv 1.0.3
    /// </summary>
    public class ScreenInfo
    {
        private IRText _ScreenType = new IRText();
        private IRText _ScreenSize = new IRText();

        public ScreenInfo()
        {
        }

        /// <summary>
        /// Reads the ScreenInfo child of the parent. Type and size are both kept as medium-length
        /// text.
        /// </summary>
        public static ScreenInfo Create(XmlElement parent)
        {
            ScreenInfo p = new ScreenInfo();
            // Both values are read from this ScreenInfo child, not from the parent itself.
            XmlElement me = IredesHelpers.Get(parent, "ScreenInfo");
            p._ScreenType = new IRText(IredesHelpers.GetValue(me, "ScreenType", IredesStringFormat.MEDIUM_STRING));
            p._ScreenSize = new IRText(IredesHelpers.GetValue(me, "ScreenSize", IredesStringFormat.MEDIUM_STRING));
            return p;
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            // ScreenType is written before ScreenSize, with no namespace. The element is attached
            // to the target only after both children are added.
            XmlElement me = IredesHelpers.CreateElement(doc, "ScreenInfo", Namespaces.NONE);
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "ScreenType", Namespaces.NONE, _ScreenType.Value));
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "ScreenSize", Namespaces.NONE, _ScreenSize.Value));
            target.AppendChild(me);
        }
    }

    /// <summary>
    /// Sequence --- page 52 of the IRIFD Documentationv 1.0.3
    /// </summary>
    public class Sequence
    {
        private SeqNum _SeqNum = new SeqNum();
        private DRHoleID _HoleID = new DRHoleID();

        public Sequence()
        {
        }

        /// <summary>
        /// If no Sequence child exists, the instance keeps its default SeqNum and HoleID.
        /// </summary>
        public static Sequence Create(XmlElement parent)
        {
            Sequence p = new Sequence();
            XmlElement me = IredesHelpers.Get(parent, "Sequence");
            if (me != null)
            {
                // The SeqNum text is turned into an int by Convert.ToInt32, so "12" becomes 12,
                // and text that is not a whole number throws FormatException.
                p._SeqNum = new SeqNum(System.Convert.ToInt32(IredesHelpers.GetValue(me, "SeqNum")));
                p._HoleID = new DRHoleID(IredesHelpers.GetValue(me, "HoleID", IredesStringFormat.SHORT_STRING));
            }
            return p;
        }
    }

    /// <summary>
    /// BoomSeq --- page 52 of the IRIFD Documentationv 1.0.3
    /// </summary>
    public class BoomSeq
    {
        /// <summary>
        /// A boom sequence defaults to boom 1 when nothing is read.
        /// </summary>
        private DRBoomID _BoomID = new DRBoomID(1);
        /// <summary>
        /// This empty sequence stays in place when no BoomSeq element is read.
        /// </summary>
        private Sequence _Sequence = new Sequence();

        public BoomSeq()
        {
        }

        public static BoomSeq Create(XmlElement parent)
        {
            BoomSeq p = new BoomSeq();
            // If BoomSeq is missing, the boom stays 1 and the sequence stays empty.
            XmlElement me = IredesHelpers.Get(parent, "BoomSeq");
            if (me != null)
            {
                p._BoomID = new DRBoomID(System.Convert.ToInt32(IredesHelpers.GetValue(me, "BoomID")));
                // The BoomSeq element is passed in, so Sequence is looked up as a child of BoomSeq
                // and not of the outer parent.
                p._Sequence = Sequence.Create(me);
            }
            return p;
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            // Only the boom number is written here, using the text from DRBoomID.ToString.
            XmlElement me = IredesHelpers.CreateElement(doc, "BoomSeq", Namespaces.NONE);
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "BoomId", Namespaces.NONE, _BoomID.ToString()));
            target.AppendChild(me);
        }
    }

    /// <summary>
    /// DRPLrefData --- page 55 of the IRIFD Documentationv 1.0.3
    /// </summary>
    public class DRPLrefData
    {
        private IRTextLong _TunLineRef = new IRTextLong();
        private IRTextLong _LaserRef = new IRTextLong();
        private ScreenInfo _ScreenInfo = new ScreenInfo();

        public DRPLrefData()
        {
        }

        /// <summary>
        /// Reads the DRPLrefData child. The tunnel line and laser references are long text with no
        /// length format.
        /// </summary>
        public static DRPLrefData Create(XmlElement parent)
        {
            DRPLrefData p = new DRPLrefData();
            // Both reference texts and the ScreenInfo are read from inside this DRPLrefData
            // element.
            XmlElement me = IredesHelpers.Get(parent, "DRPLrefData");
            // IredesStringFormat.NONE is passed, so these values get no length format, unlike the
            // MEDIUM_STRING used for screen info.
            p._TunLineRef = new IRTextLong(IredesHelpers.GetValue(me, "TunLineRef", IredesStringFormat.NONE));
            p._LaserRef = new IRTextLong(IredesHelpers.GetValue(me, "LaserRef", IredesStringFormat.NONE));
            p._ScreenInfo = ScreenInfo.Create(me);
            return p;
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            XmlElement me = IredesHelpers.CreateElement(doc, "DRPLrefData", Namespaces.NONE);
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "TunLineRef", Namespaces.NONE, _TunLineRef.Value));
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "LaserRef", Namespaces.NONE, _LaserRef.Value));
            // ScreenInfo is appended to this element, not to the target, so it ends up nested
            // after LaserRef.
            this._ScreenInfo.Generate(doc, me, version);
            target.AppendChild(me);
        }

    }

    /// <summary>
    /// DRigRefType --- page 59 of the IRIFD Documentationv 1.0.3
    /// </summary>
    public class DRigRefType
    {
        private IRTextLong _TunLineRef = new IRTextLong();
        private IRTextLong _LaserRef = new IRTextLong();
        private ScreenInfo _ScreenInfo = new ScreenInfo();

        public DRigRefType()
        {
        }

        /// <summary>
        /// This has the same fields as DRPLrefData but uses the element name ReferenceData.
        /// </summary>
        public static DRigRefType Create(XmlElement parent)
        {
            DRigRefType p = new DRigRefType();
            // Both reading and writing use the name ReferenceData, so data read here is written
            // back under the same name.
            XmlElement me = IredesHelpers.Get(parent, "ReferenceData");
            p._TunLineRef = new IRTextLong(IredesHelpers.GetValue(me, "TunLineRef", IredesStringFormat.NONE));
            p._LaserRef = new IRTextLong(IredesHelpers.GetValue(me, "LaserRef", IredesStringFormat.NONE));
            p._ScreenInfo = ScreenInfo.Create(me);
            return p;
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            // The child order is the same as in DRPLrefData: TunLineRef, LaserRef, then the nested
            // ScreenInfo.
            XmlElement me = IredesHelpers.CreateElement(doc, "ReferenceData", Namespaces.NONE);
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "TunLineRef", Namespaces.NONE, _TunLineRef.Value));
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "LaserRef", Namespaces.NONE, _LaserRef.Value));
            this._ScreenInfo.Generate(doc, me, version);
            target.AppendChild(me);
        }
    }
}
