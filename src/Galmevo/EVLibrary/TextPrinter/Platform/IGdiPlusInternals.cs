/*
 * Exposes the native GDI+ handles, as IntPtr, behind managed Graphics, Font and StringFormat
 * objects.
 */
using System;
using System.Drawing;

namespace Galmevo.EVLibrary.TextPrinter.Platform
{
    interface IGdiPlusInternals
    {
        IntPtr GetNativeGraphics(Graphics graphics);
        IntPtr GetNativeFont(Font font);
        IntPtr GetNativeStringFormat(StringFormat format);
    }

}
