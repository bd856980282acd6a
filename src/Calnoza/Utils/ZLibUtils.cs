/*
 * Compresses and decompresses data in the zlib format through Ionic.Zlib's ZlibStream, taking byte
 * arrays or streams. Each method pumps data through CopyStream into a ZlibStream that wraps a
 * MemoryStream with leaveOpen true. That lets the MemoryStream be read after the ZlibStream is
 * closed to finish its output.
 */
using System.IO;
using Ionic.Zlib;

namespace Calnoza.Utils
{
    public class ZLibUtils
    {

        /// <summary>
        /// Copies one stream to another
        /// </summary>
        public static void CopyStream(Stream input, Stream output)
        {
            // Reads 4096-byte chunks until Read returns 0 and writes only the bytes actually read,
            // starting from input's current position.
            int bufferSize = 4096;
            byte[] buffer = new byte[bufferSize];
            int read;
            while ((read = input.Read(buffer, 0, bufferSize)) > 0)
            {
                output.Write(buffer, 0, read);
            }
            output.Flush();
        }

        /// <summary>
        /// Compress (deflate) the provided data.
        /// </summary>
        public static byte[] Compress(byte[] inData)
        {
            byte[] buffer;
            using (MemoryStream ms = new MemoryStream(inData))
            {
                buffer = Compress(ms);
            }
            return buffer;
        }

        public static byte[] Compress(Stream inData)
        {
            byte[] buffer;
            using (MemoryStream ms = new MemoryStream())
            {
                // Level9 is the strongest level. Close writes the final compressed block and
                // leaveOpen keeps ms usable, so ToArray must come after Close.
                ZlibStream outputStream = new ZlibStream(ms, CompressionMode.Compress, CompressionLevel.Level9, true);
                CopyStream(inData, outputStream);
                outputStream.Flush();
                outputStream.Close();
                buffer = ms.ToArray();
            }
            return buffer;
        }

        /// <summary>
        /// Decompress (inflate) data directly into a MemoryStream.
        /// </summary>
        public static MemoryStream DecompressToStream(byte[] data)
        {
            MemoryStream buffer = new MemoryStream();
            ZlibStream outputStream = new ZlibStream(buffer, CompressionMode.Decompress, true);
            MemoryStream ms = new MemoryStream(data);
            CopyStream(ms, outputStream);
            // Closing the ZlibStream finishes the inflate; leaveOpen is true, so buffer stays open.
            outputStream.Close();
            // Rewound so reading starts at the first inflated byte; the caller owns and disposes
            // the returned stream.
            buffer.Position = 0;
            return buffer;
        }

        /// <summary>
        /// Decompress (inflate) data directly into a byte array.
        /// </summary>
        public static byte[] DecompressToArray(byte[] data)
        {
            byte[] buffer;
            using (MemoryStream ms = new MemoryStream())
            {
                // Same pipeline as DecompressToStream, but ToArray copies the result out before ms
                // is disposed.
                ZlibStream outputStream = new ZlibStream(ms, CompressionMode.Decompress, true);
                MemoryStream inData = new MemoryStream(data);
                CopyStream(inData, outputStream);
                outputStream.Close();
                ms.Position = 0;
                buffer = ms.ToArray();
            }
            return buffer;
        }
    }
}
