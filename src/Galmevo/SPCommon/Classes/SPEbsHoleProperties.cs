/*
 * Holds five optional per-hole values: latitude, longitude, Hmsl, a comment and a measured hole
 * state. Clone builds a new instance and fills it through AssignData, which copies all five fields
 * from another instance. ReadXml and WriteXml move the same five values through the extended XML
 * reader and writer, using each property's name as the element name.
 */
using Calnoza.Utils.IO;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using static QuateLio.UndoManager;

namespace Galmevo.SPCommon.Classes
{
    [XSerializable()]
    public class SPEbsHoleProperties : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Explicit numeric values; NotMeasured is 0, so it is the state of a newly created
        /// instance.
        /// </summary>
        public enum HoleStateType
        {
            NotMeasured = 0,
            Dry = 1,
            Wet = 2
        }

        private double? _Latitude;
        private double? _Longitude;
        private int? _Hmsl;
        private string _Comment;
        private HoleStateType _HoleState;

        public SPEbsHoleProperties()
        {
        }

        public double? Latitude
        {
            get => _Latitude;
            set => _Latitude = value;
        }

        public double? Longitude
        {
            get => _Longitude;
            set => _Longitude = value;
        }

        public int? Hmsl
        {
            get => _Hmsl;
            set => _Hmsl = value;
        }

        public string Comment
        {
            get => _Comment;
            set => _Comment = value;
        }

        public HoleStateType HoleState
        {
            get => _HoleState;
            set => _HoleState = value;
        }

        public object Clone()
        {
            var result = new SPEbsHoleProperties();
            result.AssignData(this);

            return result;
        }

        public void AssignData(object anObj)
        {
            AssignData(anObj, AssignDataType.Clone);
        }

        public void AssignData(object anObj, AssignDataType assignType)
        {
            // A null argument or any other type fails the cast and throws ArgumentException.
            var ep = anObj as SPEbsHoleProperties;
            if (ep == null)
            {
                throw new ArgumentException("Attempted AssignData from non SPEbsHoleProperties object");
            }

            _Latitude = ep._Latitude;
            _Longitude = ep._Longitude;
            _Hmsl = ep._Hmsl;
            _Comment = ep._Comment;
            _HoleState = ep._HoleState;
        }

        public XmlSchema GetSchema() => null;

        public void ReadXml(XmlReader reader)
        {
            // The reader must be an XmlExtendedReader; any other XmlReader leaves rd null.
            XmlExtendedReader rd = reader as XmlExtendedReader;

            _Latitude = rd.ReadNullableDouble(nameof(Latitude));
            _Longitude = rd.ReadNullableDouble(nameof(Longitude));
            _Hmsl = rd.ReadNullableInt(nameof(Hmsl));
            // The current comment is passed as the second argument; on a fresh instance it is
            // null.
            _Comment = rd.ReadString(nameof(Comment), _Comment);
            _HoleState = (HoleStateType)rd.ReadEnum(nameof(HoleState), typeof(HoleStateType));
        }

        public void WriteXml(XmlWriter writer)
        {
            // Values are written in the same order ReadXml reads them, so a new field must be
            // added to both methods.
            XmlExtendedWriter rd = writer as XmlExtendedWriter;

            rd.WriteValue(nameof(Latitude), _Latitude);
            rd.WriteValue(nameof(Longitude), _Longitude);
            rd.WriteValue(nameof(Hmsl), _Hmsl);
            rd.WriteValue(nameof(Comment), _Comment);
            rd.WriteValue(nameof(HoleState), _HoleState);
        }
    }
}
