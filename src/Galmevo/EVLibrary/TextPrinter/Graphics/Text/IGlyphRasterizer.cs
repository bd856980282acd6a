using System.Drawing;

namespace Galmevo.EVLibrary.TextPrinter.Graphics.Text
{
    /// <summary>Describes a class that can convert a System.Drawing.Font into an System.Drawing.Bitmap.</summary>
    internal interface IGlyphRasterizer
    {
        /// <summary>Rasterizes the specified Glyph and returns the resulting System.Drawing.Bitmap instace.</summary>
        /// <param name="glyph">The Glyph to rasterize.</param>
        /// <returns>A System.Drawing.Bitmap instance that contains the rasterized glyph.</returns>
        Bitmap Rasterize(Glyph glyph);

        /// <summary>Rasterizes the specified Glyph with the given TextQuality and returns the resulting System.Drawing.Bitmap instance.</summary>
        /// <param name="glyph">The Glyph to rasterize.</param>
        /// <param name="quality">A TextQuality instance that defines the rendering quality.</param>
        /// <returns>A System.Drawing.Bitmap instance that contains the rasterized glyph.</returns>
        Bitmap Rasterize(Glyph glyph, TextQuality quality);

        /// <summary>
        /// The block is passed by ref, so the implementation may alter or replace the caller's
        /// TextBlock value.
        /// </summary>
        TextExtents MeasureText(ref TextBlock block);
        /// <summary>
        /// As with Rasterize, this overload adds a TextQuality; TextQuality.Default leaves
        /// antialiasing to the rasterizer and the font's render hints.
        /// </summary>
        TextExtents MeasureText(ref TextBlock block, TextQuality quality);

        /// <summary>Deletes all cached data from this instance.</summary>
        void Clear();
    }
}
