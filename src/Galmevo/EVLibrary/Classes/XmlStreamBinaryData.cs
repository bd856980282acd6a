namespace Galmevo.EVLibrary.Classes
{
    using System;
    using System.IO;
    using System.Text;

    // A utility class to convert or strip base 64 encoded data from an Xml input stream.
    public class XmlStreamBinaryData
    {
        // helper method to tidy up received base64 data... String has operating system dependent cr-lf that if present need to be removed.
        private static string FixBase64(string data)
        {
            StringBuilder sb = new StringBuilder(data, data.Length);
            // Line breaks and spaces that the XML wrapping may add are stripped before decoding.
            sb.Replace("\r\n", string.Empty);
            sb.Replace(" ", string.Empty);
            return sb.ToString();
        }

        // reads the base64 encoded binary stream in the Xml data and applies it to the class using the interface.
        public static void ReadFromXml(IBinaryStreamable obj, string text)
        {
            // Text that is not valid base64 throws a FormatException here, before ReadBinary runs.
            byte[] decodedByte = Convert.FromBase64String(FixBase64(text));

            using (MemoryStream ms = new MemoryStream(decodedByte))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    obj.ReadBinary(br);
                }
            }
        }

        // Creates a base64 encoded binary stream from the data instance for writing an Xml object
        public static string WriteToXml(IBinaryStreamable data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    data.WriteBinary(bw);
                    // The bytes are taken inside the using blocks, before the writer and stream
                    // are disposed.
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }
    }
}
