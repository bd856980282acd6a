using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Calnoza.Utils;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// List copies and XML string forms as the design classes call them: deep clones through the
    /// items' Clone, shallow copies of item references, and an object written to (and read back
    /// from) an XML string.
    /// </summary>
    public static class CommonDesignListExtensions
    {
        public static List<T> DeepCloneList<T>(this List<T> list) where T : ICloneable
        {
            return CalnozaUtils.DeepCloneList(list);
        }

        public static void CopyList<T>(this List<T> destination, List<T> source)
        {
            CalnozaUtils.CopyList(destination, source);
        }

        public static string Serialise<T>(this T value)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, value);
                return writer.ToString();
            }
        }

        public static T Deserialise<T>(this string xml)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
