using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>
    /// One point known both on the site grid (easting, northing) and in WGS 84 degrees (latitude,
    /// longitude); three of them fix a site's spatial transform.
    /// </summary>
    [XSerializable]
    public class EVSpatialTransformKnownPoint : IXmlSerializable
    {
        public double Easting { get; set; }

        public double Northing { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xr = reader as XmlExtendedReader;
            Easting = xr.ReadDouble("Easting");
            Northing = xr.ReadDouble("Northing");
            Latitude = xr.ReadDouble("Latitude");
            Longitude = xr.ReadDouble("Longitude");
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xw = writer as XmlExtendedWriter;
            xw.WriteValue("Easting", Easting);
            xw.WriteValue("Northing", Northing);
            xw.WriteValue("Latitude", Latitude);
            xw.WriteValue("Longitude", Longitude);
        }
    }
}
