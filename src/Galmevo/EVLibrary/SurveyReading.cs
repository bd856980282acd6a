using System;
using System.Xml.Schema;
using System.Xml.Serialization;

using Calnoza.Utils.IO;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// One instrument reading taken from a survey station: a polar vector from the station (bearing,
    /// vertical angle from the zenith, slope length) with the profile code the surveyor keyed in and
    /// the height of the target above the point.
    /// </summary>
    [XSerializable]
    public class SurveyReading : PolarVector, ICloneable, IXmlSerializable
    {
        /// <summary>Bearing last set, kept for a reading that points straight up or down.</summary>
        private double _Bearing;

        /// <summary>Profile code of the reading (0 a plain reading; 84 elevation, 89 point, 99 baseline, ...).</summary>
        public int Profile;

        /// <summary>Height of the target (prism) above the surveyed point.</summary>
        public double TargetHeight;

        public SurveyReading()
        {
        }

        public SurveyReading(SurveyReading other)
            : base(other)
        {
            _Bearing = other._Bearing;
            Profile = other.Profile;
            TargetHeight = other.TargetHeight;
        }

        /// <summary>Sets the bearing, keeping the vertical angle and the length.</summary>
        public void SetHorzAngle(double bearing)
        {
            _Bearing = bearing;
            AssignFromAngles(bearing, VertAngle(), Length);
        }

        /// <summary>Sets the vertical angle measured from the zenith, keeping the bearing and the length.</summary>
        public void SetVertAngle(double vertAngle)
        {
            double bearing = (a == 0 && b == 0) ? _Bearing : HorzAngle();
            AssignFromAngles(bearing, vertAngle, Length);
        }

        /// <summary>Sets the vertical angle measured up from the horizontal.</summary>
        public void SetVertAngleHoriz(double angleFromHorizontal)
        {
            SetVertAngle(Math.PI / 2.0 - angleFromHorizontal);
        }

        /// <summary>Length of the reading projected onto the horizontal plane.</summary>
        public double HorzLength()
        {
            return Length * Math.Sin(VertAngle());
        }

        /// <summary>A copy of the same kind of reading.</summary>
        public new object Clone()
        {
            SurveyReading copy = (SurveyReading)MemberwiseClone();
            copy.StartPt = new T3DVector(StartPt);
            return copy;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public virtual void ReadXml(System.Xml.XmlReader reader)
        {
            XmlExtendedReader xr = reader as XmlExtendedReader;
            StartPt = (T3DVector)xr.ReadObjectValue("StartPt") ?? new T3DVector();
            a = xr.ReadDouble("a");
            b = xr.ReadDouble("b");
            c = xr.ReadDouble("c");
            Length = xr.ReadDouble("Length");
            _Bearing = xr.ReadDouble("Bearing");
            Profile = xr.ReadInt("Profile");
            TargetHeight = xr.ReadDouble("TargetHeight");
        }

        public virtual void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter xw = writer as XmlExtendedWriter;
            xw.WriteValue("StartPt", StartPt);
            xw.WriteValue("a", a);
            xw.WriteValue("b", b);
            xw.WriteValue("c", c);
            xw.WriteValue("Length", Length);
            xw.WriteValue("Bearing", _Bearing);
            xw.WriteValue("Profile", Profile);
            xw.WriteValue("TargetHeight", TargetHeight);
        }
    }
}
