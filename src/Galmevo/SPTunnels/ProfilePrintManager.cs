/*
 * Prints a profile design by linking a printable panel to a DevExpress printing system. The
 * constructors build the panel, hook its paint callback and optionally set a centred page header.
 * CreateDocument refreshes the footer and fixes margins and landscape before generating pages.
 * PrintBlastLegend paints the version, date, title, author and file name in boxes at the bottom
 * right of the given rectangle, with logos and the print scale at the bottom left. It paints only
 * when the title option is OnePageComplete.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Properties;
using DevExpress.XtraPrinting;
using Calnoza.WinForms;
using System.Windows.Forms;

namespace Galmevo.SPTunnels
{
    public class ProfilePrintManager : BaseScalePrintManager
    {
        /// <summary>
        /// The profile owner supplies the file header and file name for the legend and footer,
        /// independently of whatever the panel prints.
        /// </summary>
        private SPTProfileOwner _Blast;
        /// <summary>
        /// The profile owner doubles as the panel's data source here. No page header is created by
        /// this constructor.
        /// </summary>
        public ProfilePrintManager(PrintingSystem ps, SPTProfileOwner blast, Galmevo.EVLibrary.IScalePrintViewport viewport, AfterBrickPaint afterBrickPaint)
        {
            BlastPrintingSystem = ps;
            _Blast = blast;
            _BlastDesignPanel = new userPrintablePanel( blast , viewport);
            // The panel calls back into this manager's AfterBrickPaint method. The caller's
            // delegate is kept in _CallerAfterBrickPaint instead of being given to the panel.
            _BlastDesignPanel._AfterBrickPaint = new AfterBrickPaint(AfterBrickPaint);
            _CallerAfterBrickPaint = afterBrickPaint;
            _PrintableComponentLink = new PrintableComponentLink(BlastPrintingSystem);
            _PrintableComponentLink.Component = _BlastDesignPanel;
            SettingsChanged(); //Always need to call this once
        }

        /// <summary>
        /// The panel prints dataOwner, while blast still feeds the legend and footer. The header is
        /// set up only for a non-empty reportTitle.
        /// </summary>
        public ProfilePrintManager(PrintingSystem ps, SPTProfileOwner blast, Galmevo.EVLibrary.IScalePrint dataOwner, Galmevo.EVLibrary.IScalePrintViewport viewport, AfterBrickPaint afterBrickPaint, string reportTitle)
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
                // Left and right header slots stay empty so the title appears in the centre slot.
                phf.Header.Content.AddRange(new string[] { "", reportTitle, "" });
                phf.Header.LineAlignment = BrickAlignment.Near;
                _PrintableComponentLink.PageHeaderFooter = phf;
            }
            SettingsChanged(); //Always need to call this once
        }
        public override void CreateDocument()
        {
            PageHeaderFooter phf = _PrintableComponentLink.PageHeaderFooter as PageHeaderFooter;
            // The footer is emptied on every call so that rebuilding does not repeat its entries.
            // It gets text back only under FooterOnEachPage.
            phf.Footer.Content.Clear();
            if (_TitleOptions == TitleOptions.FooterOnEachPage)
            {
                phf.Footer.Content.AddRange(GetFooterStrings());
                phf.Footer.LineAlignment = BrickAlignment.Near;
            }

            // The same 40-unit margins are written to the page settings and to the link, and
            // landscape is set on each build, replacing any orientation chosen earlier.
            BlastPrintingSystem.PageSettings.LeftMargin = 40;
            BlastPrintingSystem.PageSettings.TopMargin = 40;
            BlastPrintingSystem.PageSettings.RightMargin = 40;
            BlastPrintingSystem.PageSettings.BottomMargin = 40;
            // Sits after the page margins and before the link margins, so reordering changes what
            // margin values it sees.
            SettingsChanged();

            _PrintableComponentLink.Margins.Left = 40;
            _PrintableComponentLink.Margins.Top = 40;
            _PrintableComponentLink.Margins.Right = 40;
            _PrintableComponentLink.Margins.Bottom = 40;
            _PrintableComponentLink.Landscape = true;
            // The link's document is created between Begin and End on the shared printing system.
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
            // Drawing is clipped to rect from here on, so rows wider than rect lose their left
            // side.
            gr.Clip = new Region(rect);
            gr.DrawRectangle(Pens.Black, rect.Left, rect.Top, rect.Width, rect.Height);
            Dictionary<string, string> Titles = new Dictionary<string, string>();
            Titles.Add(strResources.stTitle, _Blast.FileHeader.Title);
            Titles.Add(strResources.stAuthor, _Blast.FileHeader.Author);
            Titles.Add(strResources.stDescription, _Blast.FileHeader.Description);
            Titles.Add(strResources.stDate, DateTime.Now.ToString("g"));
            using (Brush backBrush = new SolidBrush(Color.White), fontBrush = new SolidBrush(Color.Black))
            {
                using (Font fnt = new Font("Tahoma", 10, FontStyle.Regular))
                {
                    // Row height comes from measuring one character in 10-point Tahoma. The five
                    // boxes rise from rect.Bottom by numRows times that height; for example, a
                    // 16-unit row gives an 80-unit block.
                    int numRows = 5;
                    SizeF sz = gr.MeasureString("X", fnt, 1200);
                    int rowHeight = Convert.ToInt32(sz.Height);
                    Rectangle rc = new Rectangle(new Point(Convert.ToInt32(rect.Right - 1200), Convert.ToInt32(rect.Bottom - numRows * sz.Height)), new Size(1200, rowHeight));
                    // Paints a white box with a black outline per row, stepping down by rowHeight.
                    // Text fills only the top three.
                    for (int i = 0; i < numRows; i++)
                    {
                        gr.FillRectangle(backBrush, rc);
                        gr.DrawRectangle(Pens.Black, rc);
                        rc.Offset(0, rowHeight);
                    }
                    // Matches the first box's top, keeping text and boxes aligned.
                    int vertPos = Convert.ToInt32(rect.Bottom - (numRows * sz.Height));
                    gr.DrawString(AppUtils.ApplicationName + " " + AppUtils.ApplicationVersion, fnt, fontBrush, rect.Right - 1200, vertPos);
                    string todaysDate = DateTime.Now.ToString("d");
                    // Right-aligns the date against rect.Right on the same row as the application
                    // name.
                    SizeF szDate = gr.MeasureString(todaysDate, fnt);
                    gr.DrawString(todaysDate, fnt, fontBrush, rect.Right - szDate.Width, vertPos);
                    vertPos += rowHeight;
                    gr.DrawString(strResources.stTitleAuthor, fnt, fontBrush, rect.Right - 1200, vertPos);
                    // The title and author value column starts 300 units from the label's left
                    // edge.
                    gr.DrawString(_Blast.FileHeader.Title + "   " + _Blast.FileHeader.Author, fnt, fontBrush, rect.Right - 1200 + 300, vertPos);
                    vertPos += rowHeight;
                    gr.DrawString(strResources.stFilename, fnt, fontBrush, rect.Right - 1200, vertPos);
                    // The legend strips the path to the file name alone, unlike the footer.
                    gr.DrawString(Path.GetFileName(_Blast.FileName), fnt, fontBrush, rect.Right - 1200 + 300, vertPos);
                    // Each logo's width is scaled from the block height in integer maths. For
                    // example, block height 80 and a 200 by 100 image give 80 * 200 / 100 = 160.
                    int logoHeight = Convert.ToInt32(numRows * sz.Height);
                    int logoDistance = 0;
                    if ((PrintOptions.Image1Location != "") && (File.Exists(PrintOptions.Image1Location)))
                    {
                        // A logo that cannot be loaded or drawn is skipped silently and adds
                        // nothing to logoDistance.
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
                            // The second logo's left edge is the first logo's width plus a 2-unit
                            // gap from rect.Left.
                            gr.DrawImage(logo2, new RectangleF(rect.Left + logoDistance + 2, rect.Bottom - logoHeight, logoHeight * logo2.Width / logo2.Height, logoHeight));
                            logoDistance += (logoHeight * logo2.Width / logo2.Height);
                        }
                        catch { }
                    }
                    // Placed on the last row after the logos. Zero scale shows the not-to-scale
                    // text, and any other value shows the scale label and 1:value with no
                    // decimals.
                    gr.DrawString((_UserPrintScale == 0) ? Galmevo.SPTunnels.Properties.strResources.stNotToScale : string.Format("{0} 1:{1:f0}", Galmevo.SPTunnels.Properties.strResources.stScale, _UserPrintScale), fnt, fontBrush, rect.Left + logoDistance + 2, rect.Bottom - rowHeight);
                }
            }
        }
        /// <summary>
        /// Footer slots from left to right: application name, version and short date; empty; the
        /// owner's full file name.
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
