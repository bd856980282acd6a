// Stand-in for FastReport's Report. It reads the bands and text objects of a .frx template, fills
// "[Source.Field]" and "[Parameter]" expressions from the registered data and parameters (a data
// band repeats once per row of its data source), and previews or prints the resulting lines with
// Windows Forms printing. The report designer is not part of the stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;

namespace FastReport
{
    public class Report
    {
        private static readonly Regex Expression = new Regex(@"\[([^\[\]]+)\]");
        private readonly Dictionary<string, IEnumerable> _data = new Dictionary<string, IEnumerable>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly List<List<string>> _pages = new List<List<string>>();
        private XDocument _template;

        public PrintSettings PrintSettings { get; } = new PrintSettings();

        public string FileName { get; private set; }

        /// <summary>The prepared pages, each a list of text lines.</summary>
        public IList<List<string>> PreparedPages => _pages;

        public void Load(string fileName)
        {
            _template = XDocument.Load(fileName);
            FileName = fileName;
        }

        public void RegisterData(IEnumerable data, string name)
        {
            _data[name] = data;
        }

        public void SetParameterValue(string name, object value)
        {
            _parameters[name] = value;
        }

        public object GetParameterValue(string name)
        {
            return _parameters.TryGetValue(name, out object value) ? value : null;
        }

        public bool Prepare()
        {
            return Prepare(false);
        }

        /// <summary>Lays the loaded template out; with append the pages follow those prepared before.</summary>
        public bool Prepare(bool append)
        {
            if (_template == null)
                throw new InvalidOperationException("No report template has been loaded.");
            if (!append)
                _pages.Clear();

            foreach (XElement page in _template.Descendants().Where(e => e.Name.LocalName == "ReportPage"))
            {
                var lines = new List<string>();
                foreach (XElement band in page.Elements())
                    LayOutBand(band, null, null, lines);
                _pages.Add(lines);
            }
            return true;
        }

        private void LayOutBand(XElement band, string source, object row, List<string> lines)
        {
            string dataSource = (string)band.Attribute("DataSource");
            if (band.Name.LocalName == "DataBand" && dataSource != null)
            {
                if (!_data.TryGetValue(dataSource, out IEnumerable rows))
                    return;
                foreach (object item in rows)
                    LayOutObjects(band, dataSource, item, lines);
            }
            else
            {
                LayOutObjects(band, source, row, lines);
            }
        }

        private void LayOutObjects(XElement band, string source, object row, List<string> lines)
        {
            var texts = new List<string>();
            foreach (XElement child in band.Elements())
            {
                if (child.Name.LocalName == "TextObject")
                    texts.Add(Fill((string)child.Attribute("Text") ?? "", source, row));
                else
                {
                    if (texts.Count > 0)
                    {
                        lines.Add(string.Join("  ", texts));
                        texts.Clear();
                    }
                    LayOutBand(child, source, row, lines);
                }
            }
            if (texts.Count > 0)
                lines.Add(string.Join("  ", texts));
        }

        private string Fill(string text, string source, object row)
        {
            return Expression.Replace(text, m => Convert.ToString(Evaluate(m.Groups[1].Value.Trim(), source, row)));
        }

        private object Evaluate(string expression, string source, object row)
        {
            int dot = expression.IndexOf('.');
            if (dot < 0)
                return GetParameterValue(expression);

            string name = expression.Substring(0, dot);
            string field = expression.Substring(dot + 1);
            object item = row;
            if (!string.Equals(name, source, StringComparison.OrdinalIgnoreCase))
            {
                // Outside its own data band a source shows its first row, as a header does.
                item = _data.TryGetValue(name, out IEnumerable rows) ? rows.Cast<object>().FirstOrDefault() : null;
            }
            return item?.GetType().GetProperty(field)?.GetValue(item, null);
        }

        public void Show()
        {
            Prepare();
            ShowPrepared();
        }

        public void ShowPrepared()
        {
            using (PrintDocument document = CreateDocument())
            using (var dialog = new PrintPreviewDialog { Document = document, Text = FileName ?? "" })
            {
                // Mono's preview has a tool bar whose first button (Print) does nothing itself.
                ToolBar bar = dialog.Controls.OfType<ToolBar>().FirstOrDefault();
                if (bar != null) bar.ButtonClick += (s, e) => { if (e.Button == bar.Buttons[0]) PrintPrepared(); };
                dialog.ShowDialog();
            }
        }

        public void Print()
        {
            Prepare();
            PrintPrepared();
        }

        public void PrintPrepared()
        {
            using (PrintDocument document = CreateDocument())
            {
                if (PrintSettings.ShowDialog)
                {
                    using (var dialog = new PrintDialog { Document = document })
                    {
                        if (dialog.ShowDialog() != DialogResult.OK)
                            return;
                    }
                    PrintSettings.Printer = document.PrinterSettings.PrinterName;
                    PrintSettings.Copies = document.PrinterSettings.Copies;
                }
                else
                {
                    if (!string.IsNullOrEmpty(PrintSettings.Printer))
                        document.PrinterSettings.PrinterName = PrintSettings.Printer;
                    document.PrinterSettings.Copies = (short)PrintSettings.Copies;
                }
                document.Print();
            }
        }

        public void Design()
        {
            throw new NotSupportedException("The report designer is not part of the FastReport stand-in.");
        }

        /// <summary>Prints the prepared lines top to bottom; a page that overflows goes on to the next sheet.</summary>
        private PrintDocument CreateDocument()
        {
            var document = new PrintDocument { DocumentName = FileName ?? "Report" };
            int page = 0, line = 0;
            document.BeginPrint += (s, e) => { page = 0; line = 0; };
            document.PrintPage += (s, e) =>
            {
                using (var font = new Font(FontFamily.GenericSansSerif, 9f))
                {
                    float y = e.MarginBounds.Top, height = font.GetHeight(e.Graphics);
                    List<string> lines = page < _pages.Count ? _pages[page] : new List<string>();
                    while (line < lines.Count && y + height <= e.MarginBounds.Bottom)
                    {
                        e.Graphics.DrawString(lines[line++], font, Brushes.Black, e.MarginBounds.Left, y);
                        y += height;
                    }
                }
                if (page < _pages.Count && line >= _pages[page].Count)
                {
                    page++;
                    line = 0;
                }
                e.HasMorePages = page < _pages.Count;
            };
            return document;
        }
    }
}
