/*
 * Reads INI text line by line and reports what it finds to an IniHandler as events instead of
 * building a document. Each line is tried as a comment, then as a section heading, then as a
 * key/value pair, and lines matching none of these, such as blank lines, are skipped. Handler
 * calls open with DocumentStart and, once input ends, close with DocumentEnd, and every
 * SectionStart is later closed by a SectionEnd.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

namespace Galmevo.Common.IO.INI
{
    public static class IniParser
    {
        /// <summary>
        /// A comment must have ";" in the first column; the text after it is reported without the
        /// ";".
        /// </summary>
        private static readonly Regex Comment = new Regex(@"^\;(.*)$");
        /// <summary>
        /// The whole line must be the heading, so "[a]" gives "a" and "[a] x" matches nothing and
        /// is skipped.
        /// </summary>
        private static readonly Regex Section = new Regex(@"^\[([^\]]*)\]$");
        /// <summary>
        /// The key must not begin with ";", "[" or "=", and ends at the first "=", so the value keeps
        /// any further "=". Key and value keep their surrounding spaces.
        /// </summary>
        private static readonly Regex KeyValuePair = new Regex(@"^([^\;\[=][^=]*)=(.*)$");

        public static void Parse(string filePath, IniHandler handler)
        {
            using (Stream input = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                Parse(input, handler);
            }
        }

        public static void Parse(string filePath, Encoding encoding, IniHandler handler)
        {
            using (Stream input = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                Parse(input, encoding, handler);
            }
        }

        public static void Parse(Stream stream, IniHandler handler)
        {
            // Disposing the StreamReader also disposes the given stream, so the caller's stream is
            // closed on return.
            using (var reader = new StreamReader(stream))
            {
                Parse(reader, handler);
            }
        }

        public static void Parse(Stream stream, Encoding encoding, IniHandler handler)
        {
            using (var reader = new StreamReader(stream, encoding))
            {
                Parse(reader, handler);
            }
        }

        public static void Parse(TextReader reader, IniHandler handler)
        {
            handler.DocumentStart();

            bool insideSection = false;

            string line;
            Match match;
            while ((line = reader.ReadLine()) != null)
            {
                if ((match = Comment.Match(line)).Success)
                {
                    handler.Comment(match.Groups[1].ToString());
                    continue;
                }

                if ((match = Section.Match(line)).Success)
                {
                    // Closes the previous section before opening the next one.
                    if (insideSection)
                    {
                        handler.SectionEnd();
                    }
                    insideSection = true;
                    handler.SectionStart(match.Groups[1].ToString());
                    continue;
                }

                if ((match = KeyValuePair.Match(line)).Success)
                {
                    // Pairs are reported even before the first heading, since insideSection is not
                    // checked here.
                    handler.KeyValuePair(match.Groups[1].ToString(), match.Groups[2].ToString());
                    continue;
                }
            }

            if (insideSection)
            {
                handler.SectionEnd();
            }

            handler.DocumentEnd();
        }
    }
}
