/*
 * Builds a Word 2003 XML (WordprocessingML) document in memory and saves it to a file. An
 * XmlWriter streams elements into a MemoryStream. Each public Write method emits one paragraph,
 * table or footer at the writer's current position, so the XML nesting depends on call order. The
 * sequence is the constructor, then BeginFile (root, properties, fonts, styles, and an open body),
 * then any content writes, then WriteFooter for the section properties. EndFile then closes body
 * and root, reparses the buffer, adds the mso-application instruction and saves. WordStyle,
 * TabStyle and TableText are plain data holders passed into these calls.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace Calnoza.Utils
{
    /// <summary>
    /// One instance produces one file: it owns a single writer and buffer, and EndFile closes the
    /// root element.
    /// </summary>
    public class WordExporter
    {
        /// <summary>
        /// Writes into ms, and every write method appends through this one writer. An element
        /// opened in one call stays open until a matching WriteEndElement, possibly in a later
        /// call.
        /// </summary>
        XmlWriter writer;
        /// <summary>
        /// Output path from the constructor; nothing is written there until EndFile calls doc.Save.
        /// </summary>
        String _Filename = "";

        /// <summary>
        /// Holds the whole document as the writer produces it; EndFile rewinds and parses it.
        /// </summary>
        MemoryStream ms = new MemoryStream();
        /// <summary>
        /// Used only in EndFile, to insert a processing instruction before saving.
        /// </summary>
        XmlDocument doc = new XmlDocument();

        public WordExporter(String aFilename)
        {
            _Filename = aFilename;

            // Four-space indentation for the buffered XML; the writer is bound to ms, so no file
            // is opened here.
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;
            xmlSettings.IndentChars = ("    ");

            writer = XmlWriter.Create(ms, xmlSettings);

        }

        public void BeginFile(String title, String subject, String author)
        {
            // The root w:wordDocument fixes the w prefix. The xmlns attributes below declare the
            // other prefixes, so later calls that pass a prefix with a null namespace can resolve
            // them.
            writer.WriteStartElement("w", "wordDocument", "http://schemas.microsoft.com/office/word/2003/wordml");
            writer.WriteAttributeString("xmlns", "o", null, "urn:schemas-microsoft-com:office:office");
            writer.WriteAttributeString("xmlns", "wx", null, "http://schemas.microsoft.com/office/word/2003/auxHint");
            writer.WriteAttributeString("xmlns", "v", null, "urn:schemas-microsoft-com:vml");
            writer.WriteAttributeString("xmlns", "w10", null, "urn:schemas-microsoft-com:office:word");
            writer.WriteAttributeString("xmlns", "sl", null, "http://schemas.microsoft.com/schemaLibrary/2003/core");
            writer.WriteAttributeString("xmlns", "aml", null, "http://schemas.microsoft.com/aml/2001/core");
            writer.WriteAttributeString("xmlns", "dt", null, "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
            writer.WriteAttributeString("xmlns", "wsp", null, "http://schemas.microsoft.com/office/word/2003/wordml/sp2");
            writer.WriteAttributeString("xmlns", "st1", null, "urn:schemas-microsoft-com:office:smarttags");

            // Root flags state that the document has no macros, embedded objects or OCX controls.
            // xml:space=preserve asks consumers to keep whitespace in text.
            writer.WriteAttributeString("w", "macrosPresent", null, "no");
            writer.WriteAttributeString("w", "embeddedObjPresent", null, "no");
            writer.WriteAttributeString("w", "ocxPresent", null, "no");
            writer.WriteAttributeString("xml", "space", null, "preserve");

            // Order matters: properties, fonts, styles and document settings are root children
            // that come before w:body. OnAddStyles fires inside AddStandardStyles, so handlers
            // must be attached before BeginFile.
            AddDocumentProperties(title, subject, author);
            AddStandardFonts();
            AddStandardStyles();
            AddEnvironmentProperties();

            // The body is left open on purpose: content methods write into it and EndFile closes
            // it.
            writer.WriteStartElement("w", "body", null);
        }

        public void EndFile()
        {
            // Closes w:body and then w:wordDocument. This assumes only those two are open, which
            // holds when every earlier Write call balanced its own elements.
            writer.WriteEndElement();
            writer.WriteEndElement();
            // Flush pushes buffered output into ms before it is rewound and parsed; without it
            // Load could see truncated XML.
            writer.Flush();

            ms.Position = 0;
            doc.Load(ms);
            
            // The mso-application instruction, which lets Windows open the file with Word, is
            // inserted after the parsed document's first node. That puts it ahead of the root
            // element when the first node is the XML declaration.
            XmlProcessingInstruction pi = doc.CreateProcessingInstruction("mso-application", "progid='Word.Document'");
            doc.InsertAfter(pi, doc.FirstChild);
            
            // Creates or overwrites the file at the constructor's path.
            doc.Save(_Filename);
        }

        /// <summary>
        /// Writes w:sectPr: a footer with one top-bordered paragraph reading "Printed: " plus the
        /// date, then page size, margins, columns and grid. Its closes unwind r, p, pBdrGroup and
        /// ftr, leaving sectPr open for the page settings until the last close. Call it after all
        /// body content and before EndFile, so sectPr ends up as the body's last child.
        /// </summary>
        public void WriteFooter()
        {
            writer.WriteStartElement("w", "sectPr", null);
            writer.WriteStartElement("w", "ftr", null);
            writer.WriteAttributeString("w", "type", null, "odd");
            // The footer paragraph is written inside this wx:pBdrGroup; its wx top border matches
            // the w:pBdr top border set on the paragraph below.
            writer.WriteStartElement("wx", "pBdrGroup", null);
                writer.WriteStartElement("wx", "borders", null);
                    writer.WriteStartElement("wx", "top", null);
                        writer.WriteAttributeString("wx", "val", null, "solid");
                        writer.WriteAttributeString("wx", "bdrwidth", null, "10");
                        writer.WriteAttributeString("wx", "space", null, "1");
                        writer.WriteAttributeString("wx", "color", null, "auto");
                    writer.WriteEndElement();
                writer.WriteEndElement();
            writer.WriteStartElement("w", "p", null);
                writer.WriteStartElement("w", "pPr", null);
                WriteSingleAttribute("w", "pStyle", "w", "val", "Footer");
                writer.WriteStartElement("w", "pBdr", null);
                    writer.WriteStartElement("w", "top", null);
                        writer.WriteAttributeString("w", "val", null, "single");
                        writer.WriteAttributeString("w", "sz", null, "4");
                        writer.WriteAttributeString("wx", "bdrwidth", null, "10");
                        writer.WriteAttributeString("w", "space", null, "1");
                        writer.WriteAttributeString("w", "color", null, "auto");
                    writer.WriteEndElement();
                writer.WriteEndElement();
                // The paragraph mark and the run both get the same size, so the footer text and
                // its paragraph mark match.
                writer.WriteStartElement("w", "rPr", null);
                WriteSingleAttribute("w", "sz", "w", "val", "20");
                writer.WriteEndElement();
                writer.WriteEndElement();
            writer.WriteStartElement("w", "r", null);
                writer.WriteStartElement("w", "rPr", null);
                WriteSingleAttribute("w", "sz", "w", "val", "20");
                writer.WriteEndElement();
            // The D format gives the current culture's long date, taken when the footer is written
            // rather than when the file is saved.
            writer.WriteElementString("w", "t", null, "Printed: " + DateTime.Now.ToString("D"));
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
            // Page size and margin values are fixed literals, not derived from any argument.
            writer.WriteStartElement("w", "pgSz", null);
                writer.WriteAttributeString("w", "w", null, "11906");
                writer.WriteAttributeString("w", "h", null, "16838");
            writer.WriteEndElement();
            writer.WriteStartElement("w", "pgMar", null);
                writer.WriteAttributeString("w", "top", null, "1440");
                writer.WriteAttributeString("w", "right", null, "1800");
                writer.WriteAttributeString("w", "bottom", null, "1440");
                writer.WriteAttributeString("w", "left", null, "1800");
                writer.WriteAttributeString("w", "header", null, "708");
                writer.WriteAttributeString("w", "footer", null, "708");
                writer.WriteAttributeString("w", "gutter", null, "0");
            writer.WriteEndElement();
            // Column spacing and document grid settings finish the section properties before
            // sectPr closes.
            WriteSingleAttribute("w", "cols", "w", "space", "708");
            WriteSingleAttribute("w", "docGrid", "w", "line-pitch", "360");
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a centred w:tbl in the TableGrid style, with one gridCol per ColumnWidths entry
        /// and one row per first index of data. Each cell takes the width at its column index, so
        /// ColumnWidths needs at least data.GetLength(1) entries or the indexer throws. Example:
        /// widths {2000, 3000} with a 3x2 array give two gridCols and three rows, each with cells
        /// 2000 and 3000 wide.
        /// </summary>
        public void WriteStandardTable(Int32[] ColumnWidths, TableText[,] data)
        {
            writer.WriteStartElement("w", "tbl", null);

            writer.WriteStartElement("w", "tblPr", null);
            WriteSingleAttribute("w", "tblStyle", "w", "val", "TableGrid");
            writer.WriteStartElement("w", "tblW", null);
            // Width 0 with type auto lets the table size itself from its columns instead of a
            // fixed overall width.
            writer.WriteAttributeString("w", "w", null, "0");
            writer.WriteAttributeString("w", "type", null, "auto");
            writer.WriteEndElement();
            WriteSingleAttribute("w", "jc", "w", "val", "center");
            WriteSingleAttribute("w", "tblLook", "w", "val", "01E0");
            writer.WriteEndElement();

            writer.WriteStartElement("w", "tblGrid", null);
            for(int i = 0; i < ColumnWidths.Length; i++)
            {
                WriteSingleAttribute("w", "gridCol", "w", "w", ColumnWidths[i].ToString());
            }
            writer.WriteEndElement();

            // Rows come from the first dimension and cells from the second; an empty array writes
            // properties and grid but no rows.
            for (int i = 0; i < data.GetLength(0); i++)
            {
                writer.WriteStartElement("w", "tr", null);
                writer.WriteStartElement("w", "trPr", null);
                WriteSingleAttribute("w", "jc", "w", "val", "center");
                writer.WriteEndElement();

                for (int j = 0; j < data.GetLength(1); j++)
                {
                    // Every cell must be non-null, because WriteTableCell reads data.bold; an
                    // unfilled array slot throws NullReferenceException.
                    WriteTableCell(data[i, j], ColumnWidths[j]);
                }


                writer.WriteEndElement();
            }
            
            // Closes w:tbl, returning the writer to the body level.
            writer.WriteEndElement();



        }

        /// <summary>
        /// Raised once per BeginFile, inside the open w:styles element, with null EventArgs.
        /// Handlers add extra paragraph styles by calling AddOneStyle. Handlers attached after
        /// BeginFile do not run for that file.
        /// </summary>
        public event EventHandler OnAddStyles;

        /// <summary>
        /// Writes one paragraph style from a WordStyle. styleName is both the styleId and the
        /// display name, and is what the Write methods take as StyleName. Null or empty strings, an
        /// empty tab list and left justification write nothing, so those values come through
        /// basedOn. Must run while w:styles is open: inside BeginFile or an OnAddStyles handler.
        /// </summary>
        public void AddOneStyle(WordStyle aStyle)
        {
            writer.WriteStartElement("w", "style", null);
            writer.WriteAttributeString("w", "type", null, "paragraph");
            writer.WriteAttributeString("w", "styleId", null, aStyle.styleName);
            WriteSingleAttribute("w", "name", "w", "val", aStyle.styleName);
            if(!String.IsNullOrEmpty(aStyle.basedOn))
            {
                WriteSingleAttribute("w", "basedOn", "w", "val", aStyle.basedOn);
            }
            writer.WriteStartElement("w", "pPr", null);
            WriteSingleAttribute("w", "pStyle", "w", "val", aStyle.styleName);
            // Left is treated as the default and omitted. Other values are written with the enum's
            // ToString, so member names must match WordML jc values: center writes w:val="center".
            if(aStyle.justification != WordStyleJustify.left)
            {
                WriteSingleAttribute("w", "jc", "w", "val", aStyle.justification.ToString());
            }
            if (aStyle.tabs.Count > 0)
            {
                writer.WriteStartElement("w", "tabs", null);
                foreach (TabStyle aTab in aStyle.tabs)
                {
                    writer.WriteStartElement("w", "tab", null);
                    // Each tab writes its type and position. A leader is added only when it is not
                    // the empty string, which is the TabStyle default.
                    writer.WriteAttributeString("w", "val", null, aTab.type);
                    writer.WriteAttributeString("w", "pos", null, aTab.position.ToString());
                    if (aTab.leader != "")
                    {
                        writer.WriteAttributeString("w", "leader", null, aTab.leader);
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            // w:spacing appears if either side is set, and each attribute only for its own side.
            // For the para style, 120 and 120 give before="120" after="120".
            if (!String.IsNullOrEmpty(aStyle.spaceAfter) || !String.IsNullOrEmpty(aStyle.spaceBefore))
            {
                writer.WriteStartElement("w", "spacing", null);
                if (!String.IsNullOrEmpty(aStyle.spaceBefore))
                    writer.WriteAttributeString("w", "before", null, aStyle.spaceBefore);
                if (!String.IsNullOrEmpty(aStyle.spaceAfter))
                    writer.WriteAttributeString("w", "after", null, aStyle.spaceAfter);
                writer.WriteEndElement();
            }

            // The hanging indent is written only inside w:ind, so it is dropped when leftIndent is
            // empty. Example: tableparacenter's leftIndent "0" writes w:ind left="0".
            if (!String.IsNullOrEmpty(aStyle.leftIndent))
            {
                writer.WriteStartElement("w", "ind", null);
                writer.WriteAttributeString("w", "left", null, aStyle.leftIndent);
                if(!String.IsNullOrEmpty(aStyle.hanging))
                {
                    writer.WriteAttributeString("w", "hanging", null, aStyle.hanging);
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            
            // Run properties appear only when a font name or size is set, and bold and italic are
            // written only inside them. boldpara sets Arial and 20, so its w:b is written; a style
            // with IsBold but no font or size gets no bold element.
            if (!String.IsNullOrEmpty(aStyle.fontName) || !String.IsNullOrEmpty(aStyle.fontSize))
            {
                writer.WriteStartElement("w", "rPr", null);
                if (!String.IsNullOrEmpty(aStyle.fontName))
                {
                    writer.WriteStartElement("w", "rFonts", null);
                    writer.WriteAttributeString("w", "ascii", null, aStyle.fontName);
                    writer.WriteAttributeString("w", "h-ansi", null, aStyle.fontName);
                    writer.WriteEndElement();

                    // wx:font repeats the font name in the wx namespace alongside w:rFonts.
                    WriteSingleAttribute("wx", "font", "wx", "val", aStyle.fontName);
                }
                if (aStyle.IsBold)
                {
                    writer.WriteElementString("w", "b", null, "");
                }
                if (aStyle.IsItalic)
                {
                    writer.WriteElementString("w", "i", null, "");
                }
                if (!String.IsNullOrEmpty(aStyle.fontSize))
                {
                    WriteSingleAttribute("w", "sz", "w", "val", aStyle.fontSize);
                }
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }



        /// <summary>
        /// A paragraph with one run and no pStyle, so it takes the default paragraph style, Normal.
        /// </summary>
        public void WriteSingleLine(string text)
        {
            writer.WriteStartElement("w", "p", null);
            writer.WriteStartElement("w", "r", null);
            writer.WriteElementString("w", "t", null, text);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// tabbedText is placed after a tab, so its position comes from the tab stops of styleName.
        /// Without a tab stop in the style, Word's default stops apply.
        /// </summary>
        public void WriteTabbedSingleLine(string leftText, string tabbedText, string styleName)
        {
            writer.WriteStartElement("w", "p", null);
            writer.WriteStartElement("w", "pPr", null);
            WriteSingleAttribute("w", "pStyle", "w", "val", styleName);
            writer.WriteEndElement();
            // leftText, the w:tab and tabbedText share one run, so they get the same run
            // formatting.
            writer.WriteStartElement("w", "r", null);
            writer.WriteElementString("w", "t", null, leftText);
            writer.WriteStartElement("w", "tab", null);
            writer.WriteEndElement();
            writer.WriteElementString("w", "t", null, tabbedText);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
        /// <summary>
        /// Like the one-argument overload, but tags the paragraph with StyleName, which should
        /// match a styleId written while w:styles was open.
        /// </summary>
        public void WriteSingleLine(string text, string StyleName)
        {
            writer.WriteStartElement("w", "p", null);
            writer.WriteStartElement("w", "pPr", null);
            WriteSingleAttribute("w", "pStyle", "w", "val", StyleName);
            writer.WriteEndElement();
            writer.WriteStartElement("w", "r", null);
            writer.WriteElementString("w", "t", null, text);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// An explicit w:b in the run properties makes the text bold whatever the paragraph style
        /// says; WriteTableCell uses this for cells with bold set.
        /// </summary>
        public void WriteBoldSingleLine(string text, string StyleName)
        {
            writer.WriteStartElement("w", "p", null);
            writer.WriteStartElement("w", "pPr", null);
            WriteSingleAttribute("w", "pStyle", "w", "val", StyleName);
            writer.WriteEndElement();
            writer.WriteStartElement("w", "r", null);
                writer.WriteStartElement("w", "rPr", null);
                    writer.WriteStartElement("w", "b", null);
                    writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteElementString("w", "t", null, text);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        public void WriteSingleLine(string text, string StyleName, bool PageBreak)
        {
            writer.WriteStartElement("w", "p", null);
            writer.WriteStartElement("w", "pPr", null);
            WriteSingleAttribute("w", "pStyle", "w", "val", StyleName);
            writer.WriteEndElement();
            writer.WriteStartElement("w", "r", null);
            // The page break comes before the text in the same run, so the text starts on the new
            // page. With false, this writes the same paragraph as the two-argument overload.
            if (PageBreak)
                WriteSingleAttribute("w", "br", "w", "type", "page");
            writer.WriteElementString("w", "t", null, text);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Document settings for print view at 100 percent zoom; BeginFile writes them after the
        /// styles and before the body.
        /// </summary>
        private void AddEnvironmentProperties()
        {
            writer.WriteStartElement("w", "docPr", null);
            WriteSingleAttribute("w", "view", "w", "val", "print");
            WriteSingleAttribute("w", "zoom", "w", "percent", "100");
            writer.WriteEndElement();

        }

        /// <summary>
        /// Writes an empty element carrying exactly one attribute, the shape of most WordML
        /// property elements. Element and attribute prefixes are separate because they can differ,
        /// as with wx:font and wx:val. Both prefixes must already be declared on the root.
        /// </summary>
        private void WriteSingleAttribute(string prefix, string elementName, string AttrPrefix, string AttrName, string AttrValue)
        {
            writer.WriteStartElement(prefix, elementName, null);
            writer.WriteAttributeString(AttrPrefix, AttrName, null, AttrValue);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes o:DocumentProperties with title, subject, author and creation time at the
        /// writer's current position, so it belongs where BeginFile calls it, directly under the
        /// root.
        /// </summary>
        public void AddDocumentProperties(String title, String subject, String author)
        {
            writer.WriteStartElement("o", "DocumentProperties", null);
            writer.WriteElementString("o", "Title", null, title);
            writer.WriteElementString("o", "Subject", null, subject);
            writer.WriteElementString("o", "Author", null, author);
            // The creation time is converted to UTC and formatted with the round-trip "o"
            // specifier, giving an ISO 8601 timestamp ending in Z.
            writer.WriteElementString("o", "Created", null, DateTime.Now.ToUniversalTime().ToString("o"));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the default paragraph style (default="on"), which paragraphs without a pStyle
        /// fall back to; the size is written exactly as the string given.
        /// </summary>
        private void AddNormalStyle(string styleID, string styleName, string font, string size)
        {
            writer.WriteStartElement("w", "style", null);
            writer.WriteAttributeString("w", "type", null, "paragraph");
            writer.WriteAttributeString("w", "default", null, "on");
            writer.WriteAttributeString("w", "styleId", null, styleID);
            WriteSingleAttribute("w", "name", "w", "val", styleName);

            writer.WriteStartElement("w", "rPr", null);
            WriteSingleAttribute("wx", "font", "wx", "val", font);
            WriteSingleAttribute("w", "sz", "w", "val", size);
            // Language values are fixed literals, independent of the current culture.
            writer.WriteStartElement("w", "lang", null);
            writer.WriteAttributeString("w", "val", null, "EN-AU");
            writer.WriteAttributeString("w", "fareast", null, "EN-AU");
            writer.WriteAttributeString("w", "bidi", null, "AR-SA");
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a paragraph style for the headings. Unlike AddOneStyle, it always writes basedOn,
        /// next, the cs font and the size, so every argument is emitted as given.
        /// </summary>
        private void AddStandardStyle(string styleID, string styleName, string uiStyleName, string BasedOn, string Next, string font,
            string size, bool IsBold, bool IsItalic)
        {
            writer.WriteStartElement("w", "style", null);
            writer.WriteAttributeString("w", "type", null, "paragraph");
            writer.WriteAttributeString("w", "styleId", null, styleID);
            WriteSingleAttribute("w", "name", "w", "val", styleName);
            WriteSingleAttribute("wx", "uiName", "wx", "val", uiStyleName);
            WriteSingleAttribute("w", "basedOn", "w", "val", BasedOn);
            WriteSingleAttribute("w", "next", "w", "val", Next);

            writer.WriteStartElement("w", "rPr", null);
            writer.WriteStartElement("w", "rFonts", null);
            writer.WriteAttributeString("w", "ascii", null, font);
            writer.WriteAttributeString("w", "h-ansi", null, font);
            writer.WriteAttributeString("w", "cs", null, font);
            writer.WriteEndElement();
            WriteSingleAttribute("wx", "font", "wx", "val", font);
            if (IsBold)
            {
                writer.WriteElementString("w", "b", null, "");
            }
            if (IsItalic)
                writer.WriteElementString("w", "i", null, "");
            WriteSingleAttribute("w", "sz", "w", "val", size);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        private void AddOneStyle(string styleName, string BasedOn, string SpaceBefore, string SpaceAfter,
            string font, string size, string LeftIndent)
        {
            writer.WriteStartElement("w", "style", null);
            writer.WriteAttributeString("w", "type", null, "paragraph");
            writer.WriteAttributeString("w", "styleId", null, styleName);
            WriteSingleAttribute("w", "name", "w", "val", styleName);
            WriteSingleAttribute("w", "basedOn", "w", "val", BasedOn);

            writer.WriteStartElement("w", "pPr", null);
            WriteSingleAttribute("w", "pStyle", "w", "val", styleName);
            writer.WriteStartElement("w", "spacing", null);

            writer.WriteAttributeString("w", "before", null, SpaceBefore);
            writer.WriteAttributeString("w", "after", null, SpaceAfter);
            writer.WriteEndElement();
            WriteSingleAttribute("w", "ind", "w", "left", "720");
            writer.WriteEndElement();

            writer.WriteStartElement("w", "rPr", null);
            writer.WriteStartElement("w", "rFonts", null);
            writer.WriteAttributeString("w", "ascii", null, font);
            writer.WriteAttributeString("w", "h-ansi", null, font);
            writer.WriteEndElement();
            WriteSingleAttribute("wx", "font", "wx", "val", font);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the whole w:styles block in this order: version and latent settings, Normal,
        /// three headings, para and boldpara, the table styles, the three table paragraph styles,
        /// then OnAddStyles handlers. Only then does it close the block, so handler styles land
        /// inside it. The ids defined here (para, TableGrid, tableparacenter/left/right) are the
        /// ones the Write methods and WriteTableCell reference.
        /// </summary>
        private void AddStandardStyles()
        {
            writer.WriteStartElement("w", "styles", null);

            writer.WriteStartElement("w", "versionOfBuiltInStylenames", null);
            writer.WriteAttributeString("w", "val", null, "4");
            writer.WriteEndElement();

            writer.WriteStartElement("w", "latentStyles", null);
            writer.WriteAttributeString("w", "defLockedState", null, "off");
            writer.WriteAttributeString("w", "latentStyleCount", null, "156");
            writer.WriteEndElement();

            AddNormalStyle("Normal", "Normal", "Times New Roman", "24");
            // Heading fonts and sizes are literal strings; Heading2 is the only heading that is
            // also italic.
            AddStandardStyle("Heading1", "heading 1", "Heading 1", "Normal", "Normal", "Arial", "32", true, false);
            AddStandardStyle("Heading2", "heading 2", "Heading 2", "Normal", "Normal", "Arial", "28", true, true);
            AddStandardStyle("Heading3", "heading 3", "Heading 3", "Normal", "Normal", "Arial", "26", true, false);

            // para is the base for the later custom styles: Arial, size 20, 120 before and after.
            // Each style based on it inherits whatever it leaves empty.
            WordStyle aStyle = new WordStyle("para");
            aStyle.fontName = "Arial";
            aStyle.fontSize = "20";
            aStyle.Next = "para";
            aStyle.spaceAfter = "120";
            aStyle.spaceBefore = "120";

            AddOneStyle(aStyle);

            // boldpara sets no spacing, so it takes para's spacing through basedOn.
            aStyle = new WordStyle("boldpara");
            aStyle.basedOn = "para";
            aStyle.fontName = "Arial";
            aStyle.fontSize = "20";
            aStyle.Next = "para";
            aStyle.IsBold = true;

            AddOneStyle(aStyle);

            // Defines TableNormal and TableGrid, which WriteStandardTable relies on.
            AddTableStyles();

            // The three table paragraph styles differ only in justification. leftIndent "0" writes
            // an explicit zero indent, and 60 before and after replaces para's 120.
            // tableparaleft's left justification is omitted, so it inherits para's.
            aStyle = new WordStyle("tableparacenter");
            aStyle.basedOn = "para";
            aStyle.leftIndent = "0";
            aStyle.spaceAfter = "60";
            aStyle.spaceBefore = "60";
            aStyle.justification = WordStyleJustify.center;
            AddOneStyle(aStyle);

            aStyle = new WordStyle("tableparaleft");
            aStyle.basedOn = "para";
            aStyle.spaceAfter = "60";
            aStyle.spaceBefore = "60";
            aStyle.leftIndent = "0";
            aStyle.justification = WordStyleJustify.left;
            AddOneStyle(aStyle);

            aStyle = new WordStyle("tablepararight");
            aStyle.basedOn = "para";
            aStyle.leftIndent = "0";
            aStyle.spaceAfter = "60";
            aStyle.spaceBefore = "60";
            aStyle.justification = WordStyleJustify.right;
            AddOneStyle(aStyle);

            // Handlers receive this exporter and null EventArgs; the null check skips the call
            // when nobody subscribed.
            if(OnAddStyles != null)
                OnAddStyles(this, null);

            writer.WriteEndElement();

        }

        /// <summary>
        /// Default fonts for all four script slots are Times New Roman, the same font the Normal
        /// style sets.
        /// </summary>
        private void AddStandardFonts()
        {
            writer.WriteStartElement("w", "fonts", null);
            writer.WriteStartElement("w", "defaultFonts", null);
            writer.WriteAttributeString("w", "ascii", null, "Times New Roman");
            writer.WriteAttributeString("w", "fareast", null, "Times New Roman");
            writer.WriteAttributeString("w", "h-ansi", null, "Times New Roman");
            writer.WriteAttributeString("w", "cs", null, "Times New Roman");
            writer.WriteEndElement();
            writer.WriteEndElement();

        }

        /// <summary>
        /// One border side with fixed line type, size, spacing and colour; the side name becomes
        /// the element name.
        /// </summary>
        private void AddTableBorder(string border)
        {
            writer.WriteStartElement("w", border, null);
            writer.WriteAttributeString("w", "val", null, "single");
            writer.WriteAttributeString("w", "sz", null, "4");
            writer.WriteAttributeString("wx", "bdrwidth", null, "10");
            writer.WriteAttributeString("w", "space", null, "0");
            writer.WriteAttributeString("w", "color", null, "auto");
            writer.WriteEndElement();
        }

        /// <summary>
        /// All six sides, including insideH and insideV between rows and columns, so TableGrid
        /// draws a full grid.
        /// </summary>
        private void AddTableBorders()
        {
            writer.WriteStartElement("w", "tblBorders", null);
            AddTableBorder("top");
            AddTableBorder("left");
            AddTableBorder("bottom");
            AddTableBorder("right");
            AddTableBorder("insideH");
            AddTableBorder("insideV");
            writer.WriteEndElement();
 
        }

        /// <summary>
        /// One cell-margin side; type dxa gives the margin as a fixed measure.
        /// </summary>
        private void AddTableMargin(string whichMargin, string margin)
        {
            writer.WriteStartElement("w", whichMargin, null);
            writer.WriteAttributeString("w", "w", null, margin);
            writer.WriteAttributeString("w", "type", null, "dxa");
            writer.WriteEndElement();
        }

        /// <summary>
        /// Cell margins of 0 at top and bottom and 108 at left and right, shared by both table
        /// styles.
        /// </summary>
        private void AddTableMargins()
        {
            writer.WriteStartElement("w", "tblCellMar", null);
            AddTableMargin("top", "0");
            AddTableMargin("left", "108");
            AddTableMargin("bottom", "0");
            AddTableMargin("right", "108");
            writer.WriteEndElement();
        }

        /// <summary>
        /// Defines TableNormal, the default table style with zero indent and cell margins but no
        /// borders. Then TableGrid, based on it, which adds the six borders; WriteStandardTable
        /// references TableGrid by id.
        /// </summary>
        private void AddTableStyles()
        {
            writer.WriteStartElement("w", "style", null);
            writer.WriteAttributeString("w", "type", null, "table");
            writer.WriteAttributeString("w", "default", null, "on");
            writer.WriteAttributeString("w", "styleId", null, "TableNormal");
            WriteSingleAttribute("w", "name", "w", "val", "Normal Table");
            WriteSingleAttribute("wx", "uiName", "wx", "val", "Table Normal");
            // semiHidden marks TableNormal as hidden in Word's style lists.
            writer.WriteStartElement("w", "semiHidden", null);
            writer.WriteEndElement();
            writer.WriteStartElement("w", "rPr", null);
            WriteSingleAttribute("wx", "font", "wx", "val", "Times New Roman");
            writer.WriteEndElement();
            writer.WriteStartElement("w", "tblPr", null);
            writer.WriteStartElement("w", "tblInd", null);
            writer.WriteAttributeString("w", "w", null, "0");
            writer.WriteAttributeString("w", "type", null, "dxa");
            writer.WriteEndElement();
            AddTableMargins();
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("w", "style", null);
            writer.WriteAttributeString("w", "type", null, "table");
            writer.WriteAttributeString("w", "styleId", null, "TableGrid");
            WriteSingleAttribute("w", "name", "w", "val", "Table Grid");
            WriteSingleAttribute("w", "basedOn", "w", "val", "TableNormal");
            writer.WriteStartElement("w", "rPr", null);
            WriteSingleAttribute("wx", "font", "wx", "val", "Times New Roman");
            writer.WriteEndElement();
            writer.WriteStartElement("w", "tblPr", null);
            writer.WriteStartElement("w", "tblInd", null);
            writer.WriteAttributeString("w", "w", null, "0");
            writer.WriteAttributeString("w", "type", null, "dxa");
            writer.WriteEndElement();
            AddTableBorders();
            AddTableMargins();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one w:tc: a tcPr with the given width in dxa, then one paragraph holding the cell
        /// text. The paragraph is bold when data.bold is set and is styled by justification through
        /// TableFontName.
        /// </summary>
        private void WriteTableCell(TableText data, int width)
        {
            writer.WriteStartElement("w", "tc", null);
            writer.WriteStartElement("w", "tcPr", null);
            writer.WriteStartElement("w", "tcW", null);
            writer.WriteAttributeString("w", "w", null, width.ToString());
            writer.WriteAttributeString("w", "type", null, "dxa");
            writer.WriteEndElement();
            writer.WriteEndElement();
            if (data.bold)
            {
                WriteBoldSingleLine(data.text, TableFontName(data.justify));
            }
            else
            {
                WriteSingleLine(data.text, TableFontName(data.justify));
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Maps justification to one of the three table paragraph styles defined in
        /// AddStandardStyles; left and any other value fall through to tableparaleft.
        /// </summary>
        private string TableFontName(WordStyleJustify justify)
        {
            switch (justify)
            {
                case WordStyleJustify.center:
                    return ("tableparacenter");
                case WordStyleJustify.right:
                    return ("tablepararight");
                default:
                    return ("tableparaleft");
            }
        }
    }

    /// <summary>
    /// Data for AddOneStyle. Null or empty strings are skipped when writing, and IsBold and
    /// IsItalic are written only when fontName or fontSize is set.
    /// </summary>
    public class WordStyle
    {
        public String styleName;
        public String fontName;
        public String fontSize;
        public String basedOn;
        public String Next;
        public bool IsBold;
        public bool IsItalic;
        public String spaceBefore;
        public String spaceAfter;
        /// <summary>
        /// leftIndent and hanging start as empty strings and the other strings as null; AddOneStyle
        /// treats both as unset.
        /// </summary>
        public String leftIndent = "";
        /// <summary>
        /// Starts empty, so AddOneStyle can read Count without a null check; adding TabStyle
        /// entries produces a w:tabs element.
        /// </summary>
        public List<TabStyle> tabs = new List<TabStyle>();
        public String hanging = "";
        public WordStyleJustify justification;

        public WordStyle(String aStyleName)
        {
            styleName = aStyleName;
        }
    }

    /// <summary>
    /// One tab stop for a WordStyle. The position is written with ToString, type defaults to
    /// "left", and leader defaults to the empty string, which AddOneStyle omits.
    /// </summary>
    public class TabStyle
    {
        public int position;
        public String type;
        public String leader;

        public TabStyle(int aposition)
        {
            this.position = aposition;
            this.type = "left";
            this.leader = "";
        }

        public TabStyle(int aposition, string atype)
        {
            this.position = aposition;
            this.type = atype;
            this.leader = "";
        }
        public TabStyle(int aposition, string atype, string aleader)
        {
            this.position = aposition;
            this.type = atype;
            this.leader = aleader;
        }
    }
    /// <summary>
    /// One cell for WriteStandardTable: the text, a justification that picks the table paragraph
    /// style, and a bold flag. The parameterless constructor leaves text empty and bold false.
    /// </summary>
    public class TableText
    {
        public WordStyleJustify justify;
        public bool bold;
        public String text = "";

        public TableText() { }
        public TableText(String atext, WordStyleJustify ajustify)
        {
            text = atext;
            justify = ajustify;
        }
        public TableText(String atext, WordStyleJustify ajustify, bool isbold)
        {
            text = atext;
            justify = ajustify;
            bold = isbold;
        }
    }

}
