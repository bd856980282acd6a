using System.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BrickExporters;

namespace Galmevo.SPCommon.Printing
{
    /// <summary>
    /// Provides functionality for <see cref="PrintablePanelBrick"/> export.
    /// </summary>
    public class PrintablePanelBrickExporter : BrickExporter {

        /// <summary>
        /// Gets the custom brick being exported.
        /// </summary>
        /// <value>A PrintablePanelBrick object that is the brick being exported.</value>
        private PrintablePanelBrick PrintablePanelBrick {
            get { return (Brick as PrintablePanelBrick); }
        }

        public override void Draw(System.Drawing.Graphics gr, System.Drawing.RectangleF rect) {
            // The previous clip is saved so it can be restored after drawing and the clip set for
            // this brick does not carry over to later bricks.
            Region clip = gr.Clip;
            gr.Clip = new Region(rect);

            // The new clip keeps the data's drawing inside the brick bounds even if it paints past
            // them.
            PrintablePanelBrick.PrintRender(gr, rect);

            gr.Clip = clip;
        }

    }
}
