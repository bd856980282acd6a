using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using DevExpress.XtraBars;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.ShotPlus;
using Galmevo.ShotPlus.Forms;
using Galmevo.SPCommon;
using Xunit;

namespace Galmevo.Tests
{
    // The main program: its window made behind the licence check, as a try of it begins, and its
    // start as a user starts it. It runs alone with the cloud tests: they sign in to the cloud and
    // write the product cache this start reads.
    [Collection("Cloud")]
    public class MainProgramTests
    {
        /// <summary>
        /// Whether a timer that answers new windows answers f on this tick: the first time it meets f,
        /// and again every 20 seconds that f stays open and enabled, since an answer that comes before
        /// the window is ready to take it is lost and nothing else would close the window.
        /// </summary>
        internal static bool AnswerDue(Dictionary<Form, int> ticks, Form f)
        {
            if (ticks.TryGetValue(f, out int n) && !f.Enabled)
                return false;
            ticks[f] = ticks.ContainsKey(f) ? n + 1 : 0;
            return ticks[f] % 100 == 0;
        }

        internal static object Field(SPMainForm form, string name)
        {
            return typeof(SPMainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        /// <summary>Runs what is posted to it when the test's message loop calls Run.</summary>
        internal sealed class PumpedContext : SynchronizationContext
        {
            private readonly Queue<KeyValuePair<SendOrPostCallback, object>> _Posted = new Queue<KeyValuePair<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (_Posted) _Posted.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
            }

            public override SynchronizationContext CreateCopy() => this;

            public void Run()
            {
                while (true)
                {
                    KeyValuePair<SendOrPostCallback, object> item;
                    lock (_Posted)
                    {
                        if (_Posted.Count == 0) return;
                        item = _Posted.Dequeue();
                    }
                    item.Key(item.Value);
                }
            }
        }

        /// <summary>The window's teardown as its closing does, without the question to save the blast.</summary>
        internal static void Dispose(SPMainForm form)
        {
            // As the window's closing does: its notifications stop before its handle goes, which a
            // notification taken meanwhile would Invoke on (an exception that ends the test host).
            Calnoza.WinForms.NotificationMgr.ShutDown();
            form.Dispose();
            File.Delete(Path.Combine(Galmevo.SPCommon.CountryResources.CountrySupport.GetProductCacheFolderName(), "NZL.dat"));
        }

        /// <summary>
        /// Makes and shows the main window as Program.Launch does after the licence check, and
        /// answers its start page with "New Blast"; other boxes the window opens are answered OK.
        /// </summary>
        internal static SPMainForm ShowWithNewBlast(List<string> shown)
        {
            TestPreferences.Fresh("MainProgramTests");
            PreferenceMgr.UserData.SetValue("General/EULAAccepted", true);
            PreferenceMgr.UserData.SetValue("General/ShowProgramStartup", true);
            PreferenceMgr.UserData.SetValue("General/ShowNewBlastAssistant", false);
            // A user who chose a country before and has its (empty) product catalogue cached, not signed in.
            Cosmos.Authentication.CosmosAuthenticator.Instance.Logout().Wait();
            Galmevo.SPCommon.CountryResources.CountrySupport.CountryCode = "NZL";
            string cache = Galmevo.SPCommon.CountryResources.CountrySupport.GetProductCacheFolderName();
            Directory.CreateDirectory(cache);
            File.WriteAllText(Path.Combine(cache, "NZL.dat"), "{\"Products\":{\"Products\":[]}}");
            QuateLio.UnitsMgr.Initialize();
            GeneralOptions.Initialize();

            // Application.Run gives the program's thread a context where the window's awaits resume on it.
            // (Mono's WindowsFormsSynchronizationContext, which each new control installs, posts to the
            // thread that first made one, under xunit another test's thread: this one is pumped here.)
            var context = SynchronizationContext.Current;
            var pumped = new PumpedContext();
            SynchronizationContext.SetSynchronizationContext(pumped);
            WindowsFormsSynchronizationContext.AutoInstall = false;
            var before = Application.OpenForms.Cast<Form>().ToList();
            var form = new SPMainForm();
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != form && !before.Contains(f)).ToList())
                    {
                        shown.Add(f.GetType().Name + ": " + f.Text);
                        if (f is frmProgramStartup)
                            f.Controls.OfType<Button>().First(b => b.Text == "New Blast").PerformClick();
                        else
                            f.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                form.Show();
                var watch = Stopwatch.StartNew();
                while (Field(form, "_Project") == null && watch.Elapsed.TotalSeconds < 60)
                {
                    Application.DoEvents();
                    pumped.Run();
                }
            }
            WindowsFormsSynchronizationContext.AutoInstall = true;
            SynchronizationContext.SetSynchronizationContext(context);
            return form;
        }

        // The main window made behind the licence check opens with its ribbon and a new blast.
        [Fact]
        public void MainWindowShowsItsRibbonWithANewBlast()
        {
            var shown = new List<string>();
            SPMainForm form = ShowWithNewBlast(shown);
            try
            {
                Assert.True(form.Visible);
                var blast = Assert.IsType<SPBlast>(Field(form, "_Project"));
                Assert.Same(blast, BlastContext.Context);
                Assert.Empty(blast.Holes());
                Assert.Contains(shown, s => s.StartsWith("frmProgramStartup"));
                Assert.Equal("Create Row", ((BarItem)Field(form, "mnuToolsRowsCreateRow")).Caption);
            }
            finally
            {
                Dispose(form);
            }
        }

        // Tools > Rows > Create Row on three selected holes of a new blast puts them in one new row
        // (a Premier licence shows the Rows menu; its blasts have the row layer).
        [Fact]
        public void CreateRowCommandPutsTheSelectedHolesInOneRow()
        {
            var variant = QuateLio.SPFeatures.Variant;
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem;
            SPMainForm form = ShowWithNewBlast(new List<string>());
            try
            {
                Assert.Equal(BarItemVisibility.Always, ((BarItem)Field(form, "mnuToolsRows")).Visibility);
                var blast = (SPBlast)Field(form, "_Project");
                blast.UndoManager.BeginTransaction("Add holes");
                var holes = Enumerable.Range(0, 3)
                    .Select(i => (SPHole)blast.AddHole(new T3DVector(4 * i, 0, 100), new T3DVector(4 * i, 0, 90), new HoleDesignData(), Guid.Empty))
                    .ToList();
                blast.UndoManager.CommitTransaction();
                holes.ForEach(h => h.Selected = true);
                Assert.All(holes, h => Assert.Null(h.Row));

                ((BarItem)Field(form, "mnuToolsRowsCreateRow")).PerformClick();

                Assert.NotNull(holes[0].Row);
                Assert.All(holes, h => Assert.Same(holes[0].Row, h.Row));
                Assert.True(blast.UndoManager.Undo());
                Assert.All(holes, h => Assert.Null(h.Row));
            }
            finally
            {
                Dispose(form);
                QuateLio.SPFeatures.Variant = variant;
            }
        }

        [DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(string display);
        [DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11.so.6")] private static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11.so.6")] private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
        [DllImport("libX11.so.6")] private static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);
        [DllImport("libX11.so.6")] private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11.so.6")] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref XClientMessageEvent e);

        [StructLayout(LayoutKind.Sequential)]
        private struct XClientMessageEvent { public int type; public IntPtr serial; public bool send_event; public IntPtr display; public IntPtr window; public IntPtr message_type; public int format; public IntPtr l0, l1, l2, l3, l4; }

        /// <summary>Closes (as the window's close box does) each top window of the X display with the given title; returns their count.</summary>
        private static int CloseWindows(string title)
        {
            IntPtr display = XOpenDisplay(null);
            int closed = 0;
            XQueryTree(display, XDefaultRootWindow(display), out _, out _, out IntPtr children, out int count);
            for (int i = 0; i < count; i++)
            {
                IntPtr window = Marshal.ReadIntPtr(children, i * IntPtr.Size);
                XFetchName(display, window, out IntPtr name);
                if (name == IntPtr.Zero || Marshal.PtrToStringAnsi(name) != title)
                    continue;
                var close = new XClientMessageEvent { type = 33, display = display, window = window, format = 32,
                    message_type = XInternAtom(display, "WM_PROTOCOLS", false), l0 = XInternAtom(display, "WM_DELETE_WINDOW", false) };
                XSendEvent(display, window, false, IntPtr.Zero, ref close);
                closed++;
            }
            XCloseDisplay(display);
            return closed;
        }

        // Started as a user starts it, on an account with no licence, the program says so in a box
        // and ends when the box is closed, without making its main window.
        [Fact]
        public void StartWithNoLicenceEndsWithoutTheMainWindow()
        {
            string home = Path.Combine(Path.GetTempPath(), "mainprogram-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Shotplus5.exe") + "\"") { UseShellExecute = false };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["XDG_DATA_HOME"] = home;
            int boxes = 0;
            using (Process process = Process.Start(info))
            {
                var watch = Stopwatch.StartNew();
                while (!process.WaitForExit(500) && watch.Elapsed.TotalSeconds < 120)
                    boxes += CloseWindows("SHOTPlus6");
                bool ended = process.HasExited;
                if (!ended) process.Kill();
                Assert.True(ended, "the program did not end");
            }
            string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Galmevo", "SHOTPlus6", "Session.log");
            string session = File.ReadAllText(log);
            Assert.Contains("Checking licence..", session);
            Assert.DoesNotContain("Creating main form", session);
            Assert.True(boxes >= 1);
        }
    }
}
