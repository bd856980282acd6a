/*
 * Reads and writes .lgf files: a zip archive whose entry named "blast" holds either plain JSON or
 * Base64 text from WebGenCrypto. Each reader copies that entry into memory, treats it as encrypted
 * when its first byte is not '{' (Base64 text never starts with '{'), decrypts if needed, then
 * returns the DTO, the JSON, the "pattern" object text or its fingerprint. Writers serialize a
 * WirelessDto with JsonConvertEx and store it as the single entry.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Newtonsoft.Json;

namespace Galmevo.SPCommon.WebGen
{
	public static class WebGenFileInterface
	{
		/// <summary>
		/// Every reader looks for an entry with exactly this full name; an archive without it
		/// yields null results.
		/// </summary>
		private static readonly string innerFileName = "blast";
		public static string outerExtension = ".lgf";

		public static WirelessDto ReadFile(string outerFile, out bool encrypted, out bool goodFingerprint)
		{
			using (FileStream reader = new FileStream(outerFile, FileMode.Open))
			{
				return ReadStream(reader, out encrypted, out goodFingerprint);
			}
		}

		/// <summary>
		/// goodFingerprint is true only when WebGenCrc32.calculateCrc32Ccitt over the extracted
		/// pattern text equals the Fingerprint stored in the JSON. The zip is opened with
		/// leaveOpen, so the caller's stream stays open.
		/// </summary>
		public static WirelessDto ReadStream(Stream stream, out bool encrypted, out bool goodFingerprint)
		{
			using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Read, true))
			{
				ZipArchiveEntry innerZipFile = zip.Entries.FirstOrDefault(x => x.FullName == innerFileName);
				if (innerZipFile != null)
				{
					using (MemoryStream copier = new MemoryStream())
					{
						// extract entire blast entry into memorystream
						innerZipFile.Open().CopyTo(copier);

						// the LGF file is encrypted if the first byte is not '{'
						encrypted = copier.GetBuffer()[0] != '{';

						// position the stream back to the start so that we can read it
						copier.Position = 0;

						// if encrypted then need to decrypt it first
						Stream decryptedStream = encrypted ? WebGenCrypto.Decrypt(copier) : copier;
						// Decrypt returns a new stream and copier is already at 0, so this rewind
						// makes both branches start reading from the beginning.
						decryptedStream.Position = 0;
						using (StreamReader streamReader = new StreamReader(decryptedStream))
						{
							string json = streamReader.ReadToEnd();
							string patternString = GetPatternString(json);
							string calculatedFingerprint = WebGenCrc32.calculateCrc32Ccitt(patternString);

							WirelessDto blast = JsonConvert.DeserializeObject<WirelessDto>(json);
							// The checksum covers only the pattern substring, exactly as it
							// appears in the JSON text, not the whole document.
							goodFingerprint = calculatedFingerprint == blast.Fingerprint;

							return blast;
						}
					}
				}
			}

            // Reached only when the archive has no "blast" entry.
            encrypted = false;
            goodFingerprint = false;
            return null;
        }

        public static void ReadFileContents(string outerFile, out bool encrypted, out string pattern, out string fingerprint)
        {
            using (FileStream reader = new FileStream(outerFile, FileMode.Open))
            {
                ReadStreamContents(reader, out encrypted, out pattern, out fingerprint);
            }
        }

        /// <summary>
        /// Same extraction as ReadStream, but it returns the raw pattern text and the stored
        /// fingerprint without comparing them.
        /// </summary>
        public static void ReadStreamContents(Stream stream, out bool encrypted, out string pattern, out string fingerprint)
        {
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Read, true))
            {
                ZipArchiveEntry innerZipFile = zip.Entries.FirstOrDefault(x => x.FullName == innerFileName);
                if (innerZipFile != null)
                {
                    using (MemoryStream copier = new MemoryStream())
                    {
                        // extract entire blast entry into memorystream
                        innerZipFile.Open().CopyTo(copier);

                        // the LGF file is encrypted if the first byte is not '{'
                        encrypted = copier.GetBuffer()[0] != '{';

                        // position the stream back to the start so that we can read it
                        copier.Position = 0;

                        // if encrypted then need to decrypt it first
                        Stream decryptedStream = encrypted ? WebGenCrypto.Decrypt(copier) : copier;
                        decryptedStream.Position = 0;
                        using (StreamReader streamReader = new StreamReader(decryptedStream))
                        {
                            string json = streamReader.ReadToEnd();
                            pattern = GetPatternString(json);

                            WirelessDto blast = JsonConvert.DeserializeObject<WirelessDto>(json);
                            fingerprint = blast.Fingerprint;
                            return;
                        }
                    }
                }
            }

            encrypted = false;
            pattern = null;
            fingerprint = null;
        }

        public static string ReadPatternString(string filename)
        {
            using (FileStream reader = new FileStream(filename, FileMode.Open))
            {
                return ReadPatternString(reader);
            }
        }
        private static string ReadPatternString(Stream stream)
        {
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Read, true))
            {
                ZipArchiveEntry innerZipFile = zip.Entries.FirstOrDefault(x => x.FullName == innerFileName);
                if (innerZipFile != null)
                {
                    using (MemoryStream copier = new MemoryStream())
                    {
                        // extract entire blast entry into memorystream
                        innerZipFile.Open().CopyTo(copier);

                        // the LGF file is encrypted if the first byte is not '{'
                        bool encrypted = copier.GetBuffer()[0] != '{';

                        // position the stream back to the start so that we can read it
                        copier.Position = 0;

                        // if encrypted then need to decrypt it first
                        Stream decryptedStream = encrypted ? WebGenCrypto.Decrypt(copier) : copier;
                        decryptedStream.Position = 0;
                        using (StreamReader streamReader = new StreamReader(decryptedStream))
                        {
                            string json = streamReader.ReadToEnd();
                            return GetPatternString(json);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first balanced {...} block that starts after the first occurrence of
        /// "pattern". For {"pattern":{"a":{"b":1}},"x":2} the depth goes 1, 2, 1, 0 and the result
        /// is {"a":{"b":1}}.
        /// </summary>
        public static string GetPatternString(string s)
        {
            int start = s.IndexOf("pattern");
            start = s.IndexOf('{', start);

            int end = -1;
            int count = 0;
            int firstPos = -1;

            // count is the brace depth; end always holds the most recent '}', which is the
            // matching brace once the depth returns to 0.
            do
            {
                if (s[start] == '{')
                {
                    if (firstPos == -1)
                        firstPos = start;
                    count++;
                }
                else if (s[start] == '}')
                {
                    count--;
                    end = start;
                }

                start++;
            } while (count != 0 && start < s.Length);

            // The scan reached the end of the string, so null is returned instead of a partial
            // block.
            if (start >= s.Length)
                return null;

            return s.Substring(firstPos, end - firstPos + 1);
        }

        public static string ReadFileJson(string outerFile, out bool encrypted)
		{
			using (FileStream reader = new FileStream(outerFile, FileMode.Open))
			{
				return ReadStreamJson(reader, out encrypted);
			}
		}

		public static string ReadStreamJson(Stream stream, out bool encrypted)
		{
			using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Read, true))
			{
				ZipArchiveEntry innerZipFile = zip.Entries.FirstOrDefault(x => x.FullName == innerFileName);
				if (innerZipFile != null)
				{
					using (MemoryStream copier = new MemoryStream())
					{
						// extract entire blast entry into memorystream
						innerZipFile.Open().CopyTo(copier);

						// the LGF file is encrypted if the first byte is not '{'
						encrypted = copier.GetBuffer()[0] != '{';

						// position the stream back to the start so that we can read it
						copier.Position = 0;

						// if encrypted then need to decrypt it first
						Stream decryptedStream = encrypted ? WebGenCrypto.Decrypt(copier) : copier;
						decryptedStream.Position = 0;
						using (StreamReader reader = new StreamReader(decryptedStream))
						{
							string json = reader.ReadToEnd();
							return json;
						}
					}
				}
			}

			encrypted = false;

			return null;
		}

		/// <summary>
		/// FileMode.Create replaces any existing file at this path.
		/// </summary>
		public static void WriteFile(string outerFile, WirelessDto wirelessDto, bool encrypt)
		{
			using (FileStream blastWriter = new FileStream(outerFile, FileMode.Create))
			{
				WriteStream(blastWriter, wirelessDto, encrypt);
			}
		}

		public static void WriteStream(Stream stream, WirelessDto wirelessDto, bool encrypt)
		{
			WriteStream(stream, JsonConvertEx.SerializeObject(wirelessDto), encrypt);
		}

        private static void WriteStream(Stream stream, string wirelessDtoJson, bool encrypt)
        {
            // Clearing and rewinding means no bytes of earlier content survive after the new
            // archive, so the stream must support seeking and setting its length.
            stream.SetLength(0);
            stream.Position = 0;

            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                ZipArchiveEntry zipInnerFile = zip.CreateEntry(innerFileName);
                // StreamWriter writes UTF-8 without a byte-order mark, so unencrypted JSON begins
                // with '{', which is what the readers test for.
                using (StreamWriter streamWriter = new StreamWriter(zipInnerFile.Open()))
                {
                    if (encrypt)
                    {
                        streamWriter.Write(WebGenCrypto.Encrypt(wirelessDtoJson));
                    }
                    else
                    {
                        streamWriter.Write(wirelessDtoJson);
                    }
                }
            }
        }
    }
}
