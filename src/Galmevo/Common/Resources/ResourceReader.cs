using System;
using System.IO;
using System.Linq;
using System.Xml.Schema;

namespace Galmevo.Common.Resources
{
    public static class ResourceReader
    {
        /// <summary>
        /// Reads an XML schema embedded in the type's assembly: the resource named
        /// "{type's namespace}.{schemaName}", else the one whose name ends with "." + schemaName.
        /// </summary>
        public static XmlSchema ReadXmlSchema(Type type, string schemaName)
        {
            var asm = type.Assembly;
            string resourceName = type.Namespace + "." + schemaName;
            Stream stream = asm.GetManifestResourceStream(resourceName);
            if (stream == null)
            {
                resourceName = asm.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("." + schemaName) || n == schemaName);
                if (resourceName != null)
                    stream = asm.GetManifestResourceStream(resourceName);
            }
            if (stream == null)
                throw new FileNotFoundException("Schema resource not found: " + schemaName);
            using (stream)
            {
                return XmlSchema.Read(stream, null);
            }
        }
    }
}
