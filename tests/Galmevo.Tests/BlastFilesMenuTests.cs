using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Cosmos.XApi;
using Galmevo.SPCommon.CountryResources;
using Cosmos.Products.Contracts.Get;
using Newtonsoft.Json;
using QuateLio;
using Xunit;

namespace Galmevo.Tests
{
    // The main window's File menu (save, reopen, templates, merge) and View > Display Units, each
    // run from its menu item with the windows it opens answered as a user answers them.
    [Collection("Cloud")]
    public class BlastFilesMenuTests
    {
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>
        /// Runs answer on each window that opens from now on, until the timer is disposed, and again while
        /// it stays open; on the next tick where the window is not filled in yet (answer finds no control or
        /// entry it needs, or what it clicks fails), for ten seconds, after which the window is closed unanswered.
        /// </summary>
        private static System.Windows.Forms.Timer Answer(Action<Form> answer)
        {
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var ticks = new Dictionary<Form, int>();
            var tries = new Dictionary<Form, int>();
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !seen.Contains(f) && MainProgramTests.AnswerDue(ticks, f)).ToList())
                {
                    try { answer(f); }
                    catch (Exception)
                    {
                        tries[f] = tries.TryGetValue(f, out int n) ? n + 1 : 1;
                        if (tries[f] < 50) ticks.Remove(f); else f.Close();
                    }
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// A folder of the test's own, where Mono's open/save dialog opens: it lists the folder it was
        /// last left in (kept across runs in ~/.mono/mwf_config) as it opens, which would otherwise be the
        /// shared temp folder other programs write into meanwhile.
        /// </summary>
        internal static string DialogFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "filedialog-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue", BindingFlags.Static | BindingFlags.Public)
                .Invoke(null, new object[] { "FileDialog", "LastFolder", folder });
            return folder;
        }

        /// <summary>Types the file name into Mono's open/save dialog and confirms it.</summary>
        private static void ChooseFile(Form dialog, string path)
        {
            All(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save" || b.Text.Replace("&", "") == "Open").PerformClick();
        }

        private static void ClickButton(Form f, string text) => All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();

        private static void Click(SPMainForm form, string item) => ((BarItem)MainProgramTests.Field(form, item)).PerformClick();

        /// <summary>A cached product catalogue with no products, which reading a blast loads.</summary>
        private static void CacheEmptyCatalogue()
        {
            var data = new ProductsCacheData(Guid.Empty, null, "Production", new SiteProductsArray(), "NZL");
            File.WriteAllText(Path.Combine(CountrySupport.GetProductCacheFolderName(), "NZL.dat"),
                JsonConvert.SerializeObject(data, CosmosProductMgr.getJsonSerializerSettingsWrite()));
        }

        private static SPBlast AddThreeHoles(SPMainForm form)
        {
            var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
            blast.UndoManager.BeginTransaction("Add holes");
            for (int i = 0; i < 3; i++)
                blast.AddHole(new T3DVector(4 * i, 0, 100), new T3DVector(4 * i, 0, 90), new HoleDesignData(), Guid.Empty);
            blast.UndoManager.CommitTransaction();
            return blast;
        }

        // File > Save, File > Close and File > Recent Files: the blast comes back writable, stamped
        // with the version the program carries.
        [Fact]
        public void SavedBlastReopensWritableFromRecentFiles()
        {
            string folder = DialogFolder(), path = Path.Combine(folder, "Reopen.spf");
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                CacheEmptyCatalogue();
                AddThreeHoles(form);
                using (Answer(f => ChooseFile(f, path)))
                    Click(form, "mnuFileSave");
                Click(form, "mnuFileClose");
                Assert.Null(MainProgramTests.Field(form, "_Project"));

                var file = All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripMenuItem>()).First(m => (m.Text ?? "").Replace("&", "") == "File");
                file.ShowDropDown();
                var recent = file.DropDownItems.OfType<ToolStripMenuItem>().First(m => (m.Text ?? "").Replace("&", "") == "Recent Files");
                recent.ShowDropDown();
                recent.DropDownItems[0].PerformClick();
                file.HideDropDown();

                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                Assert.Equal(3, blast.Holes().Count());
                Assert.False(blast.Readonly);
                string version = typeof(SPMainForm).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
                Assert.Equal(version, blast.FileHeader.ApplicationVersion);
            }
            finally
            {
                MainProgramTests.Dispose(form);
                Directory.Delete(folder, true);
            }
        }

        // File > Save As Template under a name with capitals, into the template folder chosen in the
        // options, then File > New From Template behind its licence check (the steps its handler runs
        // once the check passes): the user drops the open blast and picks the template; the new blast
        // has the template's holes.
        [Fact]
        public void NewFromTemplateHasTheTemplatesHoles()
        {
            string title = "Bench " + Guid.NewGuid().ToString("N");
            string folder = Path.Combine(Path.GetTempPath(), "Templates" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            string before = SPTemplateMgr.TemplateFolder;
            SPTemplateMgr.SetTemplateFolder(folder); // the folder chosen in the options
            try
            {
                CacheEmptyCatalogue();
                SPBlast first = AddThreeHoles(form);
                using (Answer(f => { All(f).OfType<TextBox>().First().Text = title; ClickButton(f, "OK"); }))
                    Click(form, "mnuFileSaveAsTemplate");

                using (Answer(f =>
                {
                    if (f.Text == "Blast Header")
                    {
                        var templates = All(f).OfType<ComboBox>().Single();
                        templates.SelectedItem = templates.Items.Cast<object>().First(x => x.ToString() == title);
                        ClickButton(f, "OK");
                    }
                    else if (f.Text == "Confirmation")
                        ClickButton(f, "No"); // drop the open blast
                    else
                        f.Close();
                }))
                {
                    var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                    Assert.True((bool)typeof(SPMainForm).GetMethod("CloseFile", flags, null, new[] { typeof(bool) }, null).Invoke(form, new object[] { false }));
                    typeof(SPMainForm).GetMethod("NewFile", flags).Invoke(form, new object[] { true, true });
                }

                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                Assert.NotSame(first, blast);
                Assert.Equal(3, blast.Holes().Count());
            }
            finally
            {
                MainProgramTests.Dispose(form);
                SPTemplateMgr.SetTemplateFolder(before);
                Directory.Delete(folder, true);
            }
        }

        // File > Import > File Merge of the blast's own saved file adds its three holes again, on a layer.
        [Fact]
        public void MergeAddsTheOtherBlastsHoles()
        {
            string folder = DialogFolder(), path = Path.Combine(folder, "Merge.spf");
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                CacheEmptyCatalogue();
                SPBlast blast = AddThreeHoles(form);
                using (Answer(f => ChooseFile(f, path)))
                    Click(form, "mnuFileSaveAs");
                using (Answer(f => { if (f.Text == "Relabel duplicate holes") ClickButton(f, "Keep IDs"); else ChooseFile(f, path); }))
                    Click(form, "mnuFileMerge");

                Assert.Equal(6, blast.Holes().Count());
                Assert.All(blast.Holes(), h => Assert.NotNull(h.Layer));
            }
            finally
            {
                MainProgramTests.Dispose(form);
                Directory.Delete(folder, true);
            }
        }

        // View > Display Units > Imperial, then Metric: lengths show in metres again.
        [Fact]
        public void MetricAfterImperialShowsMetresAgain()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                Click(form, "mnuDisplayUnitsImperial");
                Assert.Equal("32.81 ft", UnitsMgr.DisplayStrWithUnits(10.0, UnitType.Length, "0.00"));
                Click(form, "mnuDisplayUnitsMetric");
                Assert.Equal("10.00 m", UnitsMgr.DisplayStrWithUnits(10.0, UnitType.Length, "0.00"));
                Assert.True(((BarCheckItem)MainProgramTests.Field(form, "mnuDisplayUnitsMetric")).Checked);
            }
            finally
            {
                UnitsMgr.SetUnits(true);
                MainProgramTests.Dispose(form);
            }
        }
    }
}
