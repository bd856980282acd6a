using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Xunit;

namespace Galmevo.Tests
{
    // The main window's exports, each run from its menu item on a small blast, the file read back.
    [Collection("Cloud")]
    public class ExportFilesTests
    {
        private static void WithMainWindow(Action<SPMainForm, SPBlast> job)
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                job(form, (SPBlast)MainProgramTests.Field(form, "_Project"));
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        private static IEnumerable<Control> Descendants(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));

        /// <summary>
        /// Clicks a menu item and answers each window it opens as a user would (again while it stays open): a file dialog gets
        /// `file`, the IREDES import form gets `file` with its skip box cleared, others their OK.
        /// </summary>
        private static void ClickAnswering(SPMainForm form, string item, string file)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            var ticks = new Dictionary<Form, int>();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && !before.Contains(x) && MainProgramTests.AnswerDue(ticks, x)).ToList())
                    {
                        List<Control> all = Descendants(f).ToList();
                        if (f.GetType().FullName.Contains("CommonDialog"))
                            all.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("*")).Text = file;
                        else if (f is Galmevo.SPCommon.IREDES.frmImportIredesPlan)
                        {
                            all.OfType<TextBox>().First().Text = file;
                            all.OfType<CheckBox>().First().Checked = false;
                        }
                        Button b = all.OfType<Button>().First(x => new[] { "Save", "OK" }.Contains(x.Text.Replace("&", "")));
                        // Clicked once this tick is over, so that a window it opens is answered too.
                        f.BeginInvoke(new Action(b.PerformClick));
                    }
                };
                timer.Start();
                ((BarItem)MainProgramTests.Field(form, item)).PerformClick();
            }
        }

        // File > Export > Strata Depths and Strata Positions write each hole's strata depths, and the
        // points where it meets them, as numbers.
        [Fact]
        public void StrataExportsHoldTheHolesDepthsAndPositions() => WithMainWindow((form, blast) =>
        {
            blast.UndoManager.BeginTransaction("Add hole");
            var hole = (SPHole)blast.AddHole(new T3DVector(1000, 2000, 100), new T3DVector(1000, 2000, 88), new HoleDesignData(), Guid.Empty);
            blast.UndoManager.CommitTransaction();
            hole.HoleID = "S1";
            bool? overwrite = true;
            bool changed = false;
            hole.ImportIntercepts(new double?[] { 2.5, 7.25 }, ref overwrite, ref changed);
            string folder = BlastFilesMenuTests.DialogFolder(), depths = Path.Combine(folder, "depths.csv"), positions = Path.Combine(folder, "positions.csv");
            try
            {
                ClickAnswering(form, "mnuFileExportStrataDepths", depths);
                ClickAnswering(form, "mnuFileExportStrataPositions", positions);
                Assert.StartsWith("S1,2.500,7.250,", File.ReadAllLines(depths)[1]);
                Assert.Equal(new[] { "S1,1,1000.000,2000.000,97.500", "S1,2,1000.000,2000.000,92.750" }, File.ReadAllLines(positions).Skip(1));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        });

        // IREDES drill plan: the plan written by File > Export > IREDES (Y before X, each hole's ID
        // as its name) is read back by File > Import > IREDES plan with the blast's ids, collars and toes.
        [Fact]
        public void IredesPlanExportedReadsBackWithItsHoleIdsAndCoordinates() => WithMainWindow((form, blast) =>
        {
            blast.UndoManager.BeginTransaction("Add holes");
            SPHole[] holes = Enumerable.Range(0, 3).Select(i =>
            {
                var hole = (SPHole)blast.AddHole(new T3DVector(1000 + 5 * i, 2000 + 3 * i, 100), new T3DVector(1001 + 5 * i, 2000 + 3 * i, 88), new HoleDesignData(), Guid.Empty);
                hole.HoleID = "P" + (i + 1);
                return hole;
            }).ToArray();
            blast.UndoManager.CommitTransaction();
            string folder = BlastFilesMenuTests.DialogFolder(), file = Path.Combine(folder, "exports.xml");
            try
            {
                ClickAnswering(form, "mnuFileExportIredes", file);
                ClickAnswering(form, "mnuFileImportIredesPlanFile", file);
            }
            finally
            {
                Directory.Delete(folder, true);
            }

            List<SPHole> back = blast.Holes().OfType<SPHole>().Except(holes).OrderBy(h => h.HoleID).ToList();
            Assert.Equal(new[] { "P1", "P2", "P3" }, back.Select(h => h.HoleID));
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(holes[i].Coords.ToString(), back[i].Coords.ToString());
                Assert.Equal(holes[i].ToePt.ToString(), back[i].ToePt.ToString());
            }
        });

        // File > Export > ELS: a leading stemming deck and the Backfill deck after it make one
        // backfill group whose length is their sum (2 + 1.5).
        [Fact]
        public void ElsExportSumsAStemmingDeckAndTheBackfillDeckAfterIt() => WithMainWindow((form, blast) =>
        {
            ((Galmevo.RMLibrary.RMResourceMgr)blast.Resources).AddTestResources();
            var products = blast.Resources.Resources().OfType<Galmevo.RMLibrary.ExplResource>().ToList();
            blast.UndoManager.BeginTransaction("Add hole");
            var hole = (SPHole)blast.AddHole(new T3DVector(1000, 2000, 100), new T3DVector(1000, 2000, 88), new HoleDesignData(), Guid.Empty);
            hole.HoleID = "E1";
            var loading = new HoleLoading { Diameter = 115, Length = 12 };
            loading.AddDeck(0, HoleDeckType.Standard).Explosive = products.First(r => r.Name == "ANFO");
            loading.AddDeck(1, HoleDeckType.BackFill).Explosive = products.First(r => r.Name == "Stemming");
            loading.AddDeck(2, HoleDeckType.Standard).Explosive = products.First(r => r.Name == "Air bag");
            loading.Decks[0].Length = 8.5;
            loading.Decks[1].Length = 1.5;
            loading.Decks[2].Length = 2;
            loading.UpdatePositions();
            hole.Loading = loading;
            blast.UndoManager.CommitTransaction();
            string folder = BlastFilesMenuTests.DialogFolder(), file = Path.Combine(folder, "els.txt");
            try
            {
                ClickAnswering(form, "mnuFileExportEls", file);
                Assert.Equal(new[] { "E1", "12.000", "3.500" }, File.ReadAllLines(file)[2].Split('|').Take(3));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        });
    }
}
