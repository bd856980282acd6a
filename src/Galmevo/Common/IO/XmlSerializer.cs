/*
 * Reads and writes objects of type T as XML files through two different serializers. Deserialize
 * and Serialize use DataContractSerializer on a file opened for reading or truncated for writing.
 * The DeserializeAndValidate overloads all funnel into the (Type, schemaName, Stream) form, which
 * obtains an XSD through ResourceReader, builds schema-validating reader settings, and reads with
 * System.Xml.Serialization.XmlSerializer. Input must therefore match that serializer's mapping of
 * T rather than the data contract format.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;
using Galmevo.Common.Resources;

namespace Galmevo.Common.IO
{
    /// <summary>
    /// Allows XML serialization and deserialization on the type T
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public static class XmlSerializer<T>
    {
        /// <summary>
        /// Deserialize an XML file into an object of type T
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static T Deserialize(string file)
        {
            T result;

            using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                result = (T)serializer.ReadObject(stream);
            }

            return result;
        }

        /// <summary>
        /// Serialize an instance of type T to the the XML file specified.  If the file exists, it will be overwritten.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="file"></param>
        public static void Serialize(T instance, string file)
        {
            // FileMode.Create truncates an existing file before WriteObject runs.
            using (FileStream stream = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                serializer.WriteObject(stream, instance);
            }
        }

        #region Validated Deserialisers
        public static T DeserializeAndValidate(string filePath)
        {
            // The file stream is disposed after deserialization; the Stream overloads leave
            // disposal of the stream to the caller.
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return DeserializeAndValidate(stream);
            }
        }

        public static T DeserializeAndValidate(Stream stream)
        {
            Type type = typeof(T);
            // The schema name defaults to the type's short name plus .xsd, e.g. a T named Settings
            // looks up "Settings.xsd".
            string schemaName = string.Format("{0}.xsd", type.Name);
            return DeserializeAndValidate(type, schemaName, stream);
        }

        public static T DeserializeAndValidate(string schemaName, string filePath)
        {
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return DeserializeAndValidate(typeof(T), schemaName, stream);
            }
        }

        public static T DeserializeAndValidate(string schemaName, Stream stream)
        {
            return DeserializeAndValidate(typeof(T), schemaName, stream);
        }

        public static T DeserializeAndValidate(Type type, string schemaName, string filePath)
        {
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return DeserializeAndValidate(type, schemaName, stream);
            }
        }

        /// <summary>
        /// The type argument only selects where the schema is found; the object is always read as
        /// typeof(T).
        /// </summary>
        public static T DeserializeAndValidate(Type type, string schemaName, Stream stream)
        {
            T result = default(T);

            var validatingReaderSettings = ValidatingReaderSettings(ResourceReader.ReadXmlSchema(type, schemaName));
            // Validation errors are raised while Deserialize pulls nodes, because no
            // ValidationEventHandler is attached to the settings.
            using (var xmlReader = XmlReader.Create(stream, validatingReaderSettings))
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                result = (T)serializer.Deserialize(xmlReader);
            }

            return result;
        }

        #endregion

        #region Helper Functions

        static XmlReaderSettings ValidatingReaderSettings(XmlSchema schema)
        {
            var result = new XmlReaderSettings
            {
                ValidationType = ValidationType.Schema
            };
            // ValidationType.Schema with the default flags leaves warnings unreported, so only
            // errors stop reading.
            result.Schemas.Add(schema);
            return result;
        }

        #endregion
    }

}
