using DevExpress.XtraSplashScreen;
using System;
using System.Runtime.InteropServices;

namespace Cosmos.XApi
{
    /// <summary>
    /// A BlankOverlayPainter that can be used as a stand-in for GenericOverlayPainter and then
    /// DemoCreatingAppOverlayPainter, to work around the strange way that the overlay is displayed behind
    /// other windows until activated
    /// </summary>
    public class BlankOverlayPainter : OverlayWindowPainterBase
    {
        #region Import external functions
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        #endregion

        #region Support functions and constants
        /// <summary>
        /// Win32 message sent when a window is being created.
        /// </summary>
        private const int WM_CREATE = 1;
        #endregion

        #region Overrides
        protected override void Draw(OverlayWindowCustomDrawContext context)
        {
            context.DrawBackground();

            // Marking the context handled means only the background is painted.
            context.Handled = true;
        }
        protected override bool ProcessMessage(ref System.Windows.Forms.Message msg)
        {
            switch (msg.Msg)
            {
                case WM_CREATE:
                    // Bring the overlay to the front as soon as its window is created; otherwise
                    // it can stay hidden behind other windows until activated.
                    SetForegroundWindow(msg.HWnd);
                    // Returning false lets the overlay's normal creation handling carry on.
                    return false;
                default:
                    return base.ProcessMessage(ref msg);
            }
        }

        #endregion
    }
}
