using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// Windows Forms under Mono keeps one X11 connection per process: forms and GL views made on
// several test threads at once interfere, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    /// <summary>Marks the method the test assembly runs when it is loaded (the C# compiler's own attribute, which .NET Framework 4.8 lacks).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace Galmevo.Tests
{
    internal static class GenericFontFamilies
    {
        private static FontFamily[] _Kept;

        /// <summary>
        /// Keeps one FontFamily of each generic family for the whole run. libgdiplus frees a generic family
        /// when the last FontFamily of it is finalized, and hands the family's pointer out after it has let
        /// go of its lock: a finalizer that frees it while a test's thread takes it (the windows' text
        /// fonts take GenericSansSerif) leaves a freed family in use, and a later Font finalizer frees its
        /// memory again, a double free that ended the test host or hung it in Mono's crash report.
        /// </summary>
        [ModuleInitializer]
        internal static void Keep()
        {
            _Kept = new[] { FontFamily.GenericSansSerif, FontFamily.GenericSerif, FontFamily.GenericMonospace };
        }
    }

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
