/*
 * Prints and exports a blast design through the DevExpress printing system. The constructor wraps
 * the design in a printable panel attached to a component link, and adds a centred page header
 * when a title is given. It also sets the PDF metadata. ExportDocument builds the document and
 * writes it to PDF. PrintBlastLegend draws logos, the scale text, a border and an optional
 * five-row title block onto the design graphics. The static CreateReportFooter draws the same five
 * rows onto report page footers, using the same PrintOptions switches, so both places show the
 * same custom text or blast details.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Calnoza.Utils;
using DevExpress.XtraPrinting;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Vibration;
using Galmevo.SPReporting;
using QuateLio;
using Galmevo.SPCommon.Properties;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using PrintingSystem = DevExpress.XtraPrinting.PrintingSystem;
using DevExpress.XtraPrinting.Export.Pdf;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Blast class print manage for DevExpress printing system
    /// </summary>
    public class BlastPrintManager : BaseScalePrintManager
    {
        /// <summary>
        /// Constructor which takes blast object and viewport
        /// </summary>
        /// <param name="ps">Printing System object</param>
        /// <param name="blast">SP Blast object</param>
        /// <param name="viewport">SP Design viewport</param>
        /// <param name="afterBrickPaint">after brick paint delegate</param>
        /// <param name="beforeBrickPaint">before design paint delegate</param>
        public BlastPrintManager(PrintingSystem ps, SPBlast blast, IScalePrintViewport viewport, AfterBrickPaint beforeBrickPaint, AfterBrickPaint afterBrickPaint,string reportTitle) : this(ps, blast, (IScalePrint)blast, viewport, beforeBrickPaint, afterBrickPaint, reportTitle)
        {

        }

        /// <summary>
        /// Constructor allowing specification of an alternative data source
        /// </summary>
        /// <param name="ps">Printing System object</param>
        /// <param name="blast">SP Blast object</param>
        /// <param name="dataOwner">Print datasource object</param>
        /// <param name="viewport">SP Design viewport</param>
        /// <param name="afterBrickPaint">after brick paint delegate</param>
        /// <param name="beforeBrickPaint">before design paint delegate</param>
        public BlastPrintManager(PrintingSystem ps, SPBlast blast, IScalePrint dataOwner,
                                 IScalePrintViewport viewport,AfterBrickPaint beforeBrickPaint,
                                 AfterBrickPaint afterBrickPaint,string reportTitle)
        {
            // The printing system is stored before the link is created, because the link is built
            // on it and later export settings go through the link's PrintingSystem.
            BlastPrintingSystem = ps;
            _Blast = blast;
            // The panel renders dataOwner, not the blast directly. The shorter constructor passes
            // the blast itself cast to IScalePrint, so both roles are then the same object.
            _BlastDesignPanel = new userPrintablePanel(dataOwner, viewport);
            _PrintableComponentLink = new PrintableComponentLink(BlastPrintingSystem);
            _PrintableComponentLink.Component = _BlastDesignPanel;
            // The panel's paint hooks call this manager's BeforeBrickPaint and AfterBrickPaint
            // methods. The caller's delegates are stored in their own fields below rather than
            // attached to the panel.
            _BlastDesignPanel._BeforeBrickPaint = new AfterBrickPaint(BeforeBrickPaint);
            _BlastDesignPanel._AfterBrickPaint = new AfterBrickPaint(AfterBrickPaint);
            _CallerAfterBrickPaint = afterBrickPaint;
            _CallerBeforeBrickPaint = beforeBrickPaint;
            _JobTitle = reportTitle;

            // Only a non-empty title adds a header. The three-element array fills the left, centre
            // and right header slots, so the title sits in the middle with the outer slots blank.
            if (reportTitle != "")
            {
                PageHeaderFooter phf = new PageHeaderFooter();
                phf.Header.Content.AddRange(new String[] { "", reportTitle, "" });
                phf.Header.LineAlignment = BrickAlignment.Center;
                _PrintableComponentLink.PageHeaderFooter = phf;
            }

            // These run once the link, panel and optional header are all in place.
            DefaultSettings();
            SettingsChanged();
            // The PDF metadata is set here and set again in ExportDocument right before each
            // export.
            BlastPrintingSystem.ExportOptions.Pdf.DocumentOptions.Author = Environment.UserName;
            BlastPrintingSystem.ExportOptions.Pdf.DocumentOptions.Application = Application.ProductName;
            BlastPrintingSystem.ExportOptions.Pdf.DocumentOptions.Subject = StrResources.stPdfPropertiesSubject;
            BlastPrintingSystem.ExportOptions.Pdf.DocumentOptions.Title = _JobTitle;
        }

        /// <summary>
        /// Override; uses the blast file name with a pdf extension
        /// </summary>
        public override string ExportFilename
        {
            get
            {
                // A blast with no file name falls back to the base export name. Otherwise only the
                // extension changes, so "pit3.spb" becomes "pit3.pdf" in the same folder.
                if (_Blast.FileName == "")
                    return base.ExportFilename;

                return Path.ChangeExtension(_Blast.FileName, "pdf");
            }
        }

        /// <summary>
        /// Export the report to PDF 
        /// </summary>
        /// <param name="filename">filename</param>
        public override void ExportDocument(string filename)
        {
            // The link was built on BlastPrintingSystem, so these settings reach the same printing
            // system the constructor configured.
            _PrintableComponentLink.PrintingSystem.ExportOptions.Pdf.DocumentOptions.Author = Environment.UserName;
            _PrintableComponentLink.PrintingSystem.ExportOptions.Pdf.DocumentOptions.Application = Application.ProductName;
            _PrintableComponentLink.PrintingSystem.ExportOptions.Pdf.DocumentOptions.Subject = StrResources.stPdfPropertiesSubject;
            _PrintableComponentLink.PrintingSystem.ExportOptions.Pdf.DocumentOptions.Title = _JobTitle;
            // Compression is on and images are converted to JPEG at the highest quality setting,
            // which keeps exported files smaller while limiting image loss.
            _PrintableComponentLink.PrintingSystem.ExportOptions.Pdf.Compressed = true;
            _PrintableComponentLink.PrintingSystem.ExportOptions.Pdf.ConvertImagesToJpeg = true;
            _PrintableComponentLink.PrintingSystem.ExportOptions.Pdf.ImageQuality = PdfJpegImageQuality.Highest;
            // The document is created before ExportToPdf, so the PDF comes from a freshly built
            // document that uses the options set above.
            CreateDocument();
            _PrintableComponentLink.ExportToPdf(filename);
        }

       

        #region IScalePrintManager Members

        /// <summary>
        /// List of String for footer strings, may have repeated strings for maintining column formatting. 
        /// </summary>
        /// <returns></returns>
        protected override string[] GetFooterStrings()
        {
            // Returns three footer columns: application name, version and today's short date on
            // the left, an empty centre, and the blast file name on the right.
            return new string[] { SPFeatures.AppDisplayName + " " + Application.ProductVersion + " " + DateTime.Now.ToShortDateString(), "", _Blast.FileName };
        }

        public override void PrintBlastLegend(Graphics gr, RectangleF rect)
        {
            // Number of rows in the title block. Landscape pages also use it as the logo height in
            // rows.
            int numlines = 5;
            using (Brush whitebrush = new SolidBrush(Color.White))
            {
                using (Brush blackbrush = new SolidBrush(Color.Black))
                {
                    using (Font fnt = new Font("Tahoma", 32, FontStyle.Regular))
                    {
                        // The height of "X" in 32pt Tahoma, measured with a 1200-wide layout, is
                        // the row height for the scale text and title block. 1200 is also the
                        // title block width.
                        SizeF sz = gr.MeasureString("X", fnt, 1200);
                        int charheight = Convert.ToInt32(sz.Height);
                        // Landscape pages reserve five rows for logos and portrait pages three.
                        // For example, a row height of 50 gives 250 in landscape and 150 in
                        // portrait.
                        int bottommargin = BlastPrintingSystem.PageSettings.Landscape ? Convert.ToInt32(numlines * sz.Height) : Convert.ToInt32(3 * sz.Height);
                        Rectangle titlerect;
                        int top;
                        int hoffset = 0;
                        // Reset on every call, so it stays 0 when neither logo is drawn.
                        _LogoHeight = 0;
                        // A logo is drawn only when its path is non-empty and the file exists. Any
                        // exception inside is swallowed and that logo is skipped, though
                        // _LogoHeight has already been set.
                        if (PrintOptions.Image1Location != "" && File.Exists(PrintOptions.Image1Location))
                        {
                            try
                            {
                                _LogoHeight = bottommargin;
                                Bitmap logo1 = new Bitmap(PrintOptions.Image1Location);
                                // Convert to black and white if required
                                if (_BlastDesignPanel.BlackAndWhite)
                                {
                                    // The using disposes the original colour bitmap once its
                                    // greyscale copy has replaced logo1.
                                    using (Bitmap colour1 = logo1) { logo1 = ConvertToGreyScale(colour1); }
                                }

                                // Logo width keeps the aspect ratio with integer arithmetic.
                                // Height 150 on a 400x200 image gives width 150*400/200 = 300, and
                                // hoffset grows by that amount.
                                gr.DrawImage(logo1, new RectangleF(rect.Left + 2, rect.Bottom - _LogoHeight - 1, _LogoHeight * logo1.Width / logo1.Height, _LogoHeight));
                                hoffset += _LogoHeight * logo1.Width / logo1.Height;
                                logo1.Dispose();
                            }
                            catch
                            {
                                //ignore exceptions - These seemw to come from System.DrawingNative DLL
                            }
                        }
                        if (PrintOptions.Image2Location != "" && File.Exists(PrintOptions.Image2Location))
                        {
                            try
                            {
                                _LogoHeight = bottommargin;
                                Bitmap logo2 = new Bitmap(PrintOptions.Image2Location);

                                // Convert to black and white if required
                                if (_BlastDesignPanel.BlackAndWhite)
                                {
                                    using (Bitmap colour2 = logo2) { logo2 = ConvertToGreyScale(colour2); }
                                }

                                // The second logo starts at hoffset, directly right of the first
                                // logo, or at the left edge when the first was not drawn.
                                gr.DrawImage(logo2, new RectangleF(rect.Left + hoffset + 2, rect.Bottom - _LogoHeight - 1, _LogoHeight * logo2.Width / logo2.Height, _LogoHeight));
                                hoffset += _LogoHeight * logo2.Width / logo2.Height;
                                logo2.Dispose();
                            }
                            catch
                            {
                                //ignore exceptions - These seemw to come from System.DrawingNative DLL
                            }
                        }

                        // A scale of 0 prints the "not to scale" text. Otherwise a scale of 2500
                        // prints the scale label followed by "1:2500". The text sits one row above
                        // the bottom, right of any logos.
                        gr.DrawString(_UserPrintScale == 0 ? StrResources.stNotToScale : String.Format("{0} 1:{1:f0}", StrResources.stScale, _UserPrintScale), fnt, blackbrush,
                                      rect.Left + hoffset + 2, rect.Bottom - charheight);
                        // The clip is set after the logos and scale text, so only the border and
                        // title block are clipped to rect. The clip is left on gr when the method
                        // returns.
                        gr.Clip = new Region(rect);
                        gr.DrawRectangle(Pens.Black, rect.Left, rect.Top, rect.Width - 3, rect.Height - 2);

                        // Only FullTitleBlock draws anything further. Simple and None add nothing
                        // beyond the border.
                        switch (_TitleOptions)
                        {
                            case TitleOptions.FullTitleBlock:
                                // The block is 1200 wide and five rows tall, anchored 3 units in
                                // from the right edge and 2 above the bottom. Each pass fills one
                                // row white, outlines it, then moves down one row.
                                titlerect = new Rectangle(new Point(Convert.ToInt32(rect.Right - 1200 - 3), Convert.ToInt32(rect.Bottom - numlines * sz.Height - 2)), new Size(1200, charheight));
                                for (int i = 0; i < numlines; i++)
                                {
                                    gr.FillRectangle(whitebrush, titlerect);
                                    gr.DrawRectangle(Pens.Black, titlerect);
                                    titlerect.Offset(0, charheight);
                                }
                                // Text starts at the top row of the block. Each row shows either
                                // the whole custom text or a label at the left edge with its value
                                // 300 units to the right.
                                top = Convert.ToInt32(rect.Bottom - numlines * sz.Height);

                                if (PrintOptions.UseCustomText1)
                                {
                                    gr.DrawString(PrintOptions.CustomText1, fnt, blackbrush, rect.Right - 1200, top);
                                }
                                else
                                {
                                    gr.DrawString(SPFeatures.AppDisplayName + " " + Application.ProductVersion, fnt, blackbrush, rect.Right - 1200, top);
                                    String datestring = DateTime.Now.ToString("d");
                                    // The date's measured width right-aligns it against
                                    // rect.Right, on the same row as the application name.
                                    SizeF szdate = gr.MeasureString(datestring, fnt);
                                    gr.DrawString(datestring, fnt, blackbrush, rect.Right - szdate.Width, top);
                                }
                                top += charheight;

                                if (PrintOptions.UseCustomText2)
                                {
                                    gr.DrawString(PrintOptions.CustomText2, fnt, blackbrush, rect.Right - 1200, top);
                                }
                                else
                                {
                                    gr.DrawString(StrResources.stMine, fnt, blackbrush, rect.Right - 1200, top);
                                    gr.DrawString(_Blast.BlastHeader.Mine, fnt, blackbrush, rect.Right - 1200 + 300, top);
                                }
                                top += charheight;

                                if (PrintOptions.UseCustomText3)
                                {
                                    gr.DrawString(PrintOptions.CustomText3, fnt, blackbrush, rect.Right - 1200, top);
                                }
                                else
                                {
                                    gr.DrawString(StrResources.stLocation, fnt, blackbrush, rect.Right - 1200, top);
                                    gr.DrawString(_Blast.BlastHeader.Location, fnt, blackbrush, rect.Right - 1200 + 300, top);
                                }
                                top += charheight;

                                if (PrintOptions.UseCustomText4)
                                {
                                    gr.DrawString(PrintOptions.CustomText4, fnt, blackbrush, rect.Right - 1200, top);
                                }
                                else
                                {
                                    gr.DrawString(StrResources.stTitleAuthor, fnt, blackbrush, rect.Right - 1200, top);
                                    gr.DrawString(_Blast.FileHeader.Title + "   " + _Blast.FileHeader.Author, fnt, blackbrush, rect.Right - 1200 + 300, top);
                                }
                                top += charheight;

                                if (PrintOptions.UseCustomText5)
                                {
                                    gr.DrawString(PrintOptions.CustomText5, fnt, blackbrush, rect.Right - 1200, top);
                                }
                                else
                                {
                                    gr.DrawString(StrResources.stFilename, fnt, blackbrush, rect.Right - 1200, top);
                                    gr.DrawString(Path.GetFileName(_Blast.FileName), fnt, blackbrush, rect.Right - 1200 + 300, top);
                                }
                                break;
                            case TitleOptions.Simple:
                                break;
                            case TitleOptions.None:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Generates label to be used as footers for detonator and hole information pages
        /// </summary>
        /// <param name="gr">BrickGraphics object on report page footer to draw on</param>
        /// <param name="_Blast">SPBlast object where Blast Labels are stored</param>
        public static void CreateReportFooter(BrickGraphics gr, SPBaseBlast _Blast)
        {
            // Font, back colour and border width set on gr apply to every following DrawString in
            // this method.
            gr.Font = new Font("Tahoma", 10, FontStyle.Regular);
            gr.BackColor = Color.PaleTurquoise;
            gr.BorderWidth = 0;

            // The label column takes 20% of the page width and the value column the rest, less 1.
            float titlewidth = 0.2f * gr.ClientPageSize.Width;
            // The page width is passed as the layout width for measuring. Rows are spaced at 1.1
            // times the text height, and drawing starts one row down, leaving the first row empty.
            SizeF size = gr.MeasureString("X", System.Convert.ToInt32(gr.ClientPageSize.Width));
            float charheight = size.Height * 1.1f;
            RectangleF datesrect = new RectangleF(new PointF(0, charheight), new SizeF(gr.ClientPageSize.Width - 1, charheight));
            RectangleF titlerect = new RectangleF(new PointF(0, charheight), new SizeF(titlewidth, charheight));
            RectangleF recttextrect = new RectangleF(new PointF(titlewidth, charheight), new SizeF(gr.ClientPageSize.Width - titlewidth - 1, charheight));
            if (PrintOptions.UseCustomText1)
            {
                gr.DrawString(PrintOptions.CustomText1, datesrect);
            }
            else
            {
                gr.DrawString(SPFeatures.AppDisplayName + " " + System.Windows.Forms.Application.ProductVersion, datesrect);
                String datestring = DateTime.Now.ToString("d");
                SizeF szdate = gr.MeasureString(datestring);
                // The date is right-aligned 2 units from the page edge by measuring it first, and
                // shares the first row with the application name.
                gr.DrawString(datestring, new RectangleF(gr.ClientPageSize.Width - szdate.Width - 2, charheight, szdate.Width + 1, charheight));
            }
            // All three rectangles move down together, so a full-width custom row and a
            // label/value pair always land on the same line.
            datesrect.Offset(0, charheight);
            titlerect.Offset(0, charheight);
            recttextrect.Offset(0, charheight);
            if (PrintOptions.UseCustomText2)
            {
                gr.DrawString(PrintOptions.CustomText2, datesrect);
            }
            else
            {
                gr.DrawString(StrResources.stMine, titlerect);
                gr.DrawString(_Blast.BlastHeader.Mine, recttextrect);
            }
            datesrect.Offset(0, charheight);
            titlerect.Offset(0, charheight);
            recttextrect.Offset(0, charheight);
            if (PrintOptions.UseCustomText3)
            {
                gr.DrawString(PrintOptions.CustomText3, datesrect);
            }
            else
            {
                gr.DrawString(StrResources.stLocation, titlerect);
                gr.DrawString(_Blast.BlastHeader.Location, recttextrect);
            }
            datesrect.Offset(0, charheight);
            titlerect.Offset(0, charheight);
            recttextrect.Offset(0, charheight);
            if (PrintOptions.UseCustomText4)
            {
                gr.DrawString(PrintOptions.CustomText4, datesrect);
            }
            else
            {
                gr.DrawString(StrResources.stTitleAuthor, titlerect);
                gr.DrawString(_Blast.FileHeader.Title + "   " + _Blast.FileHeader.Author, recttextrect);
            }
            datesrect.Offset(0, charheight);
            titlerect.Offset(0, charheight);
            recttextrect.Offset(0, charheight);
            if (PrintOptions.UseCustomText5)
            {
                gr.DrawString(PrintOptions.CustomText5, datesrect);
            }
            else
            {
                gr.DrawString(StrResources.stFilename, titlerect);
                gr.DrawString(Path.GetFileName(_Blast.FileName), recttextrect);
            }
        }

        /// <summary>
        /// Holds the blast passed to the constructor. ExportFilename, GetFooterStrings and
        /// PrintBlastLegend read its file name and headers from here. The static CreateReportFooter
        /// has a parameter with the same name and uses that instead.
        /// </summary>
        private SPBaseBlast _Blast;

        #endregion
    }
}
