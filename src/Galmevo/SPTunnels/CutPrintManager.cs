/*
 * Prints a cut design through a DevExpress printing system. A constructor wraps the drawing source
 * in a printable panel, attaches that panel to a PrintableComponentLink, and adds a centred page
 * header when a report title is given. CreateDocument then sets the footer, 40-unit margins and
 * landscape orientation before building the pages. PrintBlastLegend draws a five-row information
 * block, up to two logos and a scale note inside the rectangle it is given. The legend is drawn
 * only under the OnePageComplete title option, and the footer is filled only under
 * FooterOnEachPage.
 */
using System;
using System.IO;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Properties;
using DevExpress.XtraPrinting;
using System.Drawing;
using Calnoza.WinForms;

using System.Windows.Forms;
using System.Collections.Generic;

namespace Galmevo.SPTunnels
{
    public class CutPrintManager : BaseScalePrintManager
    {
        /// <summary>
        /// Holds the cut owner separately from the panel's data source, so the legend and footer
        /// can read its file header and file name even when the panel draws a different
        /// IScalePrint.
        /// </summary>
        private SPTCutOwner _Blast;
        /// <summary>
        /// Uses the cut owner itself as the panel's data source. The link can only be given the
        /// panel after the panel exists, and SettingsChanged runs once every field is assigned.
        /// </summary>
        public CutPrintManager(PrintingSystem ps, SPTCutOwner blast, Galmevo.EVLibrary.IScalePrintViewport viewport, AfterBrickPaint afterBrickPaint)
        {
            BlastPrintingSystem = ps;
            _Blast = blast;
            _BlastDesignPanel = new userPrintablePanel(blast, viewport);
            // The panel's paint callback is bound to this manager's own AfterBrickPaint method.
            // The caller's delegate is only stored in _CallerAfterBrickPaint and is not handed to
            // the panel.
            _BlastDesignPanel._AfterBrickPaint = new AfterBrickPaint(AfterBrickPaint);
            _CallerAfterBrickPaint = afterBrickPaint;
            _PrintableComponentLink = new PrintableComponentLink(BlastPrintingSystem);
            _PrintableComponentLink.Component = _BlastDesignPanel;
            SettingsChanged(); //Always need to call this once
        }

        /// <summary>
        /// Draws from a separate dataOwner while the legend and footer still read from blast. A
        /// page header is attached only when reportTitle is not empty.
        /// </summary>
        public CutPrintManager(PrintingSystem ps, SPTCutOwner blast, Galmevo.EVLibrary.IScalePrint dataOwner, Galmevo.EVLibrary.IScalePrintViewport viewport, AfterBrickPaint afterBrickPaint, string reportTitle)
        {
            BlastPrintingSystem = ps;
            _Blast = blast;
            _BlastDesignPanel = new userPrintablePanel(dataOwner, viewport);
            _BlastDesignPanel._AfterBrickPaint = new AfterBrickPaint(AfterBrickPaint);
            _CallerAfterBrickPaint = afterBrickPaint;
            _PrintableComponentLink = new PrintableComponentLink(BlastPrintingSystem);
            _PrintableComponentLink.Component = _BlastDesignPanel;
            if (reportTitle != "")
            {
                PageHeaderFooter phf = new PageHeaderFooter();
                // The three entries fill the header's left, centre and right slots, so the title
                // is centred with empty sides.
                phf.Header.Content.AddRange(new string[] { "", reportTitle, "" });
                phf.Header.LineAlignment = BrickAlignment.Near;
                _PrintableComponentLink.PageHeaderFooter = phf;
            }
            SettingsChanged(); //Always need to call this once
        }
        public override void CreateDocument()
        {
            PageHeaderFooter phf = _PrintableComponentLink.PageHeaderFooter as PageHeaderFooter;
            // The footer is cleared first so that repeated calls don't stack entries. It is
            // refilled only under FooterOnEachPage.
            phf.Footer.Content.Clear();
            if (_TitleOptions == TitleOptions.FooterOnEachPage)
            {
                phf.Footer.Content.AddRange(GetFooterStrings());
                phf.Footer.LineAlignment = BrickAlignment.Near;
            }

            // Margins of 40 go both on the printing system's page settings and on the link.
            // Landscape is forced on every call, so any earlier orientation set on the link is
            // overwritten.
            BlastPrintingSystem.PageSettings.LeftMargin = 40;
            BlastPrintingSystem.PageSettings.TopMargin = 40;
            BlastPrintingSystem.PageSettings.RightMargin = 40;
            BlastPrintingSystem.PageSettings.BottomMargin = 40;
            // Runs between the page margins and the link margins being set, so moving it changes
            // which margin values are in place when it runs.
            SettingsChanged();

            _PrintableComponentLink.Margins.Left = 40;
            _PrintableComponentLink.Margins.Top = 40;
            _PrintableComponentLink.Margins.Right = 40;
            _PrintableComponentLink.Margins.Bottom = 40;
            _PrintableComponentLink.Landscape = true;
            // Begin and End bracket the link's document creation on the printing system passed to
            // the constructor.
            BlastPrintingSystem.Begin();

            _PrintableComponentLink.CreateDocument();
            BlastPrintingSystem.End();
        }
        public override void PrintBlastLegend(Graphics gr, RectangleF rect)
        {
            if (_TitleOptions != TitleOptions.OnePageComplete) //Only show legend if printing one page complete
            {
                return;
            }
            // All drawing after this point is limited to rect, so a rect narrower than the
            // 1200-unit row width loses the left part of the rows.
            gr.Clip = new Region(rect);
            gr.DrawRectangle(Pens.Black, rect.Left, rect.Top, rect.Width, rect.Height);
            Dictionary<string, string> Titles = new Dictionary<string, string>();
            Titles.Add(Galmevo.SPTunnels.Properties.strResources.stTitle, _Blast.FileHeader.Title);
            Titles.Add(Galmevo.SPTunnels.Properties.strResources.stAuthor, _Blast.FileHeader.Author);
            Titles.Add(Galmevo.SPTunnels.Properties.strResources.stDescription, _Blast.FileHeader.Description);
            Titles.Add(Galmevo.SPTunnels.Properties.strResources.stDate, DateTime.Now.ToString("g"));
            using (Brush backBrush = new SolidBrush(Color.White), fontBrush = new SolidBrush(Color.Black))
            {
                using (Font fnt = new Font("Tahoma", 10, FontStyle.Regular))
                {
                    // Five boxes, each one measured line of the 10-point font high, are stacked up
                    // from the bottom-right corner of rect. For example, with a rowHeight of 16
                    // the block spans rect.Bottom - 80 to rect.Bottom and rect.Right - 1200 to
                    // rect.Right.
                    int numRows = 5;
                    SizeF sz = gr.MeasureString("X", fnt, 1200);
                    int rowHeight = Convert.ToInt32(sz.Height);
                    Rectangle rc = new Rectangle(new Point(Convert.ToInt32(rect.Right - 1200), Convert.ToInt32(rect.Bottom - numRows * sz.Height)), new Size(1200, rowHeight));
                    // Each pass fills and outlines one box, then moves down one rowHeight. Only
                    // the first three rows receive text.
                    for (int i = 0; i < numRows; i++)
                    {
                        gr.FillRectangle(backBrush, rc);
                        gr.DrawRectangle(Pens.Black, rc);
                        rc.Offset(0, rowHeight);
                    }
                    // Starts at the same top as the first box, so each text row sits in its box.
                    int vertPos = Convert.ToInt32(rect.Bottom - (numRows * sz.Height));
                    gr.DrawString(AppUtils.ApplicationName + " " + AppUtils.ApplicationVersion, fnt, fontBrush, rect.Right - 1200, vertPos);
                    string todaysDate = DateTime.Now.ToString("d");
                    // The date is measured so its right edge meets rect.Right, opposite the
                    // application name on the first row.
                    SizeF szDate = gr.MeasureString(todaysDate, fnt);
                    gr.DrawString(todaysDate, fnt, fontBrush, rect.Right - szDate.Width, vertPos);
                    vertPos += rowHeight;
                    gr.DrawString(strResources.stTitleAuthor, fnt, fontBrush, rect.Right - 1200, vertPos);
                    // Values sit 300 units right of their label.
                    gr.DrawString(_Blast.FileHeader.Title + "   " + _Blast.FileHeader.Author, fnt, fontBrush, rect.Right - 1200 + 300, vertPos);
                    vertPos += rowHeight;
                    gr.DrawString(strResources.stFilename, fnt, fontBrush, rect.Right - 1200, vertPos);
                    // Only the bare file name is shown here, while the footer uses the full
                    // _Blast.FileName.
                    gr.DrawString(Path.GetFileName(_Blast.FileName), fnt, fontBrush, rect.Right - 1200 + 300, vertPos);
                    // Logos are as tall as the whole five-row block and keep their aspect ratio in
                    // integer arithmetic. For example, with logoHeight 80 and a 300 by 150 image,
                    // the width is 80 * 300 / 150 = 160.
                    int logoHeight = Convert.ToInt32(numRows * sz.Height);
                    int logoDistance = 0;
                    if ((PrintOptions.Image1Location != "") && (File.Exists(PrintOptions.Image1Location)))
                    {
                        // Any failure loading or drawing the first logo is swallowed, which leaves
                        // logoDistance at 0.
                        try
                        {
                            Bitmap logo1 = new Bitmap(PrintOptions.Image1Location);
                            gr.DrawImage(logo1, new RectangleF(rect.Left, rect.Bottom - logoHeight, logoHeight * logo1.Width / logo1.Height, logoHeight));
                            logoDistance += (logoHeight * logo1.Width / logo1.Height);
                        }
                        catch { }
                    }
                    if ((PrintOptions.Image2Location != "") && (File.Exists(PrintOptions.Image2Location)))
                    {
                        try
                        {
                            Bitmap logo2 = new Bitmap(PrintOptions.Image2Location);
                            // The second logo starts 2 units past the first logo's width, or at
                            // rect.Left + 2 when there is no first logo.
                            gr.DrawImage(logo2, new RectangleF(rect.Left + logoDistance + 2, rect.Bottom - logoHeight, logoHeight * logo2.Width / logo2.Height, logoHeight));
                            logoDistance += (logoHeight * logo2.Width / logo2.Height);
                        }
                        catch { }
                    }
                    // The scale text sits on the bottom row, right of the logos. A _UserPrintScale
                    // of 0 prints the not-to-scale text; otherwise a value such as 250 prints the
                    // scale label followed by 1:250, formatted with no decimals.
                    gr.DrawString((_UserPrintScale == 0) ? Galmevo.SPTunnels.Properties.strResources.stNotToScale : string.Format("{0} 1:{1:f0}", Galmevo.SPTunnels.Properties.strResources.stScale, _UserPrintScale), fnt, fontBrush, rect.Left + logoDistance + 2, rect.Bottom - rowHeight);
                }
            }
        }
        /// <summary>
        /// Fills the left, centre and right footer slots: application name, version and short date
        /// on the left, an empty centre, and the full file name on the right.
        /// </summary>
        protected override string[] GetFooterStrings()
        {
            return new string[]{
            AppUtils.ApplicationName + " " + AppUtils.ApplicationVersion + " " + DateTime.Now.ToShortDateString(),
            "",
            _Blast.FileName
            };
        }
    }
}
