/*
 * Reads and writes files that are ZIP archives holding one entry, named by innerFileName, whose
 * content is the XML of a rootIkonDigital, stored either as plain text or as Base64 ciphertext
 * from IkonDigitalCrypto. Each read path opens the archive without closing the caller's stream and
 * copies the entry into memory. It treats the entry as encrypted unless its first byte is '<',
 * decrypts when needed, and then returns the raw XML, the brace-delimited pattern text or the
 * deserialized object. ReadStream also compares a CRC of the pattern text with the stored
 * Fingerprint value. Writers truncate the target and write a fresh archive, encrypting on request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Galmevo.CommonDesign.Classes;
using System.Xml.Serialization;

namespace Galmevo.SPCommon.IkonDigital
{
    /// <summary>
    ///     This class file in Ikon Digital files
    /// </summary>
    public static class IkonDigitalFileInterface
    {
        /// <summary>
        /// Matched against an entry's FullName exactly, so an entry with this name inside a folder
        /// of the archive isn't found.
        /// </summary>
        private static readonly string innerFileName = "IkonDigitalData.xml";
        public static string outerExtension = ".ikd";
        public static string FileFilter = "*.ikd";

        #region IMPORT

        /// <summary>
        /// FileMode.Open throws if the file doesn't exist, and the file is closed once ReadStream
        /// returns.
        /// </summary>
        public static rootIkonDigital ReadFile(string outerFile, out bool encrypted, out bool goodFingerprint)
        {
            using (var fileStream = new FileStream(outerFile, FileMode.Open))
            {
                return ReadStream(fileStream, out encrypted, out goodFingerprint);
            }
        }
        public static rootIkonDigital ReadStream(Stream stream, out bool encrypted, out bool goodFingerprint)
        {
            // leaveOpen is true, so disposing the archive leaves the caller's stream open.
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Read, true))
            {
                var entry = zip.Entries.FirstOrDefault(x => x.FullName == innerFileName);
                if (entry != null)
                {
                    using (var contentsStream = new MemoryStream())
                    {
                        entry.Open().CopyTo(contentsStream);
                        // Plain XML starts with '<', while Base64 ciphertext never contains that
                        // character, so the first byte tells the two forms apart.
                        encrypted = (contentsStream.GetBuffer()[0] != '<');

                        // CopyTo left the position at the end, and both Decrypt and the reader
                        // below read from the current position.
                        contentsStream.Position = 0;

                        // Decrypt reads contentsStream to its end and closes it, then returns a
                        // new stream holding the decrypted XML text.
                        var decryptedStream = encrypted ? IkonDigitalCrypto.Decrypt(contentsStream) : contentsStream;
                        decryptedStream.Position = 0;

                        string decryptedString;
                        string fingerprint;
                        using (var sr = new StreamReader(decryptedStream))
                        {
                            decryptedString = sr.ReadToEnd();
                            var patternString = GetPatternString(decryptedString);
                            // The expected fingerprint is computed from the pattern text alone, so
                            // changes elsewhere in the XML don't affect it.
                            fingerprint = IkonDigitalCrc32.calculateCrc32Ccitt(patternString);
                        }

                        // The decrypted stream has already been read to its end, so the object is
                        // deserialized from the saved string.
                        using (var tr = new StringReader(decryptedString))
                        {
                            var data = GetImportBytes(tr);
                            // The values are compared as strings, so the stored value must match
                            // the computed text exactly.
                            goodFingerprint = (fingerprint == data.Fingerprint.Value);
                            return data;
                        }
                    }
                }
            }

            // Reached only when the archive has no matching entry.
            encrypted = false;
            goodFingerprint = false;
            return null;
        }

        public static void ReadFileContents(string outerFile, out bool encrypted, out string pattern, out string fingerprint)
        {
            using (var fileStream = new FileStream(outerFile, FileMode.Open))
            {
                ReadStreamContents(fileStream, out encrypted, out pattern, out fingerprint);
            }
        }

        /// <summary>
        /// Unpacks the archive like ReadStream but returns the pattern text and the stored
        /// fingerprint without comparing them. Both stay null when the entry is missing.
        /// </summary>
        public static void ReadStreamContents(Stream stream, out bool encrypted, out string pattern, out string fingerprint)
        {
            pattern = null;
            fingerprint = null;

            using (var zip = new ZipArchive(stream, ZipArchiveMode.Read, true))
            {
                var entry = zip.Entries.FirstOrDefault(x => x.FullName == innerFileName);
                if (entry != null)
                {
                    using (var contentsStream = new MemoryStream())
                    {
                        entry.Open().CopyTo(contentsStream);
                        encrypted = (contentsStream.GetBuffer()[0] != '<');

                        contentsStream.Position = 0;

                        var decryptedStream = encrypted ? IkonDigitalCrypto.Decrypt(contentsStream) : contentsStream;
                        decryptedStream.Position = 0;

                        using (var sr = new StreamReader(decryptedStream))
                        {
                            //Read everything in as text
                            var allText = sr.ReadToEnd();

                            pattern = GetPatternString(allText);

                            //Read all the text as an object
                            using (var tr = new StringReader(allText))
                            {
                                var data = GetImportBytes(tr);
                                fingerprint = data.Fingerprint.Value;
                                return;
                            }
                        }
                    }
                }
            }

            encrypted = false;
        }

        /// <summary>
        /// Both overloads use the given namespace as the default for elements that declare none.
        /// This overload reads bytes and lets the serializer detect their encoding, while the
        /// TextReader overload reads text that is already decoded.
        /// </summary>
        private static rootIkonDigital GetImportBytes(Stream source)
        {
            var deserializer = new XmlSerializer(typeof(rootIkonDigital), "http://www.vendor.example/namespaces/ikon");
            var result = (rootIkonDigital)deserializer.Deserialize(source);

            return result;
        }
        private static rootIkonDigital GetImportBytes(TextReader reader)
        {
            var deserializer = new XmlSerializer(typeof(rootIkonDigital), "http://www.vendor.example/namespaces/ikon");
            var result = (rootIkonDigital)deserializer.Deserialize(reader);

            return result;
        }

        public static string ReadPatternString(string filename)
        {
            using (var fileStream = new FileStream(filename, FileMode.Open))
            {
                return ReadPatternString(fileStream);
            }
        }

        /// <summary>
        /// Unpacks the archive the same way as ReadStream but returns only the pattern text.
        /// Returns null when the entry is missing or GetPatternString finds no balanced braces.
        /// </summary>
        private static string ReadPatternString(Stream stream)
        {
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Read, true))
            {
                var entry = zip.Entries.FirstOrDefault(x => x.FullName == innerFileName);
                if (entry != null)
                {
                    using (var ms = new MemoryStream())
                    {
                        entry.Open().CopyTo(ms);
                        var encrypted = (ms.GetBuffer()[0] != '<');
                        ms.Position = 0;

                        var decryptedStream = encrypted ? IkonDigitalCrypto.Decrypt(ms) : ms;
                        decryptedStream.Position = 0;
                        using (var sr = new StreamReader(decryptedStream))
                        {
                            var s = sr.ReadToEnd();

                            return GetPatternString(s);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the text from the first '{' after the first "pattern" through its matching '}',
        /// counting nested braces. Example: for pattern="{a{b}c}x" the scan starts at the '{' at
        /// index 9 and the count goes 1, 2, 1, 0. The scan stops with end at index 15, and the
        /// result is {a{b}c}, of length 15 - 9 + 1 = 7. s must contain "pattern" and a '{' after
        /// it, or the index lookups throw.
        /// </summary>
        public static string GetPatternString(string s)
        {
            int holesbeg = s.IndexOf("pattern");
            int start = s.IndexOf('{', holesbeg);
            int end = -1;

            int totalopen = 0;
            int startpoint = -1;
            do
            {
                if (s[start] == '{')
                {
                    if (startpoint == -1)
                    {
                        startpoint = start; //1st occurrence
                    }
                    totalopen++; // inc on opening '{'
                }
                else if (s[start] == '}')
                {
                    totalopen--;
                    // end records the latest '}', which is the matching one once the count reaches
                    // zero.
                    end = start;
                }

                start++;
            } while (totalopen != 0 && start < s.Length);

            // Null when the scan reached the end of s: either the braces never balanced, or the
            // matching '}' is the last character.
            if (start >= s.Length) return null;

            // substring length includes the closing '}' char.
            return s.Substring(startpoint, end - startpoint + 1);
        }

        public static string ReadFileXml(string outerFile, out bool encrypted)
        {
            using (var fileStream = new FileStream(outerFile, FileMode.Open))
            {
                return ReadStreamXml(fileStream, out encrypted);
            }
        }

        /// <summary>
        /// Returns the decrypted XML text without parsing it or checking the fingerprint; returns
        /// null and false when the entry is missing.
        /// </summary>
        public static string ReadStreamXml(Stream stream, out bool encrypted)
        {
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Read, true))
            {
                var entry = zip.Entries.FirstOrDefault(x => x.FullName == innerFileName);
                if (entry != null)
                {
                    using (var contentsStream = new MemoryStream())
                    {
                        entry.Open().CopyTo(contentsStream);
                        encrypted = (contentsStream.GetBuffer()[0] != '<');

                        contentsStream.Position = 0;

                        var decryptedStream = encrypted ? IkonDigitalCrypto.Decrypt(contentsStream) : contentsStream;
                        decryptedStream.Position = 0;
                        using (var sr = new StreamReader(decryptedStream))
                        {
                            return sr.ReadToEnd();
                        }
                    }
                }
            }

            encrypted = false;
            return null;
        }
        #endregion

        #region export

        public static void WriteFile(string outerFile, rootIkonDigital ikonDigitalDto, bool encrypt)
        {
            using (var fileStream = new FileStream(outerFile, FileMode.Create))
            {
                WriteStream(fileStream, ikonDigitalDto, encrypt);
            }
        }
        public static void WriteStream(Stream stream, rootIkonDigital ikonDigitalDto, bool encrypt)
        {
            var xml = ToXml(ikonDigitalDto);
            WriteStream(stream, xml, encrypt);
        }

        /// <summary>
        /// Serializing into a StringWriter makes the XML declaration name utf-16. The readers above
        /// deserialize from a StringReader, where the declared encoding doesn't change how the text
        /// is parsed.
        /// </summary>
        private static string ToXml(rootIkonDigital data)
        {
            using (var sw = new StringWriter())
            {
                var serializer = new XmlSerializer(data.GetType(), "http://www.vendor.example/namespaces/ikon");
                serializer.Serialize(sw, data);
                return sw.ToString();
            }
        }

        /// <summary>
        /// Clearing the stream first means the new archive isn't written over leftover bytes, so
        /// the stream must be seekable and writable.
        /// </summary>
        private static void WriteStream(Stream stream, string ikonDigitalDtoXml, bool encrypt)
        {
            stream.SetLength(0);
            stream.Position = 0;
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                var innerFile = zip.CreateEntry(innerFileName);

                // Disposing the writer closes the entry stream before the archive is disposed, and
                // disposing the archive then writes its directory.
                using (var sw = new StreamWriter(innerFile.Open()))
                {
                    if (encrypt)
                    {
                        // encrypted
                        sw.Write(IkonDigitalCrypto.Encrypt(ikonDigitalDtoXml));
                    }
                    else
                    {
                        // not encrypted
                        sw.Write(ikonDigitalDtoXml);
                    }
                }
            }
        }

        /// <summary>
        /// Serializes the data returned by leadin.GetIkonDigitalData() straight into a new archive
        /// in memory, never encrypted.
        /// </summary>
        public static byte[] GetExportBytes(SPEBSLeadin leadin)
        {
            using (var ms = new MemoryStream())
            {
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create))
                {
                    using (var tempSerializeStream = new MemoryStream())
                    {
                        var data = leadin.GetIkonDigitalData();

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
                // Runs after the archive is disposed, so its directory is included; ToArray still
                // works on the MemoryStream that the archive has closed.
                return ms.ToArray();
            }
        }

        #endregion
    }
}
