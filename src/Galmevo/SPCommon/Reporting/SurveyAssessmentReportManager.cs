/*
 * Builds a two-part landscape survey assessment report and exports it to PDF. The constructor
 * creates one long-lived printing system. CreateDocument reapplies the stored page settings to
 * that system and renders the first page component into it. It then renders the second page
 * component into a separate system from GetPrintingSystem and appends those pages to the first.
 * ExportDocument sets PDF metadata and image options, calls CreateDocument and writes the combined
 * pages to a file, showing any exception in a message box.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Reporting
{
    public class SurveyAssessmentReportManager
    {
        /// <summary>
        /// Shared typeface, fonts and colours that the page components read to draw headers,
        /// footers, table headings and borders.
        /// </summary>
        public static readonly string FONT_NAME = "Tahoma";
        public static readonly Font MarginalHeaderFont = new Font(FONT_NAME, 12, FontStyle.Bold);
        public static readonly Font MarginalFooterFont = new Font(FONT_NAME, 10, FontStyle.Regular);

        public static Color COLOR_GALMEVO_NAVY        = Color.FromArgb(0xFF, 0x00, 0x2D, 0x64);
        public static Color COLOR_SUB_HEADING       = Color.FromArgb(0xFF, 0xDE, 0xDE, 0xE6);
        public static Color COLOR_LIGHT_GRAY        = Color.FromArgb(0xFF, 0x80, 0x80, 0x80);
        public static Color COLOR_VERY_LIGHT_GRAY   = Color.FromArgb(0xFF, 0xEE, 0xEE, 0xEE);
        public static Color COLOR_GALMEVO_LIGHT_BLUE  = Color.FromArgb(0xFF, 0x02, 0x94, 0xD0);

        /// <summary>
        /// Every page of the report ends up in this printing system, and ExportDocument exports
        /// from it, so pages rendered elsewhere must be added here first.
        /// </summary>
        private readonly PrintingSystem _PrintingSystem;
        private readonly SPBlast        _Blast;
        private readonly Image          _PlanImage, _FrontRowImage;
        private readonly PageSettings   _PageSettings;
        private readonly PaperKind      _PaperKind;

        public SurveyAssessmentReportManager(SPBlast blast, Image planImage, Image frontRowImage,
                                             PageSettings pageSettings, PaperKind paperKind)
        {
            _Blast          = blast;
            _PlanImage      = planImage;
            _FrontRowImage  = frontRowImage;
            _PageSettings   = pageSettings;
            _PaperKind      = paperKind;

            // Only the paper kind is set here; margins and paper size from the stored settings are
            // applied in CreateDocument before each render.
            _PrintingSystem = new PrintingSystem
            {
                PageSettings = { PaperKind = _PaperKind }
            };
            _PrintingSystem.Graph.PageUnit               =  DevExpress.Drawing.DXGraphicsUnit.Document;
            _PrintingSystem.AfterMarginsChange           += printingSystem1_AfterMarginsChange;
            _PrintingSystem.PageSettingsChanged          += printingSystem1_PageSettingsChanged;
        }

        /// <summary>
        /// Copies the shared system's page settings, paper kind, paper size and unit into a new
        /// printing system, so the second page can be rendered on its own before its pages are
        /// moved into the shared system.
        /// </summary>
        private PrintingSystem GetPrintingSystem()
        {
            PrintingSystem printingSysteml = new PrintingSystem();
            printingSysteml.PageSettings.Assign(_PageSettings);
            printingSysteml.PageSettings.PaperKind = _PaperKind;
            printingSysteml.PageSettings.PageSettings.PaperSize = _PageSettings.PaperSize;
            printingSysteml.Graph.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Document;
            return printingSysteml;
        }

        /// <summary>
        /// Margins are in hundredths of an inch; CreateDocument overrides Landscape right after
        /// each call.
        /// </summary>
        private void SetPageSettings(PrintableComponentLink link)
        {
            link.Landscape          = _PageSettings.Landscape;
            link.Margins.Left       = _PageSettings.Margins.Left;
            link.Margins.Top        = _PageSettings.Margins.Top;
            link.Margins.Right      = _PageSettings.Margins.Right;
            link.Margins.Bottom     = _PageSettings.Margins.Bottom;
        }

        public string ExportFileName
        {
            get
            {
                return ExportFilename(_Blast.FileName);
            }
        }

        /// <summary>
        /// A non-empty name keeps its folder and base name with a pdf extension, so Shot.blast
        /// becomes Shot.pdf in the same folder. An empty name falls back to the last-used folder
        /// stored in user data, or no folder if none is stored. The file name comes from a resource
        /// format filled with the current time as HHmmss.
        /// </summary>
        public static string ExportFilename(string blastFileName)
        {
            if (blastFileName != "")
            {
                return Path.ChangeExtension(blastFileName, "pdf");
            }
            else
            {
                return Path.Combine(AppUtils.UserData.asString("Files/LastFilePath", ""),
                                    string.Format(StrResources.stUnnamedBlast, System.DateTime.Now.ToString("HHmmss")) + ".pdf");
            }
        }

        public void ExportDocument(string filename)
        {
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Author        = Environment.UserName;            
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Application   = Application.ProductName;
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Subject       =
                   StrResources.stPdfPropertiesSubject;
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Title         =
                   StrResources.stBlastIqReportTitle;
            // Compression and JPEG conversion at the highest quality setting apply to the embedded
            // plan and front row images.
            _PrintingSystem.ExportOptions.Pdf.Compressed                    = true;
            _PrintingSystem.ExportOptions.Pdf.ConvertImagesToJpeg           = true;
            _PrintingSystem.ExportOptions.Pdf.ImageQuality                  = PdfJpegImageQuality.Highest;
            // Errors from building or exporting are shown to the user and not rethrown, so the
            // caller cannot tell whether the file was written.
            try
            {
                CreateDocument();
                _PrintingSystem.ExportToPdf(filename);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(StrResources.stErrorDuringPrinting + ex.Message, StrResources.stError);
            }
        }

        //--------------------------------------------------------------//
        //                 Event handlers and methods
        //--------------------------------------------------------------//
        private void printingSystem1_AfterMarginsChange(object sender, MarginsChangeEventArgs e)
        {
            SettingsChanged();
        }

        private void printingSystem1_PageSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged();
        }

        /// <summary>
        /// Both page-settings event handlers route here; it returns when no printing system exists
        /// and otherwise does nothing more.
        /// </summary>
        public void SettingsChanged()
        {
            if (_PrintingSystem == null)
                return;
        }

        public void CreateDocument()
        {
            // Reassigning the stored settings on every build replaces any earlier margin or paper
            // changes on the shared system; the paper size is then set explicitly after the paper
            // kind.
            _PrintingSystem.Graph.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Document;
            _PrintingSystem.PageSettings.Assign(_PageSettings);

            _PrintingSystem.PageSettings.PaperKind = _PaperKind;
            _PrintingSystem.PageSettings.PageSettings.PaperSize = _PageSettings.PaperSize;
            SettingsChanged();

            // The first page component renders straight into the shared system, and Landscape is
            // forced on whatever the stored orientation says.
            PrintableComponentLink link1 = new PrintableComponentLink(_PrintingSystem);
            link1.Component = new SurveyPage1ComponentLink(_Blast, _PlanImage, _PageSettings);
            SetPageSettings(link1);
            link1.Landscape = true;
            link1.PaperKind = _PaperKind;
            link1.CreateDocument();

            // The second page component renders into its own printing system, with the same forced
            // landscape and paper kind.
            PrintableComponentLink link2 = new PrintableComponentLink(GetPrintingSystem());
            link2.Component = new SurveyPage2ComponentLink(_Blast, _FrontRowImage);
            SetPageSettings(link2);
            link2.Landscape = true;
            link2.PaperKind = _PaperKind;
            link2.CreateDocument();

            // Appending the second system's pages puts them after the first component's pages,
            // giving the combined document that ExportDocument writes.
            link1.PrintingSystem.Pages.AddRange(link2.PrintingSystem.Pages);
        }
    }
}
