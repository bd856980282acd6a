using Galmevo.CommonDesign.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Calnoza.Utils;
using Calnoza.Utils.IO;

using static QuateLio.UndoManager;

namespace Galmevo.SPCommon.Classes
{
    /// <summary>
    /// Class to hold a complete set of gamma log data for a particular hole.
    /// Designed to support either density logging data, or geological data (RMR, GSI, MRMR etc).
    /// <para>Each gamma log can have one or more gamma log data componenets, eaġ density and hardness, depending on
    /// the gamma log subtype.</para>
    /// </summary>
    [XSerializable]
    public class SPGammaLog : BaseGammaLog, IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Index of the first intercept. It is copied, compared, hashed and saved with the log
        /// data.
        /// </summary>
        private int _FirstIntercept;
        public int FirstIntercept
        {
            get { return _FirstIntercept; }
            set {  _FirstIntercept = value; }
        }

        /// <summary>
        /// The list instance never changes. Clear, AssignData and ReadXml fill or empty it in
        /// place, so a reference taken through LogData stays valid.
        /// </summary>
        private readonly List<HoleLogData> _LogData = new List<HoleLogData>();
        public string[] DataNames
        {
            // Return the data names
            get { return GetDataNames();  }
        }

        /// <summary>
        /// Accessor to log data - To be read only as we dnt want caller to add or remove data. That must be done by our methods.
        /// </summary>
        public List<HoleLogData> LogData
        {
            // This returns the live list, not a copy. Anything the caller adds or removes changes
            // this log directly.
            get { return _LogData; }
        }

        /// <summary>
        /// This is nullable. ReadXml can set it to null, so it can be null as well as Guid.Empty or
        /// a real source id.
        /// </summary>
        private Guid? _CopiedFromGuid = Guid.Empty;
        /// <summary>
        /// GUID of the gamma log that this log was copied from, or Guid.Empty if this is a newly loaded log
        /// </summary>
        public Guid? CopiedFrom
        {
            get { return _CopiedFromGuid; }
            set { _CopiedFromGuid = value; }
        }

        public enum GammaLogDataSource
        {
            Unknown,
            RHINO,
            XML,
            LAS,
            IREDES,
            Text,
        };

        /// <summary>
        /// Constructor
        /// </summary>
        public SPGammaLog()
        {
        }

        /// <summary>
        /// Get count of data arrays
        /// </summary>
        public int Count
        {
            get { return _LogData.Count; }
        }

        /// <summary>
        /// Clear all data arrays
        /// </summary>
        public void Clear()
        {
            _LogData.Clear();
        }

        /// <summary>
        /// Search the gamma log for a gamma name by name
        /// </summary>
        /// <param name="name">Name to search for</param>
        /// <returns>Null if not found</returns>
        public HoleLogData FindByName(string name)
        {
            // The name must match exactly, including case. GetDataInx ignores case, so the two can
            // disagree on the same name.
            return _LogData.FirstOrDefault(x => x.DataName == name);
        }
        /// <summary>
        /// Return the data names in an array
        /// </summary>
        /// <returns></returns>
        private string[] GetDataNames()
        {
            string[] result = new string[_LogData.Count];
            for (int i = 0; i < _LogData.Count; i++)
                result[i] = _LogData[i].DataName;
            return result;
        }
        /// <summary>
        /// Find a data component by name
        /// </summary>
        /// <param name="name">Name to search for</param>
        /// <returns>-1 if not found</returns>
        public int GetDataInx(string name)
        {
            // Case is ignored here, e.g. "density" matches "Density". On duplicate names the first
            // index is returned.
            for (int i = 0; i < _LogData.Count; i++)
                if (_LogData[i].DataName.ToUpper() == name.ToUpper())
                    return i;
            return -1;
        }

        /// <summary>
        /// Set the ranges for all data items
        /// </summary>
        public void SetRanges()
        {
            foreach (HoleLogData log in _LogData)
                log.SetRanges();
        }

        /// <summary>
        /// Copy all data from the other object to this.
        /// </summary>
        public override void AssignData(object anObj)
        {
            AssignData(anObj, AssignDataType.Clone);
        }

        /// <summary>
        /// Copy all data from the other object to this.
        /// </summary>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            SPGammaLog obj = anObj as SPGammaLog;
            if (obj == null)
                throw new ArgumentException("Attempted AssignData from non SPGammaLog object");

            // AssignData replaces every field, including CopiedFrom, so the target becomes a full
            // copy of the source.
            _FirstIntercept = obj._FirstIntercept;

            CalnozaUtils.DeepCopyList(_LogData, obj._LogData);
            _CopiedFromGuid = obj._CopiedFromGuid;
            // Ranges are rebuilt after the copy so they match the copied readings.
            SetRanges();
        }

        /// <summary>
        /// Return true if log data are equal - deep comparison
        /// </summary>
        /// <param name="lhs"></param>
        /// <param name="rhs"></param>
        /// <returns></returns>
        public static bool AreSame(BaseGammaLog lhs, BaseGammaLog rhs)
        {
            // Two nulls count as the same. A null on only one side gives false, whichever side it
            // is.
            return ((lhs == null && rhs == null) ||
                (lhs != null && lhs.IsSame(rhs)));
        }

        /// <summary>
        /// Return true if two log data objects contain the same values
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool IsSame(BaseGammaLog other)
        {
            SPGammaLog logOther = other as SPGammaLog;
            if (logOther == null)
                return false;
            // CopiedFrom is not compared. Two logs with different sources but equal data count as
            // the same.
            if (_FirstIntercept != logOther._FirstIntercept)
                return false;
            if (_LogData.Count != logOther._LogData.Count)
                return false;
            // Components are compared by position, so the same components in a different order do
            // not match.
            for (int i = 0; i < _LogData.Count; i++)
            {
                HoleLogData myLog = _LogData[i];
                if (!myLog.IsSame(logOther._LogData[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Override hashcode so class can be used in hash tables
        /// </summary>
        public override int GetHashCode()
        {
            // The hash uses the same fields as IsSame: the first intercept and each component in
            // order. Multiplying may overflow; in the default unchecked context the value just
            // wraps.
            int hash = 1430287;
            hash = hash * 7302013 ^ _FirstIntercept.GetHashCode();
            for (int i = 0; i < _LogData.Count; i++)
                hash = hash * 7302013 ^ _LogData[i].GetHashCode();
            return hash;
        }

        /// <summary>
        /// Dump out info
        /// </summary>
        public override string ToString()
        {
            return string.Format("First intercept: {0}, Log data count: {1}", _FirstIntercept, _LogData.Count);
        }

        #region IXmlSerializable Members

        /// <summary>
        /// Get XmlSchema
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read class from XmlReader
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // The reader must be an XmlExtendedReader. With any other reader the cast gives null.
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;
            _FirstIntercept = xmlReader.ReadInt("FirstIntercept");

            // The old format stored up to three component names, one per Data column of
            // GammaLogReading. The preset length of 3 matches the loop below.
            string[] dataNames = new string[3];
            xmlReader.ReadArray("DataNames", ref dataNames);
            List<GammaLogReading> LogReadings = new List<GammaLogReading>();
            xmlReader.ReadList("Data", LogReadings);

            // Old files have names and at least one reading. Files written by WriteXml have an
            // empty Data list, so they take the LogData branch.
            if (dataNames != null && LogReadings.Count > 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    // A column with an empty name is skipped. If names 0 and 2 are set, only two
                    // components are built.
                    if (dataNames[i] != "")
                    {
                        // The old format does not record where the data came from, so the source
                        // is Unknown.
                        HoleLogData newData = new HoleLogData(dataNames[i], GammaLogDataSource.Unknown);
                        foreach (GammaLogReading lr in LogReadings)
                        {
                            // Column i takes its values from Data1, Data2 or Data3. Every
                            // component shares the depths of the readings.
                            if (i == 0) newData.Data.Add(new HoleLogDataItem(lr.Depth, lr.Data1));
                            else if (i == 1) newData.Data.Add(new HoleLogDataItem(lr.Depth, lr.Data2));
                            else newData.Data.Add(new HoleLogDataItem(lr.Depth, lr.Data3));
                        }

                        // Ranges are built here because the components were filled item by item.
                        newData.SetRanges();
                        _LogData.Add(newData);
                    }
                }
            } else
            {
                // Components are appended to the existing list. The list is not cleared first.
                xmlReader.ReadList("LogData", _LogData);
            }

            // Read last, to match the order WriteXml writes it.
            _CopiedFromGuid = xmlReader.ReadNullableGuid("CopiedFrom");

        }

        /// <summary>
        /// Write class to XmlWriter
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;

            xmlWriter.WriteValue("FirstIntercept", _FirstIntercept);

            // The old DataNames and Data elements are written with no content. On reading, that
            // routes the file to the LogData branch, while the element order stays the same as the
            // old format.
            xmlWriter.WriteArray("DataNames", null);
            xmlWriter.WriteList("Data", null);
            xmlWriter.WriteList("LogData", _LogData);

            xmlWriter.WriteValue("CopiedFrom", _CopiedFromGuid);


        }

        /// <summary>
        /// Clone object
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The clone is a deep copy made through AssignData, so it also keeps CopiedFrom.
            SPGammaLog newObj = new SPGammaLog();
            newObj.AssignData(this, AssignDataType.Clone);
            return newObj;
        }

        #endregion
    }

    /// <summary>
    /// A single data item in a gamma log.
    /// This represents a single Depth-Value pair
    /// </summary>
    [XSerializable]
    public class HoleLogDataItem : IXmlSerializable, ICloneable, IComparable
    {
        public double Depth { get; set; }
        public double Value { get; set; }
        /// <summary>
        /// Percent is not serialized and is not copied by AssignData. A clone or a loaded item has
        /// Percent 0.
        /// </summary>
        public double Percent { get; set; }
        
        /// <summary>
        /// Default constructor
        /// </summary>
        public HoleLogDataItem()
        {
            Depth = 0;
            Value = 0;
            Percent = 0;
        }

        /// <summary>
        /// Initialising constructor
        /// </summary>
        /// <param name="depth"></param>
        /// <param name="value"></param>
        public HoleLogDataItem(double depth, double value)
        {
            Depth = depth;
            Value = value;
            Percent = 0;
        }

        /// <summary>
        /// Compare for similarity
        /// </summary>
        public bool IsSame(HoleLogDataItem other)
        {
            // Depth must match exactly. Value and Percent allow a difference of up to 0.0001, e.g.
            // 2.50004 against 2.5 still matches.
            if (Depth != other.Depth)
                return false;
            if (Math.Abs(Value - other.Value) > 0.0001)
                return false;
            if (Math.Abs(Percent - other.Percent) > 0.0001)
                return false;
            return true;
        }

        /// <summary>
        /// Override hashcode so class can be used in hash tables
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            int hash = 1430287;
            hash = hash * 7302013 ^ Depth.GetHashCode();
            hash = hash * 7302013 ^ Value.GetHashCode();
            hash = hash * 7302013 ^ Percent.GetHashCode();
            return hash;
        }

        /// <summary>
        /// Copy all data from the other object to this.
        /// </summary>
        public void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            HoleLogDataItem obj = anObj as HoleLogDataItem;
            if (obj == null)
                throw new ArgumentException("Attempted AssignData from non HoleLogDataItem object");

            // Only Depth and Value are copied. Percent in the target keeps its current value.
            Depth = obj.Depth;
            Value = obj.Value;
        }

        #region IXmlSerializable
        /// <summary>
        /// Get XmlSchema
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read class from XmlReader
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;
            Depth = xmlReader.ReadDouble("Depth");
            Value = xmlReader.ReadDouble("Value");
        }

        /// <summary>
        /// Write class to XmlWriter
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;
            xmlWriter.WriteValue("Depth", Depth);
            xmlWriter.WriteValue("Value", Value);
        }

        /// <summary>
        /// Clone object
        /// </summary>
        public object Clone()
        {
            HoleLogDataItem newObj = new HoleLogDataItem();
            newObj.AssignData(this, AssignDataType.Clone);
            return newObj;
        }

        #endregion

        #region IComparable<HoleLogDataItem> Members

        /// <summary>
        /// Compare with another HoleLogDataItem instance
        /// </summary>
        /// <param name="obj">An object containing values assigned to this instance for comparison</param>
        /// <returns>An integer value indicating the relation this instance have with the object used for comparison (smaller than = -1; equals = 0; larger than = 1)</returns>
        public int CompareTo(object obj)
        {
            // Items are ordered by depth only. obj must be a HoleLogDataItem.
            return Depth.CompareTo((obj as HoleLogDataItem).Depth);
        }

        #endregion
    }

    /// <summary>
    /// Encapsulates a single reading in the log reading stream.
    /// </summary>
    [XSerializable]
    public class GammaLogReading : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Depth in metres
        /// </summary>
        public double Depth { get; set; }

        /// <summary>
        /// Data1 : Gamma reading : counts/sec
        /// </summary>
        public double Data1 { get; set; }

        /// <summary>
        /// Data2 : Density reading : counts/sec
        /// </summary>
        public double Data2 { get; set; }

        /// <summary>
        /// Data3 : unused
        /// </summary>
        public double Data3 { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public GammaLogReading()
        {
        }
        /// <summary>
        /// Initialising constructor
        /// </summary>
        public GammaLogReading(double depth, double data1, double data2, double data3)
        {
            // One row of the old stream format. Data1, Data2 and Data3 become the components named
            // in DataNames order.
            Depth = depth;
            Data1 = data1;
            Data2 = data2;
            Data3 = data3;
        }

        /// <summary>
        /// Copy all data from obj
        /// </summary>
        public void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            GammaLogReading obj = anObj as GammaLogReading;
            if (obj == null)
                throw new ArgumentException("Attempted AssignData from non GammaLogReading object");

            Depth = obj.Depth;
            Data1 = obj.Data1;
            Data2 = obj.Data2;
            Data3 = obj.Data3;
        }

        #region IXmlSerializable
        /// <summary>
        /// Get XmlSchema - not used
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read this class from an XmlReader
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;
            Depth = xmlReader.ReadDouble("Depth");
            Data1 = xmlReader.ReadDouble("Data1");
            Data2 = xmlReader.ReadDouble("Data2");
            Data3 = xmlReader.ReadDouble("Data3");

        }

        /// <summary>
        /// Write this class to an XmlWriter
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;

            xmlWriter.WriteValue("Depth", Depth);
            xmlWriter.WriteValue("Data1", Data1);
            xmlWriter.WriteValue("Data2", Data2);
            xmlWriter.WriteValue("Data3", Data3);
        }

        /// <summary>
        /// Clone object
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            GammaLogReading newObj = new GammaLogReading();
            newObj.AssignData(this, AssignDataType.Clone);
            return newObj;
        }
        #endregion


    }
}
