using System;
using System.Drawing;

namespace Galmevo.EVLibrary.TextPrinter.Graphics.Text
{
    /// <summary>
    /// Abstracts the text quad creation process. Under Windows, this can be implemented
    /// using D3D hooks + GDI + GlyphCache.
    /// </summary>
    internal interface ITextOutputProvider : IDisposable
    {
        /// <summary>
        /// The rasterizer is passed on every call, so one provider can print with different
        /// rasterizers.
        /// </summary>
        void Print(ref TextBlock block, Color color, IGlyphRasterizer rasterizer);
        void Clear();
        void Begin();
        void End();
    }
}
