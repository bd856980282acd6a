using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary.Coordinates;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>
    /// A site's link between grid coordinates and WGS 84: either three known points (a local
    /// Cartesian fit) or a WKT projection, with the offset from grid elevation to altitude.
    /// </summary>
    [XSerializable]
    public class EVSpatialTransform : IXmlSerializable
    {
        public EVSpatialTransformKnownPoint KnownPoint1 { get; set; }

        public EVSpatialTransformKnownPoint KnownPoint2 { get; set; }

        public EVSpatialTransformKnownPoint KnownPoint3 { get; set; }

        public double ElevationOffset { get; set; }

        public string WktTransform { get; set; }

        /// <summary>
        /// True to use the three known points, false to use the WKT projection.
        /// </summary>
        public bool UseThreeKnown { get; set; }

        /// <summary>
        /// True when the chosen method has what it needs: three known points that are not in a
        /// line, or a WKT text that parses.
        /// </summary>
        public bool IsValid => GetTransform() != null;

        /// <summary>
        /// The WGS 84 position of a grid point; null when the transform is not valid.
        /// </summary>
        public EVGeoCoordinate Inverse(T3DVector coord)
        {
            IEVGeoTransform transform = GetTransform();
            if (transform == null)
                return null;
            EVGeoCoordinate geo = new EVGeoCoordinate();
            transform.Inverse(coord, geo);
            return geo;
        }

        public void AssignData(EVSpatialTransform source)
        {
            KnownPoint1 = source.KnownPoint1;
            KnownPoint2 = source.KnownPoint2;
            KnownPoint3 = source.KnownPoint3;
            ElevationOffset = source.ElevationOffset;
            WktTransform = source.WktTransform;
            UseThreeKnown = source.UseThreeKnown;
        }

        private IEVGeoTransform GetTransform()
        {
            if (UseThreeKnown)
            {
                if (KnownPoint1 == null || KnownPoint2 == null || KnownPoint3 == null)
                    return null;
                var local = new LocalCartesianTransform(KnownPoint1.Latitude, KnownPoint1.Longitude, KnownPoint2.Latitude, KnownPoint2.Longitude,
                    KnownPoint3.Latitude, KnownPoint3.Longitude, KnownPoint1.Easting, KnownPoint1.Northing, KnownPoint2.Easting, KnownPoint2.Northing,
                    KnownPoint3.Easting, KnownPoint3.Northing, ElevationOffset);
                return local.IsValid ? local : null;
            }
            if (string.IsNullOrEmpty(WktTransform))
                return null;
            try
            {
                return new WKTTransform(WktTransform, ElevationOffset);
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xr = reader as XmlExtendedReader;
            KnownPoint1 = (EVSpatialTransformKnownPoint)xr.ReadObjectValue("KnownPoint1");
            KnownPoint2 = (EVSpatialTransformKnownPoint)xr.ReadObjectValue("KnownPoint2");
            KnownPoint3 = (EVSpatialTransformKnownPoint)xr.ReadObjectValue("KnownPoint3");
            ElevationOffset = xr.ReadDouble("ElevationOffset");
            WktTransform = xr.ReadString("WktTransform");
            UseThreeKnown = xr.ReadBool("UseThreeKnown");
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xw = writer as XmlExtendedWriter;
            xw.WriteValue("KnownPoint1", KnownPoint1);
            xw.WriteValue("KnownPoint2", KnownPoint2);
            xw.WriteValue("KnownPoint3", KnownPoint3);
            xw.WriteValue("ElevationOffset", ElevationOffset);
            xw.WriteValue("WktTransform", WktTransform);
            xw.WriteValue("UseThreeKnown", UseThreeKnown);
        }
    }
}
