using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// The Logger II pattern files as the logger code reads and writes them: an object written to
    /// XML text in a given encoding (with or without the XML declaration) and an object read back
    /// from the bytes of such a file. The text is written unindented and without namespace
    /// declarations, so an element written alone is the same text as within its file (the
    /// Logger II fingerprint is taken over the pattern written alone).
    /// </summary>
    public static class LoggerXmlExtensions
    {
        public static string Serialise<T>(this T value, Encoding encoding, bool omitXmlDeclaration)
        {
            var serializer = new XmlSerializer(typeof(T));
            var settings = new XmlWriterSettings { Encoding = encoding, OmitXmlDeclaration = omitXmlDeclaration };
            var noNamespaces = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
            using (var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream, settings))
                {
                    serializer.Serialize(writer, value, noNamespaces);
                }
                return encoding.GetString(stream.ToArray()).TrimStart('\uFEFF');
            }
        }

        public static T ToObject<T>(this byte[] data)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var stream = new MemoryStream(data))
            {
                return (T)serializer.Deserialize(stream);
            }
        }
    }
}
