using System;
using System.Drawing;
using OpenTK;

namespace Galmevo.EVLibrary
{
    /// <summary>Texture limits of the graphics card, as the last OpenGL view made found them.</summary>
    public partial class EVOpenGLControl
    {
        private static int s_MaxTextureSize = 1024;
        private static bool s_SupportsNonPowerOfTwo = true;

        public static int GetMaxTextureSize() => s_MaxTextureSize;

        public static bool GetSupportsNonPowerOfTwo() => s_SupportsNonPowerOfTwo;

        /// <summary>
        /// The size an image of this size is drawn at as a texture: each side at most the maximum
        /// texture size and, where the card needs it, rounded up to a power of two first.
        /// </summary>
        public static Size GetTextureImageSize(Size size)
        {
            int w = size.Width, h = size.Height;
            if (!s_SupportsNonPowerOfTwo)
            {
                w = MathHelper.NextPowerOfTwo(w);
                h = MathHelper.NextPowerOfTwo(h);
            }
            return new Size(Math.Min(s_MaxTextureSize, w), Math.Min(s_MaxTextureSize, h));
        }
    }
}
