/*
 * Holds one sample of a three-axis vibration record: time, radial, transverse and vertical
 * components, their vector sum and an airblast value. Instances are copied field by field through
 * AssignData or Clone. They are stored as XML through the extended reader and writer, one named
 * element per field.
 */
using System;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

// VibrationData
namespace Galmevo.SPCommon.Vibration
{
    [XSerializable]
    public class VibrationData : IXmlSerializable, ICloneable
    {
        public enum VibrationAxis
        {
            Radial,
            Transverse,
            Vertical,
            VectorSum
        }

        /// <summary>
        /// The vector sum is stored rather than computed on read, so it keeps whatever value it was
        /// given until SetVectorSum is called; the CYCAD reader, for example, may fill it from a
        /// column of its own.
        /// </summary>
        public double _Time;
        public double _Radial, _Transverse, _Vertical;
        public double _VectorSum;
        public double _Airblast;

        public VibrationData()
        {

        }

        public VibrationData(double time, double radial, double transverse, double vertical, double vectorSum, double airblast)
        {
            _Time = time;
            _Radial = radial;
            _Transverse = transverse;
            _Vertical = vertical;
            _VectorSum = vectorSum;
            _Airblast = airblast;
        }

        #region IHasBinarySerialiser Members

        /// <summary>
        /// Assigns the state of the object to the target object
        /// </summary>
        /// <param name="anObj"></param>
        public void AssignData(object anObj)
        {
            // The cast yields null both for another type and for null input, so both cases raise
            // ArgumentException instead of copying.
            VibrationData o = anObj as VibrationData;
            if (o == null) throw new System.ArgumentException("Attempted AssignData from non VibrationData object");

            _Time = o._Time;
            _Radial = o._Radial;
            _Transverse = o._Transverse;
            _Vertical = o._Vertical;
            _VectorSum = o._VectorSum;
            _Airblast = o._Airblast;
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
            // Assumes the reader is an XmlExtendedReader; fields are read in the same order
            // WriteXml writes them.
            var ir = reader as XmlExtendedReader;

            _Time = ir.ReadDouble("Time");
            _Radial = ir.ReadDouble("Radial");
            _Transverse = ir.ReadDouble("Transverse");
            _Vertical = ir.ReadDouble("Vertical");
            _VectorSum = ir.ReadDouble("VectorSum");
            // Airblast is the only field read with a fallback of 0, so records written without it
            // still load.
            _Airblast = ir.ReadDouble("Airblast", 0);
        }

        /// <summary>
        /// writes the object to the output stream
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            var iw = writer as XmlExtendedWriter;

            iw.WriteValue("Time", _Time);
            iw.WriteValue("Radial", _Radial);
            iw.WriteValue("Transverse", _Transverse);
            iw.WriteValue("Vertical", _Vertical);
            iw.WriteValue("VectorSum", _VectorSum);
            iw.WriteValue("Airblast", _Airblast);
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            var v = new VibrationData();
            v.AssignData(this);
            return v;
        }

        #endregion

        /// <summary>
        /// Recomputes the magnitude from the three components, for example 3, 4 and 12 give 13; any
        /// earlier value, including one read from a file, is replaced.
        /// </summary>
        public void SetVectorSum()
        {
            _VectorSum = Math.Sqrt(_Radial * _Radial + _Transverse * _Transverse + _Vertical * _Vertical);
        }

    }
}
