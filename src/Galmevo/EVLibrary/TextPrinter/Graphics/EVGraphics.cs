/*
 * Declares two obsolete Texture2D subclasses, each differing only in the internal pixel format it
 * reports to the base class, plus an exception type for graphics resource errors. The base class
 * is expected to read InternalFormat when it creates the texture storage.
 */
using System;
using System.Drawing;
using OpenTK.Graphics.OpenGL;
using OpenTK;

namespace Galmevo.EVLibrary.TextPrinter.Graphics
{
    [Obsolete]
    class AlphaTexture2D : Texture2D
    {
        public AlphaTexture2D(int width, int height)
            : base(width, height)
        {
        }

        /// <summary>
        /// Alpha keeps a single coverage channel per texel, unlike the Rgba variant below, which
        /// stores full colour.
        /// </summary>
        protected override PixelInternalFormat InternalFormat
        {
            get
            {
                return PixelInternalFormat.Alpha;
            }
        }
    }

    [Obsolete]
    class RgbaTexture2D : Texture2D
    {
        public RgbaTexture2D(int width, int height)
            : base(width, height)
        {
        }

        protected override PixelInternalFormat InternalFormat
        {
            get
            {
                return PixelInternalFormat.Rgba;
            }
        }
    }

    /// <summary>
    /// Carries either no message or a caller-supplied message, with no inner exception.
    /// </summary>
    public class GraphicsResourceException : Exception
    {
        public GraphicsResourceException()
        {
        }

        public GraphicsResourceException(string message)
            : base(message)
        {
        }
    }
}
