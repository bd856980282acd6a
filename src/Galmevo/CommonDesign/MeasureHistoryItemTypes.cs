/*
 * These classes are the payloads that MeasureHistoryItem entries carry. DeckTransType holds one
 * named property value for a deck. InitTransType adds an initiation point, DeckDesignTransType
 * adds a loading design version, and IntersectTransType is a separate index and depth pair. Each
 * copies through AssignData, which Clone calls on a new instance, and each subclass calls the base
 * AssignData, ReadXml and WriteXml before handling its own field. The XML methods cast the reader
 * or writer to the extended types and read named elements in the order they are written.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using static QuateLio.UndoManager;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// A single named property value for one deck; the value stays a string and is parsed only when
    /// totals are computed.
    /// </summary>
    [XSerializable]
    public class DeckTransType : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// MeasureHistory filters on this deck index for lookups, removal and totals, and EqualKey
        /// compares it whenever the item's data is a DeckTransType.
        /// </summary>
        protected int _Deck;
        protected string _PropertyName;
        /// <summary>
        /// Stored as text. MeasureHistory skips blank values when totalling and parses the others
        /// with XmlConvert. For example, "2.5" and "1" total 3.5.
        /// </summary>
        protected string _PropertyValue;

        public string PropertyName
        {
            get { return _PropertyName; }
            set { _PropertyName = value; }
        }

        public string PropertyValue
        {
            get { return _PropertyValue; }
            set { _PropertyValue = value; }
        }

        public int Deck
        {
            get { return _Deck; }
            set { _Deck = value; }
        }

        public DeckTransType() { }

        /// <summary>
        /// The subclass constructors call this through base(...), so the deck, name and value are
        /// set in one place.
        /// </summary>
        public DeckTransType(int deck, string propertyName, string properyValue) 
        {
            _Deck = deck;
            _PropertyName = propertyName;
            _PropertyValue = properyValue;
        }

        virtual public void AssignData(Object anObj, AssignDataType assignType)
        {
            DeckTransType aProperty = anObj as DeckTransType;
            if (anObj == null)
                throw new ArgumentException("DeckTransType.AssignData() argument is not a DeckTransType object");
            // The AssignDataType argument is ignored; all fields are simple values or strings, so
            // a plain copy is complete.
            _PropertyName = aProperty._PropertyName;
            _PropertyValue = aProperty._PropertyValue;
            _Deck = aProperty._Deck;
        }

        #region IXmlSerializable interface

        public XmlSchema GetSchema()
        {
            return null;
        }


        /// <summary>
        /// Reads elements named Deck, Property and Value in that order. These names must stay in
        /// step with WriteXml, which stores them under "Property" and "Value" rather than the C#
        /// property names.
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            var extReader = reader as XmlExtendedReader;
            _Deck = extReader.ReadInt("Deck");
            _PropertyName = extReader.ReadString("Property");
            _PropertyValue = extReader.ReadString("Value");
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            var extWriter = writer as XmlExtendedWriter;

            extWriter.WriteValue("Deck", _Deck);
            extWriter.WriteValue("Property", _PropertyName);
            extWriter.WriteValue("Value", _PropertyValue);
        }

        #endregion

        #region ICloneable Members
        public virtual object Clone()
        {
            DeckTransType newObj = new DeckTransType();
            newObj.AssignData(this, AssignDataType.Clone);
            return newObj;
        }
        #endregion
    }

    [XSerializable]
    public class IntersectTransType : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// IntersectTransType does not derive from DeckTransType, so the deck lookups and totals in
        /// MeasureHistory never see these entries. In EqualKey, its key is therefore SetBy plus a
        /// timestamp within one second.
        /// </summary>
        protected int _Index;
        protected double _Depth;

        public double Depth
        {
            get { return _Depth; }
            set { _Depth = value; }
        }

        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        public IntersectTransType()
        {
        }

        public IntersectTransType(int index, double depth)
        {
            _Index = index;
            _Depth = depth;
        }

        /// <summary>
        /// Both fields are value types, so the copy shares no state with the source object.
        /// </summary>
        virtual public void AssignData(Object anObj, AssignDataType assignType)
        {
            IntersectTransType aIntersect = anObj as IntersectTransType;
            if (anObj == null)
                throw new ArgumentException("IntersectTransType.AssignData() argument is not a IntersectTransType object");
            _Depth = aIntersect._Depth;
            _Index = aIntersect._Index;
        }

        #region IXmlSerializable interface

        public XmlSchema GetSchema()
        {
            return null;
        }

        public virtual void ReadXml(XmlReader reader)
        {
            var extReader = reader as XmlExtendedReader;
            _Index = extReader.ReadInt("Index");
            _Depth = extReader.ReadDouble("Depth");
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            var extWriter = writer as XmlExtendedWriter;
            extWriter.WriteValue("Index", _Index);
            extWriter.WriteValue("Depth", _Depth);
        }

        #endregion

        #region ICloneable Members
        public object Clone()
        {
            IntersectTransType newObj = new IntersectTransType();
            newObj.AssignData(this, AssignDataType.Clone);
            return newObj;
        }
        #endregion
    }



    /// <summary>
    /// Adds an initiation point to the deck key; totals and lookups by init point only see this
    /// subtype.
    /// </summary>
    [XSerializable]
    public class InitTransType : DeckTransType, IXmlSerializable, ICloneable
    {
        /// <summary>
        /// EqualKey compares this field, and so do the init-point overloads of GetLastMeasurement
        /// and GetTotalMeasurementInt. Because InitTransType is also a DeckTransType, its entries
        /// still count in the per-deck totals.
        /// </summary>
        protected int _InitPt;

        public int InitPt
        {
            get { return _InitPt; }
            set { _InitPt = value; }
        }

        public InitTransType() { }

        /// <summary>
        /// The base constructor sets the deck, name and value, and only the init point is set here.
        /// </summary>
        public InitTransType(int deck, int iInit, string propertyName, string properyValue)
            : base(deck, propertyName, properyValue)
        {
            _InitPt = iInit;
        }

        override public void AssignData(Object anObj, AssignDataType assignType)
        {
            InitTransType aProperty = anObj as InitTransType;
            if (anObj == null)
                throw new ArgumentException("InitTransType.AssignData() argument is not a InitTransType object");


            // The base method assigns the deck fields first; the init point is set after it.
            base.AssignData(anObj, assignType);

            _InitPt = aProperty._InitPt;
        }

        #region IXmlSerializable interface

        public override void ReadXml(XmlReader reader)
        {
            var extReader = reader as XmlExtendedReader;
            base.ReadXml(reader);
            // The init point is read after the base fields, matching the order WriteXml writes
            // them.
            _InitPt = extReader.ReadInt("InitPt");
        }

        public override void WriteXml(XmlWriter writer)
        {
            var extWriter = writer as XmlExtendedWriter;
            // The base class writes its three elements first, and InitPt comes after them.
            base.WriteXml(writer);
            extWriter.WriteValue("InitPt", _InitPt);
        }

        #endregion

        #region ICloneable Members
        /// <summary>
        /// Overrides DeckTransType.Clone, so a call through a DeckTransType reference keeps
        /// InitPt.
        /// </summary>
        public override object Clone()
        {
            InitTransType newObj = new InitTransType();
            newObj.AssignData(this, AssignDataType.Clone);
            return newObj;
        }
        #endregion
    }

    /// <summary>
    /// The design version turns this into the key in EqualKey instead of SetBy and timestamp.
    /// </summary>
    [XSerializable]
    public class DeckDesignTransType : DeckTransType, IDesignTransType
    {
        /// <summary>
        /// When both items compared in EqualKey hold IDesignTransType data and at least one lacks a
        /// GUID, this version replaces SetBy and timestamp as the key. For example, two
        /// "chargeWeight" entries for deck 3 with version 2 match even hours apart, so
        /// AddMeasurement updates the existing entry instead of inserting a new one.
        /// </summary>
        protected int _LoadingDesignVersion;

        public int LoadingDesignVersion
        {
            get { return _LoadingDesignVersion; }
            set { _LoadingDesignVersion = value; }
        }

        public DeckDesignTransType() { }

        public DeckDesignTransType(int loadingDesignVersion, int deck, string propertyName, string propertyValue)
            : base(deck, propertyName, propertyValue)
        {
            _LoadingDesignVersion = loadingDesignVersion;
        }

        public override void AssignData(Object anObj, AssignDataType assignType)
        {
            DeckDesignTransType aProperty = anObj as DeckDesignTransType;
            // Unlike the sibling classes, this checks the cast result, so an argument of the wrong
            // type throws here.
            if (aProperty == null)
                throw new ArgumentException("DeckDesignTransType.AssignData() argument is not a DeckDesignTransType object");

            // aProperty has already passed the null check, so the base copy of deck, name and
            // value runs on a valid object before the version is copied.
            base.AssignData(aProperty, assignType);

            _LoadingDesignVersion = aProperty._LoadingDesignVersion;
        }

        #region IXmlSerializable interface

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);

            var extReader = reader as XmlExtendedReader;

            // Must come after the base fields to match the element order in WriteXml.
            _LoadingDesignVersion = extReader.ReadInt("LoadingDesignVersion");
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            var extWriter = writer as XmlExtendedWriter;

            // Written after the base fields, which is the position ReadXml expects it in.
            extWriter.WriteValue("LoadingDesignVersion", _LoadingDesignVersion);
        }

        #endregion

        #region ICloneable Members
        /// <summary>
        /// Overrides the base Clone, so a call through any reference keeps
        /// LoadingDesignVersion.
        /// </summary>
        public override object Clone()
        {
            DeckDesignTransType newObj = new DeckDesignTransType();
            newObj.AssignData(this, AssignDataType.Clone);
            return newObj;
        }
        #endregion
    }
}
