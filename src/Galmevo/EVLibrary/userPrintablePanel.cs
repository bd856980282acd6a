using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPrinting;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// The printable component of a scaled print: its Detail area is one brick filling the page,
    /// in which the data owner renders itself through the print viewport, between the before and
    /// after brick paint handlers.
    /// </summary>
    public class userPrintablePanel : IPrintable
    {
        public AfterBrickPaint _BeforeBrickPaint;
        public AfterBrickPaint _AfterBrickPaint;

        private readonly IScalePrint _Data;
        private readonly IScalePrintViewport _Viewport;

        public userPrintablePanel(IScalePrint data, IScalePrintViewport viewport)
        {
            _Data = data;
            _Viewport = viewport;
        }

        public IScalePrintViewport Viewport { get { return _Viewport; } }

        public bool BlackAndWhite
        {
            get { return _Viewport != null && _Viewport.BlackAndWhite; }
            set { if (_Viewport != null) _Viewport.BlackAndWhite = value; }
        }

        public bool CreatesIntersectedBricks { get { return false; } }
        public UserControl PropertyEditorControl { get { return null; } }
        public bool HasPropertyEditor() { return false; }
        public bool SupportsHelp() { return false; }
        public void ShowHelp() { }
        public void AcceptChanges() { }
        public void RejectChanges() { }
        public void Initialize(PrintingSystemBase ps, LinkBase link) { }
        public void Finalize(PrintingSystemBase ps, LinkBase link) { }

        public void CreateArea(string areaName, BrickGraphics graph)
        {
            if (areaName != "Detail")
                return;
            SizeF size = graph.ClientPageSize;
            graph.DrawBrick(new PanelBrick(this), new RectangleF(0, 0, size.Width, size.Height));
        }

        /// <summary>Paints the panel into the page rectangle of its brick.</summary>
        internal void Paint(Graphics gr, RectangleF rect)
        {
            _BeforeBrickPaint?.Invoke(gr, rect, _Viewport);
            Region clip = gr.Clip;
            gr.Clip = new Region(rect);
            _Data?.PrintRender(gr, Rectangle.Round(rect), _Viewport, 0f);
            gr.Clip = clip;
            _AfterBrickPaint?.Invoke(gr, rect, _Viewport);
        }

        private class PanelBrick : Brick
        {
            private readonly userPrintablePanel _Panel;

            public PanelBrick(userPrintablePanel panel) { _Panel = panel; }

            public override void Draw(Graphics gr, RectangleF rect) { _Panel.Paint(gr, rect); }
        }
    }
}
