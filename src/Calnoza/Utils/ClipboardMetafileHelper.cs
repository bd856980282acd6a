using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Calnoza.Utils
{
    /// <summary>
    /// Puts an enhanced metafile on the Windows clipboard (the managed clipboard cannot carry one
    /// that other programs can paste).
    /// </summary>
    public static class ClipboardMetafileHelper
    {
        private const uint CF_ENHMETAFILE = 14;

        [DllImport("user32.dll")]
        private static extern bool OpenClipboard(IntPtr hWndNewOwner);
        [DllImport("user32.dll")]
        private static extern bool EmptyClipboard();
        [DllImport("user32.dll")]
        private static extern IntPtr SetClipboardData(uint uFormat, IntPtr hMem);
        [DllImport("user32.dll")]
        private static extern bool CloseClipboard();
        [DllImport("gdi32.dll")]
        private static extern IntPtr CopyEnhMetaFile(IntPtr hemfSrc, string lpszFile);
        [DllImport("gdi32.dll")]
        private static extern bool DeleteEnhMetaFile(IntPtr hemf);

        /// <summary>
        /// Puts a copy of the metafile on the clipboard, owned by the given window; true when the
        /// clipboard took it.
        /// </summary>
        public static bool PutEnhMetafileOnClipboard(IntPtr hWnd, Metafile mf)
        {
            bool result = false;
            IntPtr hEMF = mf.GetHenhmetafile();
            if (hEMF != IntPtr.Zero)
            {
                IntPtr hEMF2 = CopyEnhMetaFile(hEMF, null);
                if (hEMF2 != IntPtr.Zero)
                {
                    if (OpenClipboard(hWnd))
                    {
                        if (EmptyClipboard())
                        {
                            IntPtr hRes = SetClipboardData(CF_ENHMETAFILE, hEMF2);
                            result = hRes == hEMF2;
                        }
                        CloseClipboard();
                    }
                    if (!result)
                        DeleteEnhMetaFile(hEMF2);
                }
                DeleteEnhMetaFile(hEMF);
            }
            return result;
        }
    }
}
