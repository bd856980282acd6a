using System;
using System.Drawing;

namespace Galmevo.EVLibrary.TextPrinter.Graphics
{
    /// <summary>
    /// Renders text with high performance using cached glyphs.
    /// </summary>
    /// <seealso cref="Graphics.Text.GlyphCache"/>
    /// <seealso cref="TextQuality"/>
    public interface ITextPrinter : IDisposable
    {
        /// <summary>
        /// Each overload adds one trailing parameter: rect, then options, alignment and direction,
        /// so a caller that sets direction must also pass all the earlier ones.
        /// </summary>
        void Print(string text, Font font, Color color);
        void Print(string text, Font font, Color color, RectangleF rect);
        /// <summary>
        /// TextPrinterOptions is a Flags enum: Default is 0, meaning no flag, and NoCache is 1, so
        /// any new option needs its own power of two, such as 2 or 4.
        /// </summary>
        void Print(string text, Font font, Color color, RectangleF rect, TextPrinterOptions options);
        void Print(string text, Font font, Color color, RectangleF rect, TextPrinterOptions options, TextAlignment alignment);
        /// <summary>
        /// With TextDirection.Vertical the text runs top to bottom; Center alignment is not
        /// affected by direction.
        /// </summary>
        void Print(string text, Font font, Color color, RectangleF rect, TextPrinterOptions options, TextAlignment alignment, TextDirection direction);

        /// <summary>
        /// Measure takes the same arguments as the matching Print overload and returns TextExtents,
        /// so the size can be known before printing.
        /// </summary>
        TextExtents Measure(string text, Font font);
        TextExtents Measure(string text, Font font, RectangleF rect);
        TextExtents Measure(string text, Font font, RectangleF rect, TextPrinterOptions options);
        TextExtents Measure(string text, Font font, RectangleF rect, TextPrinterOptions options, TextAlignment alignment);
        TextExtents Measure(string text, Font font, RectangleF rect, TextPrinterOptions options, TextAlignment alignment, TextDirection direction);

        /// <summary>
        /// Begin and End come as a pair, as ITextOutputProvider also declares.
        /// </summary>
        void Begin();
        void End();
    }

    /// <summary>
    /// Defines the alignment of text
    /// </summary>
    /// <seealso cref="TextDirection"/>
    public enum TextAlignment
    {
        /// <summary>
        /// Near alignment.
        /// </summary>
        Near,
        /// <summary>
        /// Center alignment. Neither direction nor flow affect this.
        /// </summary>
        Center,
        /// <summary>
        /// Far alignment.
        /// </summary>
        Far
    }

    /// <summary>
    /// Defines the layout direction of a text input.
    /// </summary>
    /// <seealso cref="TextAlignment"/>
    public enum TextDirection
    {
        /// <summary>
        /// The first character starts from the left. For two consecutive characters, the second character follows the first.
        /// </summary>
        LeftToRight,
        /// <summary>
        /// The first character starts from the right. For two consecutive characters, the second character precedes the first.
        /// </summary>
        RightToLeft,
        /// <summary>
        /// The text flows from the top to the bottom.
        /// </summary>
        Vertical
    }

    /// <summary>
    /// Defines options affecting text printing.
    /// </summary>
    [Flags]
    public enum TextPrinterOptions
    {
        /// <summary>
        /// Default options.
        /// </summary>
        Default = 0,
        /// <summary>
        /// Instructs the print engine to not use any cached data for this call. 
        /// </summary>
        /// <remarks>
        /// This overrides any cached data in the <see cref="Text.GlyphCache"/>.
        /// </remarks>
        NoCache = 1,
        /// <summary>The exception view's labels (printed as by default).</summary>
        SPExceptions = 2,
    }
}
