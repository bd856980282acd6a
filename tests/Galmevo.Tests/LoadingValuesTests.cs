using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Galmevo.SPReporting;
using Galmevo.SPReporting.Classes;
using Xunit;

namespace Galmevo.Tests
{
    // The main window's loading and quantities jobs: the values a user enters reach the blast and
    // what sums its loading.
    [Collection("Cloud")]
    public class LoadingValuesTests
    {
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        private static void Press(Control c) => c.GetType().GetMethod("PerformClick").Invoke(c, null);

        /// <summary>While the item's click runs, each window it opens is handed to answer (again while it stays open).</summary>
        private static void ClickAnswering(SPMainForm form, string item, Action<Form> answer)
        {
            var seen = Application.OpenForms.Cast<Form>().ToList();
            var ticks = new Dictionary<Form, int>();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !seen.Contains(f) && MainProgramTests.AnswerDue(ticks, f)).ToList())
                    {
                        f.BeginInvoke(new Action(() => answer(f)));
                    }
                };
                timer.Start();
                ((BarItem)MainProgramTests.Field(form, item)).PerformClick();
            }
        }

        // View > Summary Block shows the block on the plan (position 1) and a second click hides it.
        [Fact]
        public void SummaryBlockItemShowsThenHidesTheBlock()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                var item = (BarItem)MainProgramTests.Field(form, "mnuViewSummaryBlock");
                item.PerformClick();
                Assert.Equal(1, blast.UserSettings.SummaryBlockPosition);
                item.PerformClick();
                Assert.Equal(0, blast.UserSettings.SummaryBlockPosition);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Edit Loading on a 3 x 3 pattern of 89 mm holes 4 m apart (made as the hole tool makes
        // them): 6 m of ANFO (0.8 g/cc) under stemming weighs pi/4 x 0.089^2 x 800 x 6 = 29.86 kg in
        // every hole, and the report's powder factor of a corner hole is that over its rock, which
        // reaches past the pattern's outline (at least burden x spacing x the 10 m bench).
        [Fact]
        public void EditedChargeOverACornerHolesRockIsItsReportedPowderFactor()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                ((RMResourceMgr)blast.Resources).AddTestResources();
                string Grid(string name) => blast.Resources.Resources().OfType<ExplResource>().First(r => r.Name == name).GetGRID();
                blast.UndoManager.BeginTransaction("Add holes");
                var holes = Enumerable.Range(0, 9).Select(i => (SPHole)blast.AddHole(new T3DVector(4 * (i % 3), -4 * (i / 3), 100), new T3DVector(4 * (i % 3), -4 * (i / 3), 90), new HoleDesignData(), Guid.NewGuid())).ToList();
                holes.ForEach(h => h.MakeSnapshot(HoleUpdateSource.User, null));
                blast.UndoManager.CommitTransaction();
                holes.ForEach(h => h.Selected = true);

                ClickAnswering(form, "mnuToolsHolesEditLoading", f =>
                {
                    if (f.GetType().Name == "frmEditExplLoadingDlg")
                    {
                        var view = (GridView)f.GetType().GetField("gridExplView", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f);
                        view.SetRowCellValue(view.FocusedRowHandle, "ExplosiveGRID", Grid("Stemming"));
                        Press(All(f).First(c => c.Name == "btnAddDeck"));
                        view.SetRowCellValue(view.FocusedRowHandle, "ExplosiveGRID", Grid("ANFO"));
                        view.SetRowCellValue(view.FocusedRowHandle, "DisplayLengthNodelete", 6.0);
                    }
                    Press(All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "OK"));
                });

                double anfo = Math.PI / 4 * 0.089 * 0.089 * 800 * 6;
                Assert.All(holes, h => Assert.Equal(anfo, h.Loading.ExplosiveWeight, 3));
                blast.VolumeCalc.ForceCalculationIfRequired();
                var data = new List<ReportDataCollection>();
                blast.BeginReportingSession();
                blast.GetReportDataSources("RPTHole", data);
                blast.EndReportingSession();
                var corner = ((IEnumerable<RPTHole>)data.Single().Data).Single(h => h.HoleID == holes[0].HoleID);
                Assert.InRange(holes[0].DesignHoleVolume(), 4 * 4 * 10.0, 5 * 5 * 10.0);
                Assert.Equal(anfo / holes[0].DesignHoleVolume(), corner.PowderFactor, 6);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Tools > Holes > Edit Loading: ANFO picked from the list of a 10 m Centra Gold 1.2 deck's
        // Explosive cell is the hole's product after OK, pi/4 x 0.089^2 x 800 x 10 = 49.77 kg (the
        // cell was a text box, and a typed name was refused).
        [Fact]
        public void ProductPickedFromTheExplosiveCellsListLoadsTheHole()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                ((RMResourceMgr)blast.Resources).AddTestResources();
                blast.UndoManager.BeginTransaction("Add hole");
                var hole = (SPHole)blast.AddHole(new T3DVector(0, 0, 100), new T3DVector(0, 0, 90), new HoleDesignData(), Guid.NewGuid());
                var loading = new HoleLoading { Diameter = 89, Length = 10 };
                loading.Decks[0].Explosive = blast.Resources.Resources().OfType<ExplResource>().First(r => r.Name == "Centra Gold 1.2");
                loading.UpdatePositions();
                hole.Loading = loading;
                blast.UndoManager.CommitTransaction();
                hole.Selected = true;

                ClickAnswering(form, "mnuToolsHolesEditLoading", f =>
                {
                    if (f.GetType().Name == "frmEditExplLoadingDlg")
                    {
                        var table = All(f).OfType<DataGridView>().First();
                        table.CurrentCell = table.Rows[0].Cells[table.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == "Explosive").Index];
                        table.BeginEdit(true);
                        var list = (ComboBox)table.EditingControl;
                        list.SelectedIndex = list.Items.Cast<string>().ToList().FindIndex(x => x.StartsWith("ANFO"));
                    }
                    Press(All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "OK"));
                });

                Assert.Equal("ANFO", hole.Loading.Decks[0].Explosive.Name);
                Assert.Equal(Math.PI / 4 * 0.089 * 0.089 * 800 * 10, hole.Loading.ExplosiveWeight, 3);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Edit > Edit, Loading tab, Edit Loading: the deck table, whose grid holds a second view, shows
        // the decks' product names (each cell was formatted by both views, so left blank) and their
        // lengths as "#0.0".
        [Fact]
        public void HoleLoadingTableShowsProductNamesAndFormattedLengths()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                ((RMResourceMgr)blast.Resources).AddTestResources();
                ExplResource Product(string name) => blast.Resources.Resources().OfType<ExplResource>().First(r => r.Name == name);
                blast.UndoManager.BeginTransaction("Add hole");
                var hole = (SPHole)blast.AddHole(new T3DVector(0, 0, 100), new T3DVector(0, 0, 90), new HoleDesignData(), Guid.NewGuid());
                var loading = new HoleLoading { Diameter = 89, Length = 10 };
                loading.Decks[0].Explosive = Product("Stemming");
                loading.Decks[0].LengthSetter = 2.6345;
                var anfo = loading.AddDeck(1, HoleDeckType.Standard);
                anfo.Explosive = Product("ANFO");
                anfo.LengthSetter = 7.3655;
                loading.UpdatePositions();
                hole.Loading = loading;
                blast.UndoManager.CommitTransaction();
                hole.Selected = true;

                var shown = new List<string>();
                ClickAnswering(form, "mnuEditEdit", f =>
                {
                    object Of(string field) => f.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f);
                    if (f.GetType().Name == "frmEditHoleDlg")
                    {
                        ((DevExpress.XtraTab.XtraTabControl)Of("xtraTabControl1")).SelectedTabPage = (DevExpress.XtraTab.XtraTabPage)Of("xtraTabLoading");
                        Press((Control)Of("btnEditLoading"));
                    }
                    else if (f.GetType().Name == "frmEditLoadingDlg")
                    {
                        var table = All((Control)Of("gridExpl")).OfType<DataGridView>().First();
                        foreach (DataGridViewRow row in table.Rows)
                            shown.Add(string.Join(" ", new[] { "Explosive", "Length" }.Select(h => row.Cells[table.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == h).Index].FormattedValue)));
                    }
                    Press(All(f).First(c => c.Text.Replace("&", "") == "Cancel"));
                });

                Assert.Equal(new[] { "Stemming(2.5) 2.6", "ANFO 0.8 7.4" }, shown);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Edit > Edit, Loading tab, Edit Loading: "B" typed into the open list of a Stemming deck's
        // Explosive cell picks Backfill (the product "Stemming backfill"), which the deck holds after
        // OK (the pick, posted while the list still handled the key, ended the edit under it: an
        // error report).
        [Fact]
        public void LetterTypedInTheExplosiveCellsOpenListPicksTheProduct()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            var errors = new List<Exception>();
            System.Threading.ThreadExceptionEventHandler caught = (s, e) => errors.Add(e.Exception);
            Application.ThreadException += caught;
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                ((RMResourceMgr)blast.Resources).AddTestResources();
                blast.UndoManager.BeginTransaction("Add hole");
                var hole = (SPHole)blast.AddHole(new T3DVector(0, 0, 100), new T3DVector(0, 0, 90), new HoleDesignData(), Guid.NewGuid());
                var loading = new HoleLoading { Diameter = 89, Length = 10 };
                loading.Decks[0].Explosive = blast.Resources.Resources().OfType<ExplResource>().First(r => r.Name == "Stemming");
                loading.UpdatePositions();
                hole.Loading = loading;
                blast.UndoManager.CommitTransaction();
                hole.Selected = true;

                ClickAnswering(form, "mnuEditEdit", f =>
                {
                    object Of(string field) => f.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f);
                    if (f.GetType().Name == "frmEditHoleDlg")
                    {
                        ((DevExpress.XtraTab.XtraTabControl)Of("xtraTabControl1")).SelectedTabPage = (DevExpress.XtraTab.XtraTabPage)Of("xtraTabLoading");
                        Press((Control)Of("btnEditLoading"));
                    }
                    else if (f.GetType().Name == "frmEditLoadingDlg")
                    {
                        var table = All((Control)Of("gridExpl")).OfType<DataGridView>().First();
                        table.CurrentCell = table.Rows[0].Cells[table.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == "Explosive").Index];
                        table.BeginEdit(true);
                        var list = (ComboBox)table.EditingControl;
                        list.Focus();
                        list.DroppedDown = true;
                        // A key press of "B" as the keyboard gives it (Mono's X11 key events to the focused list).
                        var hidden = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic;
                        typeof(SendKeys).GetMethod("Parse", hidden).Invoke(null, new object[] { "B" });
                        typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("SendInput", hidden)
                            .Invoke(null, new[] { list.Handle, typeof(SendKeys).GetField("keys", hidden).GetValue(null) });
                        var wait = System.Diagnostics.Stopwatch.StartNew();
                        while (wait.ElapsedMilliseconds < 1000) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
                    }
                    Press(All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "OK"));
                });

                Assert.Empty(errors);
                Assert.Equal("Stemming backfill", hole.Loading.Decks[0].Explosive.Name);
            }
            finally
            {
                Application.ThreadException -= caught;
                MainProgramTests.Dispose(form);
            }
        }

        // Edit > Edit, Loading tab, Edit Loading on a hole whose lower deck is a stratum: the strata
        // column names it (deck strata 1 is the stratum from intercept A), not its bare number.
        [Fact]
        public void LoadingEditorNamesAStrataDecksStratum()
        {
            var variant = QuateLio.SPFeatures.Variant;
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem; // its horizons show the strata
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                blast.UndoManager.BeginTransaction("Add hole");
                var hole = (SPHole)blast.AddHole(new T3DVector(0, 0, 100), new T3DVector(0, 0, 90), new HoleDesignData(), Guid.NewGuid());
                var loading = new HoleLoading { Diameter = 127, Length = 10 };
                loading.SetStrata(loading.AddDeck(1, HoleDeckType.Standard), true);
                hole.Loading = loading;
                blast.UndoManager.CommitTransaction();
                hole.Selected = true;

                var shown = new List<string>();
                ClickAnswering(form, "mnuEditEdit", f =>
                {
                    object Of(string field) => f.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f);
                    if (f.GetType().Name == "frmEditHoleDlg")
                    {
                        ((DevExpress.XtraTab.XtraTabControl)Of("xtraTabControl1")).SelectedTabPage = (DevExpress.XtraTab.XtraTabPage)Of("xtraTabLoading");
                        Press((Control)Of("btnEditLoading"));
                    }
                    else if (f.GetType().Name == "frmEditLoadingDlg")
                    {
                        var view = (GridView)Of("gridExplView");
                        shown.AddRange(Enumerable.Range(0, view.RowCount).Select(r => view.GetRowCellDisplayText(r, view.Columns["DisplayStrata"])));
                    }
                    Press(All(f).First(c => c.Text.Replace("&", "") == "Cancel"));
                });

                Assert.Equal(new[] { "None", "Strata A" }, shown);
            }
            finally
            {
                MainProgramTests.Dispose(form);
                QuateLio.SPFeatures.Variant = variant;
            }
        }

        // Tools > Holes > Set Loading F of 1.2 on a hole of 10 m of ANFO in 127 mm: the charge and
        // the blast's quantity grow from pi/4 x 0.127^2 x 800 x 10 = 101.3 kg by 1.2 (the
        // quantities were left as they were before).
        [Fact]
        public void LoadingFactorScalesTheChargeAndTheBlastsQuantity()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                ((RMResourceMgr)blast.Resources).AddTestResources();
                ExplResource anfo = blast.Resources.Resources().OfType<ExplResource>().First(r => r.Name == "ANFO");
                blast.UndoManager.BeginTransaction("Add hole");
                var hole = (SPHole)blast.AddHole(new T3DVector(0, 0, 100), new T3DVector(0, 0, 90), new HoleDesignData(), Guid.NewGuid());
                var loading = new HoleLoading { Diameter = 127, Length = 10 };
                loading.Decks[0].Explosive = anfo;
                loading.UpdatePositions();
                hole.Loading = loading;
                blast.UndoManager.CommitTransaction();
                hole.Selected = true;
                blast.RefreshViews();
                double kg = Math.PI / 4 * 0.127 * 0.127 * 800 * 10;
                Assert.Equal(kg, blast.Consumption.Consumption.Values.Single(c => c.Resource == anfo).Quantity, 3);

                ClickAnswering(form, "mnuToolsHolesSetLoadingF", f =>
                {
                    if (f is Calnoza.WinForms.InputBoxEnh)
                        All(f).OfType<TextBox>().First().Text = "1.2";
                    Press(All(f).First(c => c.Text.Replace("&", "") == "OK"));
                });

                Assert.Equal(1.2 * kg, hole.Loading.ExplosiveWeight, 3);
                Assert.Equal(1.2 * kg, blast.Consumption.Consumption.Values.Single(c => c.Resource == anfo).Quantity, 3);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // File > Export > Quantities of a hole of 127 mm with 8 m of ANFO (0.8 g/cc) over 2 m of
        // packaged Magnum: the bulk product is listed by its weight, pi/4 x 0.127^2 x 800 x 8 =
        // 81.1 kg, the packaged one by its count of items (bulk was left out, items were in "m").
        [Fact]
        public void QuantitiesExportListsBulkByWeightAndPackagedByItems()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            string folder = BlastFilesMenuTests.DialogFolder(), file = System.IO.Path.Combine(folder, "Quantities.csv");
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                ((RMResourceMgr)blast.Resources).AddTestResources();
                ExplResource Product(string name) => blast.Resources.Resources().OfType<ExplResource>().First(r => r.Name == name);
                blast.UndoManager.BeginTransaction("Add hole");
                var hole = (SPHole)blast.AddHole(new T3DVector(0, 0, 100), new T3DVector(0, 0, 90), new HoleDesignData(), Guid.NewGuid());
                var loading = new HoleLoading { Diameter = 127, Length = 10 };
                loading.Decks[0].Explosive = Product("ANFO");
                loading.Decks[0].LengthSetter = 8;
                var packaged = loading.AddDeck(1, HoleDeckType.Standard);
                packaged.Explosive = Product("Magnum");
                packaged.LengthSetter = 2;
                loading.Decks.ForEach(d => d.UpdateDeckWeightNitems());
                loading.UpdatePositions();
                hole.Loading = loading;
                blast.UndoManager.CommitTransaction();
                blast.RefreshViews();

                // Mono's save dialog (it opens in the folder last used, here the test's own): its file
                // name typed in and Save pressed, once it is filled in.
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (s, e) =>
                    {
                        var f = Application.OpenForms.Cast<Form>().Where(x => x.Visible && x != form).Select(x => All(x).ToList())
                            .FirstOrDefault(c => c.OfType<Button>().Any(b => b.Text.Replace("&", "") == "Save")) ?? new List<Control>();
                        var name = f.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                        var save = f.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Save");
                        if (name == null || save == null) return;
                        name.Text = file; // again on each tick while the dialog stays open (a press it takes before it is ready is lost)
                        save.PerformClick();
                    };
                    timer.Start();
                    ((BarItem)MainProgramTests.Field(form, "mnuFileExportQuantities")).PerformClick();
                }

                string csv = System.IO.File.ReadAllText(file);
                double kg = Math.PI / 4 * 0.127 * 0.127 * 800 * 8;
                Assert.Contains("\"ANFO 0.8\",\"0.80 g/cc\"," + kg.ToString("f1", System.Globalization.CultureInfo.InvariantCulture) + ",\"kg\"", csv);
                Assert.Contains("\"Magnum 250x75\",\"1.10 g/cc\"," + packaged.RoundedNItems.ToString("f1", System.Globalization.CultureInfo.InvariantCulture) + ",\"Item\"", csv);
            }
            finally
            {
                MainProgramTests.Dispose(form);
                System.IO.Directory.Delete(folder, true);
            }
        }

        // The region of a corner of a 3 x 3 grid is closed far out on the bisectors of its outline
        // edges, round the point, and marked (UNSETINDEX) as reaching outside, so that the volume
        // areas clip it to the blast boundary; before, it held one circumcentre and no area.
        [Fact]
        public void VoronoiRegionOfAnOutlinePointIsClosedBeyondTheOutline()
        {
            var points = new List<T3DVector>();
            for (int i = -1; i <= 1; i++)
                for (int j = -1; j <= 1; j++)
                    points.Add(new T3DVector(10 * i + 0.01 * j, 10 * j, 0));
            var surface = new EVDelaunay(points, true);
            int corner = Enumerable.Range(0, surface.NumPoints).Single(k => surface.GetPt(k).X < -9 && surface.GetPt(k).Y < -9);

            List<T3DVector> region = surface.GetVoronoiPolygon(corner, out List<int> tris);

            Assert.Equal(EVDelaunay.UNSETINDEX, tris.Last());
            Assert.True(EVGeometricAlgor.Is2DPtInside(region, surface.GetPt(corner)));
            Assert.True(EVGeometricAlgor.Get2DArea(region) > 100);
        }

        // Summary block with only the average actual hole length shown, on a blast whose one hole
        // is not drilled yet: the block is still drawn in full, the value row included.
        [Fact]
        public void SummaryBlockDrawsTheAverageActualLengthRowBeforeAnyHoleIsDrilled()
        {
            TestPreferences.Fresh("LoadingValuesTests");
            QuateLio.UnitsMgr.Initialize();
            var blast = new SPBlast();
            BlastContext.Context = blast;
            blast.UndoManager.BeginTransaction("Add hole");
            blast.AddHole(new T3DVector(0, 0, 100), new T3DVector(0, 0, 90), new HoleDesignData(), Guid.Empty);
            blast.UndoManager.CommitTransaction();
            SPUserSettings settings = blast.UserSettings;
            settings.SummaryBlockPosition = 1;
            settings.SummaryBlockShowVolumes = settings.SummaryBlockShowTonnage = settings.SummaryBlockShowHoleTypeData = false;
            settings.SummaryBlockShowDesignChargeWeight = settings.SummaryBlockShowAverageBenchHeight = false;
            settings.SummaryBlockShowAverageDesignHoleLength = settings.SummaryBlockShowNumHoles = settings.SummaryBlockShowDrilledMetres = false;
            settings.SummaryBlockShowAverageActualHoleLength = true;

            using (var page = new System.Drawing.Bitmap(1000, 400))
            {
                using (var g = System.Drawing.Graphics.FromImage(page))
                {
                    g.Clear(System.Drawing.Color.White);
                    new Galmevo.SPCommon.Classes.SPSummaryBlock(blast).Print(g, new System.Drawing.RectangleF(0, 0, 1000, 400));
                }
                // one column 281 wide from x 360, three rows 50 high from y 10: the values are the third row
                int dark = 0;
                for (int x = 365; x < 636; x++)
                    for (int y = 112; y < 156; y++)
                        if (page.GetPixel(x, y).GetBrightness() < 0.5)
                            dark++;
                Assert.True(dark > 20, "dark pixels in the value row: " + dark);
            }
        }
    }
}
