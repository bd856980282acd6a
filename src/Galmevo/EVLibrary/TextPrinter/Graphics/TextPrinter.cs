/*
 * Draws strings into the current OpenGL context as textured quads. GetText renders each distinct
 * combination of text, font and colour once with GDI+ into a 32-bit bitmap, uploads it as a
 * texture and caches it under a string key. Begin swaps in a pixel projection with y running down
 * and turns off depth testing, Print draws the cached quad at the current model-view origin, and
 * End restores the saved state, so calls must come in Begin, Print, End order with a GL context
 * current. Textures are freed by Forget, by Clear (which GetText also calls when the cache is
 * full), and by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using OpenTK.Graphics.OpenGL;

namespace Galmevo.EVLibrary.TextPrinter.Graphics
{
    /// <summary>
    /// Prints strings into the current OpenGL view: each string is drawn with GDI+ into a
    /// bitmap, kept as a texture (one per text, font and colour) and drawn as a quad in pixel
    /// coordinates, y down from the top, at the origin of the current model view (callers
    /// translate between Begin and Print).
    /// </summary>
    public sealed class TextPrinter : ITextPrinter
    {
        /// <summary>
        /// At most this many textures are kept; reaching it drops the whole cache rather than one
        /// entry.
        /// </summary>
        private const int MaxCached = 512;

        /// <summary>
        /// Chooses the GDI+ text rendering hint when the bitmap is drawn.
        /// </summary>
        private readonly TextQuality _Quality;
        /// <summary>
        /// Maps the key built by Key to the texture and its pixel size.
        /// </summary>
        private readonly Dictionary<string, CachedText> _Cache = new Dictionary<string, CachedText>();
        private bool _Disposed;

        /// <summary>
        /// The texture name holds the drawn text's pixels, and Width and Height are its size, which
        /// is also the quad's size.
        /// </summary>
        private class CachedText
        {
            public int Texture;
            public int Width;
            public int Height;
        }

        public TextPrinter() : this(TextQuality.Default) { }

        public TextPrinter(TextQuality quality)
        {
            _Quality = quality;
        }

        /// <summary>
        /// The shorter overloads fill in an empty rectangle, the default options, near alignment
        /// and left-to-right direction.
        /// </summary>
        public void Print(string text, Font font, Color color) { Print(text, font, color, RectangleF.Empty, TextPrinterOptions.Default, TextAlignment.Near, TextDirection.LeftToRight); }
        public void Print(string text, Font font, Color color, RectangleF rect) { Print(text, font, color, rect, TextPrinterOptions.Default, TextAlignment.Near, TextDirection.LeftToRight); }
        public void Print(string text, Font font, Color color, RectangleF rect, TextPrinterOptions options) { Print(text, font, color, rect, options, TextAlignment.Near, TextDirection.LeftToRight); }
        public void Print(string text, Font font, Color color, RectangleF rect, TextPrinterOptions options, TextAlignment alignment) { Print(text, font, color, rect, options, alignment, TextDirection.LeftToRight); }

        public void Print(string text, Font font, Color color, RectangleF rect, TextPrinterOptions options, TextAlignment alignment, TextDirection direction)
        {
            // Null or empty text draws nothing and makes no texture.
            if (string.IsNullOrEmpty(text)) return;
            CachedText t = GetText(text, font, color, options);
            float x = rect.X, y = rect.Y;
            // Alignment applies only when a rectangle is given; for example, Center in a rectangle
            // 200 wide with text 80 wide moves x by 60.
            if (!rect.IsEmpty && alignment == TextAlignment.Center) x += (rect.Width - t.Width) / 2;
            else if (!rect.IsEmpty && alignment == TextAlignment.Far) x += rect.Width - t.Width;

            // The enable, colour-buffer and texture state is saved, so the texture and blending
            // switched on here are undone by the matching PopAttrib.
            GL.PushAttrib(AttribMask.EnableBit | AttribMask.ColorBufferBit | AttribMask.TextureBit);
            GL.Enable(EnableCap.Texture2D);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            GL.BindTexture(TextureTarget.Texture2D, t.Texture);
            // Replace takes colour and alpha straight from the texture. The colour is baked into
            // the bitmap, which is why it is part of the cache key.
            GL.TexEnv(TextureEnvTarget.TextureEnv, TextureEnvParameter.TextureEnvMode, (int)TextureEnvMode.Replace);
            GL.Begin(PrimitiveType.Quads);
            // Texture row 0 is the bitmap's top row, and under Begin's projection with y running
            // down, the text appears upright.
            GL.TexCoord2(0, 0); GL.Vertex2(x, y);
            GL.TexCoord2(1, 0); GL.Vertex2(x + t.Width, y);
            GL.TexCoord2(1, 1); GL.Vertex2(x + t.Width, y + t.Height);
            GL.TexCoord2(0, 1); GL.Vertex2(x, y + t.Height);
            GL.End();
            GL.BindTexture(TextureTarget.Texture2D, 0);
            GL.PopAttrib();

            // With NoCache, the texture lives only for this draw, so the next Print of the same
            // text builds it again.
            if ((options & TextPrinterOptions.NoCache) != 0)
                Forget(Key(text, font, color));
        }

        /// <summary>
        /// The shorter overloads fill in an empty rectangle, the default options, near alignment
        /// and left-to-right direction.
        /// </summary>
        public TextExtents Measure(string text, Font font) { return Measure(text, font, RectangleF.Empty, TextPrinterOptions.Default, TextAlignment.Near, TextDirection.LeftToRight); }
        public TextExtents Measure(string text, Font font, RectangleF rect) { return Measure(text, font, rect, TextPrinterOptions.Default, TextAlignment.Near, TextDirection.LeftToRight); }
        public TextExtents Measure(string text, Font font, RectangleF rect, TextPrinterOptions options) { return Measure(text, font, rect, options, TextAlignment.Near, TextDirection.LeftToRight); }
        public TextExtents Measure(string text, Font font, RectangleF rect, TextPrinterOptions options, TextAlignment alignment) { return Measure(text, font, rect, options, alignment, TextDirection.LeftToRight); }

        public TextExtents Measure(string text, Font font, RectangleF rect, TextPrinterOptions options, TextAlignment alignment, TextDirection direction)
        {
            // Only the rectangle's position is used. The size is the text's own, rounded up and
            // measured the way GetText measures it, so it matches the quad Print draws, apart from
            // Print's minimum of 1.
            SizeF size = MeasureSize(text, font);
            return new TextExtents(new RectangleF(rect.X, rect.Y, size.Width, size.Height));
        }

        /// <summary>Sets up pixel coordinates over the current viewport: origin at the top left, y down.</summary>
        public void Begin()
        {
            // Begin must be matched by End, which pops the same two matrices and the attribute in
            // reverse order.
            int[] viewport = new int[4];
            GL.GetInteger(GetPName.Viewport, viewport);
            GL.MatrixMode(MatrixMode.Projection);
            GL.PushMatrix();
            GL.LoadIdentity();
            // Bottom and top are swapped so y grows downwards. For a viewport of (0,0,800,600), x
            // runs from 0 to 800 and y from 0 at the top to 600 at the bottom.
            GL.Ortho(viewport[0], viewport[0] + viewport[2], viewport[1] + viewport[3], viewport[1], -1.0, 1.0);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            GL.LoadIdentity();
            // Depth testing is off so labels are not hidden by the model; the saved depth state
            // comes back in End.
            GL.PushAttrib(AttribMask.DepthBufferBit);
            GL.Disable(EnableCap.DepthTest);
        }

        public void End()
        {
            // PopAttrib comes first, then the model view and projection matrices, and the matrix
            // mode is left on the model view.
            GL.PopAttrib();
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Projection);
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Modelview);
        }

        private static SizeF MeasureSize(string text, Font font)
        {
            using (var bmp = new Bitmap(1, 1))
            using (var g = System.Drawing.Graphics.FromImage(bmp))
            {
                // An empty text is measured as a space. GenericTypographic is also used for
                // drawing, so the measured size fits the drawn string without GDI+'s extra
                // padding.
                SizeF size = g.MeasureString(string.IsNullOrEmpty(text) ? " " : text, font, PointF.Empty, StringFormat.GenericTypographic);
                // Rounding up keeps the last partly covered pixel inside the bitmap.
                return new SizeF((float)Math.Ceiling(size.Width), (float)Math.Ceiling(size.Height));
            }
        }

        private static string Key(string text, Font font, Color color)
        {
            // The parts are joined with a separator character, so the text "a" in font "bc" does
            // not share a key with the text "ab" in font "c".
            return text + "\u0001" + font.Name + "\u0001" + font.Size + "\u0001" + (int)font.Style + "\u0001" + color.ToArgb();
        }

        private CachedText GetText(string text, Font font, Color color, TextPrinterOptions options)
        {
            string key = Key(text, font, color);
            CachedText t;
            // A hit returns the stored texture, but only when the text, font name, size, style and
            // colour all match.
            if (_Cache.TryGetValue(key, out t)) return t;
            // When the cache is full, every texture is dropped before the new one is added.
            if (_Cache.Count >= MaxCached) Clear();

            SizeF size = MeasureSize(text, font);
            // The sizes are already whole numbers from MeasureSize, and Max keeps the bitmap at
            // least 1×1.
            int w = Math.Max(1, (int)size.Width), h = Math.Max(1, (int)size.Height);
            t = new CachedText { Width = w, Height = h };
            using (var bmp = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (var g = System.Drawing.Graphics.FromImage(bmp))
                using (var brush = new SolidBrush(color))
                {
                    // The background is transparent, so only the glyphs keep alpha, and blending
                    // in Print lets the scene show around them.
                    g.Clear(Color.Transparent);
                    // Low quality gives one bit per pixel, while every other quality is
                    // antialiased.
                    g.TextRenderingHint = _Quality == TextQuality.Low
                        ? System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit
                        : System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                    g.DrawString(text, font, brush, PointF.Empty, StringFormat.GenericTypographic);
                }
                // A 32-bit ARGB bitmap lies in memory as blue, green, red and alpha bytes with
                // rows of width×4 bytes, which matches the Bgra upload below.
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                t.Texture = GL.GenTexture();
                GL.BindTexture(TextureTarget.Texture2D, t.Texture);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
                // Mipmaps are not needed, because the minifying filter is Linear.
                GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, w, h, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
                GL.BindTexture(TextureTarget.Texture2D, 0);
                // The bitmap is unlocked only after the upload has read its pixels.
                bmp.UnlockBits(data);
            }
            _Cache[key] = t;
            return t;
        }

        private void Forget(string key)
        {
            CachedText t;
            if (_Cache.TryGetValue(key, out t))
            {
                // The texture is deleted before the entry goes, and an unknown key does nothing.
                GL.DeleteTexture(t.Texture);
                _Cache.Remove(key);
            }
        }

        /// <summary>Frees the cached textures.</summary>
        public void Clear()
        {
            // Deleting textures needs the GL context that made them.
            foreach (CachedText t in _Cache.Values)
                GL.DeleteTexture(t.Texture);
            _Cache.Clear();
        }

        public void Dispose()
        {
            // A second Dispose does nothing.
            if (_Disposed) return;
            _Disposed = true;
            // If deleting the textures throws, the cache is still emptied.
            try { Clear(); } catch (Exception) { _Cache.Clear(); }
        }
    }
}
