/*
 * Wraps a single test-console form behind static methods. Initialize sets its owner form and
 * primary GL control, Connect and Disconnect attach or detach a GL control, Show and Hide change
 * its visibility, and Finish disconnects everything.
 */
using System.Windows.Forms;

using QuateLio;
using Galmevo.WinForms;

using Galmevo.EVLibrary.Properties;

namespace Galmevo.EVLibrary
{
    public class OpenGLTestConsole
    {
        private frmEVOpenGLTestConsole _Workbox = new frmEVOpenGLTestConsole();

        private OpenGLTestConsole() { }
        public static OpenGLTestConsole Instance { get { return Nested.OpenGLTestConsole; } }

        public static void Initialize( Form form, EVOpenGLControl primaryControl )
        {
            Instance._Workbox.Owner = form;
            Instance._Workbox.PrimaryControl = primaryControl;
        }

        public static void Finish()
        {
            Instance._Workbox.DisconnectAll();
        }

        public static void Show()
        {
            Instance._Workbox.Show();
        }

        public static void Hide()
        {
            Instance._Workbox.Hide();
        }

        public static void Connect( EVOpenGLControl glControl )
        {
            Instance._Workbox.Connect( glControl );
        }

        public static void Disconnect()
        {
            Instance._Workbox.Disconnect();
        }

        /// <summary>
        /// Keeping the instance in a nested class delays its creation until Instance is first read,
        /// not when the outer type is first touched.
        /// </summary>
        class Nested { static Nested() { } // Explicit static constructor to tell C# compiler
            internal static readonly OpenGLTestConsole OpenGLTestConsole = new OpenGLTestConsole(); }
    }
}
