using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Xunit;
using Xunit.Sdk;

// Windows Forms under Mono keeps one X11 connection per process: forms and GL views made on
// several test threads at once interfere, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: Galmevo.Tests.FinalizeAfterEachTest]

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

    /// <summary>
    /// After each test: disposes the windows the test opened on its thread and left open, then has the
    /// finalizer run to its end while the test's thread waits. Mono's finalizer thread deletes what a
    /// test left to it (the fonts, string formats and regions of closed windows, their back buffers)
    /// through libgdiplus, pango and fontconfig, which do not take that from two threads at once: done
    /// while the next test's windows draw, it corrupted the native heap, found later at a free (a
    /// font's family, a region) and ending or hanging the test host. Left to the next garbage
    /// collection, it ran beside the next test.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class FinalizeAfterEachTestAttribute : BeforeAfterTestAttribute
    {
        private HashSet<Form> _Open = new HashSet<Form>();

        public override void Before(MethodInfo methodUnderTest)
        {
            _Open = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        }

        public override void After(MethodInfo methodUnderTest)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !_Open.Contains(f) && !f.InvokeRequired).ToList())
                form.Dispose();
            GC.Collect();
            GC.WaitForPendingFinalizers();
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
