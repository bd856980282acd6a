using System;
using System.Runtime.InteropServices;

namespace AviFileWriter
{
    /// <summary>
    /// The AVI constants, structures and stream handle calls the writer names, in managed code: the
    /// Windows AVI library (avifil32) is not there on every machine. AviManager and VideoStream write
    /// the file themselves.
    /// </summary>
    public class Avi
    {
        private const int MMIO_TOUPPER = 0x0010;

        public static readonly int streamtypeVIDEO = mmioStringToFOURCC("vids", 0);

        /// <summary>
        /// Packs the first four characters of a string into a four-character code, padding with
        /// spaces after the end of the string, upper-cased when MMIO_TOUPPER is set.
        /// </summary>
        public static int mmioStringToFOURCC(string sz, int uFlags)
        {
            int fourCC = 0;
            bool ended = false;
            for (int i = 0; i < 4; i++)
            {
                ended = ended || sz == null || i >= sz.Length || sz[i] == '\0';
                char c = ended ? ' ' : sz[i];
                if ((uFlags & MMIO_TOUPPER) != 0) c = char.ToUpperInvariant(c);
                fourCC |= (byte)c << (8 * i);
            }
            return fourCC;
        }

        /// <summary>
        /// Releases the handle of a stream made by VideoStream. Returns the references left, which
        /// is always none: each stream holds one handle.
        /// </summary>
        public static int AVIStreamRelease(IntPtr aviStream)
        {
            if (aviStream != IntPtr.Zero) GCHandle.FromIntPtr(aviStream).Free();
            return 0;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AVICOMPRESSOPTIONS
        {
            public UInt32 fccType;
            public UInt32 fccHandler;
            public UInt32 dwKeyFrameEvery;
            public UInt32 dwQuality;
            public UInt32 dwBytesPerSecond;
            public UInt32 dwFlags;
            public IntPtr lpFormat;
            public UInt32 cbFormat;
            public IntPtr lpParms;
            public UInt32 cbParms;
            public UInt32 dwInterleaveEvery;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class AVICOMPRESSOPTIONS_CLASS
        {
            public UInt32 fccType;
            public UInt32 fccHandler;
            public UInt32 dwKeyFrameEvery;
            public UInt32 dwQuality;
            public UInt32 dwBytesPerSecond;
            public UInt32 dwFlags;
            public IntPtr lpFormat;
            public UInt32 cbFormat;
            public IntPtr lpParms;
            public UInt32 cbParms;
            public UInt32 dwInterleaveEvery;

            public AVICOMPRESSOPTIONS ToStruct()
            {
                AVICOMPRESSOPTIONS options = new AVICOMPRESSOPTIONS();
                options.fccType = fccType;
                options.fccHandler = fccHandler;
                options.dwKeyFrameEvery = dwKeyFrameEvery;
                options.dwQuality = dwQuality;
                options.dwBytesPerSecond = dwBytesPerSecond;
                options.dwFlags = dwFlags;
                options.lpFormat = lpFormat;
                options.cbFormat = cbFormat;
                options.lpParms = lpParms;
                options.cbParms = cbParms;
                options.dwInterleaveEvery = dwInterleaveEvery;
                return options;
            }
        }
    }
}
