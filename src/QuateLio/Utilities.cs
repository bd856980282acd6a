using System;
using System.IO;
using System.Text;
using System.Xml;

namespace QuateLio
{
    /// <summary>
    /// Shared helpers of the QuateLio classes: file dialog filters, token reading and the standard
    /// Result/Reason reply of the maker's web services.
    /// </summary>
    public static partial class Utilities
    {
        /// <summary>
        /// Preference node that general QuateLio settings live under.
        /// </summary>
        public const string PREF_NODENAME = "General";

        /// <summary>
        /// The grey of the colour's brightness (0.299 R + 0.587 G + 0.114 B), alpha kept; used
        /// for black-and-white printing.
        /// </summary>
        public static System.Drawing.Color ColorToGray(System.Drawing.Color color)
        {
            int grey = (int)System.Math.Round(0.299 * color.R + 0.587 * color.G + 0.114 * color.B);
            return System.Drawing.Color.FromArgb(color.A, grey, grey, grey);
        }

        /// <summary>
        /// Builds a file dialog filter from description and pattern pairs, e.g.
        /// ("Data files", "*.DAT", "Text files", "*.TXT") gives "Data files (*.DAT)|*.DAT|Text files (*.TXT)|*.TXT".
        /// </summary>
        public static string BuildFilter(params string[] descriptionAndPattern)
        {
            var filter = new StringBuilder();
            for (int i = 0; i + 1 < descriptionAndPattern.Length; i += 2)
            {
                if (filter.Length > 0)
                    filter.Append('|');
                filter.Append(descriptionAndPattern[i]).Append(" (").Append(descriptionAndPattern[i + 1]).Append(")|").Append(descriptionAndPattern[i + 1]);
            }
            return filter.ToString();
        }

        /// <summary>
        /// Index of the first occurrence of c in chars, or -1 when it is not there.
        /// </summary>
        public static int CharArrayIndexOf(char[] chars, char c)
        {
            return Array.IndexOf(chars, c);
        }

        /// <summary>
        /// One entry per description with the pattern at the same place (descriptions[i] with
        /// patterns[i]), followed by an "All files" entry.
        /// </summary>
        public static string BuildFilterAllFiles(string[] descriptions, string[] patterns)
        {
            var parts = new System.Collections.Generic.List<string>();
            for (int i = 0; i < Math.Min(descriptions.Length, patterns.Length); i++)
                parts.Add(descriptions[i] + " (" + patterns[i] + ")|" + patterns[i]);
            parts.Add("All files (*.*)|*.*");
            return string.Join("|", parts);
        }

        /// <summary>
        /// One description over all the patterns given, followed by an "All files" entry.
        /// </summary>
        public static string BuildFilterAllFiles(string description, params string[] patterns)
        {
            string joined = string.Join(";", patterns);
            return description + " (" + joined + ")|" + joined + "|All files (*.*)|*.*";
        }

        /// <summary>
        /// Returns the text before the first separator and removes it, with the separator, from
        /// str. Without a separator the whole rest is returned and str becomes empty.
        /// </summary>
        public static string GetToken(ref string str, char separator)
        {
            int index = str.IndexOf(separator);
            string token;
            if (index < 0)
            {
                token = str;
                str = "";
            }
            else
            {
                token = str.Substring(0, index);
                str = str.Substring(index + 1);
            }
            return token.Trim();
        }

        /// <summary>
        /// Deletes a file if it exists; a failure to delete is ignored.
        /// </summary>
        public static void SafeDeleteFile(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                    File.Delete(fileName);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Drops the characters XML 1.0 does not allow, so a service reply can be loaded.
        /// </summary>
        public static string MakeXMLCompliant(string xmlIn)
        {
            if (xmlIn == null)
                return null;
            var result = new StringBuilder(xmlIn.Length);
            foreach (char c in xmlIn)
            {
                if (XmlConvert.IsXmlChar(c) || char.IsSurrogate(c))
                    result.Append(c);
            }
            return result.ToString();
        }

        public static XmlElement CreateXMLDocument(string xmlIn)
        {
            XmlDocument xmlUnwrap = new XmlDocument();
            xmlUnwrap.XmlResolver = null;
            xmlUnwrap.LoadXml(xmlIn);
            return xmlUnwrap.DocumentElement;
        }

        /// <summary>
        /// Reads the Result code and Reason text of a service reply. False when either is missing.
        /// </summary>
        public static bool GetStandardResponseCodes(XmlElement root, out int result, out string reason)
        {
            result = 1;
            reason = "";

            XmlNode node = root.GetElementsByTagName("Result")[0];
            if (node == null)
                return false;
            result = Convert.ToInt32(node.ChildNodes[0].Value);

            node = root.GetElementsByTagName("Reason")[0];
            if (node == null)
                return false;
            reason = node.ChildNodes.Count == 0 ? "" : node.ChildNodes[0].Value;
            return true;
        }

        /// <summary>
        /// The image encoded as JPEG at the given quality (0-100), in a stream set back to its start.
        /// </summary>
        public static MemoryStream SaveJpeg(System.Drawing.Image image, long quality)
        {
            var jpeg = Array.Find(System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders(),
                c => c.FormatID == System.Drawing.Imaging.ImageFormat.Jpeg.Guid);
            var ms = new MemoryStream();
            using (var ep = new System.Drawing.Imaging.EncoderParameters(1))
            {
                ep.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                image.Save(ms, jpeg, ep);
            }
            ms.Position = 0;
            return ms;
        }

        /// <summary>
        /// A readable axis for values from min to max in about numSteps steps: the step is 1, 2,
        /// 2.5 or 5 times a power of ten, start is min rounded down to a whole step, steps is how
        /// many steps reach max, and decimals how many decimal places the step labels need.
        /// Example: 0.3 to 9.1 in 5 steps gives start 0, step 2, steps 5, decimals 0.
        /// </summary>
        public static void ScaleData(double min, double max, int numSteps, out double start, out double step, out int steps, out int decimals)
        {
            if (max < min)
            {
                double t = min; min = max; max = t;
            }
            if (numSteps < 1)
                numSteps = 1;
            double range = max - min;
            if (range <= 0)
                range = min != 0 ? Math.Abs(min) : 1;
            double rough = range / numSteps;
            int power = (int)Math.Floor(Math.Log10(rough));
            double norm = rough / Math.Pow(10, power);
            double nice = norm <= 1 ? 1 : norm <= 2 ? 2 : norm <= 2.5 ? 2.5 : norm <= 5 ? 5 : 10;
            step = nice * Math.Pow(10, power);
            start = Math.Floor(min / step) * step;
            steps = Math.Max(1, (int)Math.Ceiling((max - start) / step - 1e-9));
            // 2.5 x 10^power needs one decimal place more than the other steps of that power.
            decimals = Math.Max(0, (nice == 2.5 ? 1 : 0) - (nice == 10 ? power + 1 : power));
        }
    }
}
