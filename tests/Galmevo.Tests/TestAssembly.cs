using System;
using System.IO;
using Xunit;

// Windows Forms under Mono keeps one X11 connection per process: forms and GL views made on
// several test threads at once interfere, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galmevo.Tests
{
    internal static class TestPreferences
    {
        /// <summary>
        /// Makes the preferences of the test program <paramref name="name"/> the program's ones, as on a
        /// machine where it never ran: the store an earlier test (or run) saved there is removed first,
        /// so what one test saves (the options dialog's OK, the recovery list) is read by no other.
        /// </summary>
        internal static void Fresh(string name)
        {
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GalmevoTests", name, "config.xml"));
            Calnoza.Utils.IO.XmlUserPreferenceMgr.Initialize("GalmevoTests", name, "");
        }
    }
}
