using System;
using System.Collections.Generic;
using System.Linq;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

// VibrationArray
namespace Galmevo.SPCommon.Vibration
{
    /// <summary>
    /// Ordered list of samples that forms one time series.
    /// </summary>
    [XSerializable]
    public class VibrationArray : IXmlSerializable, ICloneable
    {
        public List<VibrationData> _Data = new List<VibrationData>();


        public VibrationArray()
        {

        }

        #region IHasBinarySerialiser Members

        /// <summary>
        /// Assigns the state of the object to the target object
        /// </summary>
        /// <param name="anObj"></param>
        public void AssignData(object anObj)
        {
            VibrationArray o = anObj as VibrationArray;
            if (o == null) throw new System.ArgumentException("Attempted AssignData from non VibrationArray object");

            // Deep copy, so the copy shares no VibrationData instances with the source.
            _Data = CalnozaUtils.DeepCloneList(o._Data);
        }

        /// <summary>
        /// True when any sample has a nonzero overpressure. Readers store 0 where a file has no
        /// airblast column, so a series that is all zeros counts as having none.
        /// </summary>
        public bool HasAirblast
        {
            get { return _Data.Any(x => !x._Airblast.Equals(0.0));}
        }

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// Returns null
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the object properties from the inpu stream
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            var ir = reader as XmlExtendedReader;

            // Appends to the existing list without clearing it first.
            ir.ReadList("Data", _Data);
        }

        /// <summary>
        /// writes the object to the output stream
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            var iw = writer as XmlExtendedWriter;

            iw.WriteList("Data", _Data);
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            var v = new VibrationArray();
            v.AssignData(this);
            return v;
        }

        #endregion
    }
}
