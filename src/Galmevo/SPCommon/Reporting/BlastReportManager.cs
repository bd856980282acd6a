/*
 * Builds a multi-page blast report with the DevExpress printing system and writes it to PDF. The
 * constructor stores the blast, views, section flags and page settings, and creates one main
 * PrintingSystem. That system's margin and page-setting events recompute the drawable size and
 * pass it to the viewport. CreateDocument renders a front page into the main system, then renders
 * each selected section into its own fresh printing system and appends those pages to the main
 * one, in the fixed order of its if blocks. ExportDocument sets PDF metadata and compression,
 * rebuilds the document and saves it.
 */
using Galmevo.SPCommon.Classes;
using Calnoza.WinForms;
using DevExpress.XtraPrinting;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Galmevo.SPCommon.Reporting
{
    public class BlastReportManager
    {
        public const bool SHOW_ZONE_OF_INFLUENCE = true;
        public const bool SHOW_NOTDRILLED = false;
        public const bool SHOW_ABANDONED = false;

        /// <summary>
        /// Main printing system that the front page is rendered into and that every section's pages
        /// are appended to. ExportDocument saves this system to PDF.
        /// </summary>
        private readonly PrintingSystem _PrintingSystem = null;
        /// <summary>
        /// Receives the print region from SettingsChanged and is handed to the analytics and timing
        /// sections, so it must be updated before they render.
        /// </summary>
        private readonly IScalePrintViewport _Viewport = null;
        /// <summary>
        /// Handed only to the three timing sections.
        /// </summary>
        private readonly EVOpenGLControl _glControl = null;
        private readonly SPBlast _Blast = null;
        private readonly DateTime? _DateFired = null;
        /// <summary>
        /// Section selection tested bit by bit in CreateDocument and also passed whole to the front
        /// page component.
        /// </summary>
        private readonly ReportElements _ReportElements;
        /// <summary>
        /// Copied into every printing system and link. _PaperKind is written after it, so the paper
        /// kind set here is the one that takes effect.
        /// </summary>
        private readonly PageSettings _PageSettings;
        private readonly PaperKind _PaperKind;

        /// <summary>
        /// Each member is a distinct bit from 1 &lt;&lt; 0 to 1 &lt;&lt; 22, so any combination can
        /// be OR-ed together and tested with (flags &amp; X) != 0. The append order in
        /// CreateDocument is not bit order: BlastSummary (bit 21) and EnvironmentReport (bit 22)
        /// come right after the front page, and CalculationsQuantities (bit 9) comes after the time
        /// envelope.
        /// </summary>
        [Flags]
        public enum ReportElements
        {
            /// <summary>
            /// With None, CreateDocument appends no section pages and produces only the front page.
            /// </summary>
            None                                 = 0,
            BlastHeader                          = 1 << 0,
            BlastKpis                            = 1 << 1,
            BlastNotes                           = 1 << 2,
            Temperature                          = 1 << 3,
            WaterDepth                           = 1 << 4,
            DrillingAccuracyDrilledVsDesign      = 1 << 5,
            DrillingAccuracyFirstLengthVsDesign  = 1 << 6,
            DrillingAccuracyMeasuredVsDesign     = 1 << 7,
            LoadingHoleWeightPrecent             = 1 << 8,
            CalculationsQuantities               = 1 << 9,
            CalculationsAngleOfInitiation        = 1 << 10,
            CalculationsFirstMovement            = 1 << 11,
            CalculationsBurdenRelief             = 1 << 12,
            CalculationsTimeEnvelope             = 1 << 13,
            QuantitiesByHoleType                 = 1 << 14,
            BulkExplosivesQuantities             = 1 << 15,
            PackagedExplosivesQuantities         = 1 << 16,
            InertQuantities                      = 1 << 17,
            InitiatingQuantities                 = 1 << 18,
            AccessoriesQuantities                = 1 << 19,
            WebGenQuantities                     = 1 << 20,
            BlastSummary                         = 1 << 21,
            EnvironmentReport                    = 1 << 22,
        }

        /// <summary>
        /// Passed to every analytics and timing section.
        /// </summary>
        private readonly bool _ShowNorth;

        /// <summary>
        /// Drawable page area in document units, rounded to whole units. It stays Empty until
        /// SettingsChanged first runs.
        /// </summary>
        private SizeF _DrawSize = SizeF.Empty;

        /// <summary>
        /// Only stores state and prepares the main printing system. The page settings are applied
        /// to that system later, in CreateDocument.
        /// </summary>
        public BlastReportManager(SPBlast blast, EVOpenGLControl glControl, DateTime? dateFired, ReportElements reportElements, PageSettings pageSettings, PaperKind paperKind, bool showNorth, IScalePrintViewport viewport)
        {
            _Blast = blast;
            _glControl = glControl;
            _DateFired = dateFired;
            _ReportElements = reportElements;


            _Viewport = viewport;

            _PageSettings = pageSettings;
            _PaperKind = paperKind;

            _ShowNorth = showNorth;

            _PrintingSystem = new PrintingSystem();

            _PrintingSystem.PageSettings.PaperKind = _PaperKind; 
            // Document units are 1/300 inch, so sizes read later from Graph are in those units.
            _PrintingSystem.Graph.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Document;
            // The handlers are attached after the paper kind and unit are set, so those two
            // assignments cannot reach SettingsChanged through the events.
            _PrintingSystem.AfterMarginsChange += new MarginsChangeEventHandler(printingSystem1_AfterMarginsChange);
            _PrintingSystem.PageSettingsChanged += new EventHandler(printingSystem1_PageSettingsChanged);
        }

        /// <summary>
        /// Suggested PDF path. A blast whose FileName is "" gets a name built from the last-used
        /// folder in user data (default "") and the unnamed-blast format filled with the current
        /// time; at 14:05:09 the argument is "140509", followed by ".pdf". Otherwise the blast path
        /// keeps its folder and name and only its extension changes: pit3.blast becomes pit3.pdf.
        /// </summary>
        public string ExportFilename
        {
            get
            {
                if (_Blast.FileName == "")
                    return Path.Combine(AppUtils.UserData.asString("Files/LastFilePath", ""), String.Format(Properties.StrResources.stUnnamedBlast, DateTime.Now.ToString("HHmmss")) + ".pdf");
                else
                    return Path.ChangeExtension(_Blast.FileName, "pdf");
            }
        }

        /// <summary>
        /// PDF options are set before the document is built, then CreateDocument rebuilds all
        /// pages, so the file reflects the blast and flags as they are at call time.
        /// </summary>
        public void ExportDocument(string filename)
        {
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Author = Environment.UserName;
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Application = Application.ProductName;
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Subject = Properties.StrResources.stPdfPropertiesSubject;
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Title = Properties.StrResources.stBlastReportTitle;
            // Images are converted to JPEG at the highest quality setting, and the PDF stream is
            // compressed.
            _PrintingSystem.ExportOptions.Pdf.Compressed = true;
            _PrintingSystem.ExportOptions.Pdf.ConvertImagesToJpeg = true;
            _PrintingSystem.ExportOptions.Pdf.ImageQuality = PdfJpegImageQuality.Highest;

            CreateDocument();
            _PrintingSystem.ExportToPdf(filename);
        }

        private static readonly string FONT_NAME = "Tahoma";

        /// <summary>
        /// Static fonts shared by every instance and by any code that reads these public fields.
        /// </summary>
        public static readonly System.Drawing.Font _LargeHeadingFont = new Font(FONT_NAME, 24, System.Drawing.FontStyle.Bold);
        public static readonly System.Drawing.Font _MidHeadingFont = new Font(FONT_NAME, 18, System.Drawing.FontStyle.Bold);
        public static readonly System.Drawing.Font _SmallHeadingFont = new Font(FONT_NAME, 12, System.Drawing.FontStyle.Bold);
        public static readonly System.Drawing.Font _SmallHeadingValueFont = new Font(FONT_NAME, 12, System.Drawing.FontStyle.Regular);
        public static readonly System.Drawing.Font _FrontPageTableHeadingFont = new Font(FONT_NAME, 11, System.Drawing.FontStyle.Bold);
        public static readonly System.Drawing.Font _FrontPageTableFont = new Font(FONT_NAME, 11, System.Drawing.FontStyle.Regular);
        public static readonly System.Drawing.Font _ViewHeadingFont = new Font(FONT_NAME, 18, System.Drawing.FontStyle.Bold);

        /// <summary>
        /// Opaque colours given as ARGB byte components. They are static but not readonly, so any
        /// code can reassign them.
        /// </summary>
        public static System.Drawing.Color COLOR_GALMEVO_NAVY = System.Drawing.Color.FromArgb(0xFF, 0x00, 0x2d, 0x64);
        public static System.Drawing.Color COLOR_SUB_HEADING = System.Drawing.Color.FromArgb(0xFF, 0xde, 0xde, 0xe6);
        public static System.Drawing.Color COLOR_VERY_LIGHT_GRAY = System.Drawing.Color.FromArgb(0xFF, 0xee, 0xee, 0xee);

        /// <summary>
        /// Gives each section its own printing system, so one section's layout and pagination
        /// cannot disturb another's. The paper size is written last, after the paper kind, so the
        /// stored _PageSettings size is the last value written. The unit matches the main system.
        /// </summary>
        private PrintingSystem GetPrintingSystem()
        {
            PrintingSystem printingSystem = new PrintingSystem();
            printingSystem.PageSettings.Assign(_PageSettings);
            printingSystem.PageSettings.PaperKind = _PaperKind;
            printingSystem.PageSettings.PageSettings.PaperSize = _PageSettings.PaperSize;
            printingSystem.Graph.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Document;
            return printingSystem;
        }

        /// <summary>
        /// Margin edits on the main printing system route to the same recomputation as page-setting
        /// changes.
        /// </summary>
        void printingSystem1_AfterMarginsChange(object sender, MarginsChangeEventArgs e)
        {
            SettingsChanged();
        }

        void printingSystem1_PageSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged();
        }

        /// <summary>
        /// Public so callers can refresh the viewport directly; CreateDocument also calls it before
        /// rendering any section.
        /// </summary>
        public void SettingsChanged()
        {
            if (_PrintingSystem is null) return;
            // Size.Round rounds each dimension to the nearest whole document unit, so the
            // Size.Truncate below leaves the values unchanged.
            _DrawSize = Size.Round(_PrintingSystem.Graph.ClientPageSize);

            // The region is anchored at the origin, the second rectangle is empty, and the scale
            // is one millimetre in document units: 300 / 25.4 ≈ 11.81.
            _Viewport.SetPrintRegion(new Rectangle(Point.Empty, Size.Truncate(_DrawSize)), Rectangle.Empty, GraphicsUnitConverter.Convert(1F, GraphicsUnit.Millimeter, GraphicsUnit.Document));
        }

        /// <summary>
        /// Copies orientation and all four margins from _PageSettings. Callers that need a fixed
        /// orientation overwrite Landscape after this call, which is why the order matters.
        /// </summary>
        private void SetPageSettings(PrintableComponentLink link)
        {
            link.Landscape = _PageSettings.Landscape;
            link.Margins.Left = _PageSettings.Margins.Left;
            link.Margins.Top = _PageSettings.Margins.Top;
            link.Margins.Right = _PageSettings.Margins.Right;
            link.Margins.Bottom = _PageSettings.Margins.Bottom;
        }

        /// <summary>
        /// Re-applies page settings to the main system and refreshes the viewport region first,
        /// because the analytics and timing sections read _Viewport while rendering. Sections are
        /// appended in the order of the if blocks below.
        /// </summary>
        public void CreateDocument()
        {
            _PrintingSystem.Graph.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Document;
            _PrintingSystem.PageSettings.Assign(_PageSettings);
            _PrintingSystem.PageSettings.PaperKind = _PaperKind;
            _PrintingSystem.PageSettings.PageSettings.PaperSize = _PageSettings.PaperSize;
            SettingsChanged();

            // The front page renders directly into the main system, so link1.PrintingSystem is
            // _PrintingSystem and all appended pages follow it.
            PrintableComponentLink link1 = new PrintableComponentLink(_PrintingSystem);
            link1.Component = new BlastReportFrontPageViewComponentLink(_Blast, _ReportElements);
            SetPageSettings(link1);
            // Forces the front page to portrait, overriding the Landscape value that
            // SetPageSettings just copied.
            link1.Landscape = false;
            link1.PaperKind = _PaperKind;
            link1.CreateDocument();

            // Each section follows the same steps: fresh printing system, component, page
            // settings, render, then append the rendered pages to the main system.
            if ((_ReportElements & ReportElements.BlastSummary) != 0)
            {
                PrintableComponentLink link1b = new PrintableComponentLink(GetPrintingSystem());
                link1b.Component = new BlastReportBlastSummaryViewComponentLink(_Blast);
                SetPageSettings(link1b);
                link1b.PaperKind = _PaperKind;
                link1b.CreateDocument();
                // Pages are taken from the section's own printing system and added after all pages
                // already in the main system.
                link1.PrintingSystem.Pages.AddRange(link1b.PrintingSystem.Pages);
            }

            if ((_ReportElements & ReportElements.EnvironmentReport) != 0)
            {
                PrintableComponentLink link1b = new PrintableComponentLink(GetPrintingSystem());
                link1b.Component = new BlastReportEnvironmentComponentLink(_Blast);
                SetPageSettings(link1b);
                link1b.PaperKind = _PaperKind;
                link1b.CreateDocument();
                link1.PrintingSystem.Pages.AddRange(link1b.PrintingSystem.Pages);
            }

            // The analytics sections differ only in title, exception kind and the integer
            // argument. Temperature and water depth pass -1, and the three drilling accuracy pages
            // share DrillingAccuracy with 0, 1 and 2.
            if ((_ReportElements & ReportElements.Temperature) != 0)
            {
                PrintableComponentLink link1b = new PrintableComponentLink(GetPrintingSystem());
                link1b.Component = new AnalyticsViewComponentLink(_Viewport, _Blast, Properties.StrResources.stBlastReportTemperature, SPHoleException.TemperatureAll, -1, _ShowNorth);
                SetPageSettings(link1b);
                link1b.PaperKind = _PaperKind;
                link1b.CreateDocument();
                link1.PrintingSystem.Pages.AddRange(link1b.PrintingSystem.Pages);
            }

            if ((_ReportElements & ReportElements.WaterDepth) != 0)
            {
                PrintableComponentLink link1b = new PrintableComponentLink(GetPrintingSystem());
                link1b.Component = new AnalyticsViewComponentLink(_Viewport, _Blast, Properties.StrResources.stBlastReportWaterDepth, SPHoleException.WaterDepth, -1, _ShowNorth);
                SetPageSettings(link1b);
                link1b.PaperKind = _PaperKind;
                link1b.CreateDocument();
                link1.PrintingSystem.Pages.AddRange(link1b.PrintingSystem.Pages);
            }

            if ((_ReportElements & ReportElements.DrillingAccuracyDrilledVsDesign) != 0)
            {
                PrintableComponentLink link1b = new PrintableComponentLink(GetPrintingSystem());
                link1b.Component = new AnalyticsViewComponentLink(_Viewport, _Blast, Properties.StrResources.stBlastReportDrillAccuracy1, SPHoleException.DrillingAccuracy, 0, _ShowNorth);
                SetPageSettings(link1b);
                link1b.PaperKind = _PaperKind;
                link1b.CreateDocument();
                link1.PrintingSystem.Pages.AddRange(link1b.PrintingSystem.Pages);
            }

            if ((_ReportElements & ReportElements.DrillingAccuracyFirstLengthVsDesign) != 0)
            {
                PrintableComponentLink link1b = new PrintableComponentLink(GetPrintingSystem());
                link1b.Component = new AnalyticsViewComponentLink(_Viewport, _Blast, Properties.StrResources.stBlastReportDrillAccuracy2, SPHoleException.DrillingAccuracy, 1, _ShowNorth);
                SetPageSettings(link1b);
                link1b.PaperKind = _PaperKind;
                link1b.CreateDocument();
                link1.PrintingSystem.Pages.AddRange(link1b.PrintingSystem.Pages);
            }

            if ((_ReportElements & ReportElements.DrillingAccuracyMeasuredVsDesign) != 0)
            {
                PrintableComponentLink link1b = new PrintableComponentLink(GetPrintingSystem());
                link1b.Component = new AnalyticsViewComponentLink(_Viewport, _Blast, Properties.StrResources.stBlastReportDrillAccuracy3, SPHoleException.DrillingAccuracy, 2, _ShowNorth);
                SetPageSettings(link1b);
                link1b.PaperKind = _PaperKind;
                link1b.CreateDocument();
                link1.PrintingSystem.Pages.AddRange(link1b.PrintingSystem.Pages);
            }

            if ((_ReportElements & ReportElements.LoadingHoleWeightPrecent) != 0)
            {
                PrintableComponentLink link1b = new PrintableComponentLink(GetPrintingSystem());
                link1b.Component = new AnalyticsViewComponentLink(_Viewport, _Blast, Properties.StrResources.stBlastReportLoadingAccuracy, SPHoleException.LoadingAccuracyMass, 0, _ShowNorth);
                SetPageSettings(link1b);
                link1b.PaperKind = _PaperKind;
                link1b.CreateDocument();
                link1.PrintingSystem.Pages.AddRange(link1b.PrintingSystem.Pages);
            }

            // The three timing sections share the viewport and the GL control and differ only in
            // title and TimingCalculationMode.
            if ((_ReportElements & ReportElements.CalculationsAngleOfInitiation) != 0)
            {
                PrintableComponentLink link1b = new PrintableComponentLink(GetPrintingSystem());
                link1b.Component = new TimingViewComponentLink(_Viewport, _Blast, Properties.StrResources.stBlastReportAngleOfInitiation, _glControl, frmTimingCalculation.TimingCalculationMode.TimingContours, _ShowNorth);
                SetPageSettings(link1b);
                link1b.PaperKind = _PaperKind;
                link1b.CreateDocument();
                link1.PrintingSystem.Pages.AddRange(link1b.PrintingSystem.Pages);
            }

            if ((_ReportElements & ReportElements.CalculationsFirstMovement) != 0)
            {
                PrintableComponentLink link1b = new PrintableComponentLink(GetPrintingSystem());
                link1b.Component = new TimingViewComponentLink(_Viewport, _Blast, Properties.StrResources.stBlastReportFirstMovement, _glControl, frmTimingCalculation.TimingCalculationMode.FirstMovement, _ShowNorth);
                SetPageSettings(link1b);
                link1b.PaperKind = _PaperKind;
                link1b.CreateDocument();
                link1.PrintingSystem.Pages.AddRange(link1b.PrintingSystem.Pages);
            }

            if ((_ReportElements & ReportElements.CalculationsBurdenRelief) != 0)
            {
                PrintableComponentLink link1b = new PrintableComponentLink(GetPrintingSystem());
                link1b.Component = new TimingViewComponentLink(_Viewport, _Blast, Properties.StrResources.stBlastReportBurdenRelief, _glControl, frmTimingCalculation.TimingCalculationMode.BurdenRelief, _ShowNorth);
                SetPageSettings(link1b);
                link1b.PaperKind = _PaperKind;
                link1b.CreateDocument();
                link1.PrintingSystem.Pages.AddRange(link1b.PrintingSystem.Pages);
            }

            // The time envelope needs at least one timing overlap setting. With none, the page is
            // left out even when its flag is set.
            if ((_ReportElements & ReportElements.CalculationsTimeEnvelope) != 0 && _Blast.TimingOverlapSettings.Count > 0)
            {
                PrintingSystem printingSystem = GetPrintingSystem();
                // This section is landscape regardless of _PageSettings.Landscape.
                printingSystem.PageSettings.Landscape = true;

                // PageSettings margins are in hundredths of an inch, so converting them as inches
                // and dividing by 100 gives pixels. At 96 pixels per inch, a margin of 100 becomes
                // 96.
                float mLeft = GraphicsUnitConverter.Convert(_PageSettings.Margins.Left, GraphicsUnit.Inch, GraphicsUnit.Pixel) / 100F;
                float mRight = GraphicsUnitConverter.Convert(_PageSettings.Margins.Right, GraphicsUnit.Inch, GraphicsUnit.Pixel) / 100F;
                float mTop = GraphicsUnitConverter.Convert(_PageSettings.Margins.Top, GraphicsUnit.Inch, GraphicsUnit.Pixel) / 100F;
                float mBottom = GraphicsUnitConverter.Convert(_PageSettings.Margins.Bottom, GraphicsUnit.Inch, GraphicsUnit.Pixel) / 100F;

                // The unit is switched to Pixel before ClientPageSize is read, so page size and
                // margins are in the same unit.
                printingSystem.Graph.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Pixel;

                // Width is reduced by the top and bottom margins and height by the left and right
                // margins, then each is scaled to 95%. Example: client width 1000 with margins of
                // 96 gives (1000 - 192) * 0.95 = 767.6, truncated to 767.
                float dw = (printingSystem.Graph.ClientPageSize.Width - mTop - mBottom) * 0.95F;
                float dh = (printingSystem.Graph.ClientPageSize.Height - mLeft - mRight) * 0.95F;
                Size size = new Size((int)dw, (int)dh);

                // The component receives this printing system and builds a composite link sized to
                // the computed area. Pages are then taken from the printing system handed to the
                // component, not from a separate link system.
                TimeEnvelopeComponentLink comp = new TimeEnvelopeComponentLink(printingSystem, _PageSettings, _Blast);
                CompositeLink link = comp.CreateDetail(size, _PaperKind);
                link.Landscape = true;
                link.PaperKind = _PaperKind;
                link.CreateDocument();

                link1.PrintingSystem.Pages.AddRange(printingSystem.Pages);
            }

            // The quantities sections force landscape after SetPageSettings, so their orientation
            // ignores _PageSettings.Landscape.
            if ((_ReportElements & ReportElements.CalculationsQuantities) != 0)
            {
                PrintingSystem printingSystem = GetPrintingSystem();
                PrintableComponentLink link = new PrintableComponentLink(printingSystem);
                link.Component = new BlastReportQuantitiesViewComponentLink(_Blast);
                SetPageSettings(link);
                link.Landscape = true;
                link.PaperKind = _PaperKind;
                link.CreateDocument();
                link1.PrintingSystem.Pages.AddRange(link.PrintingSystem.Pages);
            }

            if ((_ReportElements & ReportElements.QuantitiesByHoleType) != 0)
            {
                PrintingSystem printingSystem = GetPrintingSystem();
                PrintableComponentLink link = new PrintableComponentLink(printingSystem);
                link.Component = new QuantitiesViewComponentLink(_Blast, true);
                SetPageSettings(link);
                link.Landscape = true;
                link.PaperKind = _PaperKind;
                link.CreateDocument();
                link1.PrintingSystem.Pages.AddRange(link.PrintingSystem.Pages);
            }

            // The five quantity-tab sections share one component type and differ only in
            // QuantitiesTabViewType.
            if ((_ReportElements & ReportElements.BulkExplosivesQuantities) != 0)
            {
                PrintingSystem printingSystem = GetPrintingSystem();
                PrintableComponentLink link = new PrintableComponentLink(printingSystem);
                link.Component = new QuantitiesTabComponentLink(_Blast, QuantitiesTabComponentLink.QuantitiesTabViewType.BulkExplosives);
                SetPageSettings(link);
                link.Landscape = true;
                link.PaperKind = _PaperKind;
                link.CreateDocument();
                link1.PrintingSystem.Pages.AddRange(link.PrintingSystem.Pages);
            }

            if ((_ReportElements & ReportElements.PackagedExplosivesQuantities) != 0)
            {
                PrintingSystem printingSystem = GetPrintingSystem();
                PrintableComponentLink link = new PrintableComponentLink(printingSystem);
                link.Component = new QuantitiesTabComponentLink(_Blast, QuantitiesTabComponentLink.QuantitiesTabViewType.PackagedExplosives);
                SetPageSettings(link);
                link.Landscape = true;
                link.PaperKind = _PaperKind;
                link.CreateDocument();
                link1.PrintingSystem.Pages.AddRange(link.PrintingSystem.Pages);
            }

            if ((_ReportElements & ReportElements.InertQuantities) != 0)
            {
                PrintingSystem printingSystem = GetPrintingSystem();
                PrintableComponentLink link = new PrintableComponentLink(printingSystem);
                link.Component = new QuantitiesTabComponentLink(_Blast, QuantitiesTabComponentLink.QuantitiesTabViewType.InertProducts);
                SetPageSettings(link);
                link.Landscape = true;
                link.PaperKind = _PaperKind;
                link.CreateDocument();
                link1.PrintingSystem.Pages.AddRange(link.PrintingSystem.Pages);
            }

            if ((_ReportElements & ReportElements.InitiatingQuantities) != 0)
            {
                PrintingSystem printingSystem = GetPrintingSystem();
                PrintableComponentLink link = new PrintableComponentLink(printingSystem);
                link.Component = new QuantitiesTabComponentLink(_Blast, QuantitiesTabComponentLink.QuantitiesTabViewType.Initiating);
                SetPageSettings(link);
                link.Landscape = true;
                link.PaperKind = _PaperKind;
                link.CreateDocument();
                link1.PrintingSystem.Pages.AddRange(link.PrintingSystem.Pages);
            }

            if ((_ReportElements & ReportElements.AccessoriesQuantities) != 0)
            {
                PrintingSystem printingSystem = GetPrintingSystem();
                PrintableComponentLink link = new PrintableComponentLink(printingSystem);
                link.Component = new QuantitiesTabComponentLink(_Blast, QuantitiesTabComponentLink.QuantitiesTabViewType.Accessories);
                SetPageSettings(link);
                link.Landscape = true;
                link.PaperKind = _PaperKind;
                link.CreateDocument();
                link1.PrintingSystem.Pages.AddRange(link.PrintingSystem.Pages);
            }

            if ((_ReportElements & ReportElements.WebGenQuantities) != 0)
            {
                PrintingSystem printingSystem = GetPrintingSystem();
                PrintableComponentLink link = new PrintableComponentLink(printingSystem);
                link.Component = new QuantitiesTabComponentLink(_Blast, QuantitiesTabComponentLink.QuantitiesTabViewType.WebGen);
                SetPageSettings(link);
                link.Landscape = true;
                link.PaperKind = _PaperKind;
                link.CreateDocument();
                link1.PrintingSystem.Pages.AddRange(link.PrintingSystem.Pages);
            }
        }

        /// <summary>
        /// Converts millimetres to document units (1/300 inch); for example, MM(10) ≈ 118.11.
        /// </summary>
        public static float MM(float mm)
        {
            return GraphicsUnitConverter.Convert(mm, GraphicsUnit.Millimeter, GraphicsUnit.Document);
        }
    }
}
