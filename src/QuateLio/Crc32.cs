/*
 * Computes a CRC-32 checksum of a byte array, a whole stream or a file: a 256-entry table built
 * once drives a byte-at-a-time loop, and the stream and file overloads read all the data into
 * memory before calling Compute.
 */
using System.IO;

namespace QuateLio
{
    /// <summary>
    /// Standard CRC-32 (polynomial 0xEDB88320, initial and final value 0xFFFFFFFF), as the
    /// resource server stores for each file.
    /// </summary>
    public static class Crc32
    {
        private static readonly uint[] _Table = MakeTable();

        private static uint[] MakeTable()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                // Eight shift-and-xor steps per entry let Compute handle a whole byte with one
                // lookup.
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                table[i] = c;
            }
            return table;
        }

        public static uint Compute(byte[] data)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data)
                crc = _Table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }

        /// <summary>
        /// CRC of the whole stream, read from its start.
        /// </summary>
        public static int CalculateCRC(Stream stream)
        {
            // The whole stream is buffered, so it needs a length, seeking and enough memory.
            var data = new byte[stream.Length];
            stream.Position = 0;
            int read = 0;
            while (read < data.Length)
            {
                int n = stream.Read(data, read, data.Length - read);
                // A short read stops early, leaving zeros that still enter the CRC.
                if (n <= 0)
                    break;
                read += n;
            }
            // The cast keeps the bits, so CRCs above 0x7FFFFFFF come back negative.
            return (int)Compute(data);
        }

        public static int CalculateCRC(string fileName)
        {
            using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return CalculateCRC(fs);
        }
    }
}
