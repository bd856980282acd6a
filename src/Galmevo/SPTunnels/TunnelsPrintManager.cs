/*
 * Prints and exports a tunnel design through a DevExpress printing system, taking every legend and
 * footer string from an IPrintManagerTitleSource. The constructor wires a printable panel to a
 * PrintableComponentLink, records the report title as the job title and defaults to landscape.
 * CreateDocument resets the footer, applies 40-unit margins and sets the preview's default save
 * name from ExportFilename before building pages. ExportDocument fills in PDF metadata and image
 * options, rebuilds through CreateDocument and writes the PDF. PrintBlastLegend draws five rows of
 * text, each replaceable by custom text, along with logos that can be turned greyscale, and
 * records the legend's corner and the logo height in fields.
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
using Galmevo.SPCommon.Printing;

namespace Galmevo.SPTunnels
{
    public class TunnelsPrintManager : BaseScalePrintManager
    {
        /// <summary>
        /// Source of every printed label value (mine, location, title, author and file name) and of
        /// the export file name.
        /// </summary>
        private IPrintManagerTitleSource _Blast;

        /// <summary>
        /// The panel draws dataOwner, while blast only provides the text shown in the legend, the
        /// footer and the export name.
        /// </summary>
        public TunnelsPrintManager(PrintingSystem ps, IPrintManagerTitleSource blast, Galmevo.EVLibrary.IScalePrint dataOwner, Galmevo.EVLibrary.IScalePrintViewport viewport,
                                     AfterBrickPaint afterBrickPaint, string reportTitle)
        {
            BlastPrintingSystem = ps;
            _Blast = blast;
            _BlastDesignPanel = new userPrintablePanel(dataOwner, viewport);
            // The panel's callback goes to this manager's AfterBrickPaint method. The caller's
            // delegate is only kept in _CallerAfterBrickPaint.
            _BlastDesignPanel._AfterBrickPaint = new AfterBrickPaint(AfterBrickPaint);
            _CallerAfterBrickPaint = afterBrickPaint;
            _PrintableComponentLink = new PrintableComponentLink(BlastPrintingSystem);
            _PrintableComponentLink.Component = _BlastDesignPanel;
            // Kept so that ExportDocument can use it as the PDF document title, including when it
            // is empty.
            this._JobTitle = reportTitle;
            
            if (reportTitle != "")
            {
                PageHeaderFooter phf = new PageHeaderFooter();
                // Empty left and right slots put the title in the centre of the header.
                phf.Header.Content.AddRange(new string[] { "", reportTitle, "" });
                phf.Header.LineAlignment = BrickAlignment.Near;
                _PrintableComponentLink.PageHeaderFooter = phf;
            }
            // Set only here; CreateDocument does not reset it, so a later change to the link's
            // orientation survives a rebuild.
            _PrintableComponentLink.Landscape = true; //Default landscape
            SettingsChanged(); //Always need to call this once
        }
        public override string ExportFilename
        {
            get
            {
                // With no print file name the base class's name is used. Otherwise the same path
                // is kept with a pdf extension, so plan.tun becomes plan.pdf.
                if (_Blast.Print_Filename == "")
                {
                    return base.ExportFilename;
                }
                else
                {
                    return Path.ChangeExtension(_Blast.Print_Filename, "pdf");
                }
            }
        }

        public override void CreateDocument()
        {
            PageHeaderFooter phf = _PrintableComponentLink.PageHeaderFooter as PageHeaderFooter;
            // Cleared on every build so entries don't accumulate. Refilled only under
            // FooterOnEachPage.
            phf.Footer.Content.Clear();
            if (_TitleOptions == TitleOptions.FooterOnEachPage)
            {
                phf.Footer.Content.AddRange(GetFooterStrings());
                phf.Footer.LineAlignment = BrickAlignment.Near;
            }

            // Margins of 40 go to both the page settings and the link. SettingsChanged sits
            // between the two, so reordering changes which values it sees.
            BlastPrintingSystem.PageSettings.LeftMargin = 40;
            BlastPrintingSystem.PageSettings.TopMargin = 40;
            BlastPrintingSystem.PageSettings.RightMargin = 40;
            BlastPrintingSystem.PageSettings.BottomMargin = 40;
            SettingsChanged();

            _PrintableComponentLink.Margins.Left = 40;
            _PrintableComponentLink.Margins.Top = 40;
            _PrintableComponentLink.Margins.Right = 40;
            _PrintableComponentLink.Margins.Bottom = 40;

            // The preview's save dialog is offered the export name without its extension, so
            // plan.pdf is offered as plan.
            BlastPrintingSystem.ExportOptions.PrintPreview.DefaultFileName = Path.GetFileNameWithoutExtension(ExportFilename);
            // Unlike the cut and profile managers, this build is not wrapped in Begin and End on
            // the printing system.
            _PrintableComponentLink.CreateDocument(true);
        }



        public override void PrintBlastLegend(Graphics gr, RectangleF rect)
        {
            if (_TitleOptions != TitleOptions.OnePageComplete) //Only show legend if printing one page complete
            {
                return;
            }

            // Clipping keeps all later drawing inside rect, so a rect narrower than 1200 units
            // cuts off the left of the rows.
            gr.Clip = new Region(rect);
            //Box the drawing 
            gr.DrawRectangle(Pens.Black, rect.Left, rect.Top, rect.Width, rect.Height);
            using (Brush backBrush = new SolidBrush(Color.White), fontBrush = new SolidBrush(Color.Black))
            {
                // The 24-point font makes each row roughly two and a half times the height of a
                // 10-point row, which enlarges both the boxes and the logos.
                using (Font fnt = new Font("Tahoma", 24, FontStyle.Regular))
                {
                    int numRows = 5;

                    // The measured height of one character sets rowHeight. The block starts
                    // numRows of those heights above rect.Bottom; for example, a 38-unit row puts
                    // its top 190 units up.
                    SizeF sz = gr.MeasureString("X", fnt, 1200);
                    int rowHeight = Convert.ToInt32(sz.Height);

                    //Prepare the box that will contain the legend text
                    Rectangle rc = new Rectangle(new Point(Convert.ToInt32(rect.Right - 1200), Convert.ToInt32(rect.Bottom - numRows * sz.Height)), new Size(1200, rowHeight));

                    // Draws five white, outlined boxes, moving down one rowHeight for each.
                    for (int i = 0; i < numRows; i++)
                    {
                        gr.FillRectangle(backBrush, rc);
                        gr.DrawRectangle(Pens.Black, rc);
                        rc.Offset(0, rowHeight);
                    }

                    int vertPos = Convert.ToInt32(rect.Bottom - (numRows * sz.Height));
                    // Records the top-right corner of the legend block: rect.Right and the first
                    // row's top.
                    _OffsetCorner = new PointF(rect.Right, vertPos);
                    // Each of the five rows follows the same rule: when its UseCustomText flag is
                    // set, only that custom text is drawn at the row's left edge. Otherwise a
                    // default label appears, with its value 300 units to the right.
                    if (PrintOptions.UseCustomText1)
                    {
                        gr.DrawString(PrintOptions.CustomText1, fnt, fontBrush, rect.Right - 1200, vertPos);
                    }
                    else
                    {
                        gr.DrawString(AppUtils.ApplicationName + " " + AppUtils.ApplicationVersion, fnt, fontBrush, rect.Right - 1200, vertPos);
                        string todaysDate = DateTime.Now.ToString("d");
                        // The date is right-aligned to rect.Right and is drawn only when the first
                        // row uses its default text.
                        SizeF szDate = gr.MeasureString(todaysDate, fnt);
                        gr.DrawString(todaysDate, fnt, fontBrush, rect.Right - szDate.Width, vertPos);
                    }
                    vertPos += rowHeight;
                    if (PrintOptions.UseCustomText2)
                    {
                        gr.DrawString(PrintOptions.CustomText2, fnt, fontBrush, rect.Right - 1200, vertPos);
                    }
                    else
                    {
                        gr.DrawString(strResources.stMine, fnt, fontBrush, rect.Right - 1200, vertPos);
                        gr.DrawString(_Blast.Print_Mine, fnt, fontBrush, rect.Right - 1200 + 300, vertPos);
                    }
                    vertPos += rowHeight;
                    if (PrintOptions.UseCustomText3)
                    {
                        gr.DrawString(PrintOptions.CustomText3, fnt, fontBrush, rect.Right - 1200, vertPos);
                    }
                    else
                    {
                        gr.DrawString(strResources.stLocation, fnt, fontBrush, rect.Right - 1200, vertPos);
                        gr.DrawString(_Blast.Print_Location, fnt, fontBrush, rect.Right - 1200 + 300, vertPos);
                    }
                    vertPos += rowHeight;
                    if (PrintOptions.UseCustomText4)
                    {
                        gr.DrawString(PrintOptions.CustomText4, fnt, fontBrush, rect.Right - 1200, vertPos);
                    }
                    else
                    {
                        gr.DrawString(strResources.stTitleAuthor, fnt, fontBrush, rect.Right - 1200, vertPos);
                        gr.DrawString(_Blast.Print_Title + "   " + _Blast.Print_Author, fnt, fontBrush, rect.Right - 1200 + 300, vertPos);
                    }
                    vertPos += rowHeight;
                    if (PrintOptions.UseCustomText5)
                    {
                        gr.DrawString(PrintOptions.CustomText5, fnt, fontBrush, rect.Right - 1200, vertPos);
                    }
                    else
                    {
                        gr.DrawString(strResources.stFilename, fnt, fontBrush, rect.Right - 1200, vertPos);
                        // Shows just the file name part of Print_Filename.
                        gr.DrawString(Path.GetFileName(_Blast.Print_Filename), fnt, fontBrush, rect.Right - 1200 + 300, vertPos);
                    }
                    // Logo height equals the full five-row block, and widths keep each image's
                    // aspect ratio in integer maths. For example, height 190 and a 400 by 200
                    // image give 380.
                    int logoHeight = Convert.ToInt32(numRows * sz.Height);
                    int logoDistance = 0;
                    // Reset here so that it stays 0 when neither logo file exists. It is set to
                    // the block height as soon as a logo file is found, before loading, so it
                    // keeps that value even if loading then fails.
                    _LogoHeight = 0;
                    if ((PrintOptions.Image1Location != "") && (File.Exists(PrintOptions.Image1Location)))
                    {
                        try
                        {
                            _LogoHeight = logoHeight;
                            Bitmap logo1 = new Bitmap(PrintOptions.Image1Location);
                            if (_BlastDesignPanel.BlackAndWhite)
                            {
                                // The using block disposes the colour original once
                                // ConvertToGreyScale has returned, and logo1 then refers to the
                                // greyscale result.
                                using (Bitmap colour1 = logo1) { logo1 = ConvertToGreyScale(colour1); }
                            }
                            // Inset 2 units from the left and raised 1 unit from the bottom so the
                            // logo does not cover the border drawn around rect.
                            gr.DrawImage(logo1, new RectangleF(rect.Left + 2, rect.Bottom - _LogoHeight - 1,
                                         _LogoHeight * logo1.Width / logo1.Height, _LogoHeight));
                            logoDistance += (_LogoHeight * logo1.Width / logo1.Height);
                            // Disposes whichever bitmap was drawn, original or greyscale, before
                            // the next logo is loaded.
                            logo1.Dispose();
                        }
                        catch {}
                    }
                    if ((PrintOptions.Image2Location != "") && (File.Exists(PrintOptions.Image2Location)))
                    {
                        try
                        {
                            _LogoHeight = logoHeight; 
                            Bitmap logo2 = new Bitmap(PrintOptions.Image2Location);
                            if (_BlastDesignPanel.BlackAndWhite)
                            {
                                using (Bitmap colour2 = logo2) { logo2 = ConvertToGreyScale(colour2); }
                            }

                            // Placed after the first logo with a 2-unit gap, or at rect.Left + 2
                            // when the first logo was not drawn.
                            gr.DrawImage(logo2, new RectangleF(rect.Left + logoDistance + 2, rect.Bottom - _LogoHeight - 1,
                                         _LogoHeight * logo2.Width / logo2.Height, _LogoHeight));
                            logoDistance += (_LogoHeight * logo2.Width / logo2.Height);
                            logo2.Dispose();
                        }
                        catch {}
                    }

                    // Drawn on the bottom row to the right of the logos. A scale of 0 prints the
                    // not-to-scale text, and any other value prints the scale label and 1:value
                    // with no decimals.
                    gr.DrawString((_UserPrintScale == 0) ? Galmevo.SPTunnels.Properties.strResources.stNotToScale : string.Format("{0} 1:{1:f0}", Galmevo.SPTunnels.Properties.strResources.stScale, _UserPrintScale),
                                  fnt, fontBrush, rect.Left + logoDistance + 2, rect.Bottom - rowHeight);
                }
            }
        }
        /// <summary>
        /// Left footer slot holds the application name, version and short date, the centre is
        /// empty, and the right holds the full Print_Filename.
        /// </summary>
        protected override string[] GetFooterStrings()
        {
            return new string[]{
            AppUtils.ApplicationName + " " + AppUtils.ApplicationVersion + " " + DateTime.Now.ToShortDateString(),
            "",
            _Blast.Print_Filename
            };
        }
        public override void ExportDocument(string filename)
        {
            // The PDF author is the current Windows user name and the application is the product
            // name, and the title reuses the report title from the constructor.
            _PrintableComponentLink.PrintingSystem.ExportOptions.Pdf.DocumentOptions.Author = Environment.UserName;
            _PrintableComponentLink.PrintingSystem.ExportOptions.Pdf.DocumentOptions.Application = Application.ProductName;
            _PrintableComponentLink.PrintingSystem.ExportOptions.Pdf.DocumentOptions.Subject = strResources.stPdfPropertiesSubject;
            _PrintableComponentLink.PrintingSystem.ExportOptions.Pdf.DocumentOptions.Title = _JobTitle;
            // The PDF is written uncompressed, and images are not converted to JPEG.
            _PrintableComponentLink.PrintingSystem.ExportOptions.Pdf.Compressed = false;
            _PrintableComponentLink.PrintingSystem.ExportOptions.Pdf.ConvertImagesToJpeg = false;
            _PrintableComponentLink.PrintingSystem.ExportOptions.Pdf.ImageQuality = DevExpress.XtraPrinting.PdfJpegImageQuality.Highest;

            // Rebuilds the pages first so that the exported file reflects the current footer,
            // margins and legend settings.
            CreateDocument();
            _PrintableComponentLink.ExportToPdf(filename);
        }
    }
}
