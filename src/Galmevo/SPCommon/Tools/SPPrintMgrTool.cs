using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Tools
{
    /// <summary>
    /// The print tool of a view window: prints the view's entity owner at the view's scale through
    /// the printing system, with the window's before/after handlers drawing legends and titles.
    /// </summary>
    public class SPPrintMgrTool : BaseTool
    {
        /// <summary>Renders the entities of the owner into the page.</summary>
        public delegate void PrintDelegate(Graphics gr, Rectangle marginBounds, IScalePrintViewport viewport, IEntityOwner entityOwner, float pixelPerM);

        /// <summary>Draws what goes before or after the entities (legends, grid, title).</summary>
        public delegate void AfterPrintDelegate(Graphics gr, RectangleF rect, IScalePrintViewport viewport, float textSize, int logoHeight, bool screenPrint, int startY);

        private readonly AfterPrintDelegate _BeforePrint;
        private readonly PrintDelegate _Print;
        private readonly AfterPrintDelegate _AfterPrint;
        private readonly Form _Owner;

        /// <summary>The title of the printed page.</summary>
        public string Title { get; set; } = "";

        /// <summary>Text size of the printed legends, in points.</summary>
        public float TextSize { get; set; } = 10;

        /// <summary>True when the page carries no title (the window prints its own headings).</summary>
        public bool HideTitles { get; set; }

        public SPPrintMgrTool(BarItem button, AfterPrintDelegate beforePrint, PrintDelegate print, AfterPrintDelegate afterPrint, Form owner) : base(button)
        {
            _ToolType = ToolMode.Action;
            _ToolName = StrResources.stPrintMgrTool;
            _ToolHint = StrResources.stPrintMgrToolHint;
            _BeforePrint = beforePrint;
            _Print = print;
            _AfterPrint = afterPrint;
            _Owner = owner;
        }

        public override void OnClick()
        {
            using (PrintableComponentLink link = MakeLink())
            {
                link.ShowPreviewDialog(_Owner);
            }
        }

        /// <summary>Makes the landscape link that prints the view, its document not yet created.</summary>
        public PrintableComponentLink MakeLink()
        {
            IScalePrintViewport viewport = _Manager?.EditView as IScalePrintViewport;
            var ps = new PrintingSystem();
            var panel = new userPrintablePanel(new ViewPrint(this, viewport), viewport);
            panel._BeforeBrickPaint = (gr, rect, vp) => _BeforePrint?.Invoke(gr, rect, vp, TextSize, 0, false, (int)rect.Top);
            panel._AfterBrickPaint = (gr, rect, vp) =>
            {
                int startY = (int)rect.Top;
                // the title heads the page, the window's legends follow below it
                if (!HideTitles && !string.IsNullOrEmpty(Title))
                {
                    using (var font = new Font(FontFamily.GenericSansSerif, TextSize * 1.5f, FontStyle.Bold))
                    {
                        gr.DrawString(Title, font, Brushes.Black, rect.Left, rect.Top);
                        startY += (int)gr.MeasureString(Title, font).Height;
                    }
                }
                _AfterPrint?.Invoke(gr, rect, vp, TextSize, 0, false, startY);
            };
            return new PrintableComponentLink(ps) { Component = panel, Landscape = true };
        }

        /// <summary>Pixels of the page per metre of the world at the viewport's scale.</summary>
        private static float PixelsPerMetre(Graphics gr, IScalePrintViewport viewport)
        {
            double scale = (viewport == null || viewport.PrintScale == 0) ? 0 : viewport.UserScale / viewport.PrintScale;
            if (scale <= 0)
                return 0;
            // one metre of the world is 1/scale metres of paper
            return (float)(gr.DpiX / 0.0254 / scale);
        }

        // Hands the page to the window's print delegate with the tool manager's entity owner.
        private class ViewPrint : IScalePrint
        {
            private readonly SPPrintMgrTool _Tool;
            private readonly IScalePrintViewport _Viewport;

            public ViewPrint(SPPrintMgrTool tool, IScalePrintViewport viewport)
            {
                _Tool = tool;
                _Viewport = viewport;
            }

            public void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
            {
                IScalePrintViewport vp = viewport ?? _Viewport;
                if (_Tool._Print == null || _Tool._Manager?.EntityOwner == null)
                    return;
                // The view's own region, widened about its centre to the page's shape when the page
                // is the wider, fills the page's printable area: nothing of the view is cut.
                if (vp is Control view)
                {
                    Size size = view.ClientSize;
                    int width = Math.Max(size.Width, size.Height * rect.Width / rect.Height);
                    vp.SetPrintRegion(new Rectangle((size.Width - width) / 2, 0, width, size.Height), rect, rect.Height);
                }
                _Tool._Print(gr, rect, vp, _Tool._Manager.EntityOwner, PixelsPerMetre(gr, vp));
            }
        }
    }
}
