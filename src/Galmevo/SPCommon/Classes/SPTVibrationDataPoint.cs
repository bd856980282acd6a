using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using Calnoza.Utils.IO;
using static QuateLio.UndoManager;

namespace Galmevo.SPCommon.Classes
{
    /// <summary>
    /// Immutable vibration reading: the values are set only by the value constructor, ReadXml or
    /// AssignData, and the public properties are read-only.
    /// </summary>
    [XSerializable]
    public class SPTVibrationDataPoint : IXmlSerializable, ICloneable
    {
        #region Member Fields

        private double _SampleTime;
        private double _Radial;
        private double _Transverse;
        private double _Vertical;
        private double _VectorSum;
        private double _Airblast;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the time since last shot that the data was recorded at
        /// </summary>
        public double SampleTime { get { return _SampleTime; } }

        /// <summary>
        /// Gets the Radial Vibration Value
        /// </summary>
        public double Radial { get { return _Radial; } }

        /// <summary>
        /// Gets the Transverse Vibration value
        /// </summary>
        public double Transverse { get { return _Transverse; } }

        /// <summary>
        /// Gets the Vertical Vibration value
        /// </summary>
        public double Vertical { get { return _Vertical; } }

        /// <summary>
        /// Gets the Vector Sum value
        /// </summary>
        public double VectorSum { get { return _VectorSum; } }

        /// <summary>
        /// Gets the Airblast Value
        /// </summary>
        public double Airblast { get { return _Airblast; } }

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public SPTVibrationDataPoint()
        {
        }

        /// <summary>
        /// Value Constructor
        /// </summary>
        /// <param name="sampleTime">Original Collector Value: Since last shot was fired</param>
        /// <param name="radial">Original Collector Value: Radial</param>
        /// <param name="transverse">Original Collector Value: Transverse</param>
        /// <param name="vertical">Original Collector Value: Vertical</param>
        /// <param name="vectorSum">Original Collector Value: Vector Sum</param>
        /// <param name="airblast">Original Collector Value: Airblast</param>
        public SPTVibrationDataPoint(double sampleTime, double radial, double transverse, double vertical, double vectorSum, double airblast)
        {
            _SampleTime = sampleTime;
            _Radial = radial;
            _Transverse = transverse;
            _Vertical = vertical;
            _VectorSum = vectorSum;
            _Airblast = airblast;
        }
        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// Get the schema of the class
        /// </summary>
        /// <returns>IXmlSchema of schema</returns>
        [CanBeNull]
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Assert what is needed to be readXML
        /// </summary>
        /// <param name="reader">Reader Parameter</param>
        public void ReadXml(XmlReader reader)
        {
            // The "as" cast yields null for any reader that is not an XmlExtendedReader, and the
            // first ReadDouble call then throws a NullReferenceException.
            var rdr = reader as XmlExtendedReader;      // Cast to the relevant type

            // Each read passes the current field as the fallback, so any element missing from the
            // XML leaves that field at its existing value.
            _SampleTime = rdr.ReadDouble("SampleTime", _SampleTime);
            _Radial = rdr.ReadDouble("Radial", _Radial);
            _Transverse = rdr.ReadDouble("Transverse", _Transverse);
            _Vertical = rdr.ReadDouble("Vertical", _Vertical);
            _VectorSum = rdr.ReadDouble("VectorSum", _VectorSum);
            _Airblast = rdr.ReadDouble("Airblast", _Airblast);
        }

        /// <summary>
        /// Write the relevant values for the class to XML
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            // Only an XmlExtendedWriter works here; any other writer makes the "as" cast null and
            // the first WriteValue call throws.
            var wtr = writer as XmlExtendedWriter;      // Cast to the relevant type

            // The element names and order here must match ReadXml so that a written point reads
            // back with the same values.
            wtr.WriteValue("SampleTime", _SampleTime);
            wtr.WriteValue("Radial", _Radial);
            wtr.WriteValue("Transverse", _Transverse);
            wtr.WriteValue("Vertical", _Vertical);
            wtr.WriteValue("VectorSum", _VectorSum);
            wtr.WriteValue("Airblast", _Airblast);
        }
        #endregion

        #region Clone Members

        /// <summary>
        /// Make a Clone of This Class
        /// </summary>
        /// <returns>New Clone</returns>
        public object Clone()
        {
            // Cloning goes through AssignData, so a field added to the class has to be copied
            // there as well or clones will drop it.
            SPTVibrationDataPoint retval = new SPTVibrationDataPoint();
            retval.AssignData(this, AssignDataType.Clone);
            return retval;
        }

        /// <summary>
        /// Assign Data To This Object
        /// </summary>
        /// <param name="anObj">New Object</param>
        /// <param name="assignType">The Type Of AssignData To Use</param>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            // A null argument also fails the cast and throws this ArgumentException rather than a
            // NullReferenceException.
            var rhs = anObj as SPTVibrationDataPoint;
            if (rhs == null)
            {
                throw new ArgumentException("Attempted AssignData from non VibDataPoint object");
            }

            _SampleTime = rhs._SampleTime;
            _Radial = rhs._Radial;
            _Transverse = rhs._Transverse;
            _Vertical = rhs._Vertical;
            _VectorSum = rhs._VectorSum;
            _Airblast = rhs._Airblast;
        }
        #endregion
    }
}
