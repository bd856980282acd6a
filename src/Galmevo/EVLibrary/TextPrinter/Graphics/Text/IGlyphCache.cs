using System;

namespace Galmevo.EVLibrary.TextPrinter.Graphics.Text
{
    /// <summary>Represents a cache for OpenGL textures dynamically created from rasterized text.</summary>
    [Obsolete]
    internal interface IGlyphCache : IDisposable
    {
        /// <summary>Adds the specified Glyph to the cache.</summary>
        /// <param name="glyph">A Glyph instance.</param>
        /// <param name="rasterizer">A IGlyphRasterizer instance that is responsible for rastering the specified Glyph.</param>
        /// <param name="quality">The render quality (antialiasing) of the glyph's texture.</param>
        void Add(Glyph glyph, IGlyphRasterizer rasterizer, TextQuality quality);

        /// <summary>Determines whether this IGlyphCache instance contains the specified Glyph</summary>
        /// <param name="glyph">A Glyph instance.</param>
        /// <returns>True if the cache contains the specified Glyph; false otherwise.</returns>
        bool Contains(Glyph glyph);

        /// <summary>Retrieves the entry for the specified Glyph.</summary>
        /// <param name="glyph">A Glyph instance.</param>
        /// <returns>A CachedGlyphInfo instance that contains the OpenGL texture handle associated with this Glyph, or
        /// Empty, if the cache does not have an entry for this Glyph.</returns>
        /// <remarks>The implementation should never throw an exception, even if the cache does not contain the
        /// specified Glyph</remarks>
        CachedGlyphInfo this[Glyph glyph] { get; }

        /// <summary>Deletes all cached entries from this IGlyphCache instance.</summary>
        void Clear();
    }
}
