// Stand-in for FastReport's Res: the locale file that translates the library's own texts.
using System.IO;
using System.Xml.Linq;

namespace FastReport.Utils
{
    public static class Res
    {
        public static XDocument Locale { get; private set; }

        public static void LoadLocale(string fileName)
        {
            Locale = XDocument.Load(fileName);
        }

        /// <summary>The translated text at the given path ("Preview,Print"), or the path itself.</summary>
        public static string Get(string path)
        {
            XElement node = Locale?.Root;
            foreach (string part in path.Split(','))
                node = node?.Element(part);
            return node?.Attribute("Text")?.Value ?? path;
        }
    }
}
