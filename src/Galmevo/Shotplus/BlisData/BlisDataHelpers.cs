/*
 * Converts BLIS blast-data enums into short text codes, packs polygon vertices into raw bytes, and
 * pulls the BlisData.Xml or Blis3D.Xml entry out of a zip archive, either as raw bytes or
 * deserialized into BlisBlastData with XmlSerializer. The zip readers and the byte-array
 * deserializer can be chained: LoadBlisDataFromZip gives the XML bytes that LoadBlisData(byte[])
 * expects, and it returns null when the entry is absent, which the caller has to check first. Zip
 * produces gzip data, not a zip archive, so its output cannot be fed back into the zip readers.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.IO.Compression;
using System.Text;

namespace Galmevo.Shotplus.BlisData
{
    public static class BlisDataHelpers
    {
        public static BlisCoordinates FromXYZ(double x, double y, double z)
        {
            return new BlisCoordinates() { X = x, Y = y, Z = z };
        }

        /// <summary>
        /// ByHole gives "BH" and BySurface gives "BS". Manual, and any integer cast to the enum
        /// that is not a defined member, falls to the default and gives "MN".
        /// </summary>
        public static string VolumeMethodToString(BlastDescriptionVolumeActualMethod method)
        {
            switch (method)
            {
                case BlastDescriptionVolumeActualMethod.ByHole:
                    return "BH";
                case BlastDescriptionVolumeActualMethod.BySurface:
                    return "BS";
                default:
                    return "MN";
            }
        }

        /// <summary>
        /// Uses the same code table as the actual-method overload, so design and actual volume
        /// methods produce matching codes.
        /// </summary>
        public static string VolumeMethodToString(BlastDescriptionVolumeDesignMethod method)
        {
            switch (method)
            {
                case BlastDescriptionVolumeDesignMethod.ByHole:
                    return "BH";
                case BlastDescriptionVolumeDesignMethod.BySurface:
                    return "BS";
                default:
                    return "MN";
            }
        }

        /// <summary>
        /// The default label is stacked with Staggered, so every value except Square, including
        /// undefined casts, gives "ST".
        /// </summary>
        public static string DomainTypePatternToString(BlisBlastDomainTypePattern pattern)
        {
            switch (pattern)
            {
                case BlisBlastDomainTypePattern.Square:
                    return "SQ";
                default:
                case BlisBlastDomainTypePattern.Staggered:
                    return "ST";
            }
        }

        /// <summary>
        /// Stemming and detonator have no case of their own and both fall to the default "ST". For
        /// example, BlisDeckDataType.detonator yields "ST", the same code as Stemming.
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
        /// Stemming, Downline, Mesh and AffixedBooster have no case of their own and all fall to
        /// the default "ST".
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
        /// Weight and SquareMeter both reach the default, so both give "W".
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
        /// A null polygon gives an empty array. Each vertex adds 24 bytes (X, Y and Z as three
        /// 8-byte doubles) with no count prefix, so a reader finds the vertex count as length / 24.
        /// For example, 4 vertices give 96 bytes.
        /// </summary>
        public static byte[] BlisPolygonToStream(BlisPolygon poly)
        {
            if (poly == null) return new byte[0];

            using (MemoryStream ms1 = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms1))
                {
                    foreach (var p in poly.Coordinate)
                    {
                        bw.Write(p.X);
                        bw.Write(p.Y);
                        bw.Write(p.Z);
                    }
                    ms1.Position = 0; // reset stream position
                    // MemoryStream.ToArray copies everything written so far whatever the stream's
                    // Position is, so the returned array holds all vertices.
                    byte[] bytes = new byte[ms1.Length];
                    ms1.ToArray().CopyTo(bytes, 0);
                    return bytes;
                }
            }
        }

        /// <summary>
        /// Load BlisData from a BlisData.zip file
        /// </summary>
        /// <param name="filename">path to Blis.zip file</param>
        /// <returns></returns>
        public static BlisBlastData LoadBlisData(string filename)
        {
            // FileMode.Open throws if the file does not exist. The file stream is disposed once
            // deserialization finishes.
            using (FileStream fs = new FileStream(filename, FileMode.Open))
            {
                return LoadBlisData(fs);
            }
        }
        /// <summary>
        /// Load BlisData from a BlisData.zip stream
        /// </summary>
        /// <param name="stream">stream containing a zip file</param>
        /// <returns></returns>
        public static BlisBlastData LoadBlisData(Stream stream)
        {
            // ZipArchive built without leaveOpen disposes the stream it wraps, so the caller's
            // stream is closed once this method returns.
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Read))
            {
                // A missing entry gives null rather than an exception. The entry name has to match
                // exactly.
                ZipArchiveEntry zipArchiveEntry = zip.GetEntry(@"BlisData.Xml");
                if (zipArchiveEntry == null)
                {
                    return null;
                }
                using (Stream entryStream = zipArchiveEntry.Open())
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        entryStream.CopyTo(ms);
                        // CopyTo leaves the buffer positioned at its end, so without this rewind
                        // the reader would see no data and deserialization would fail.
                        ms.Position = 0;

                        // The StreamReader also honours a byte-order mark if one is present.
                        // Malformed XML makes Deserialize throw InvalidOperationException.
                        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
                        XmlSerializer serializer = new XmlSerializer(typeof(BlisBlastData));
                        return (BlisBlastData)serializer.Deserialize(sr);
                    }
                }
            }
        }
        /// <summary>
        /// Load BlisData.zip from a byte array
        /// </summary>
        /// <param name="bytes">memory containing a zip file</param>
        /// <returns></returns>
        public static byte[] LoadBlisDataFromZip(byte[] bytes)
        {
            // Returns the decompressed bytes of the BlisData.Xml entry, or null if the archive has
            // no such entry. Bytes that are not a zip archive make the ZipArchive constructor
            // throw.
            using (MemoryStream ms1 = new MemoryStream(bytes))
            {
                using (var zip = new ZipArchive(ms1, ZipArchiveMode.Read))
                {
                    ZipArchiveEntry blisdata = zip.GetEntry("BlisData.Xml");
                    if (blisdata == null)
                    {
                        return null;
                    }
                    using (Stream entryStream = blisdata.Open())
                    {
                        using (MemoryStream ms2 = new MemoryStream())
                        {
                            entryStream.CopyTo(ms2);
                            ms2.Position = 0; // reset stream position
                            return ms2.ToArray();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Load Blis3D.zip from a byte array
        /// </summary>
        /// <param name="bytes">memory containing a zip file</param>
        /// <returns></returns>
        public static byte[] LoadBlis3DDataFromZip(byte[] bytes)
        {
            // Same extraction as LoadBlisDataFromZip but for the Blis3D.Xml entry. Only the raw
            // XML bytes are returned, and nothing here deserializes them.
            using (MemoryStream ms1 = new MemoryStream(bytes))
            {
                using (var zip = new ZipArchive(ms1, ZipArchiveMode.Read))
                {
                    ZipArchiveEntry blisdata = zip.GetEntry("Blis3D.Xml");
                    if (blisdata == null)
                    {
                        return null;
                    }
                    using (Stream entryStream = blisdata.Open())
                    {
                        using (MemoryStream ms2 = new MemoryStream())
                        {
                            entryStream.CopyTo(ms2);
                            ms2.Position = 0; // reset stream position
                            return ms2.ToArray();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Load BlisData from a memory containing the BlisData xml
        /// </summary>
        /// <param name="bytes">memory containing the xml</param>
        /// <returns></returns>
        public static BlisBlastData LoadBlisData(byte[] bytes)
        {
            // Expects plain uncompressed XML such as LoadBlisDataFromZip returns. Passing the zip
            // bytes themselves, or null, throws instead of returning data.
            using (MemoryStream ms = new MemoryStream(bytes))
            {
                StreamReader sr = new StreamReader(ms, Encoding.UTF8);
                XmlSerializer serializer = new XmlSerializer(typeof(BlisBlastData));
                return (BlisBlastData)serializer.Deserialize(sr);
            }
        }

        /// <summary>
        /// Load BlisData.zip from a BlisData.zip file
        /// </summary>
        /// <param name="filename">path to Blis.zip file</param>
        /// <returns></returns>
        public static MemoryStream LoadBlastDataStream(string filename)
        {
            using (FileStream fs = new FileStream(filename, FileMode.Open))
            {
                using (var zip = new ZipArchive(fs, ZipArchiveMode.Read))
                {
                    ZipArchiveEntry blisdata = zip.GetEntry("BlisData.Xml");
                    if (blisdata == null)
                    {
                        return null;
                    }
                    // The MemoryStream is created outside any using block so it stays open after
                    // the zip and file are disposed. The caller owns it and must dispose it.
                    MemoryStream ms = new MemoryStream();
                    using (Stream entryStream = blisdata.Open())
                    {
                        entryStream.CopyTo(ms);
                    }
                    // Rewound so the caller can read the XML from the start without seeking first.
                    ms.Position = 0;
                    return ms;
                }
            }
        }

        /// <summary>
        /// Output is gzip-compressed UTF-8 text, a single compressed stream with no archive
        /// entries.
        /// </summary>
        public static byte[] Zip(string str)
        {
            var bytes = Encoding.UTF8.GetBytes(str);

            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                // The GZipStream has to be disposed before ToArray so that its final block and
                // trailer are flushed into mso. Disposing it also closes mso, but ToArray still
                // works on a closed MemoryStream.
                using (var gs = new System.IO.Compression.GZipStream(mso, CompressionMode.Compress))
                {
                    msi.CopyTo(gs);
                }

                return mso.ToArray();
            }
        }
    }
}
