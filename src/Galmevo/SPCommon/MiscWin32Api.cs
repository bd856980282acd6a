/*
 * Declares the Win32 calls for getting a screen device context, reading its size and resolution,
 * and recording an enhanced metafile, together with the RECT they take. A context from GetDC is
 * given back with ReleaseDC, and recording started with CreateEnhMetaFile ends with
 * CloseEnhMetaFile, which returns the metafile handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Win32 screen device and enhanced metafile calls used to draw the profile images as metafiles.
    /// </summary>
    internal static class MiscWin32Api
    {
        /// <summary>
        /// GetDeviceCaps indexes: the SIZE values are in millimetres, the RES values in pixels and
        /// the LOGPIXELS values in dots per inch.
        /// </summary>
        public enum DeviceCap
        {
            HORZSIZE = 4,
            VERTSIZE = 6,
            HORZRES = 8,
            VERTRES = 10,
            LOGPIXELSX = 88,
            LOGPIXELSY = 90
        }

        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        /// <summary>
        /// The bounding rectangle is in hundredths of a millimetre; a null filename records to
        /// memory instead of to a file.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr CreateEnhMetaFile(IntPtr hdcRef, string lpFilename, ref RECT lpRect, string lpDescription);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CloseEnhMetaFile(IntPtr hdc);
    }

    /// <summary>Win32 rectangle (left, top, right, bottom).</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct RECT
    {
        /// <summary>
        /// Sequential layout with the fields in the Win32 order left, top, right, bottom;
        /// reordering them would break the native calls.
        /// </summary>
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public RECT(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
