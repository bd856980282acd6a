/*
 * Holds a list of vibration data points that is read from and written to XML as a Data list and
 * can be copied in depth. Clone builds an empty instance and fills it through AssignData, which
 * swaps in a deep copy of the source list so the two instances share no points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Calnoza.Utils.IO;

using Galmevo.SPCommon.Properties;
using static QuateLio.UndoManager;

namespace Galmevo.SPCommon.Classes
{
    [XSerializable]
    public class SPTVibrationDataArray : IXmlSerializable, ICloneable
    {
        private List<SPTVibrationDataPoint> _Data = new List<SPTVibrationDataPoint>();
        public List<SPTVibrationDataPoint> Data { get { return _Data; } }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Needs the reader to be an XmlExtendedReader, since the list helpers are on that
            // type; the same goes for the writer below.
            XmlExtendedReader xmlx = reader as XmlExtendedReader;
            xmlx.ReadList("Data", _Data);
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlx = writer as XmlExtendedWriter;
            xmlx.WriteList("Data", _Data);
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            SPTVibrationDataArray c = new SPTVibrationDataArray();
            c.AssignData(this, AssignDataType.Clone);
            return c;
        }

        public void AssignData(object anObj, AssignDataType assignType)
        {
            SPTVibrationDataArray other = anObj as SPTVibrationDataArray;
            // Rejects null and any other type with ArgumentException before the list is touched.
            if (other == null) throw new ArgumentException("Attempted AssignData from non SPTVibrationDataArray object");

            _Data = Calnoza.Utils.CalnozaUtils.DeepCloneList(other._Data);
        }

        #endregion
    }
}
