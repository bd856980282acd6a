/*
 * Keeps a list of measurement entries of type T in ascending timestamp order, plus an ignore
 * marker that hides every entry at or before a given index from ValidCount. AddMeasurement uses
 * FindMeasurement and each entry's EqualKey to decide between updating a matching entry in place
 * and calling InsertMeasure, which places a new entry by timestamp so that time lookups can scan
 * from front to back. Inserts and removals that land at or before the marker shift it, so it stays
 * on the same entry. Many queries expect DeckTransType data and filter to it, picking the newest
 * entry or summing values by deck, initiation point and property name. The list and the marker are
 * written to and read from XML through the extended reader and writer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.Collections;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using static QuateLio.UndoManager;

using Galmevo.CommonDesign;

namespace Galmevo.CommonDesign
{
    [XSerializable]
    public class MeasureHistory<T> : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// InsertMeasure keeps this list sorted by ascending Timestamp. MeasurementsList returns
        /// this same list, so anything added to it directly skips that ordering and the marker
        /// adjustment.
        /// </summary>
        private List<MeasureHistoryItem<T>> _Measurements; 
        /// <summary>
        /// Index of the last ignored entry, or -1 when no entry is ignored; entries at indexes 0
        /// through this value are left out of ValidCount.
        /// </summary>
        private int _LastIgnoreInx;

        public List<MeasureHistoryItem<T>> MeasurementsList
        {
            get { return _Measurements; }
        }

        public int LastIgnoreInx
        {
            get { return _LastIgnoreInx; }
            set { _LastIgnoreInx = value; }
        }

        /// <summary>
        /// Count of non-ignored items
        /// </summary>
        public int ValidCount
        {
            get
            {
                // Example: with 5 entries and the marker at 2, entries 3 and 4 remain, giving 5 -
                // 2 - 1 = 2. With the marker at -1 the result is Count. The guard returns 0 when
                // the marker points past the end.
                if (Count < _LastIgnoreInx + 1)
                    return 0;
                
                return Count - _LastIgnoreInx - 1;
            }
        }

        /// <summary>
        /// Count of all items
        /// </summary>
        public int Count
        {
            get { return _Measurements.Count; }
        }

        public MeasureHistoryItem<T> this[int i]
        {
            get { return _Measurements[i]; }
        }

        public bool Any()
        {
            return _Measurements.Any();
        }

        /// <summary>
        /// A null or blank setBy yields every entry; otherwise only entries whose SetBy matches
        /// exactly. Iteration is deferred, so changing the list while enumerating makes the
        /// enumerator throw.
        /// </summary>
        public IEnumerable<MeasureHistoryItem<T>> Measurements(string setBy = null)
        {
            var data = string.IsNullOrWhiteSpace(setBy)
                        ? _Measurements
                        : _Measurements.Where(x => string.Equals(x.SetBy, setBy));

            foreach (var item in data)
                yield return item;
        }

        /// <summary>
        /// Returns null for a blank setBy; otherwise the entry from that setter with the latest
        /// Timestamp, or null if that setter has none.
        /// </summary>
        public MeasureHistoryItem<T> LastBy(string setBy)
        {
            var data = string.IsNullOrWhiteSpace(setBy)
                        ? null
                        : _Measurements.OrderByDescending(x => x.Timestamp).FirstOrDefault(x => string.Equals(x.SetBy, setBy));

            return data;
        }

        /// <summary>
        /// OfType keeps only entries whose runtime type is MeasureHistoryItem&lt;DeckTransType&gt;,
        /// so for an unrelated T both index queries return an empty sequence. Results are distinct
        /// and ascending.
        /// </summary>
        public IEnumerable<int> GetDeckIndexes()
        {
            return _Measurements.OfType<MeasureHistoryItem<DeckTransType>>().Select(m => m.DataItem.Deck).Distinct().OrderBy(v => v);
        }

        /// <summary>
        /// Collects distinct initiation point numbers, in ascending order, from entries whose data
        /// is an InitTransType on the given deck.
        /// </summary>
        public IEnumerable<int> GetInitationPointIndexes(int iBMLDeck)
        {
            var source = _Measurements.OfType<MeasureHistoryItem<DeckTransType>>()
                       .Select(m => m.DataItem as InitTransType)
                       .Where(i => i != null)
                       .Where(i => i.Deck == iBMLDeck)
                       .Select(i => i.InitPt).Distinct().OrderBy(v => v);
            return source;
        }

        public MeasureHistory()
        {
            // -1 means no entry is ignored.
            _LastIgnoreInx = -1;
            _Measurements = new List<MeasureHistoryItem<T>>();
        }

        public void Clear()
        {
            _LastIgnoreInx = -1;
            _Measurements.Clear();
        }

        public void IgnoreOldMeasurements()
        {
            // Marks every entry present now as ignored; entries added later, after the last one,
            // count toward ValidCount. On an empty list the marker stays at -1.
            _LastIgnoreInx = _Measurements.Count - 1;
        }

        public void StopIgnoringOldMeasurements()
        {
            _LastIgnoreInx = -1;
        }

        public DateTime GetTimeOfLatestMeasure()
        {
            if (Count == 0)
                return DateTime.MinValue;
            // The last entry is the newest because InsertMeasure keeps the list in ascending
            // timestamp order.
            return _Measurements[_Measurements.Count - 1].Timestamp;
        }

        public T GetLatestMeasure(T defaultValue)
        {
            if (Count == 0)
                return defaultValue;
            return _Measurements[_Measurements.Count - 1].DataItem;
        }

        public T GetMeasureAtTime(DateTime timeStamp, T defaultValue)
        {
            if (Count == 0)
                return defaultValue;
            T measurement = defaultValue;

            // Relies on the ascending order: keeps the data of each entry up to and including
            // timeStamp and stops at the first later one. Example: entries at 10:00, 10:05 and
            // 10:10 with timeStamp 10:07 give the 10:05 data; a time before 10:00 gives
            // defaultValue.
            foreach (var measure in _Measurements)
            {
                if (measure.Timestamp > timeStamp)
                    break;
                measurement = measure.DataItem;
            }

            return measurement;
        }

        /// <summary>
        /// Assumes the type is DeckTransType
        /// </summary>
        public MeasureHistoryItem<DeckTransType> GetLatestMeasurement(int ideck, string propertyName)
        {

            // Scans from the end, so the newest entry matching both deck and property name is
            // returned; null when nothing matches.
            for (int i = _Measurements.Count - 1; i >= 0; i--)
            {
                if (_Measurements[i] is MeasureHistoryItem<DeckTransType> &&
                    (_Measurements[i] as MeasureHistoryItem<DeckTransType>).DataItem.PropertyName == propertyName &&
                    (_Measurements[i] as MeasureHistoryItem<DeckTransType>).DataItem.Deck == ideck)
                {
                    return _Measurements[i] as MeasureHistoryItem<DeckTransType>;
                }

            }
            return null;
        }

        public string GetLastMeasurement(int ideck, string propertyName)
        {
             // Uses the same newest-first scan as GetLatestMeasurement but returns only the value
             // string, or an empty string when nothing matches.
             for (int i = _Measurements.Count - 1; i >= 0; i--)
            {
                if (_Measurements[i] is MeasureHistoryItem<DeckTransType> &&
                    (_Measurements[i] as MeasureHistoryItem<DeckTransType>).DataItem.PropertyName == propertyName &&
                    (_Measurements[i] as MeasureHistoryItem<DeckTransType>).DataItem.Deck == ideck)
                {
                    return (_Measurements[i] as MeasureHistoryItem<DeckTransType>).DataItem.PropertyValue;
                }

            }
            return "";
        }

        /// <summary>
        /// Temporarily added so that ClearCharges works on loading designs. Otherwise can not clear the charges from an empty
        /// hole because it does not exist. The "updating" user does not know it exists.
        /// </summary>
        public bool ClearMeasurement(int ideck, string propertyName)
        {
            bool removed = false;
            // Walks backwards so RemoveAt does not shift indexes still to be visited. The ignore
            // marker moves down for each entry removed at or before it.
            for (int i = _Measurements.Count - 1; i >= 0; i--)
            {
                if (_Measurements[i] is MeasureHistoryItem<DeckTransType> &&
                    (_Measurements[i] as MeasureHistoryItem<DeckTransType>).DataItem.PropertyName == propertyName &&
                    (_Measurements[i] as MeasureHistoryItem<DeckTransType>).DataItem.Deck == ideck)
                {
                    // Example: with the marker at 3, removing a match at index 1 leaves the marker
                    // at 2, which is still the same entry.
                    if (_LastIgnoreInx > -1 && i <= _LastIgnoreInx)
                        _LastIgnoreInx--;
                    _Measurements.RemoveAt(i);
                    removed = true;
                }
            }
            return removed;
        }

        public string GetLastMeasurement(int ideck, int iinit, string propertyName)
        {
            // Works like the deck-only overload, but only entries whose data is an InitTransType
            // with the given init point can match; plain DeckTransType data is skipped.
            for (int i = _Measurements.Count - 1; i >= 0; i--)
            {
                if (_Measurements[i] is MeasureHistoryItem<DeckTransType>)
                {
                    var measure = _Measurements[i] as MeasureHistoryItem<DeckTransType>;
                    if (measure.DataItem is InitTransType)
                    {
                        InitTransType initData = measure.DataItem as InitTransType;
                        if (initData.PropertyName == propertyName
                            && initData.Deck == ideck
                            && initData.InitPt == iinit)
                        {
                            return (_Measurements[i] as MeasureHistoryItem<DeckTransType>).DataItem.PropertyValue;
                        }
                    }
                }
            }
            return "";
        }

        public double? GetTotalMeasurement(int ideck, string propertyName)
        {
            // Only these two property names are accepted; any other name throws before the list is
            // read.
            switch (propertyName)
            {
                case "chargeWeight" :
                case "cartridgeCount" :
                    break;
                default:
                    throw new Exception("Invalid property name");

            }
            // Sums every matching entry, including entries before the ignore marker, and skips
            // blank values. XmlConvert uses the invariant format, so a value such as "1,5" throws
            // FormatException instead of being read as 1.5.
            var cnt = _Measurements.OfType<MeasureHistoryItem<DeckTransType>>()
                       .Select(m => m.DataItem)
                       .Where(i => i.Deck == ideck)
                       .Where(i => i.PropertyName == propertyName)
                       .Where(i => !string.IsNullOrWhiteSpace(i.PropertyValue))
                       .Select(i => XmlConvert.ToDouble(i.PropertyValue));
            // The query is lazy, so Any and Sum each run it. A null result means no entry matched,
            // which is distinct from a sum of zero.
            if(!cnt.Any()) return null;

            return cnt.Sum(); 
        }

        public int? GetTotalMeasurementInt(int ideck, string propertyName)
        {

            switch (propertyName)
            {
                case "primerCount":
                    break;
                default:
                    throw new Exception("Invalid property name");
            }
            // Has the same shape as GetTotalMeasurement but parses with XmlConvert.ToInt32, so a
            // value such as "2.5" throws.
            var cnt = _Measurements.OfType<MeasureHistoryItem<DeckTransType>>()
                       .Select(m => m.DataItem)
                       .Where(i => i.Deck == ideck)
                       .Where(i => i.PropertyName == propertyName)
                       .Where(i => !string.IsNullOrWhiteSpace(i.PropertyValue))
                       .Select(i =>  XmlConvert.ToInt32(i.PropertyValue));
            if (!cnt.Any()) return null;

            return cnt.Sum();
        }

        public int? GetTotalMeasurementInt(int ideck, int iinit, string propertyName)
        {
            switch (propertyName)
            {
                case "primerCount":
                    break;
                default:
                    throw new Exception("Invalid property name");
            }
            // Narrows to InitTransType data on one deck and one init point; DeckTransType data
            // that is not an InitTransType is dropped.
            var cnt = _Measurements.OfType<MeasureHistoryItem<DeckTransType>>()
                       .Select(m => m.DataItem as InitTransType)
                       .Where(i => i != null)
                       .Where(i => i.Deck == ideck)
                       .Where(i => i.InitPt == iinit)
                       .Where(i => i.PropertyName == propertyName)
                       .Where(i => !string.IsNullOrWhiteSpace(i.PropertyValue))
                       .Select(i => XmlConvert.ToInt32(i.PropertyValue));

            if (!cnt.Any()) return null;

            return cnt.Sum(); 
        }

        /// <summary>
        /// Totals primerCount across every deck and init point.
        /// </summary>
        public int? GetTotalMeasurementInt(string propertyName)
        {
            switch (propertyName)
            {
                case "primerCount":
                    break;
                default:
                    throw new Exception("Invalid property name");
            }
            //--Measurements that have Init points (throws out DeckTransType measurements)
            var cnt = _Measurements.OfType<MeasureHistoryItem<DeckTransType>>()
                       .Select(m => m.DataItem as InitTransType)
                       .Where(i => i != null)
                       .Where(i => i.PropertyName == propertyName)
                       .Where(i => !string.IsNullOrWhiteSpace(i.PropertyValue))
                       .Select(i => XmlConvert.ToInt32(i.PropertyValue));
            if (!cnt.Any()) return null;
            return cnt.Sum();
        }

        public void AssignData(Object anObj, AssignDataType assignType)
        {
            MeasureHistory<T> aList = anObj as MeasureHistory<T>;
            if (anObj == null)
                throw new ArgumentException("List<MeasureHistoryItem<T>>.AssignData() argument is not a List<MeasureHistoryItem<T>> object");

            // Only the list is copied and this object's ignore marker is left as it is, so a Clone
            // starts with its marker at -1.
            CalnozaUtils.DeepCopyList(_Measurements, aList._Measurements); 
        }

        /// <summary>
        /// If a measurement with the same key exists, update its value; otherwise insert the new measurement
        /// </summary>
        /// <returns>True if new records. False if updated existing records</returns>
        public bool AddMeasurement(Guid? guid, DateTime timeStamp, string setBy, T aMeasurement)
        {
            // This temporary item exists only so FindMeasurement can compare keys through
            // EqualKey.
            var meas = new MeasureHistoryItem<T>(guid, timeStamp, aMeasurement, setBy);
            var existing = FindMeasurement(meas);
            if (existing == null)
            {
                //-- insert the structure into the right position
                InsertMeasure(meas);
            }
            else
            {
                // An update keeps the existing Timestamp and Guid, so the entry keeps its place in
                // the order.
                existing.DataItem = aMeasurement;
                existing.SetBy = setBy;
            }
            return existing == null;
        }

        /// <returns>True if a record removed. False if not</returns>
        public bool RemoveMeasurement(Guid? guid, DateTime timeStamp, string setBy, T aMeasurement)
        {
            // Matching is by key, so the fields of aMeasurement matter only where EqualKey
            // compares them.
            var meas = new MeasureHistoryItem<T>(guid, timeStamp, aMeasurement, setBy);
            var existing = FindMeasurement(meas);
            if (existing == null) return false;
            
            int inx = _Measurements.IndexOf(existing);

            // Removing an entry at or before the marker moves the marker down by one, so it still
            // points at the same last ignored entry.
            if (inx > -1 && (_LastIgnoreInx > -1) && inx <= _LastIgnoreInx)
                _LastIgnoreInx--;
            _Measurements.Remove(existing);
            return true;
        }

        public MeasureHistoryItem<T> FindMeasurement(MeasureHistoryItem<T> item)
        {
            // Returns the first matching entry, scanning from the oldest; null when none matches.
            foreach (MeasureHistoryItem<T> hItem in _Measurements)
            {
                if (item.EqualKey(hItem))
                    return hItem;
            }
            return null;
        }

        private void InsertMeasure(MeasureHistoryItem<T> aMeasure)
        {
            int nInx = 0;
            // Stops at the first entry whose timestamp is not earlier, so a new entry goes before
            // any existing entries with the same timestamp. Example: timestamps 10, 20 and 30 with
            // a new 20 give index 1.
            while (nInx < _Measurements.Count && aMeasure.Timestamp > _Measurements[nInx].Timestamp)
                nInx++;

            //--We insert the measurement before the last ignored point - so adjust the pointer to point to the later measurement
            if (_LastIgnoreInx > -1 && nInx <= _LastIgnoreInx)
                _LastIgnoreInx++;

            // Continuing the example, a marker at 1 has just become 2, so it stays on the entry it
            // marked before the insert.
            _Measurements.Insert(nInx, aMeasure);
        }

        #region IXmlSerializable interface

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The reader is used as an XmlExtendedReader. The list is read before LastIgnore, the
            // order WriteXml uses, and -1 is passed as the LastIgnore default.
            var extReader = reader as XmlExtendedReader;
            extReader.ReadList("History", _Measurements);
            _LastIgnoreInx = extReader.ReadInt("LastIgnore", -1);

        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes History and then LastIgnore, the order in which ReadXml reads them back.
            var extWriter = writer as XmlExtendedWriter;

            extWriter.WriteList("History", _Measurements);
            extWriter.WriteValue("LastIgnore", _LastIgnoreInx);
        }

        #endregion

        #region ICloneable Members
        public object Clone()
        {
            var newObj = new MeasureHistory<T>();
            newObj.AssignData(this, AssignDataType.Clone);
            return newObj;
        }
        #endregion

    }
}
