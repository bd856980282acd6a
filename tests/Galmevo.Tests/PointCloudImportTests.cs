/*
 * Builds a tiny LAS point file and a tiny E57 scan byte by byte, reads each back through its
 * importer and checks the decoded coordinates. The LAS test checks the header's scale and offset.
 * The E57 test lays out a file header, a compressed-vector section with one data packet, and XML,
 * all split into checksummed pages. It checks the four bit-packed and float streams, the scaled
 * integer, the pose translation and dropping a point marked invalid. BitWriter packs the bit
 * streams.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.FileImport3D;
using Xunit;

namespace Galmevo.Tests
{
    public class PointCloudImportTests
    {
        [Fact]
        public void LasPointsAreScaledAndOffsetByTheHeader()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".las");
            using (var w = new BinaryWriter(File.Create(file), Encoding.ASCII))
            {
                w.Write(Encoding.ASCII.GetBytes("LASF"));
                w.Write((ushort)0); w.Write((ushort)0); w.Write(new byte[16]);
                w.Write((byte)1); w.Write((byte)2);
                w.Write(new byte[64]);
                w.Write((ushort)1); w.Write((ushort)2020);
                w.Write((ushort)227); w.Write((uint)227); w.Write((uint)0);
                w.Write((byte)1); w.Write((ushort)28);
                w.Write((uint)2); w.Write(new byte[20]);
                // Scales 0.01, 0.01, 0.001 and offsets 500000, 6000000, 100: the first point's
                // 12345, -500, 2500 become 500123.45, 5999995 and 102.5, and the second's -1000
                // becomes 99.
                foreach (double d in new[] { 0.01, 0.01, 0.001, 500000.0, 6000000.0, 100.0, 0, 0, 0, 0, 0, 0 }) w.Write(d);
                foreach (int[] p in new[] { new[] { 12345, -500, 2500 }, new[] { 0, 100, -1000 } })
                {
                    w.Write(p[0]); w.Write(p[1]); w.Write(p[2]);
                    w.Write(new byte[8]);       // intensity, flags, class, angle, user data, source
                    w.Write(0.0);               // GPS time
                }
            }
            try
            {
                Assert.True(SPImportLasFile.ReadPoints(file, out List<T3DVector> points, out string error), error);
                Assert.Equal(2, points.Count);
                Assert.Equal(500123.45, points[0].X, 6);
                Assert.Equal(5999995.0, points[0].Y, 6);
                Assert.Equal(102.5, points[0].Z, 6);
                Assert.Equal(99.0, points[1].Z, 6);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void E57ScanPointsAreDecodedMovedByThePoseAndInvalidOnesLeftOut()
        {
            // Each 1024-byte page carries 1020 data bytes then a 4-byte checksum; physical maps a
            // logical offset to the file offset, for example logical 1100 to 1024 + 80 = 1104.
            const int page = 1024, data = page - 4;
            Func<long, long> physical = l => l / data * page + l % data;

            // Streams: x scaled 10-bit, y single, z double, invalid state 2-bit.
            var x = new BitWriter(); foreach (int v in new[] { 100, 250, 999 }) x.Write(v, 10);
            // The second point's invalid state is 2, so the reader must leave it out.
            var state = new BitWriter(); foreach (int v in new[] { 0, 2, 0 }) state.Write(v, 2);
            var y = new MemoryStream(); foreach (float v in new[] { 1.5f, 2.5f, -3.25f }) y.Write(BitConverter.GetBytes(v), 0, 4);
            var z = new MemoryStream(); foreach (double v in new[] { 10.0, 20.0, 30.125 }) z.Write(BitConverter.GetBytes(v), 0, 8);
            var streams = new[] { x.ToArray(), y.ToArray(), z.ToArray(), state.ToArray() };

            var packet = new MemoryStream();
            var pw = new BinaryWriter(packet);
            // The placeholder length is overwritten below; the four stream lengths follow the
            // header, then the streams, then padding to a multiple of 4 bytes.
            pw.Write((byte)1); pw.Write((byte)0); pw.Write((ushort)0); pw.Write((ushort)streams.Length);
            foreach (byte[] s in streams) pw.Write((ushort)s.Length);
            foreach (byte[] s in streams) pw.Write(s);
            while (packet.Length % 4 != 0) pw.Write((byte)0);
            byte[] pk = packet.ToArray();
            // The packet length is stored minus one: 14 header bytes plus 4 + 12 + 24 + 1 stream
            // bytes, padded from 55 to 56, so 55 is stored.
            BitConverter.GetBytes((ushort)(pk.Length - 1)).CopyTo(pk, 2);

            // The 48-byte file header is followed by the 32-byte section header, so the packet
            // starts at logical 80.
            const long sectionAt = 48, packetAt = 80;
            long xmlAt = packetAt + pk.Length;
            // The pose has an identity rotation and moves points by 1000 in X and 2000 in Y. The
            // trailing spaces make the file longer than one page, so the reader must skip a
            // checksum gap.
            string xml =
                "<e57Root type=\"Structure\" xmlns=\"http://www.astm.org/COMMIT/E57/2010-e57-v1.0\"><data3D type=\"Vector\"><vectorChild type=\"Structure\">" +
                "<pose type=\"Structure\"><rotation type=\"Structure\"><w type=\"Float\">1</w><x type=\"Float\">0</x><y type=\"Float\">0</y><z type=\"Float\">0</z></rotation>" +
                "<translation type=\"Structure\"><x type=\"Float\">1000</x><y type=\"Float\">2000</y><z type=\"Float\">0</z></translation></pose>" +
                "<points type=\"CompressedVector\" fileOffset=\"" + physical(sectionAt) + "\" recordCount=\"3\"><prototype type=\"Structure\">" +
                "<cartesianX type=\"ScaledInteger\" minimum=\"0\" maximum=\"1000\" scale=\"0.01\"/><cartesianY type=\"Float\" precision=\"single\"/>" +
                "<cartesianZ type=\"Float\"/><cartesianInvalidState type=\"Integer\" minimum=\"0\" maximum=\"2\"/></prototype>" +
                "<codecs type=\"Vector\"/></points></vectorChild></data3D>" + new string(' ', 1000) + "</e57Root>";
            byte[] xmlBytes = Encoding.UTF8.GetBytes(xml);

            var logical = new MemoryStream();
            var lw = new BinaryWriter(logical);
            // The file header: signature, version, a zero physical length, the XML's physical
            // offset and length, and the page size.
            lw.Write(Encoding.ASCII.GetBytes("ASTM-E57")); lw.Write(1u); lw.Write(0u); lw.Write(0UL);
            lw.Write((ulong)physical(xmlAt)); lw.Write((ulong)xmlBytes.Length); lw.Write((ulong)page);
            // The section header: id 1, reserved bytes, its length as 32 plus the packet, and the
            // packet's physical offset.
            lw.Write((byte)1); lw.Write(new byte[7]); lw.Write((ulong)(32 + pk.Length)); lw.Write((ulong)physical(packetAt)); lw.Write(0UL);
            lw.Write(pk); lw.Write(xmlBytes);

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".e57");
            byte[] all = logical.ToArray();
            using (var f = File.Create(file))
                for (int at = 0; at < all.Length; at += data)
                {
                    f.Write(all, at, Math.Min(data, all.Length - at));
                    f.Write(new byte[4], 0, 4);     // page checksum (not checked)
                }
            try
            {
                Assert.True(SPImportE57File.ReadPoints(file, out List<T3DVector> points, out string error), error);
                // Of three records the invalid second is dropped; the first becomes 1 + 1000, 1.5
                // + 2000, 10, and the third 9.99 + 1000, -3.25 + 2000, 30.125.
                Assert.Equal(2, points.Count);
                Assert.Equal(1001.0, points[0].X, 6);
                Assert.Equal(2001.5, points[0].Y, 6);
                Assert.Equal(10.0, points[0].Z, 6);
                Assert.Equal(1009.99, points[1].X, 6);
                Assert.Equal(1996.75, points[1].Y, 6);
                Assert.Equal(30.125, points[1].Z, 6);
            }
            finally { File.Delete(file); }
        }

        /// <summary>
        /// Packs values least significant bit first into a continuous bit stream, so three 10-bit
        /// values fill 30 bits in 4 bytes.
        /// </summary>
        private class BitWriter
        {
            private readonly List<byte> _Bytes = new List<byte>();
            private int _Bit;

            public void Write(int value, int bits)
            {
                for (int k = 0; k < bits; k++, _Bit++)
                {
                    // A new zero byte is added whenever the bit count reaches a multiple of 8.
                    if (_Bit % 8 == 0) _Bytes.Add(0);
                    if ((value >> k & 1) != 0) _Bytes[_Bytes.Count - 1] |= (byte)(1 << (_Bit % 8));
                }
            }

            public byte[] ToArray() => _Bytes.ToArray();
        }
    }
}
