/*
 * Builds a multi-section blast report and exports it as a PDF. The constructor stores the blast
 * data, report options and page setup, and creates one main printing system. That system's margin
 * and page-setting events run SettingsChanged, which sizes the shared print viewport to the page.
 * CreateDocument renders the front page into the main system. It then renders each section
 * selected in the ReportElements mask into its own fresh printing system and appends those pages
 * to the main one, so page order follows the order of the section blocks, not the flag values.
 * ExportDocument sets the PDF properties, calls CreateDocument and writes the file.
 */
using Galmevo.SPCommon.Classes;
using Cosmos.Holes.Contracts.Get;
using Cosmos.PlanMetadata.Contracts.Get;
using Cosmos.SiteConfig.Contracts.Get;
using Cosmos.ReportingApi.Contracts;
using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using System;
using System.Drawing;
using static Galmevo.SPCommon.Forms.frmTimingCalculation;

namespace Galmevo.SPCommon.Reporting
{
    public class BlastIqBlastReportManager
    {
        /// <summary>
        /// Fonts are static and shared by every report built in the process; all are sized in
        /// points and use the one face named here.
        /// </summary>
        private static readonly string FONT_NAME = "Tahoma";
        public static readonly Font _LargeHeadingFont = new Font(FONT_NAME, 24, FontStyle.Bold);
        public static readonly Font _SmallHeadingFont = new Font(FONT_NAME, 12, FontStyle.Bold);
        public static readonly Font _SmallHeadingValueFont = new Font(FONT_NAME, 12, FontStyle.Regular);
        public static readonly Font _FrontPageTableHeadingFont = new Font(FONT_NAME, 11, FontStyle.Bold);
        public static readonly Font _FrontPageTableFont = new Font(FONT_NAME, 11, FontStyle.Regular);
        public static readonly Font _ViewHeadingFont = new Font(FONT_NAME, 18, FontStyle.Bold);

        /// <summary>
        /// Report colors, all fully opaque (alpha 255).
        /// </summary>
        public static Color COLOR_GALMEVO_NAVY = Color.FromArgb(255, 0x00, 0x2d, 0x64);
        public static Color COLOR_SUB_HEADING = Color.FromArgb(255, 222, 222, 230);
        public static Color COLOR_VERY_LIGHT_GRAY = Color.FromArgb(255, 238, 238, 238);
        /// <summary>
        /// Main printing system: the front page is rendered into it, every selected section's pages
        /// are appended to it, and it is the one exported to PDF.
        /// </summary>
        private readonly DevExpress.XtraPrinting.PrintingSystem _PrintingSystem;
        /// <summary>
        /// Viewport handed to every analytics and timing section; SettingsChanged sets its print
        /// region from the main printing system's page size, so those sections draw against the
        /// main page's client area.
        /// </summary>
        private readonly Galmevo.EVLibrary.IScalePrintViewport _Viewport;
        private readonly Galmevo.EVLibrary.EVOpenGLControl _glControl;
        private readonly SPBlast _Blast;
        private readonly KpiArray _BlastKpis;
        private readonly PlanTags _BlastTags;
        private readonly PlanNoteArray _PlanNotes;
        private readonly KpiSiteConfig _KpiSiteConfig;
        private readonly PlanTagSiteConfig _TagSiteConfig;
        private readonly DateTime? _DateFired;
        /// <summary>
        /// Bit mask of sections to include; CreateDocument tests each bit with HasFlag, and the
        /// whole mask is also passed to the front page component.
        /// </summary>
        private readonly ReportElements _ReportElements;
        /// <summary>
        /// Caller's page setup, copied into every printing system and link; its margins are in
        /// hundredths of an inch.
        /// </summary>
        private readonly System.Drawing.Printing.PageSettings _PageSettings;
        private readonly System.Drawing.Printing.PaperKind _PaperKind;
        private readonly bool _ShowNorth;
        /// <summary>
        /// Client page size of the main printing system, rounded to whole document units; refreshed
        /// on each SettingsChanged call.
        /// </summary>
        private SizeF _DrawSize;
        /// <summary>
        /// Each section gets its own printing system set up like the main one, so its pages can be
        /// built separately and then moved into the main document. PaperKind is set after Assign,
        /// and PaperSize on the inner settings is set last, so the size from the caller's settings
        /// is the final value held. The Document page unit is 1/300 inch.
        /// </summary>
        private DevExpress.XtraPrinting.PrintingSystem GetNewPrintingSystem()
        {
            var printingSystem = new DevExpress.XtraPrinting.PrintingSystem();
            printingSystem.PageSettings.Assign(_PageSettings);
            printingSystem.PageSettings.PaperKind = _PaperKind;
            printingSystem.PageSettings.PageSettings.PaperSize = _PageSettings.PaperSize;
            printingSystem.Graph.PageUnit = DXGraphicsUnit.Document;
            return printingSystem;
        }

        /// <summary>
        /// Copies orientation and all four margins onto a link; callers that need a fixed
        /// orientation set Landscape again afterwards, so this call must come before those
        /// overrides.
        /// </summary>
        private void SetPageSettings(DevExpress.XtraPrinting.PrintableComponentLink link)
        {
            link.Landscape = _PageSettings.Landscape;
            link.Margins.Left = _PageSettings.Margins.Left;
            link.Margins.Top = _PageSettings.Margins.Top;
            link.Margins.Right = _PageSettings.Margins.Right;
            link.Margins.Bottom = _PageSettings.Margins.Bottom;
        }

        /// <summary>
        /// Each member is a distinct bit, so sections combine with bitwise or. For example,
        /// BlastNotes | Temperature = 0x4 | 0x8 = 0xC gives the front page, then notes, then the
        /// temperature view. None selects no section block, leaving only the front page.
        /// </summary>
        [Flags]
        public enum ReportElements
        {
            None = 0,
            BlastTags = 0x1,
            BlastKpis = 0x2,
            BlastNotes = 0x4,
            Temperature = 0x8,
            WaterDepth = 0x10,

            /// <summary>
            /// Bits from here on select sections rendered as separate page groups after the front
            /// page.
            /// </summary>
            DrillingAccuracyDrilledVsDesign = 0x20,
            DrillingAccuracyFirstLengthVsDesign = 0x40,
            DrillingAccuracyMeasuredVsDesign = 0x80,
            LoadingHoleWeightPrecent = 0x100,
            CalculationsQuantities = 0x200,
            CalculationsAngleOfInitiation = 0x400,
            CalculationsFirstMovement = 0x800,
            CalculationsBurdenRelief = 0x1000,
            CalculationsTimeEnvelope = 0x2000,
            QuantitiesByHoleType = 0x4000,

            BulkExplosivesQuantities = 0x8000,
            PackagedExplosivesQuantities = 0x10000,
            InertQuantities = 0x20000,
            InitiatingQuantities = 0x40000,
            AccessoriesQuantities = 0x80000,
            WebGenQuantities = 0x100000,
        }

        /// <summary>
        /// Only stores the arguments and creates the main printing system; no page is built until
        /// CreateDocument. The full page settings are applied in CreateDocument rather than here,
        /// and the event handlers are attached after the unit and paper kind are set.
        /// </summary>
        public BlastIqBlastReportManager(
            SPBlast blast,
            Galmevo.EVLibrary.EVOpenGLControl glControl,
            KpiArray blastKpis,
            PlanTags blastTags,
            PlanNoteArray planNotes,
            KpiSiteConfig kpiConfig,
            PlanTagSiteConfig tagSiteConfig,
            DateTime? dateFired,
            ReportElements reportElements,
            System.Drawing.Printing.PageSettings pageSettings,
            System.Drawing.Printing.PaperKind paperKind,
            bool showNorth,
            Galmevo.EVLibrary.IScalePrintViewport viewport)
        {
            _Blast = blast;
            _glControl = glControl;
            _BlastKpis = blastKpis;
            _BlastTags = blastTags;
            _PlanNotes = planNotes;
            _KpiSiteConfig = kpiConfig;
            _TagSiteConfig = tagSiteConfig;
            _DateFired = dateFired;
            _ReportElements = reportElements;
            _Viewport = viewport;

            _PageSettings = pageSettings;
            _PaperKind = paperKind;

            _ShowNorth = showNorth;


            _PrintingSystem = new DevExpress.XtraPrinting.PrintingSystem();

            _PrintingSystem.PageSettings.PaperKind = _PaperKind;
            _PrintingSystem.Graph.PageUnit = DXGraphicsUnit.Document;
            // A margin change and a page settings change both re-run SettingsChanged, so the
            // viewport print region follows the current page size.
            _PrintingSystem.AfterMarginsChange += printingSystem1_AfterMarginsChange;
            _PrintingSystem.PageSettingsChanged += printingSystem1_PageSettingsChanged;
        }
        public const bool SHOW_ZONE_OF_INFLUENCE = true;
        public const bool SHOW_NOTDRILLED = false;
        public const bool SHOW_ABANDONED = false;


        /// <summary>
        /// Computed on each read, so two reads can give different names. With an empty FileName,
        /// the name is built in the last-used folder from the user data setting, with the current
        /// time as HHmmss; for example, 14:05:09 gives 140509. An empty stored folder leaves just
        /// the file name. Otherwise the blast's own path is kept with its extension changed to pdf,
        /// in the same folder.
        /// </summary>
        public string ExportFilename =>
            _Blast.FileName == "" ?
            System.IO.Path.Combine(Calnoza.WinForms.AppUtils.UserData.asString("Files/LastFilePath", ""),
                   string.Format(StrResources.stUnnamedBlast, DateTime.Now.ToString("HHmmss")) + ".pdf") :
            System.IO.Path.ChangeExtension(_Blast.FileName, "pdf");

        /// <summary>
        /// The PDF properties are set before the pages are built and exported; images are converted
        /// to JPEG at the highest quality and the output is compressed.
        /// </summary>
        public void ExportDocument(string filename)
        {
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Author = Environment.UserName;
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Application = System.Windows.Forms.Application.ProductName;
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Subject = StrResources.stPdfPropertiesSubject;
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Title = StrResources.stBlastIqReportTitle;
            _PrintingSystem.ExportOptions.Pdf.Compressed = true;
            _PrintingSystem.ExportOptions.Pdf.ConvertImagesToJpeg = true;
            _PrintingSystem.ExportOptions.Pdf.ImageQuality = PdfJpegImageQuality.Highest;


            // Pages are rebuilt from the current blast data and options before writing, so the
            // file matches the state at the time of the call.
            CreateDocument();
            _PrintingSystem.ExportToPdf(filename);
        }

        /// <summary>
        /// Both event handlers only forward to SettingsChanged.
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
        /// Public so callers can run it directly; CreateDocument also calls it after reapplying
        /// page settings.
        /// </summary>
        public void SettingsChanged()
        {
            if (_PrintingSystem == null)
                return;
            // The client page size is rounded to whole document units; for example, 2250.4 x
            // 3000.6 becomes 2250 x 3001.
            _DrawSize = Size.Round(
                _PrintingSystem.Graph.ClientPageSize);


            // The print region starts at the origin and takes the rounded page size. The last
            // argument is one millimetre in document units: 300 / 25.4 ≈ 11.81.
            _Viewport.SetPrintRegion(
                new Rectangle(Point.Empty,
                    Size.Truncate(_DrawSize)),
                    Rectangle.Empty,
                    GraphicsUnitConverter.Convert(1, GraphicsUnit.Millimeter, GraphicsUnit.Document)
                );
        }

        /// <summary>
        /// Page settings are reapplied to the main printing system on every call. SettingsChanged
        /// is then called explicitly, so the viewport region is set before any section draws,
        /// whether or not the change events fired.
        /// </summary>
        public void CreateDocument()
        {
            #region Create Page Settings
            _PrintingSystem.Graph.PageUnit = DXGraphicsUnit.Document;
            _PrintingSystem.PageSettings.Assign(_PageSettings);
            _PrintingSystem.PageSettings.PaperKind = _PaperKind;
            _PrintingSystem.PageSettings.PageSettings.PaperSize = _PageSettings.PaperSize;
            SettingsChanged();
            #endregion

            // The front page is always rendered and always in portrait, whatever the caller's
            // orientation or mask.
            var mainLink = new PrintableComponentLink(_PrintingSystem);

            mainLink.Component = new FrontPageViewComponentLink(_Blast, _BlastKpis, _BlastTags, _KpiSiteConfig, _TagSiteConfig, _DateFired, _ReportElements);
            SetPageSettings(mainLink);
            mainLink.Landscape = false;
            mainLink.PaperKind = _PaperKind;
            mainLink.CreateDocument();
            #region Create Blast Notes Section
            // Notes pages are forced to portrait, like the front page.
            if (_ReportElements.HasFlag(ReportElements.BlastNotes))
            {
                var notesLink = new PrintableComponentLink(GetNewPrintingSystem());
                notesLink.Component = new FrontPageNotesComponentLink(_Blast, _PlanNotes);
                SetPageSettings(notesLink);
                notesLink.Landscape = false;
                notesLink.PaperKind = _PaperKind;
                notesLink.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(notesLink.PrintingSystem.Pages);
            }
            #endregion
            #region Create Temperature View Section
            // Analytics and timing sections keep the orientation copied by SetPageSettings, since
            // Landscape is not set again for them.
            if (_ReportElements.HasFlag(ReportElements.Temperature))
            {
                var tempLink = new PrintableComponentLink(GetNewPrintingSystem());
                tempLink.Component = new AnalyticsViewComponentLink(_Viewport, _Blast,
                    StrResources.stBlastIqReportTemperature,
                    SPHoleException.TemperatureAll,
                     -1, _ShowNorth);
                SetPageSettings(tempLink);
                tempLink.PaperKind = _PaperKind;

                tempLink.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(tempLink.PrintingSystem.Pages);
            }
            #endregion
            #region Create Water Depth View Section
            // Same view component as the temperature section, with the water depth exception kind
            // and the same -1 index.
            if (_ReportElements.HasFlag(ReportElements.WaterDepth))
            {
                var tempLink = new PrintableComponentLink(GetNewPrintingSystem());
                tempLink.Component = new AnalyticsViewComponentLink(_Viewport, _Blast,
                    StrResources.stBlastIqReportWaterDepth,
                    SPHoleException.WaterDepth,
                    -1, _ShowNorth);
                SetPageSettings(tempLink);
                tempLink.PaperKind = _PaperKind;

                tempLink.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(tempLink.PrintingSystem.Pages);
            }
            #endregion
            #region Create Drilling Accuracy Drilled vs Design Section
            // The three drilling accuracy sections use the same exception kind and differ only in
            // their title and in the index 0, 1 or 2 passed to the component.
            if (_ReportElements.HasFlag(ReportElements.DrillingAccuracyDrilledVsDesign))
            {
                var link = new PrintableComponentLink(GetNewPrintingSystem());
                link.Component = new AnalyticsViewComponentLink(_Viewport, _Blast,
                    StrResources.stBlastIqReportDrillAccuracy1,
                    SPHoleException.DrillingAccuracy,
                    0, _ShowNorth);
                SetPageSettings(link);
                link.PaperKind = _PaperKind;

                link.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(link.PrintingSystem.Pages);
            }
            #endregion
            #region Create Drilling Accuracy First Length vs Design Section
            if (_ReportElements.HasFlag(ReportElements.DrillingAccuracyFirstLengthVsDesign))
            {
                var link = new PrintableComponentLink(GetNewPrintingSystem());
                link.Component = new AnalyticsViewComponentLink(_Viewport, _Blast,
                    StrResources.stBlastIqReportDrillAccuracy2,
                    SPHoleException.DrillingAccuracy,
                    1, _ShowNorth);
                SetPageSettings(link);
                link.PaperKind = _PaperKind;

                link.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(link.PrintingSystem.Pages);
            }
            #endregion
            #region Create Drilling Accuracy Measured vs Design Section
            if (_ReportElements.HasFlag(ReportElements.DrillingAccuracyMeasuredVsDesign))
            {
                var link = new PrintableComponentLink(GetNewPrintingSystem());
                link.Component = new AnalyticsViewComponentLink(_Viewport, _Blast,
                    StrResources.stBlastIqReportDrillAccuracy3,
                    SPHoleException.DrillingAccuracy,
                    2, _ShowNorth);
                SetPageSettings(link);
                link.PaperKind = _PaperKind;

                link.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(link.PrintingSystem.Pages);
            }
            #endregion
            #region Create Loading Hole Weight % Section
            // Loading accuracy by mass uses index 0, like the first drilling accuracy section.
            if (_ReportElements.HasFlag(ReportElements.LoadingHoleWeightPrecent))
            {
                var link = new PrintableComponentLink(GetNewPrintingSystem());
                link.Component = new AnalyticsViewComponentLink(_Viewport, _Blast,
                    StrResources.stBlastIqReportLoadingAccuracy,
                    SPHoleException.LoadingAccuracyMass,
                    0, _ShowNorth);
                SetPageSettings(link);
                link.PaperKind = _PaperKind;

                link.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(link.PrintingSystem.Pages);
            }
            #endregion
            #region Create Calculations Angle of Initiation Section
            // Timing sections also take the OpenGL control and differ by calculation mode. This
            // block comes before the quantities block, so these pages precede the
            // CalculationsQuantities pages even though that flag has a lower bit.
            if (_ReportElements.HasFlag(ReportElements.CalculationsAngleOfInitiation))
            {
                var link = new PrintableComponentLink(GetNewPrintingSystem());
                link.Component = new TimingViewComponentLink(_Viewport, _Blast,
                    StrResources.stBlastIqReportAngleOfInitiation,
                    _glControl,
                    TimingCalculationMode.TimingContours, _ShowNorth);
                SetPageSettings(link);
                link.PaperKind = _PaperKind;

                link.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(link.PrintingSystem.Pages);
            }
            #endregion
            #region Create Calculations First Movement Section
            if (_ReportElements.HasFlag(ReportElements.CalculationsFirstMovement))
            {
                var link = new PrintableComponentLink(GetNewPrintingSystem());
                link.Component = new TimingViewComponentLink(_Viewport, _Blast,
                    StrResources.stBlastIqReportFirstMovement,
                    _glControl,
                    TimingCalculationMode.FirstMovement, _ShowNorth);
                SetPageSettings(link);
                link.PaperKind = _PaperKind;

                link.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(link.PrintingSystem.Pages);
            }
            #endregion
            #region Create Calculations Burden Relief Section
            if (_ReportElements.HasFlag(ReportElements.CalculationsBurdenRelief))
            {
                var link = new PrintableComponentLink(GetNewPrintingSystem());
                link.Component = new TimingViewComponentLink(_Viewport, _Blast,
                    StrResources.stBlastIqReportBurdenRelief,
                    _glControl,
                    TimingCalculationMode.BurdenRelief, _ShowNorth);
                SetPageSettings(link);
                link.PaperKind = _PaperKind;

                link.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(link.PrintingSystem.Pages);
            }
            #endregion
            #region Create Calculations Time Envelope Section
            // Skipped when the blast has no timing overlap settings, even if the flag is set.
            if (_ReportElements.HasFlag(ReportElements.CalculationsTimeEnvelope) &&
                _Blast.TimingOverlapSettings.Count > 0)
            {
                // Here link is a printing system, not a link; it is turned to landscape before its
                // client size is read below.
                var link = GetNewPrintingSystem();
                link.PageSettings.Landscape = true;
                // Margins are hundredths of an inch. Converting the raw value as if it were inches
                // and dividing by 100 gives pixels; at 96 pixels per inch, a margin of 50 becomes
                // 4800 / 100 = 48.
                float left = GraphicsUnitConverter.Convert(_PageSettings.Margins.Left, GraphicsUnit.Inch, GraphicsUnit.Pixel) / 100f;
                float right = GraphicsUnitConverter.Convert(_PageSettings.Margins.Right, GraphicsUnit.Inch, GraphicsUnit.Pixel) / 100f;
                float top = GraphicsUnitConverter.Convert(_PageSettings.Margins.Top, GraphicsUnit.Inch, GraphicsUnit.Pixel) / 100f;
                float bottom = GraphicsUnitConverter.Convert(_PageSettings.Margins.Bottom, GraphicsUnit.Inch, GraphicsUnit.Pixel) / 100f;

                // Switching this printing system to pixels makes ClientPageSize comparable with
                // the pixel margins computed above.
                link.Graph.PageUnit = DXGraphicsUnit.Pixel;
                // The client size less the margins, scaled to 95% and truncated; for example,
                // (1100 - 48 - 48) * 0.95 = 953.8, which becomes 953 in docSize.
                float docWidth = (link.Graph.ClientPageSize.Width - top - bottom) * 0.95f;
                float docHeight = (link.Graph.ClientPageSize.Height - left - right) * 0.95f;
                Size docSize = new Size((int)docWidth, (int)docHeight);

                // The component receives the printing system itself and returns the link to build.
                // The pages appended below are read from that same printing system.
                TimeEnvelopeComponentLink comp = new TimeEnvelopeComponentLink(link, _PageSettings, _Blast);
                var compLink = comp.CreateDetail(docSize, this._PaperKind);

                compLink.Landscape = true;
                compLink.PaperKind = _PaperKind;

                compLink.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(link.Pages);
            }
            #endregion
            #region Create Quantities Calculations Section
            // The quantities view is built with false; the by-hole-type block below passes true to
            // the same component. Both are forced to landscape.
            if (_ReportElements.HasFlag(ReportElements.CalculationsQuantities))
            {
                var link = GetNewPrintingSystem();

                var comp = new PrintableComponentLink(link);
                comp.Component = new QuantitiesViewComponentLink(_Blast, false);
                SetPageSettings(comp);
                comp.Landscape = true;
                comp.PaperKind = _PaperKind;

                comp.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(comp.PrintingSystem.Pages);
            }
            #endregion
            #region Create Quantities Calculations by Hole Type Section
            if (_ReportElements.HasFlag(ReportElements.QuantitiesByHoleType))
            {
                var link = GetNewPrintingSystem();

                var comp = new PrintableComponentLink(link);
                comp.Component = new QuantitiesViewComponentLink(_Blast, true);
                SetPageSettings(comp);
                comp.Landscape = true;
                comp.PaperKind = _PaperKind;
                comp.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(comp.PrintingSystem.Pages);
            }
            #endregion
            #region Create Bulk Explosives Quantities Section
            // Each product category uses the same tab component with a different view type, a
            // fresh printing system and landscape orientation.
            if (_ReportElements.HasFlag(ReportElements.BulkExplosivesQuantities))
            {
                var link = GetNewPrintingSystem();
                var comp = new PrintableComponentLink(link);

                comp.Component = new QuantitiesTabComponentLink(_Blast, QuantitiesTabComponentLink.QuantitiesTabViewType.BulkExplosives);
                SetPageSettings(comp);
                comp.Landscape = true;
                comp.PaperKind = _PaperKind;
                comp.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(comp.PrintingSystem.Pages);
            }
            #endregion
            #region Create Packaged Explosives Quantities Section
            if (_ReportElements.HasFlag(ReportElements.PackagedExplosivesQuantities))
            {
                var link = GetNewPrintingSystem();
                var comp = new PrintableComponentLink(link);

                comp.Component = new QuantitiesTabComponentLink(_Blast, QuantitiesTabComponentLink.QuantitiesTabViewType.PackagedExplosives);
                SetPageSettings(comp);
                comp.Landscape = true;
                comp.PaperKind = _PaperKind;
                comp.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(comp.PrintingSystem.Pages);
            }
            #endregion
            #region Create Inert Products Quantities Section
            if (_ReportElements.HasFlag(ReportElements.InertQuantities))
            {
                var link = GetNewPrintingSystem();
                var comp = new PrintableComponentLink(link);

                comp.Component = new QuantitiesTabComponentLink(_Blast, QuantitiesTabComponentLink.QuantitiesTabViewType.InertProducts);
                SetPageSettings(comp);
                comp.Landscape = true;
                comp.PaperKind = _PaperKind;
                comp.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(comp.PrintingSystem.Pages);
            }
            #endregion
            #region Create Initiating Devices Quantities Section
            if (_ReportElements.HasFlag(ReportElements.InitiatingQuantities))
            {
                var link = GetNewPrintingSystem();
                var comp = new PrintableComponentLink(link);

                comp.Component = new QuantitiesTabComponentLink(_Blast, QuantitiesTabComponentLink.QuantitiesTabViewType.Initiating);
                SetPageSettings(comp);
                comp.Landscape = true;
                comp.PaperKind = _PaperKind;
                comp.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(comp.PrintingSystem.Pages);
            }
            #endregion
            #region Create Accessories Quantities Section
            if (_ReportElements.HasFlag(ReportElements.AccessoriesQuantities))
            {
                var link = GetNewPrintingSystem();
                var comp = new PrintableComponentLink(link);

                comp.Component = new QuantitiesTabComponentLink(_Blast, QuantitiesTabComponentLink.QuantitiesTabViewType.Accessories);
                SetPageSettings(comp);
                comp.Landscape = true;
                comp.PaperKind = _PaperKind;
                comp.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(comp.PrintingSystem.Pages);
            }
            #endregion
            #region Create Web-Gen 5 Quantities Section
            // Last section block, so these pages end the document when selected.
            if (_ReportElements.HasFlag(ReportElements.WebGenQuantities))
            {
                var link = GetNewPrintingSystem();
                var comp = new PrintableComponentLink(link);

                comp.Component = new QuantitiesTabComponentLink(_Blast, QuantitiesTabComponentLink.QuantitiesTabViewType.WebGen);
                SetPageSettings(comp);
                comp.Landscape = true;
                comp.PaperKind = _PaperKind;
                comp.CreateDocument();
                mainLink.PrintingSystem.Pages.AddRange(comp.PrintingSystem.Pages);
            }
            #endregion
        }

        /// <summary>
        /// Static helper; for example, MM(10) ≈ 118.1 document units (10 × 300 / 25.4).
        /// </summary>
        public static float MM(float mm)
        {
            // Millimeters to document units = 1/300th of an inch (https://learn.microsoft.com/en-us/previous-versions/office/developer/office-2007/ms535604(v=office.12)?redirectedfrom=MSDN)
            return GraphicsUnitConverter.Convert(mm, GraphicsUnit.Millimeter, GraphicsUnit.Document);
        }
    }
}
