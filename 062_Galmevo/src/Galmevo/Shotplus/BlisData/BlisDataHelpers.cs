/*
 * Reads and writes the BLIS blast exchange data. A group of switch helpers turns enum values into
 * short string codes, and any value a switch does not list falls to its default code.
 * BlisPolygonToStream packs polygon vertices into raw bytes. The Load methods open a zip archive,
 * pull out the "BlisData.Xml" or "Blis3D.Xml" entry, and either return its bytes or deserialize it
 * into BlisBlastData through XmlSerializer. LoadBlisDataFromZip and LoadBlisData(byte[]) work as a
 * pair: the first extracts the XML bytes and the second parses them. Zip gzip-compresses a UTF-8
 * string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;
using System.Xml;
using System.Xml.Serialization;
using System.Text;


namespace Galmevo.Shotplus.BlisData
{
    public static class BlisDataHelpers
    {
        /// <summary>
        /// Builds a BlisCoordinates from three separate values so callers need no object
        /// initializer.
        /// </summary>
        public static BlisCoordinates FromXYZ(double x, double y, double z)
        {
            var res = new BlisCoordinates();
            res.X = x;
            res.Y = y;
            res.Z = z;
            return res;
        }

        /// <summary>
        /// Maps the actual-volume method to a two-letter code. ByHole gives "BH" and BySurface
        /// gives "BS". Every other value, including any added to the enum later, gives "MN".
        /// </summary>
        public static string VolumeMethodToString(BlastDescriptionVolumeActualMethod method)
        {
            switch (method)
            {
                case (BlastDescriptionVolumeActualMethod.ByHole):
                    return "BH";
                case (BlastDescriptionVolumeActualMethod.BySurface):
                    return "BS";
                default:
                    return "MN";
            }
        }

        /// <summary>
        /// Uses the same code table as the actual-method overload, applied to the design-method
        /// enum, so both enums produce matching strings.
        /// </summary>
        public static string VolumeMethodToString(BlastDescriptionVolumeDesignMethod method)
        {
            switch (method)
            {
                case (BlastDescriptionVolumeDesignMethod.ByHole):
                    return "BH";
                case (BlastDescriptionVolumeDesignMethod.BySurface):
                    return "BS";
                default:
                    return "MN";
            }
        }

        /// <summary>
        /// Only Square gets its own code, "SQ". Every other pattern is written as "ST".
        /// </summary>
        public static string DomainTypePatternToString(BlisBlastDomainTypePattern pattern)
        {
            switch (pattern)
            {
                case (BlisBlastDomainTypePattern.Square):
                    return "SQ";
                default:
                    return "ST";
            }
        }

        /// <summary>
        /// Any deck type not listed here, such as a stemming or unknown type, falls through to
        /// "ST".
        /// </summary>
        public static string DeckTypeToString(BlisDeckDataType atype)
        {
            switch (atype)
            {
                case BlisDeckDataType.Airbag:
                    return "AB";
                case BlisDeckDataType.Explosive:
                    return "EX";
                case BlisDeckDataType.Packaged:
                    return "PK";
                case BlisDeckDataType.Empty:
                    return "NT";
                default:
                    return "ST";
            }
        }

        /// <summary>
        /// Seven resource types have explicit codes. Every other value becomes "ST", the same
        /// fallback code DeckTypeToString uses.
        /// </summary>
        public static string ResourceTypeToString(BlisResourceUsageResourceType atype)
        {
            switch (atype)
            {
                case BlisResourceUsageResourceType.Drill:
                    return "DR";
                case BlisResourceUsageResourceType.Explosive:
                    return "EX";
                case BlisResourceUsageResourceType.Initiator:
                    return "IN";
                case BlisResourceUsageResourceType.Miscellaneous:
                    return "MS";
                case BlisResourceUsageResourceType.Packaged:
                    return "PK";
                case BlisResourceUsageResourceType.Primer:
                    return "PR";
                case BlisResourceUsageResourceType.Airbag:
                    return "AB";
                default:
                    return "ST";
            }
        }

        /// <summary>
        /// Count, Length and Volume map to single letters. Weight and any unlisted value fall to
        /// "W".
        /// </summary>
        public static string UnitTypeToString(BlisResourceUsageUnitType atype)
        {
            switch (atype)
            {
                case BlisResourceUsageUnitType.Count:
                    return "C";
                case BlisResourceUsageUnitType.Length:
                    return "L";
                case BlisResourceUsageUnitType.Volume:
                    return "V";
                default:
                    return "W";
            }
        }

        /// <summary>
        /// A null polygon and a polygon with no vertices both give an empty array.
        /// </summary>
        public static byte[] BlisPolygonToStream(BlisPolygon poly)
        {
            if (poly == null)
                return new byte[0];

            using (var ms = new MemoryStream())
            {
                using (var writer = new BinaryWriter(ms))
                {
                    // Each vertex is written as X, Y, Z in order, each an 8-byte double, so 3
                    // vertices give 72 bytes. A reader must use the same order and stride.
                    foreach (BlisCoordinates coord in poly.Coordinate)
                    {
                        writer.Write(coord.X);
                        writer.Write(coord.Y);
                        writer.Write(coord.Z);
                    }
                    // ToArray copies the whole buffer regardless of Position, so the copy into a
                    // second array of the same length only duplicates the data.
                    ms.Position = 0;
                    var bytes = new byte[ms.Length];
                    ms.ToArray().CopyTo(bytes, 0);
                    return bytes;
                }
            }
        }

        public static BlisBlastData LoadBlisData(String filename)
        {
            // Opens the archive from a path and deserializes its BlisData.Xml entry. It returns
            // null when that entry is absent, rather than throwing.
            using (var zip = new ZipFile(filename))
            {
                var zipEntryXmlData = zip["BlisData.Xml"];
                if (zipEntryXmlData == null)
                    return null;
                using (var xmlStream = new MemoryStream())
                {
                    zipEntryXmlData.Extract(xmlStream);
                    // Rewinds after extraction; otherwise the reader would start at the end of the
                    // stream and find no XML.
                    xmlStream.Position = 0;
                    var xmlReader = new StreamReader(xmlStream, Encoding.UTF8);
                    var deserializer = new XmlSerializer(typeof(BlisBlastData));
                    // DTDs are ignored and no resolver is set, so external entities or DTDs named
                    // in the file are never fetched during parsing.
                    var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                    return (BlisBlastData)deserializer.Deserialize(XmlReader.Create(xmlReader, settings));
                }
            }
        }

        /// <summary>
        /// Same steps as the filename overload, but it reads the archive from a caller-supplied
        /// stream.
        /// </summary>
        public static BlisBlastData LoadBlisData(Stream stream)
        {
            using (var zip = ZipFile.Read(stream))
            {
                var zipEntryXmlData = zip["BlisData.Xml"];
                if (zipEntryXmlData == null)
                    return null;
                using (var xmlStream = new MemoryStream())
                {
                    zipEntryXmlData.Extract(xmlStream);
                    xmlStream.Position = 0;
                    var xmlReader = new StreamReader(xmlStream, Encoding.UTF8);
                    var deserializer = new XmlSerializer(typeof(BlisBlastData));
                    var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                    return (BlisBlastData)deserializer.Deserialize(XmlReader.Create(xmlReader, settings));
                }
            }
        }

        /// <summary>
        /// Returns the raw bytes of BlisData.Xml, or null if the archive lacks that entry. The
        /// result is suitable for LoadBlisData(byte[]).
        /// </summary>
        public static byte[] LoadBlisDataFromZip(byte[] bytes)
        {
            using (var ms = new MemoryStream(bytes))
            {
                using (var zip = ZipFile.Read(ms))
                {

                    var zipEntryXmlData = zip["BlisData.Xml"];
                    if (zipEntryXmlData == null)
                        return null;
                    using (var xmlStream = new MemoryStream())
                    {
                        zipEntryXmlData.Extract(xmlStream);
                        xmlStream.Position = 0;
                        return xmlStream.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Same as LoadBlisDataFromZip but targets the Blis3D.Xml entry. No deserializer in this
        /// class handles that entry.
        /// </summary>
        public static byte[] LoadBlis3DDataFromZip(byte[] bytes)
        {
            using (var ms = new MemoryStream(bytes))
            {
                using (var zip = ZipFile.Read(ms))
                {
                    var zipEntryXmlData = zip["Blis3D.Xml"];
                    if (zipEntryXmlData == null)
                        return null;
                    using (var xmlStream = new MemoryStream())
                    {
                        zipEntryXmlData.Extract(xmlStream);
                        xmlStream.Position = 0;
                        return xmlStream.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Expects uncompressed XML bytes, such as those returned by LoadBlisDataFromZip, not a zip
        /// archive.
        /// </summary>
        public static BlisBlastData LoadBlisData(byte[] bytes)
        {
            using (var xmlStream = new MemoryStream(bytes))
            {
                var xmlReader = new StreamReader(xmlStream, Encoding.UTF8);
                var deserializer = new XmlSerializer(typeof(BlisBlastData));
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                return (BlisBlastData)deserializer.Deserialize(XmlReader.Create(xmlReader, settings));
            }
        }

        /// <summary>
        /// Returns the extracted XML rewound to position 0 and left open. The caller owns the
        /// stream and must dispose it.
        /// </summary>
        public static MemoryStream LoadBlastDataStream(String filename)
        {
            using (var zip = new ZipFile(filename))
            {
                var zipEntryXmlData = zip["BlisData.Xml"];
                if (zipEntryXmlData == null)
                    return null;

                var memoryStream = new MemoryStream();
                zipEntryXmlData.Extract(memoryStream);
                memoryStream.Position = 0;
                return memoryStream;
            }
        }

        /// <summary>
        /// Compresses the UTF-8 bytes of the string into gzip format.
        /// </summary>
        public static byte[] Zip(string str)
        {
            var bytes = Encoding.UTF8.GetBytes(str);

            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                // The gzip stream must be disposed before reading mso so that its final block and
                // trailer are written. ToArray still works after disposal closes mso.
                using (var gs = new System.IO.Compression.GZipStream(mso, System.IO.Compression.CompressionMode.Compress))
                {
                    msi.CopyTo(gs);
                }

                return mso.ToArray();
            }
        }

    }

}
