/*
 * Holds one timestamped measurement with an optional Guid, a SetBy string and a data value of type
 * T. EqualKey decides whether two items describe the same measurement, which the history relies on
 * to update an entry instead of adding a duplicate. The helper properties expose deck, init point
 * and property details when the data is a DeckTransType or an InitTransType, and return empty or
 * zero otherwise. AssignData copies fields and serves Clone, and XML reading and writing store a
 * null Guid as Guid.Empty.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using static QuateLio.UndoManager;
using Galmevo.CommonDesign;

namespace Galmevo.CommonDesign
{
    [XSerializable]
    public class MeasureHistoryItem<T> : IXmlSerializable, ICloneable
    {
        protected Guid? _Guid;
        protected DateTime _Timestamp;
        protected string _SetBy;
        protected T _DataItem;

        public Guid? MeasurementGuid
        {
            get { return _Guid; }
            set { _Guid = value; }
        }

        public DateTime Timestamp
        {
            get { return _Timestamp; }
            set { _Timestamp = value; }
        }

        public string SetBy
        {
            get { return _SetBy; }
            set { _SetBy = value; }
        }

        public T DataItem
        {
            get { return _DataItem; }
            set { _DataItem = value; }
        }

        /// <summary>
        /// Returns an empty string when the data is not a DeckTransType, which lets EqualKey
        /// compare names without its own type checks.
        /// </summary>
        public string PropertyName
        {
            get
            {
                if (_DataItem is DeckTransType)
                    return (DataItem as DeckTransType).PropertyName;
                return "";
            }
        }
        public string PropertyValue
        {
            get
            {
                if (_DataItem is DeckTransType)
                    return (DataItem as DeckTransType).PropertyValue;
                return "";
            }
        }       

        public int PropertyDeck
        {
            get
            {
                if (_DataItem is DeckTransType)
                    return (DataItem as DeckTransType).Deck;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Checks for InitTransType rather than DeckTransType; any other data reports init point 0.
        /// </summary>
        public int PropertyInit
        {
            get
            {
                if (_DataItem is InitTransType)
                    return (DataItem as InitTransType).InitPt;
                else
                    return 0;
            }
        }

        public MeasureHistoryItem() { }

        public MeasureHistoryItem(Guid? guid, DateTime timeStamp, T dataItem, string setBy)
        {
            _Guid = guid;
            _Timestamp = timeStamp;
            _SetBy = setBy;
            _DataItem = dataItem;
        }

        virtual public void AssignData(Object anObj, AssignDataType assignType)
        {
            MeasureHistoryItem<T> aMeasure = anObj as MeasureHistoryItem<T>;
            if (anObj == null)
                throw new ArgumentException("MeasureHistoryItem<T>.AssignData() argument is not a MeasureHistoryItem<T> object");

            // These are plain field assignments, so a reference-type DataItem ends up shared
            // between the source and the copy.
            _Guid = aMeasure._Guid;
            _Timestamp = aMeasure._Timestamp;
            _SetBy = aMeasure._SetBy;
            _DataItem = aMeasure._DataItem;
        }

        /// <summary>
        /// When both items have Guids, the Guids alone decide. Otherwise both data values must be
        /// IDesignTransType with the same LoadingDesignVersion, or neither may be, in which case
        /// SetBy must be equal and the timestamps at most one second apart; a mixed pair never
        /// matches. The deck and init checks follow this item's data type. Example: the same setter
        /// at 12:00:00.2 and 12:00:01.1 is 0.9 s apart and matches if the property and deck agree.
        /// </summary>
        public bool EqualKey(MeasureHistoryItem<T> item)
        {
            //--If item has GUID, just compare the guids
            if (_Guid.HasValue && item._Guid.HasValue)
            {
                return _Guid.Equals(item._Guid);
            }

            //--This combines all key values for different measurements
            var designItem = _DataItem as IDesignTransType;
            var itemDesignItem = item._DataItem as IDesignTransType;
            bool DesignITemIsIDesignTransType = designItem != null;
            bool itemDesignITemIsIDesignTransType = itemDesignItem != null;
            if ((DesignITemIsIDesignTransType && itemDesignITemIsIDesignTransType) ||
                ((!DesignITemIsIDesignTransType) && (!itemDesignITemIsIDesignTransType)))
            {
                bool match;
                if (DesignITemIsIDesignTransType && itemDesignITemIsIDesignTransType)
                {
                    match = designItem.LoadingDesignVersion == itemDesignItem.LoadingDesignVersion;
                }
                else
                {
                    // Math.Abs makes the one-second window hold whichever item is later.
                    match = item.SetBy == _SetBy && Math.Abs(item.Timestamp.Subtract(_Timestamp).TotalSeconds) <= 1;
                }
                if (_DataItem is DeckTransType)
                {
                    match &= (item.PropertyName == PropertyName && item.PropertyDeck == PropertyDeck);
                }
                if (_DataItem is InitTransType)
                {
                    match &= item.PropertyInit == PropertyInit;
                }
                return match;
            }
            return false;
        }

        #region IXmlSerializable interface

        public XmlSchema GetSchema()
        {
            return null;
        }


        public virtual void ReadXml(XmlReader reader)
        {
            var extReader = reader as XmlExtendedReader;

            _Timestamp = extReader.ReadDateTime("Timestamp");
            _SetBy = extReader.ReadString("SetBy");
            _DataItem = extReader.ReadValue<T>("Data");

            // Guid.Empty in the XML stands for no Guid, so a null Guid survives a write and read
            // as null.
            Guid location = extReader.ReadGuid("Guid");
            if (location == Guid.Empty)
                _Guid = null;
            else
                _Guid = location;
        }

        /// <summary>
        /// Writes Timestamp, SetBy, Data and then Guid, the same order ReadXml reads them.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            var extWriter = writer as XmlExtendedWriter;

            extWriter.WriteValue("Timestamp", _Timestamp);
            extWriter.WriteValue("SetBy", _SetBy);
            extWriter.WriteValue("Data", _DataItem);
            extWriter.WriteValue("Guid", _Guid.HasValue ? _Guid.Value : Guid.Empty);
        }


        #endregion

        #region ICloneable Members
        public object Clone()
        {
            MeasureHistoryItem<T> newObj = new MeasureHistoryItem<T>();
            newObj.AssignData(this, AssignDataType.Clone);
            return newObj;
        }
        #endregion
	}
}
