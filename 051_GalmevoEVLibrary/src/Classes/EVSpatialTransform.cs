using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary.Coordinates;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>
    /// A site's tie between the local grid and latitude/longitude: either three known points
    /// (each with its grid and geographic place) or a WKT grid system, with an elevation offset.
    /// </summary>
    [XSerializable]
    public class EVSpatialTransform : IXmlSerializable
    {
        public EVSpatialTransformKnownPoint KnownPoint1 { get; set; }
        public EVSpatialTransformKnownPoint KnownPoint2 { get; set; }
        public EVSpatialTransformKnownPoint KnownPoint3 { get; set; }
        public double ElevationOffset { get; set; }
        public string WktTransform { get; set; }
        /// <summary>True: the three known points tie the grid; false: the WKT system does.</summary>
        public bool UseThreeKnown { get; set; }

        /// <summary>True when the chosen method has what it needs (three points, or a WKT system that reads).</summary>
        public bool IsValid => GetTransform() != null;

        public void AssignData(EVSpatialTransform other)
        {
            if (other == null) return;
            KnownPoint1 = other.KnownPoint1?.Copy();
            KnownPoint2 = other.KnownPoint2?.Copy();
            KnownPoint3 = other.KnownPoint3?.Copy();
            ElevationOffset = other.ElevationOffset;
            WktTransform = other.WktTransform;
            UseThreeKnown = other.UseThreeKnown;
        }

        /// <summary>The latitude/longitude of a local point; null when the tie is not valid.</summary>
        public EVGeoCoordinate Inverse(T3DVector local)
        {
            IEVGeoTransform t = GetTransform();
            if (t == null) return null;
            var geo = new EVGeoCoordinate();
            t.Inverse(local, geo);
            return geo;
        }

        /// <summary>The local point of a latitude/longitude; null when the tie is not valid.</summary>
        public T3DVector Transform(EVGeoCoordinate geo)
        {
            IEVGeoTransform t = GetTransform();
            if (t == null) return null;
            var local = new T3DVector();
            t.Transform(geo, local);
            return local;
        }

        private IEVGeoTransform GetTransform()
        {
            if (UseThreeKnown)
            {
                if (KnownPoint1 == null || KnownPoint2 == null || KnownPoint3 == null) return null;
                var t = new LocalCartesianTransform(KnownPoint1.Latitude, KnownPoint1.Longitude, KnownPoint2.Latitude, KnownPoint2.Longitude,
                    KnownPoint3.Latitude, KnownPoint3.Longitude, KnownPoint1.Easting, KnownPoint1.Northing, KnownPoint2.Easting,
                    KnownPoint2.Northing, KnownPoint3.Easting, KnownPoint3.Northing, ElevationOffset);
                return t.IsValid ? t : null;
            }
            if (string.IsNullOrEmpty(WktTransform)) return null;
            try
            {
                return new WKTTransform(WktTransform, ElevationOffset);
            }
            catch (Exception)
            {
                // A WKT text that does not read gives no tie.
                return null;
            }
        }

        public XmlSchema GetSchema() => null;

        public void ReadXml(XmlReader reader)
        {
            var rd = (XmlExtendedReader)reader;
            KnownPoint1 = rd.ReadObjectValue("KnownPoint1") as EVSpatialTransformKnownPoint;
            KnownPoint2 = rd.ReadObjectValue("KnownPoint2") as EVSpatialTransformKnownPoint;
            KnownPoint3 = rd.ReadObjectValue("KnownPoint3") as EVSpatialTransformKnownPoint;
            ElevationOffset = rd.ReadDouble("ElevationOffset", 0);
            WktTransform = rd.ReadString("WktTransform");
            UseThreeKnown = rd.ReadBool("UseThreeKnown", true);
        }

        public void WriteXml(XmlWriter writer)
        {
            var wr = (XmlExtendedWriter)writer;
            wr.WriteValue("KnownPoint1", KnownPoint1);
            wr.WriteValue("KnownPoint2", KnownPoint2);
            wr.WriteValue("KnownPoint3", KnownPoint3);
            wr.WriteValue("ElevationOffset", ElevationOffset);
            wr.WriteValue("WktTransform", WktTransform);
            wr.WriteValue("UseThreeKnown", UseThreeKnown);
        }
    }
}
