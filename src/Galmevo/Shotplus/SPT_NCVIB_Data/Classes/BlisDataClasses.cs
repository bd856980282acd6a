/*
 * Converts BLIS deck, resource and unit enums to short text codes, packs polygon coordinates into
 * bytes, and reads the BlisData.Xml entry of a zip archive either as deserialized SptNcvibData or
 * as raw XML bytes. The loaders follow one pattern: open the archive, look up the entry by name,
 * return null when it is absent, otherwise extract it into a MemoryStream, rewind it, and
 * deserialize or copy it out. LoadBlisData(byte[]) takes the unzipped XML that LoadBlisDataFromZip
 * returns, so the two can be chained. Error codes are written as "number|name" strings and parsed
 * back by the extension pair below.
 */
using System;
using System.IO;
using System.Text;
using System.IO.Compression;
using System.Xml.Serialization;
using Ionic.Zip;
using ZipFile = Ionic.Zip.ZipFile;
using System.Linq;

namespace Galmevo.Shotplus.SPT_NCVIB_Data.Classes
{
    public static class BlisDataHelpers
    {
        public static BlisCoordinates FromXYZ(double x, double y, double z)
        {
            return new BlisCoordinates { X = x, Y = y, Z = z };
        }

        /// <summary>
        /// Stemming has no case of its own, so it and any value outside the listed ones fall to the
        /// default "ST".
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
        /// Stemming and any unlisted value map to "ST".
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
        /// Weight is the default, so an undefined unit value also comes out as "W".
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
        /// Writes each coordinate as three 8-byte doubles in X, Y, Z order with no header or count,
        /// so a 4-point polygon gives 96 bytes and a reader divides the length by 24 to get the
        /// point count; a null polygon gives an empty array.
        /// </summary>
        public static byte[] BlisPolygonToStream(BlisPolygon poly)
        {
            if (poly == null)
            {
                return new byte[] { };
            }
            using (var ms = new MemoryStream())
            {
                using (var b = new BinaryWriter(ms))
                {
                    foreach (var coord in poly.Coordinate)
                    {
                        b.Write(coord.X);
                        b.Write(coord.Y);
                        b.Write(coord.Z);
                    }
                    ms.Position = 0;
                    var bytes = new byte[ms.Length];
                    ms.ToArray().CopyTo(bytes, 0);
                    return bytes;
                }
            }
        }

		/// <summary>
		/// Returns null only for a missing BlisData.Xml entry; XML that does not match SptNcvibData
		/// makes XmlSerializer throw InvalidOperationException.
		/// </summary>
		public static SptNcvibData LoadBlisData(string filename)
        {
            using (ZipFile zip = new ZipFile(filename))
            {
                var zipEntry = zip["BlisData.Xml"];

				if (zipEntry == null)
				{
					return null;
				}

                using (var ms = new MemoryStream())
                {
                    zipEntry.Extract(ms);
                    // Extraction leaves the position at the end of the data, so without this
                    // rewind the deserializer would find nothing to read.
                    ms.Position = 0;
                    var streamReader = new StreamReader(ms, Encoding.UTF8);

                    XmlSerializer xs = new XmlSerializer(typeof(SptNcvibData));
                    return (SptNcvibData)xs.Deserialize(streamReader);
                }
            }
        }

		/// <summary>
		/// Same steps as the filename overload, but the archive is read from a stream the caller
		/// supplies.
		/// </summary>
		public static SptNcvibData LoadBlisData(System.IO.Stream stream)
		{
			using (ZipFile zip = Ionic.Zip.ZipFile.Read(stream))
			{
				var zipEntry = zip["BlisData.Xml"];

				if (zipEntry == null)
				{
					return null;
				}

				using (var ms = new MemoryStream())
				{
					zipEntry.Extract(ms);
					ms.Position = 0;
					var streamReader = new StreamReader(ms, Encoding.UTF8);

					XmlSerializer xs = new XmlSerializer(typeof(SptNcvibData));
					return (SptNcvibData)xs.Deserialize(streamReader);
				}
			}
		}

		/// <summary>
		/// Returns the uncompressed XML bytes rather than an object, so callers can store them or
		/// pass them to LoadBlisData(byte[]).
		/// </summary>
		public static byte[] LoadBlisDataFromZip(byte[] bytes)
        {
            using (var msInput = new MemoryStream(bytes))
            {
                using (ZipFile zip = Ionic.Zip.ZipFile.Read(msInput))
                {
                    var zipEntry = zip["BlisData.Xml"];

                    if (zipEntry == null)
                    {
                        return null;
                    }

                    using (var msOutput = new MemoryStream())
                    {
                        zipEntry.Extract(msOutput);
                        msOutput.Position = 0;

                        return msOutput.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Same as LoadBlisDataFromZip but for the Blis3D.Xml entry.
        /// </summary>
        public static byte[] LoadBlis3DDataFromZip(byte[] bytes)
        {
            using (var msInput = new MemoryStream(bytes))
            {
                using (ZipFile zip = Ionic.Zip.ZipFile.Read(msInput))
                {
                    var zipEntry = zip["Blis3D.Xml"];

                    if (zipEntry == null)
                    {
                        return null;
                    }

                    using (var msOutput = new MemoryStream())
                    {
                        zipEntry.Extract(msOutput);
                        msOutput.Position = 0;

                        return msOutput.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Expects plain XML bytes, not a zip archive.
        /// </summary>
        public static SptNcvibData LoadBlisData(byte[] bytes)
		{
			using (var ms = new MemoryStream(bytes))
			{
				StreamReader streamReader = new StreamReader(ms, Encoding.UTF8);
				XmlSerializer xs = new XmlSerializer(typeof(SptNcvibData));
				return (SptNcvibData)xs.Deserialize(streamReader);
			}
        }

		/// <summary>
		/// The returned stream is rewound and left open, so the caller owns it and must dispose it;
		/// it stays readable after the archive closes because the entry was copied in full.
		/// </summary>
		public static MemoryStream LoadBlastDataStream(string filename)
        {
            using (ZipFile zip = new ZipFile(filename))
            {
                var zipEntry = zip["BlisData.Xml"];

				if (zipEntry == null)
				{
					return null;
				}

                var ms = new MemoryStream();
                zipEntry.Extract(ms);
                ms.Position = 0;
                return ms;
            }
        }

        /// <summary>
        /// Produces gzip data for the string's UTF-8 bytes, not a zip archive.
        /// </summary>
        public static byte[] Zip(string str)
        {
            using (var msInput = new MemoryStream(Encoding.UTF8.GetBytes(str)))
            {
                using (var msOutput = new MemoryStream())
                {
                    // The GZipStream must be disposed before ToArray so the final compressed block
                    // and the gzip footer get written; ToArray still works after the inner stream
                    // is closed.
                    using (var gs = new GZipStream(msOutput, CompressionMode.Compress))
                    {
                        msInput.CopyTo(gs);
                    }

                    return msOutput.ToArray();
                }
            }
        }
    }

    /// <summary>
    /// Data-contract record for a project; ToString puts number before name, so number "12" and
    /// name "North" give "12 - North".
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class NcvibProjectClass
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int id { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string name { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string number { get; set; }

        public override string ToString()
        {
            return string.Format("{0} - {1}", number, name);
        }
    }

    public static class SptNcvibErrorCodeExtension
    {
        /// <summary>
        /// Writes the numeric value, a bar and the enum name, so ProjectNotFound becomes
        /// "2|ProjectNotFound".
        /// </summary>
        public static string GetMessage(this SptNcvibErrorCode code)
        {
            return (((int)code).ToString() + "|" + code.ToString());
        }

        public static SptNcvibErrorCode GetSptNcvibErrorCode(this string message)
        {
            int code;
            // Only the text before the first bar is parsed, so "2|anything" and a bare "2" both
            // give ProjectNotFound; the name after the bar is never checked.
            if (Int32.TryParse(message.Split('|')[0], out code))
            {
                // A number that parses but is not declared, such as 5, throws instead of being
                // cast to an undefined value.
                if (!Enum.IsDefined(typeof(SptNcvibErrorCode), code))
                {
                    throw new ArgumentException(code + " is not a defined value for enum type " + typeof(SptNcvibErrorCode).FullName);
                }
                return (SptNcvibErrorCode)code;
            }
            else
            {
                throw new ArgumentException(string.Format("message {0} was not in the right format 'int|mesage'", message));
            }
        }
    }

    /// <summary>
    /// GetMessage writes these numbers and GetSptNcvibErrorCode reads them back, so renumbering a
    /// member changes how messages already written are parsed.
    /// </summary>
    public enum SptNcvibErrorCode
    {
        OK = 0,
        AuthenticationError = 1,
        ProjectNotFound = 2,
        AuthenticationErrorTokenNotFound = 3,
        AuthenticationErrorUserNotFound = 4,
        UnspecifiedError = 7,
    }
}
