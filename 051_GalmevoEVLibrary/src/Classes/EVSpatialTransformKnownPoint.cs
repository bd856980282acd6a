using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>A point known both on the local grid (easting, northing) and in latitude/longitude.</summary>
    [XSerializable]
    public class EVSpatialTransformKnownPoint : IXmlSerializable
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Easting { get; set; }
        public double Northing { get; set; }

        public EVSpatialTransformKnownPoint Copy() => (EVSpatialTransformKnownPoint)MemberwiseClone();

        public XmlSchema GetSchema() => null;

        public void ReadXml(XmlReader reader)
        {
            var rd = (XmlExtendedReader)reader;
            Latitude = rd.ReadDouble("Latitude", 0);
            Longitude = rd.ReadDouble("Longitude", 0);
            Easting = rd.ReadDouble("Easting", 0);
            Northing = rd.ReadDouble("Northing", 0);
        }

        public void WriteXml(XmlWriter writer)
        {
            var wr = (XmlExtendedWriter)writer;
            wr.WriteValue("Latitude", Latitude);
            wr.WriteValue("Longitude", Longitude);
            wr.WriteValue("Easting", Easting);
            wr.WriteValue("Northing", Northing);
        }
    }
}
