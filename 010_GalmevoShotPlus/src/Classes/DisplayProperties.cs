using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Galmevo.ShotPlus
{
    /// <summary>The display settings written to the session log when images are imported: DPI and each screen.</summary>
    internal static class DisplayProperties
    {
        /// <summary>One line a setting: the desktop DPI, then each screen's bounds, working area and colour depth.</summary>
        public static IEnumerable<string> GetCurrentSettings()
        {
            using (var g = Graphics.FromHwnd(System.IntPtr.Zero))
                yield return $"DPI: {g.DpiX} x {g.DpiY}";
            foreach (Screen screen in Screen.AllScreens)
                yield return $"Screen {screen.DeviceName}{(screen.Primary ? " (primary)" : "")}: bounds {screen.Bounds}, working area {screen.WorkingArea}, {screen.BitsPerPixel} bits per pixel";
        }
    }
}
