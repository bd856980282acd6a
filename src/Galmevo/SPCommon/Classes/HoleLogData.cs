/*
 * Holds one named series of depth and value readings from a single gamma log source and keeps
 * cached minimum, maximum and average values for it. SetRanges recomputes those caches and each
 * item's Percent, and it runs after every change made through Smooth, DeleteRange or ReadXml.
 * GetValue interpolates between readings, so it depends on Data being in ascending depth order.
 * Copying, cloning and comparing work item by item. Only the name, the readings and the source are
 * written to XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.SPCommon.Classes;
using Galmevo.EVLibrary;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using System.Collections;

namespace Galmevo.SPCommon.Classes
{
    /// <summary>
    /// HoleLogData holds a named series of HoleLogDataItems (depth and value)
    /// from a single data source.
    /// </summary>
    [XSerializable]
    public class HoleLogData : IXmlSerializable, ICloneable
    {

        /// <summary>
        /// Range caches are set only by SetRanges or copied by AssignData; they are not serialized.
        /// </summary>
        double _MinValue;
        double _MaxValue;
        double _AverageValue;
        SPGammaLog.GammaLogDataSource _DataSource;

        public string DataName { get; set; }
        public List<HoleLogDataItem> Data { get; set; }

        public double MaxValue
        {
            get { return _MaxValue; }
        }

        public double MinValue
        {
            get { return _MinValue; }
        }

        public SPGammaLog.GammaLogDataSource DataSource
        {
            get { return _DataSource; }
        }

        public HoleLogData()
        {
            Data = new List<HoleLogDataItem>();
        }

        public HoleLogData(string name, SPGammaLog.GammaLogDataSource gammaLogDataSource)
            : this()
        {
            DataName = name;
            _DataSource = gammaLogDataSource;
        }


        /// <summary>
        /// True when every value lies within 0.001 of 0 or 1; an empty series also gives true.
        /// </summary>
        public bool IsBoolean()
        {
            return Data.All((x) => Math.Abs(x.Value - 0) < 0.001 || Math.Abs(x.Value - 1) < 0.001);
        }

        /// <summary>
        /// Values below the negative of the absolute maximum are left out of min, max and average
        /// but still get a Percent. For example, values {5, -10, 3} give posMax 5, so -10 is
        /// excluded, min is 3, max is 5 and the average is 4; -10 then gets a Percent of
        /// (-10-3)/2*100 = -650.
        /// </summary>
        public void SetRanges()
        {
            _MaxValue = double.MinValue;
            _MinValue = double.MaxValue;
            _AverageValue = 0;
            if (Data.Count == 0) return;

            double posMax = Math.Abs(Data.Select(x => x.Value).Max());
            _AverageValue = 0;
            int cnt = 0;
            for (int i = 0; i < Data.Count; ++i)
            {
                if (!(Data[i].Value < -posMax))
                {
                    _MaxValue = Math.Max(Data[i].Value, MaxValue);
                    _MinValue = Math.Min(Data[i].Value, MinValue);
                    _AverageValue += Data[i].Value;
                    ++cnt;
                }
            }
            if (cnt > 0)
                _AverageValue /= Convert.ToDouble(cnt);
            else
                _AverageValue = 0;

            double range = 0;
			// Max is still at its sentinel only when no value was counted, so the range falls back
			// to 0..0.
			if(MaxValue == double.MinValue) {
				_MaxValue = 0;
				_MinValue = 0;
			} else {
				range = MaxValue - MinValue;
			}

            foreach (HoleLogDataItem item in Data)
            {
                // A flat series (max equal to min) sets every Percent to 100 instead of dividing
                // by zero.
                if (MaxValue > MinValue)
                    item.Percent = ((item.Value - MinValue) / range) * 100;
                else
                    item.Percent = 100;
            }
        }

        /// <summary>
        /// Averages blocks of div consecutive readings, and only when div is at least 2, that is
        /// from 1000 readings up. For example, 1001 readings give div 2 and 500 averaged blocks;
        /// the last reading is dropped because any remainder that cannot fill a block is discarded.
        /// </summary>
        public void Smooth()
        {
            int div = Data.Count / 500;
            if (div > 1)
            {
                List<HoleLogDataItem> ns = new List<HoleLogDataItem>();
                for (int i = 0; i <= Data.Count - div; i += div)
                {
                    HoleLogDataItem hd = new HoleLogDataItem();
                    for (int j = 0; j < div; ++j)
                    {
                        hd.Value += Data[i + j].Value;
                    }
                    // Block depth is the midpoint of its first and last depths.
                    hd.Depth = (Data[i].Depth + Data[(i + div) - 1].Depth) / 2;
                    hd.Value /= div;
                    ns.Add(hd);
                }
                Data = ns;
            }

            // Runs even when nothing was merged, so the caches and Percent are always fresh
            // afterward.
            SetRanges();
        }

        public double this[int i]
        {
            get { return Data[i].Value; }
        }


        public void DeleteRange(int istart, int count)
        {
            Data.RemoveRange(istart, count);
            SetRanges();
        }
        #region IAssignData & clone

        public void AssignData(Object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            HoleLogData holeLogData = anObj as HoleLogData;
            if (holeLogData == null)
                throw new ArgumentException("Attempted AssignData from non HoleLogData object");
            DataName = holeLogData.DataName;

            CalnozaUtils.DeepCopyList(Data, holeLogData.Data);
            _DataSource = holeLogData._DataSource;
            _MinValue = holeLogData._MinValue;
            _MaxValue = holeLogData._MaxValue;
            _AverageValue = holeLogData._AverageValue;
        }
        #endregion
        #region Methods

        /// <summary>
        /// Returns -1 when empty or above the first depth, and the last value beyond the end. For
        /// example, readings (10, 2) and (20, 4) at depth 15 give f = 0.5 and 3.
        /// </summary>
        public double GetValue(double depth)
        {
            if (Data.Count == 0 || (depth < Data[0].Depth))
                return -1;

            int i = 0;
            // Linear scan for the first reading at or below the requested depth.
            while ((i < Data.Count) && (Data[i].Depth < depth))
                i++;
            if (i >= Data.Count) return Data[Data.Count - 1].Value;
            if (i == 0) return Data[0].Value;
            // If the data stays the same, do not interpolate
            if ((Data[i - 1].Value != 0) && (Math.Abs((Data[i].Value / Data[i - 1].Value) - 1) < 0.0001))
                return Data[i].Value;
            double range = Data[i].Depth - Data[i - 1].Depth;
            // Two readings at the same depth would divide by zero, so a span of 1 is used instead.
            if (range == 0) range = 1;
            double f = (depth - Data[i - 1].Depth) / range;
            return (Data[i].Value * f) + ((1 - f) * Data[i - 1].Value);
        }

        public double MaxDepth()
        {
            // The last reading is the deepest only if Data is kept in ascending depth order; an
            // empty series gives 0.
            HoleLogDataItem lastItem = Data.LastOrDefault();
            return lastItem == null ? 0 : lastItem.Depth;
        }


        /// <summary>
        /// Compares name, count and each item pairwise in order; the source and the cached ranges
        /// are not compared.
        /// </summary>
        public bool IsSame(HoleLogData other)
        {
            if (DataName != other.DataName)
                return false;

            if (Data.Count != other.Data.Count)
                return false;

            for (int i = 0; i < Data.Count; i++)
            {
                if (!Data[i].IsSame(other.Data[i]))
                    return false;
            }
            return true;
        }

        #endregion
        #region Methods to allow hashing

        /// <summary>
        /// Combines the name and each item's hash in order, so the same readings in a different
        /// order hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = 1430287;
                hashCode = hashCode * 7302013 ^ DataName.GetHashCode();
                for (int i = 0; i < Data.Count; i++)
                {
                    hashCode = hashCode * 7302013 ^ Data[i].GetHashCode();
                }
                return hashCode;
            }
        }

        #endregion

        #region Xml Serialization Overrides



        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reading needs an XmlExtendedReader; the ranges are recomputed because they are not
        /// stored.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;
            DataName = xmlReader.ReadString("DataName");
            xmlReader.ReadList("Data", (IList)Data);
            _DataSource = (SPGammaLog.GammaLogDataSource)xmlReader.ReadEnum("DataSource", typeof(SPGammaLog.GammaLogDataSource));
            SetRanges();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;
            xmlWriter.WriteValue("DataName", DataName);
            xmlWriter.WriteList("Data", (IList)Data);
            xmlWriter.WriteValue("DataSource", _DataSource);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Copies through AssignData, so the clone carries the same cached ranges without
        /// recomputing them.
        /// </summary>
        public object Clone()
        {
            HoleLogData nld = new HoleLogData();
            nld.AssignData(this, QuateLio.UndoManager.AssignDataType.Clone);
            return nld;
        }

        #endregion
    }
}
