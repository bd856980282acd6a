/*
 * Reads and writes blast data as a ZIP archive whose entry, named by innerFileName, holds the XML
 * of an IkonDigitalBlastData. Unlike IkonDigitalFileInterface, the read path deserializes the
 * entry directly, with no encryption test, decryption or fingerprint check. The export paths build
 * the data from an SPBlast through SPIkonDigitalInterface.GetData and write it unencrypted to a
 * file, a string or a byte array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Serialization;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.IkonDigitalData;

namespace Galmevo.SPCommon.IkonDigital
{
    /// <summary>
    /// This class file in Ikon Digital files
    /// </summary>
    public static class SPIkonDigitalFileInterface
    {
        /// <summary>
        /// Public and writable, and used by both reading and writing, so changing it changes which
        /// entry every call looks for and creates.
        /// </summary>
        public static string innerFileName = "IkonDigitalData.xml";

        #region IMPORT

        public static IkonDigitalBlastData ReadFile(string outerFile)
        {
            using (var fileStream = new FileStream(outerFile, FileMode.Open))
            {
                return ReadStream(fileStream);
            }
        }

        /// <summary>
        /// ReadStream closes this stream when its archive is disposed, and the using block's second
        /// dispose has no effect.
        /// </summary>
        public static IkonDigitalBlastData ReadByteArray(byte[] source)
        {
            using (var stream = new MemoryStream(source))
            {
                stream.Position = 0;
                return ReadStream(stream);
            }
        }

        public static IkonDigitalBlastData ReadStream(Stream stream)
        {
            // leaveOpen is false here, so disposing the archive also closes the caller's stream,
            // unlike in IkonDigitalFileInterface.
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Read, false))
            {
                var entry = zip.GetEntry(innerFileName);
                if (entry != null)
                {
                    // The entry must hold plain XML, because Base64 ciphertext written with
                    // encryption on would fail to deserialize. Deserializing finishes before the
                    // archive is disposed.
                    return GetImportBytes(entry.Open());
                }
            }
            return null;
        }

        private static IkonDigitalBlastData GetImportBytes(Stream source)
        {
            var deserializer = new XmlSerializer(typeof(IkonDigitalBlastData), "http://www.vendor.example/namespaces/ikon");
            var result = (IkonDigitalBlastData)deserializer.Deserialize(source);
            return result;
        }


        #endregion

        #region export

        /// <summary>
        /// Always writes unencrypted, so contents is stored in the entry exactly as given.
        /// </summary>
        public static void WriteFile(string outerFile, string contents)
        {
            using (var fileStream = new FileStream(outerFile, FileMode.Create))
            {
                WriteStream(fileStream, contents, false);
            }
        }

        /// <summary>
        /// Truncates the stream before creating the archive so that no old bytes remain after it.
        /// The archive leaves the stream open for the caller to close.
        /// </summary>
        private static void WriteStream(Stream stream, string contents, bool encrypt = false)
        {
            stream.SetLength(0);
            stream.Position = 0;
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                var innerFile = zip.CreateEntry(innerFileName);

                using (var sw = new StreamWriter(innerFile.Open()))
                {
                    if (encrypt)
                    {
                        // encrypted
                        sw.Write(IkonDigitalCrypto.Encrypt(contents));
                    }
                    else
                    {
                        // not encrypted
                        sw.Write(contents);
                    }
                }
            }
        }

        /// <summary>
        /// The data is serialized to a memory buffer first and then copied into the entry.
        /// Disposing the archive closes the file stream, and the outer using then disposes it again
        /// without effect.
        /// </summary>
        public static void WriteBlast(SPBlast blast, string filename)
        {
            using (var stream = new FileStream(filename, FileMode.Create))
            {
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
                {
                    using (var tempSerializeStream = new MemoryStream())
                    {
                        var interf = new SPIkonDigitalInterface();
                        var data = interf.GetData(blast);

                        var serializer = new XmlSerializer(data.GetType(), "http://www.vendor.example/namespaces/ikon");
                        serializer.Serialize(tempSerializeStream, data);
                        tempSerializeStream.Position = 0;

                        var innerFile = zip.CreateEntry(innerFileName);
                        using (var innerStream = innerFile.Open())
                        {
                            tempSerializeStream.CopyTo(innerStream);
                        }
                    }
                }
            }
        }


        public static string ToXml(SPBlast blast)
        {
            var interf = new SPIkonDigitalInterface();
            var data = interf.GetData(blast);

            return ToXml(data);
        }

        /// <summary>
        /// Serializing into a StringWriter makes the XML declaration name utf-16.
        /// </summary>
        public static string ToXml(IkonDigitalBlastData data)
        {
            using (var sw = new StringWriter())
            {
                var serializer = new XmlSerializer(data.GetType(), "http://www.vendor.example/namespaces/ikon");
                serializer.Serialize(sw, data);
                return sw.ToString();
            }
        }

        /// <summary>
        /// Produces the same output as WriteBlast but builds it in memory. ToArray runs after the
        /// archive is disposed, so the bytes include its directory.
        /// </summary>
        public static byte[] GetExportBytes(SPBlast blast)
        {
            using (var ms = new MemoryStream())
            {
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create))
                {
                    using (var tempSerializeStream = new MemoryStream())
                    {
                        var interf = new SPIkonDigitalInterface();
                        var data = interf.GetData(blast);

                        var serializer = new XmlSerializer(data.GetType(), "http://www.vendor.example/namespaces/ikon");
                        serializer.Serialize(tempSerializeStream, data);
                        tempSerializeStream.Position = 0;

                        var innerFile = zip.CreateEntry(innerFileName);
                        using (var innerStream = innerFile.Open())
                        {
                            tempSerializeStream.CopyTo(innerStream);
                        }
                    }
                }
                return ms.ToArray();
            }
        }
        #endregion
    }
}
