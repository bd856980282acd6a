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

        /// <summary>
        /// Replaces the samples with those of a seed record from the AVM service, one sample a line
        /// as time, radial, transverse and vertical, with an optional vector sum (else derived).
        /// A missing record leaves the series empty.
        /// </summary>
        public void SetFromAvmPoi(QuateLio.BlueBlisWebService.BlisSeedFile seed)
        {
            _Data.Clear();
            if (seed?.dataField == null) return;
            var ci = System.Globalization.CultureInfo.InvariantCulture;
            foreach (var line in seed.dataField.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var v = line.Split(new[] { ',', '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => double.Parse(x, ci)).ToArray();
                var vSum = v.Length > 4 ? v[4] : Math.Sqrt(v[1] * v[1] + v[2] * v[2] + v[3] * v[3]);
                _Data.Add(new VibrationData(v[0], v[1], v[2], v[3], vSum, 0.0));
            }
        }

        /// <summary>
        /// Replaces the samples with a template point's seed: each VAL holds radial, transverse and
        /// vertical, and its time is its position times TIMESTEP, as SPVibPointOfInterest writes it.
        /// </summary>
        public void LoadXML(VIBTEMPLATEPOINTSEED seed)
        {
            _Data.Clear();
            if (seed?.VAL == null) return;
            var ci = System.Globalization.CultureInfo.InvariantCulture;
            for (var i = 0; i < seed.VAL.Length; i++)
            {
                var v = seed.VAL[i].Split(',').Select(x => double.Parse(x, ci)).ToArray();
                _Data.Add(new VibrationData(i * seed.TIMESTEP, v[0], v[1], v[2], Math.Sqrt(v[0] * v[0] + v[1] * v[1] + v[2] * v[2]), 0.0));
            }
        }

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
