using System.Collections;
using System.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BrickExporters;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Printing
{
    /// <summary>
    /// Represents a custom brick with the function to print a panel.
    /// </summary>
    [BrickExporter(typeof(PrintablePanelBrickExporter))]
    public class PrintablePanelBrick : IBrick {

        private IScalePrint _Data;
        private IScalePrintViewport _Viewport;

        /// <summary>
        /// Both arguments are stored as given and used only when rendering.
        /// </summary>
        public PrintablePanelBrick(IScalePrint data,IScalePrintViewport viewport)
        {
            this._Data=data;
            this._Viewport=viewport;
        }
        private AfterBrickPaint _BeforePaint;
        private AfterBrickPaint _AfterPaint;

        /// <summary>
        /// As above, with handlers that draw before and after the panel (legends, titles, grid)
        /// in the same rectangle and viewport; either may be null.
        /// </summary>
        public PrintablePanelBrick(IScalePrint data, IScalePrintViewport viewport, AfterBrickPaint beforePaint, AfterBrickPaint afterPaint)
            : this(data, viewport)
        {
            this._BeforePaint = beforePaint;
            this._AfterPaint = afterPaint;
        }
        public IScalePrint Data{
            get{return this._Data;}
        }
        public IScalePrintViewport Viewport{
            get{return this._Viewport;}
        }

        /// <summary>
        /// The brick has no editable properties: it returns null and ignores any set, so its
        /// content comes only from the data and viewport given to the constructor.
        /// </summary>
        public Hashtable GetProperties() { return null; }
        public void SetProperties(object[,] properties) { }
        public void SetProperties(Hashtable properties) { }


        /// <summary>
        /// Draws the current <see cref="PrintablePanelBrick"/> using the specified <i>gr</i> Graphics and the specified <i>rect</i> Rectangle.
        /// </summary>
        /// <param name="gr">A Graphics object that is used to paint the <see cref="PrintablePanelBrick"/>.</param>
        /// <param name="rect">A Rectangle that represents the bounds of the brick.</param>
        public void PrintRender(Graphics gr, RectangleF rect)
        {
        // Truncate drops the fractions, so a rect of 10.7 by 20.9 becomes 10 by 20; the drawn area
        // can lose up to one unit on each edge.
        this._BeforePaint?.Invoke(gr, rect, this._Viewport);
        this._Data.PrintRender(gr,Rectangle.Truncate(rect),this._Viewport, 0);
        this._AfterPaint?.Invoke(gr, rect, this._Viewport);
        }
    }
}
