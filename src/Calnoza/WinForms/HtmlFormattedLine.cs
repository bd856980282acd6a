/*
 * Collects lines with an indent level and a bold flag, and renders them as text with simple HTML
 * bold tags, bullets and space indentation, one line per entry in the order added.
 */
using System.Collections.Generic;
using System.Text;

namespace Calnoza.WinForms
{
    public class HtmlFormattedText
    {
        public class HtmlFormattedLine
        {
            /// <summary>
            /// These defaults make the parameterless constructor produce an empty, unindented,
            /// plain line, which renders as a blank line.
            /// </summary>
            public string Text = string.Empty;
            public int IndentLevel = 0;
            public bool IsBold = false;

            public HtmlFormattedLine()
            {
            }

            public HtmlFormattedLine(string text, int indentLevel, bool isBold)
            {
                Text = text;
                IndentLevel = indentLevel;
                IsBold = isBold;
            }
        }

        private readonly List<HtmlFormattedLine> _Lines = new List<HtmlFormattedLine>();

        public HtmlFormattedText()
        {
        }

        public int Count
        {
            get { return _Lines.Count; }
        }

        public void AddLine(string text, int indentLevel, bool isBold)
        {
            _Lines.Add(new HtmlFormattedLine(text, indentLevel, isBold));
        }

        public void AddLines(IEnumerable<string> text, int indentLevel, bool isBold)
        {
            foreach (string s in text)
            {
                _Lines.Add(new HtmlFormattedLine(s, indentLevel, isBold));
            }
        }

        public void AddLine()
        {
            _Lines.Add(new HtmlFormattedLine());
        }

        public void AddLine(HtmlFormattedLine line)
        {
            // Stores the given object itself, so changing it afterwards changes the output.
            _Lines.Add(line);
        }

        /// <summary>
        /// Bold wraps the text first; then any level above 0 adds a bullet, and levels above 1 also
        /// add 4 spaces per extra level. For example, level 3 with bold gives eight spaces followed
        /// by • &lt;b&gt;x&lt;/b&gt;. Level 0 or a negative level leaves the text plain, and each
        /// entry ends with Environment.NewLine.
        /// </summary>
        public string GetFormattedText()
        {
            StringBuilder sb = new StringBuilder();

            foreach (HtmlFormattedLine line in _Lines)
            {
                string text = line.Text;
                if (line.IsBold)
                {
                    text = $"<b>{text}</b>";
                }
                if (line.IndentLevel > 0)
                {
                    text = $"• {text}";
                    if (line.IndentLevel > 1)
                    {
                        text = new string(' ', 4 * (line.IndentLevel - 1)) + text;
                    }
                }
                sb.AppendLine(text);
            }
            return sb.ToString();
        }
    }
}
