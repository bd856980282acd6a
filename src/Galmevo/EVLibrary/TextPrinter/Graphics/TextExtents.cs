using System.Drawing;

namespace Galmevo.EVLibrary.TextPrinter.Graphics
{
    /// <summary>The size a string takes when printed: its box in pixels, from the print origin.</summary>
    public class TextExtents
    {
        public TextExtents(RectangleF boundingBox)
        {
            BoundingBox = boundingBox;
        }

        public RectangleF BoundingBox { get; }
    }
}
