/*
 * Reads the points of an E57 file into world coordinates and adds them to the owner as one import.
 * ReadPoints opens an E57File, which maps physical page offsets to checksum-free logical bytes and
 * parses the XML section. For each data3D scan, ReadScan makes one Field per prototype entry,
 * ReadStreams fills their byte streams from the data packets, Decode turns the bytes into numbers,
 * and the scan's pose moves each point. Any read error ends the whole import, with its message
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Galmevo.EVLibrary.FileImport3D
{
    /// <summary>
    /// Imports the points of an E57 (ASTM E2807) file as one points-only polyline: every scan of
    /// the file's data3D list, with cartesian or spherical coordinates (Float, ScaledInteger or
    /// Integer fields, bit-pack codec), moved by the scan's pose; points marked invalid are left out.
    /// </summary>
    public static class SPImportE57File
    {
        /// <summary>Asks for the file when none is given; true when points were added to the owner.</summary>
        public static bool Execute(IWin32Window owner, BaseEntityOwner dataOwner, string filename)
        {
            filename = PointCloudImport.AskFileName(owner, filename, Properties.strResources.stE57Files, "e57");
            if (filename == null)
                return false;
            List<T3DVector> points;
            string error;
            // Read errors are shown to the user; a file that yields no points returns false with
            // no message.
            if (!ReadPoints(filename, out points, out error))
            {
                PointCloudImport.ShowError(owner, filename, error);
                return false;
            }
            if (points.Count == 0)
                return false;
            PointCloudImport.AddPoints(dataOwner, filename, points);
            return true;
        }

        public static bool ReadPoints(string filename, out List<T3DVector> points, out string error)
        {
            // points is never null; after an error it may hold the points of scans read before it,
            // which Execute then ignores.
            points = new List<T3DVector>();
            error = "";
            try
            {
                using (var file = new E57File(File.OpenRead(filename)))
                {
                    XElement root = file.ReadXml();
                    XElement data3D = Child(root, "data3D");
                    if (data3D == null)
                        return true;
                    foreach (XElement scan in data3D.Elements())
                        file.ReadScan(scan, points);
                }
                return true;
            }
            catch (Exception exc) when (exc is IOException || exc is InvalidDataException || exc is FormatException || exc is System.Xml.XmlException)
            {
                error = exc.Message;
                return false;
            }
        }

        /// <summary>
        /// Matches on the local name only, so the E57 XML namespace need not be given; a null
        /// element gives null, so chains such as Child(Child(scan, "pose"), "rotation") still work
        /// when a level is missing.
        /// </summary>
        private static XElement Child(XElement el, string name)
        {
            return el?.Elements().FirstOrDefault(e => e.Name.LocalName == name);
        }

        /// <summary>
        /// Missing or blank values fall back to the default, so a scan without a pose gets the
        /// identity quaternion (w = 1) and a zero translation.
        /// </summary>
        private static double Number(XElement el, double defaultValue)
        {
            if (el == null || string.IsNullOrWhiteSpace(el.Value))
                return defaultValue;
            return double.Parse(el.Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static string Attr(XElement el, string name, string defaultValue)
        {
            return (string)el.Attribute(name) ?? defaultValue;
        }

        /// <summary>One field of a scan's point records and the bytes of its stream.</summary>
        private class Field
        {
            public string Name;
            public string Type;
            public bool Single;
            public long Min, Max;
            public double Scale = 1, Offset;
            public int Bits;
            public readonly MemoryStream Bytes = new MemoryStream();

            public static Field FromXml(XElement el)
            {
                var f = new Field { Name = el.Name.LocalName, Type = Attr(el, "type", "") };
                if (f.Type == "Float")
                {
                    f.Single = Attr(el, "precision", "double") == "single";
                }
                else if (f.Type == "Integer" || f.Type == "ScaledInteger")
                {
                    // Without a minimum or maximum the full long range is assumed, which costs 64
                    // bits a value.
                    f.Min = long.Parse(Attr(el, "minimum", long.MinValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
                    f.Max = long.Parse(Attr(el, "maximum", long.MaxValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
                    f.Scale = double.Parse(Attr(el, "scale", "1"), NumberStyles.Float, CultureInfo.InvariantCulture);
                    f.Offset = double.Parse(Attr(el, "offset", "0"), NumberStyles.Float, CultureInfo.InvariantCulture);
                    // Bits is the bit length of Max - Min: minimum 0 and maximum 1023 give 10
                    // bits, while equal bounds give 0 bits, so every value is Min * Scale + Offset
                    // and the stream needs no bytes. unchecked lets the full long range wrap to
                    // ulong.MaxValue, giving 64.
                    ulong range = unchecked((ulong)(f.Max - f.Min));
                    while (range != 0) { f.Bits++; range >>= 1; }
                }
                else
                {
                    // Any other type ends the whole file, not just the scan; ReadPoints catches
                    // InvalidDataException.
                    throw new InvalidDataException("Unsupported E57 field type " + f.Type + " of " + f.Name);
                }
                return f;
            }

            /// <summary>The bytes the stream needs for count records.</summary>
            public long BytesNeeded(long count)
            {
                if (Type == "Float")
                    return count * (Single ? 4 : 8);
                // Packed values share bytes, rounded up to a whole byte: 1000 records of 10 bits
                // need (10000 + 7) / 8 = 1250 bytes.
                return (count * Bits + 7) / 8;
            }

            public double[] Decode(long count)
            {
                var values = new double[count];
                byte[] b = Bytes.ToArray();
                if (Type == "Float")
                {
                    int size = Single ? 4 : 8;
                    for (long i = 0; i < count && (i + 1) * size <= b.Length; i++)
                        values[i] = Single ? BitConverter.ToSingle(b, (int)(i * size)) : BitConverter.ToDouble(b, (int)(i * size));
                    return values;
                }
                // Bit-packed integers follow one another from the lowest bit of the first byte.
                long bit = 0;
                for (long i = 0; i < count; i++)
                {
                    ulong raw = 0;
                    // Bit k of a record comes from bit (bit & 7) of byte bit >> 3, so with 10 bits
                    // a value the second record starts at bit 2 of byte 1. Once the bytes run out,
                    // the remaining bits stay 0.
                    for (int k = 0; k < Bits; k++, bit++)
                    {
                        long by = bit >> 3;
                        if (by >= b.Length) break;
                        if ((b[by] >> (int)(bit & 7) & 1) != 0)
                            raw |= 1UL << k;
                    }
                    // The raw value is an offset from Min, then scaled: Min -1000, raw 1500, Scale
                    // 0.001 and Offset 0 give 500 and then 0.5.
                    long v = unchecked(Min + (long)raw);
                    values[i] = v * Scale + Offset;
                }
                return values;
            }
        }

        /// <summary>
        /// An E57 file: pages of physical bytes, each ending in a 4-byte checksum; the XML section
        /// and the binary sections are read as logical (checksum-free) bytes.
        /// </summary>
        private class E57File : IDisposable
        {
            private readonly Stream _Stream;
            private readonly long _PageSize;
            private readonly long _XmlPhysicalOffset;
            private readonly long _XmlLogicalLength;

            public E57File(Stream stream)
            {
                _Stream = stream;
                // Reads the header at the start of the freshly opened stream: the 8-character
                // signature, two 32-bit version numbers, then 64-bit physical length, XML physical
                // offset, XML logical length and page size.
                var r = new BinaryReader(stream, Encoding.ASCII);
                if (new string(r.ReadChars(8)) != "ASTM-E57")
                    throw new InvalidDataException("Not an E57 file");
                r.ReadUInt32();                 // major version
                r.ReadUInt32();                 // minor version
                r.ReadUInt64();                 // physical length
                _XmlPhysicalOffset = (long)r.ReadUInt64();
                _XmlLogicalLength = (long)r.ReadUInt64();
                _PageSize = (long)r.ReadUInt64();
                // With 4 bytes or fewer a page would hold no data, and ReadLogical would divide by
                // zero.
                if (_PageSize <= 4)
                    throw new InvalidDataException("Bad E57 page size");
            }

            public void Dispose()
            {
                _Stream.Dispose();
            }

            private long Logical(long physical)
            {
                // Drops the checksums of the whole pages before the offset: with 1024-byte pages,
                // physical 2050 is byte 2 of page 2, so logical 2 * 1020 + 2 = 2042.
                return physical / _PageSize * (_PageSize - 4) + physical % _PageSize;
            }

            private byte[] ReadLogical(long logical, long count)
            {
                var result = new byte[count];
                long done = 0, pageData = _PageSize - 4;
                while (done < count)
                {
                    // Maps each logical position back to its page and reads no farther than that
                    // page's data, skipping its checksum; with 1024-byte pages, logical 2042 is
                    // physical 2050 and at most 1018 bytes are read there.
                    long pos = logical + done;
                    long inPage = pos % pageData;
                    _Stream.Seek(pos / pageData * _PageSize + inPage, SeekOrigin.Begin);
                    int n = (int)Math.Min(count - done, pageData - inPage);
                    // Read may return fewer bytes than asked, so the loop carries on from where it
                    // stopped; a read of zero means the file ended early.
                    int got = _Stream.Read(result, (int)done, n);
                    if (got <= 0)
                        throw new EndOfStreamException("E57 file is cut short");
                    done += got;
                }
                return result;
            }

            public XElement ReadXml()
            {
                byte[] xml = ReadLogical(Logical(_XmlPhysicalOffset), _XmlLogicalLength);
                return XElement.Parse(Encoding.UTF8.GetString(xml));
            }

            /// <summary>Adds the valid points of one data3D scan, in world coordinates, to points.</summary>
            public void ReadScan(XElement scan, List<T3DVector> points)
            {
                XElement pts = Child(scan, "points");
                // Scans whose points are not a CompressedVector, or have no records or no
                // prototype, add nothing.
                if (pts == null || Attr(pts, "type", "") != "CompressedVector")
                    return;
                long count = long.Parse(Attr(pts, "recordCount", "0"), CultureInfo.InvariantCulture);
                if (count == 0)
                    return;
                XElement prototype = Child(pts, "prototype");
                if (prototype == null)
                    return;
                // Fields keep prototype order, which is the order of the streams inside each data
                // packet.
                List<Field> fields = prototype.Elements().Select(Field.FromXml).ToList();
                ReadStreams(long.Parse(Attr(pts, "fileOffset", "0"), CultureInfo.InvariantCulture), fields, count);
                // Field names must be unique, since ToDictionary throws on a duplicate key.
                Dictionary<string, double[]> values = fields.ToDictionary(f => f.Name, f => f.Decode(count));

                bool cartesian = values.ContainsKey("cartesianX") && values.ContainsKey("cartesianY") && values.ContainsKey("cartesianZ");
                bool spherical = values.ContainsKey("sphericalRange") && values.ContainsKey("sphericalAzimuth") && values.ContainsKey("sphericalElevation");
                if (!cartesian && !spherical)
                    return;
                double[] invalid;
                // Without an invalid-state field for the coordinate kind used, invalid stays null
                // and every point is kept.
                values.TryGetValue(cartesian ? "cartesianInvalidState" : "sphericalInvalidState", out invalid);

                // The pose: rotation quaternion (w, x, y, z) then translation.
                XElement pose = Child(scan, "pose");
                XElement rot = Child(pose, "rotation"), tr = Child(pose, "translation");
                double qw = Number(Child(rot, "w"), 1), qx = Number(Child(rot, "x"), 0), qy = Number(Child(rot, "y"), 0), qz = Number(Child(rot, "z"), 0);
                double tx = Number(Child(tr, "x"), 0), ty = Number(Child(tr, "y"), 0), tz = Number(Child(tr, "z"), 0);
                // Rotation matrix of the quaternion, exact for unit length: w = cos 45° and z =
                // sin 45° give rows (0, -1, 0), (1, 0, 0), (0, 0, 1), so (1, 0, 0) becomes (0, 1,
                // 0).
                double[,] m =
                {
                    { 1 - 2 * (qy * qy + qz * qz), 2 * (qx * qy - qz * qw), 2 * (qx * qz + qy * qw) },
                    { 2 * (qx * qy + qz * qw), 1 - 2 * (qx * qx + qz * qz), 2 * (qy * qz - qx * qw) },
                    { 2 * (qx * qz - qy * qw), 2 * (qy * qz + qx * qw), 1 - 2 * (qx * qx + qy * qy) },
                };

                for (long i = 0; i < count; i++)
                {
                    if (invalid != null && invalid[i] != 0)
                        continue;
                    double x, y, z;
                    if (cartesian)
                    {
                        x = values["cartesianX"][i]; y = values["cartesianY"][i]; z = values["cartesianZ"][i];
                    }
                    else
                    {
                        // Angles are in radians, azimuth in the x-y plane from x, elevation up
                        // from that plane: range 2 with azimuth 0 and elevation 0 gives (2, 0, 0),
                        // and elevation π/2 gives (0, 0, 2).
                        double r = values["sphericalRange"][i], az = values["sphericalAzimuth"][i], el = values["sphericalElevation"][i];
                        x = r * Math.Cos(el) * Math.Cos(az); y = r * Math.Cos(el) * Math.Sin(az); z = r * Math.Sin(el);
                    }
                    points.Add(new T3DVector(m[0, 0] * x + m[0, 1] * y + m[0, 2] * z + tx,
                                             m[1, 0] * x + m[1, 1] * y + m[1, 2] * z + ty,
                                             m[2, 0] * x + m[2, 1] * y + m[2, 2] * z + tz));
                }
            }

            /// <summary>
            /// Reads the data packets of a compressed vector section, adding each packet's
            /// buffers to the streams of the fields (one stream a field, in prototype order).
            /// </summary>
            private void ReadStreams(long sectionPhysical, List<Field> fields, long count)
            {
                // The section header is 32 logical bytes: byte 0 must be 1, bytes 8 to 15 hold the
                // section length and bytes 16 to 23 the physical offset of the first data packet.
                long section = Logical(sectionPhysical);
                byte[] head = ReadLogical(section, 32);
                if (head[0] != 1)
                    throw new InvalidDataException("Not an E57 compressed vector section");
                long sectionLength = BitConverter.ToInt64(head, 8);
                long pos = Logical(BitConverter.ToInt64(head, 16));
                long end = section + sectionLength;
                // Stops at the section end or once every field has the bytes its record count
                // needs, so later packets are never read.
                while (pos + 4 <= end && fields.Any(f => f.Bytes.Length < f.BytesNeeded(count)))
                {
                    byte[] ph = ReadLogical(pos, 6);
                    // Bytes 2 and 3 hold the packet length minus one, so 1023 means 1024 bytes;
                    // only type 1 packets are read, and others are stepped over by that length.
                    int length = BitConverter.ToUInt16(ph, 2) + 1;
                    if (ph[0] == 1)
                    {
                        byte[] packet = ReadLogical(pos, length);
                        // Bytes 4 and 5 give the buffer count, then come one 2-byte length per
                        // buffer and the buffers in order: with 3 buffers the first starts at byte
                        // 12.
                        int streams = BitConverter.ToUInt16(packet, 4);
                        int at = 6 + 2 * streams;
                        for (int s = 0; s < streams; s++)
                        {
                            int n = BitConverter.ToUInt16(packet, 6 + 2 * s);
                            // Buffers beyond the last field are skipped, but at still moves past
                            // them.
                            if (s < fields.Count)
                                fields[s].Bytes.Write(packet, at, n);
                            at += n;
                        }
                    }
                    pos += length;
                }
            }
        }
    }
}
