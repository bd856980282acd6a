namespace Galmevo.EVLibrary.TextPrinter.Graphics
{
    /// <summary>
    /// Specifies the quality used to render text.
    /// </summary>
    /// <remarks>
    /// This level translates directly to antialiasing quality. TextQuality.Default lets the text rasterizer decide
    /// based on the font attributes and size. The other modes explicitly specify which antialiasing mode to use.
    /// </remarks>
    /// <seealso cref="Text.IGlyphCache"/>
    public enum TextQuality
    {
        /// <summary>
        /// Defers the decision to the rasterizer, according to the font's render hints.
        /// </summary>
        Default = 0,
        /// <summary>
        /// Instructs the rasterizer to generate low quality glyphs (without antialiasing)
        /// </summary>
        Low = 1,
        /// <summary>
        /// Instructs the rasterizer to generate higher quality (with antialiasing)
        /// </summary>
        Medium = 2,
        /// <summary>
        /// Instructs the rasterizer to generate the highest possible quality (with high degree antialiasing, if available)
        /// </summary>
        High = 3
    }
}
