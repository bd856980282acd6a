using System.Drawing;
using System.Drawing.Imaging;
using DevExpress.XtraPrinting;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Base of the scaled print managers: a printable component link over a userPrintablePanel
    /// that renders the design at the viewport's scale. After the design is painted the manager
    /// prints its legend (title block, logos, scale), then the caller's after brick paint handler
    /// draws its own legends.
    /// </summary>
    public abstract class BaseScalePrintManager
    {
        protected PrintingSystem BlastPrintingSystem;
        protected PrintableComponentLink _PrintableComponentLink;
        protected userPrintablePanel _BlastDesignPanel;
        protected AfterBrickPaint _CallerAfterBrickPaint;
        protected AfterBrickPaint _CallerBeforeBrickPaint;
        protected string _JobTitle = "";
        protected double _UserPrintScale;
        protected TitleOptions _TitleOptions = TitleOptions.FullTitleBlock;
        protected int _LogoHeight;
        protected PointF _OffsetCorner;

        /// <summary>Text size of the printed legends.</summary>
        public double TextSize { get; set; } = 10;

        /// <summary>Height of the logos printed by the last legend (0 when none).</summary>
        public int LogoHeight { get { return _LogoHeight; } }

        public TitleOptions TitleOptions
        {
            get { return _TitleOptions; }
            set { _TitleOptions = value; }
        }

        /// <summary>The printed scale 1:n; 0 when the print is not to scale.</summary>
        public double UserPrintScale { get { return _UserPrintScale; } }

        public bool BlackAndWhite
        {
            get { return _BlastDesignPanel != null && _BlastDesignPanel.BlackAndWhite; }
            set { if (_BlastDesignPanel != null) _BlastDesignPanel.BlackAndWhite = value; }
        }

        /// <summary>The file name offered when the document is exported.</summary>
        public virtual string ExportFilename
        {
            get { return (_JobTitle == "" ? "Print" : _JobTitle) + ".pdf"; }
        }

        /// <summary>Default page: landscape, full title block.</summary>
        public virtual void DefaultSettings()
        {
            _TitleOptions = TitleOptions.FullTitleBlock;
            BlastPrintingSystem.PageSettings.Landscape = true;
        }

        /// <summary>
        /// Takes the printing system's page settings onto the link and the printed scale from the
        /// viewport (user scale / print scale).
        /// </summary>
        public virtual void SettingsChanged()
        {
            XtraPageSettings ps = BlastPrintingSystem.PageSettings;
            _PrintableComponentLink.Landscape = ps.Landscape;
            _PrintableComponentLink.PaperKind = ps.PaperKind;
            _PrintableComponentLink.Margins = new System.Drawing.Printing.Margins(ps.LeftMargin, ps.RightMargin, ps.TopMargin, ps.BottomMargin);
            IScalePrintViewport viewport = _BlastDesignPanel?.Viewport;
            _UserPrintScale = (viewport == null || viewport.PrintScale == 0) ? 0 : viewport.UserScale / viewport.PrintScale;
        }

        /// <summary>Makes the document: the footer on each page when asked, then the pages.</summary>
        public virtual void CreateDocument()
        {
            PageHeaderFooter phf = _PrintableComponentLink.PageHeaderFooter;
            if (phf == null)
                _PrintableComponentLink.PageHeaderFooter = phf = new PageHeaderFooter();
            phf.Footer.Content.Clear();
            if (_TitleOptions == TitleOptions.FooterOnEachPage)
            {
                phf.Footer.Content.AddRange(GetFooterStrings());
                phf.Footer.LineAlignment = BrickAlignment.Near;
            }
            SettingsChanged();
            BlastPrintingSystem.Begin();
            _PrintableComponentLink.CreateDocument();
            BlastPrintingSystem.End();
        }

        /// <summary>Exports the document, made afresh, to a PDF file.</summary>
        public virtual void ExportDocument(string filename)
        {
            CreateDocument();
            _PrintableComponentLink.ExportToPdf(filename);
        }

        /// <summary>The left, centre and right footer texts.</summary>
        protected virtual string[] GetFooterStrings()
        {
            return new string[] { "", "", "" };
        }

        /// <summary>Prints the legend (title block, logos, scale) into the page rectangle.</summary>
        public virtual void PrintBlastLegend(Graphics gr, RectangleF rect)
        {
        }

        protected void BeforeBrickPaint(Graphics gr, RectangleF rect, IScalePrintViewport viewport)
        {
            _CallerBeforeBrickPaint?.Invoke(gr, rect, viewport);
        }

        protected void AfterBrickPaint(Graphics gr, RectangleF rect, IScalePrintViewport viewport)
        {
            PrintBlastLegend(gr, rect);
            _CallerAfterBrickPaint?.Invoke(gr, rect, viewport);
        }

        /// <summary>A grey scale copy of the image (luminance weights 0.3, 0.59, 0.11).</summary>
        public static Bitmap ConvertToGreyScale(Image image)
        {
            Bitmap grey = new Bitmap(image.Width, image.Height);
            using (Graphics g = Graphics.FromImage(grey))
            {
                ColorMatrix cm = new ColorMatrix(new float[][]
                {
                    new float[] { 0.3f, 0.3f, 0.3f, 0, 0 },
                    new float[] { 0.59f, 0.59f, 0.59f, 0, 0 },
                    new float[] { 0.11f, 0.11f, 0.11f, 0, 0 },
                    new float[] { 0, 0, 0, 1, 0 },
                    new float[] { 0, 0, 0, 0, 1 }
                });
                using (ImageAttributes attributes = new ImageAttributes())
                {
                    attributes.SetColorMatrix(cm);
                    g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
                }
            }
            return grey;
        }
    }
}
