using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using DevExpress.XtraPrinting;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Reporting;
using Xunit;

namespace Galmevo.Tests
{
    // With the cloud tests: one test makes the main window, as they do.
    [Collection("Cloud")]
    public class ReportsAndFormsTests
    {
        public ReportsAndFormsTests()
        {
            TestPreferences.Fresh("ReportsAndFormsTests");
            QuateLio.UnitsMgr.Initialize();
        }

        /// <summary>
        /// A new blast as the main window makes it with two 10 m holes of 89 mm, each loaded with
        /// 3 m of stemming over 7 m of ANFO, in one undo transaction as the commands do.
        /// </summary>
        private static SPBlast SmallLoadedBlast()
        {
            var blast = new SPBlast();
            BlastContext.Context = blast;
            blast.Resources.AddTestResources();
            ExplResource Product(string name) => blast.Resources.Resources().OfType<ExplResource>().First(r => r.Name == name);
            blast.BlastHeader.BlastId = "Bench 12 North";
            blast.UndoManager.BeginTransaction("Add holes");
            foreach (double x in new[] { 0.0, 5.0 })
            {
                var hole = (SPHole)blast.AddHole(new T3DVector(x, 0, 100), new T3DVector(x, 0, 90), new HoleDesignData(), Guid.Empty);
                hole.Loading.Decks[0].Explosive = Product("Stemming");
                hole.Loading.Decks[0].LengthSetter = 3;
                var charge = hole.Loading.AddDeck(1, HoleDeckType.Standard);
                charge.Explosive = Product("ANFO");
                charge.LengthSetter = 7;
                hole.Loading.Decks.ForEach(d => d.UpdateDeckWeightNitems());
                hole.Loading.UpdatePositions();
            }
            blast.UndoManager.CommitTransaction();
            blast.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
            blast.RefreshViews();
            return blast;
        }

        /// <summary>ANFO (800 kg/m³) in 7 m of an 89 mm hole, for both holes.</summary>
        private static readonly double AnfoOfTwoHoles = Math.PI / 4 * 0.089 * 0.089 * 7 * 800 * 2;

        /// <summary>The text bricks a page of a document holds, with where they stand (1/300 inch from the paper's corner).</summary>
        private static List<KeyValuePair<IBrick, System.Drawing.RectangleF>> TextBricks(Page page)
        {
            var bricks = (IEnumerable<KeyValuePair<IBrick, System.Drawing.RectangleF>>)typeof(Page)
                .GetField("Bricks", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
            return bricks.Where(b => b.Key is TextBrick).ToList();
        }

        /// <summary>The texts a page of a document holds.</summary>
        private static List<string> Texts(Page page) => TextBricks(page).Select(b => ((TextBrick)b.Key).Text).ToList();

        /// <summary>
        /// The dark pixels inside (borders left out) the rectangle of the brick holding the text, on
        /// the page of the exported PDF rendered at 75 dpi (pdftoppm).
        /// </summary>
        private static int InkWhereTheTextStands(string pdf, Page page, int pageNumber, string text)
        {
            System.Drawing.RectangleF r = TextBricks(page).First(b => ((TextBrick)b.Key).Text == text).Value;
            string png = System.IO.Path.ChangeExtension(pdf, null) + "-" + pageNumber;
            using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftoppm", $"-r 75 -png -singlefile -f {pageNumber} -l {pageNumber} \"{pdf}\" \"{png}\"") { UseShellExecute = false }))
                p.WaitForExit();
            using (var image = new System.Drawing.Bitmap(png + ".png"))
            {
                float k = 75f / 300f;
                var inner = System.Drawing.Rectangle.Round(new System.Drawing.RectangleF(r.X * k, r.Y * k, r.Width * k, r.Height * k));
                inner.Inflate(-2, -2);
                int ink = 0;
                for (int y = inner.Top; y < inner.Bottom; y++)
                    for (int x = inner.Left; x < inner.Right; x++)
                        if (image.GetPixel(x, y).GetBrightness() < 0.5f)
                            ink++;
                return ink;
            }
        }

        // The blast report of a small blast, its sections laid out as BlastReportManager's
        // CreateDocument lays them: the front page (portrait), then each chosen section on its own
        // printing system (landscape for the quantities) with its pages appended (the manager itself
        // takes the report wizard as its print viewport). Exported as the wizard exports
        // it, the PDF's page images show the texts where their bricks stand.
        [Fact]
        public void BlastReportOfASmallBlastHasItsPagesWithTheBlastsNameOnTheFirst()
        {
            var blast = SmallLoadedBlast();
            var elements = BlastReportManager.ReportElements.BlastHeader | BlastReportManager.ReportElements.BlastSummary | BlastReportManager.ReportElements.CalculationsQuantities;
            var report = new PrintingSystem();
            new PrintableComponentLink(report) { Component = new BlastReportFrontPageViewComponentLink(blast, elements), Landscape = false }.CreateDocument();
            foreach (var (section, landscape) in new (IPrintable, bool)[] { (new BlastReportBlastSummaryViewComponentLink(blast), false), (new BlastReportQuantitiesViewComponentLink(blast), true) })
            {
                var link = new PrintableComponentLink(new PrintingSystem()) { Component = section, Landscape = landscape };
                link.CreateDocument();
                report.Pages.AddRange(link.PrintingSystem.Pages);
            }

            Assert.Equal(3, report.Pages.Count);
            Assert.Contains("Bench 12 North", Texts(report.Pages[0]));
            Assert.Contains("20.0m", Texts(report.Pages[1]));
            List<string> quantities = Texts(report.Pages[2]);
            Assert.Equal(AnfoOfTwoHoles.ToString("f1"), quantities[quantities.IndexOf("ANFO, 0.80") + 1]);

            string pdf = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "BlastReport" + Guid.NewGuid().ToString("N") + ".pdf");
            try
            {
                report.ExportToPdf(pdf);
                Assert.True(InkWhereTheTextStands(pdf, report.Pages[0], 1, "Bench 12 North") > 20);
                Assert.True(InkWhereTheTextStands(pdf, report.Pages[2], 3, AnfoOfTwoHoles.ToString("f1")) > 20);
            }
            finally
            {
                foreach (string file in System.IO.Directory.GetFiles(System.IO.Path.GetTempPath(), System.IO.Path.GetFileNameWithoutExtension(pdf) + "*"))
                    System.IO.File.Delete(file);
            }
        }

        // The quantities window, opened and attached to the blast as the main window's
        // Quantities command does, lists each product the blast consumes and the drilling.
        [Fact]
        public void QuantitiesWindowListsTheBlastsProductsAndDrilling()
        {
            var blast = SmallLoadedBlast();
            var window = new frmQuantitiesCalculation();
            try
            {
                window.Show();
                blast.AttachView(window.DataViewer);
                window.DataOwner = blast;
                blast.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
                blast.RefreshViews();

                var rows = window.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>()
                    .ToDictionary(i => i.Text, i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text).ToArray());
                // Bulk explosive is kept in kg and shown in the bulk weight unit (tonnes).
                Assert.Equal(new[] { (AnfoOfTwoHoles / 1000).ToString("0.##"), "tne", "2" }, rows["ANFO 0.8"]);
                Assert.Equal(new[] { "20", "m", "2" }, rows["Drill, 89.0mm"]);
            }
            finally
            {
                window.ForceClose();
            }
        }

        // The quantities by hole type count a hole loaded with two decks of ANFO once in the
        // ANFO row, beside both decks' weight.
        [Fact]
        public void QuantitiesByHoleTypeCountAHoleWithTwoDecksOfOneProductOnce()
        {
            var blast = new SPBlast();
            BlastContext.Context = blast;
            blast.Resources.AddTestResources();
            ExplResource Product(string name) => blast.Resources.Resources().OfType<ExplResource>().First(r => r.Name == name);
            blast.UndoManager.BeginTransaction("Add holes");
            foreach (double x in new[] { 0.0, 5.0 })
            {
                var hole = (SPHole)blast.AddHole(new T3DVector(x, 0, 100), new T3DVector(x, 0, 90), new HoleDesignData(), Guid.Empty);
                hole.Loading.Decks[0].Explosive = Product("Stemming");
                hole.Loading.Decks[0].LengthSetter = 3;
                foreach (var (product, length) in new[] { ("ANFO", 3.0), ("Stemming", 1.0), ("ANFO", 3.0) })
                {
                    var deck = hole.Loading.AddDeck(hole.Loading.Decks.Count, HoleDeckType.Standard);
                    deck.Explosive = Product(product);
                    deck.LengthSetter = length;
                }
                hole.Loading.Decks.ForEach(d => d.UpdateDeckWeightNitems());
                hole.Loading.UpdatePositions();
            }
            blast.UndoManager.CommitTransaction();
            blast.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);

            var link = new PrintableComponentLink(new PrintingSystem()) { Component = new QuantitiesViewComponentLink(blast, true), Landscape = true };
            link.CreateDocument();
            List<string> texts = link.PrintingSystem.Pages.Cast<Page>().SelectMany(Texts).ToList();

            double anfo = Math.PI / 4 * 0.089 * 0.089 * 6 * 800 * 2;
            string anfoCell = texts.Single(t => t.EndsWith(Environment.NewLine + QuateLio.UnitsMgr.DisplayStrWithUnits(anfo, QuateLio.UnitType.DeckWeight, "N0")));
            Assert.Equal("2", anfoCell.Substring(0, anfoCell.IndexOf(Environment.NewLine)));
        }

        /// <summary>
        /// Runs a call that opens one dialog, answering the first dialog opened after it starts
        /// (windows other tests left open are not touched).
        /// </summary>
        private static T Answering<T>(Action<Form> answer, Func<T> call)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            Exception failure = null;
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !before.Contains(f));
                    if (dialog == null)
                        return;
                    timer.Stop();
                    try
                    {
                        answer(dialog);
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                        dialog.DialogResult = DialogResult.Cancel;
                    }
                };
                timer.Start();
                T result = call();
                if (failure != null)
                    throw new InvalidOperationException("answering " + failure.Message, failure);
                return result;
            }
        }

        private static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T t)
                    yield return t;
                foreach (T inner in All<T>(c))
                    yield return inner;
            }
        }

        private static void Ok(Form dialog) => ((IButtonControl)dialog.AcceptButton).PerformClick();

        /// <summary>
        /// The folder the PDF queue writes into: PDF in the home of the user's account (cups-pdf's
        /// Out ${HOME}/PDF), which is not $HOME when that is set to another folder.
        /// </summary>
        private static string PdfQueueFolder()
        {
            string[] account = System.IO.File.ReadAllLines("/etc/passwd").Select(l => l.Split(':')).First(f => f[0] == Environment.UserName);
            return System.IO.Path.Combine(account[5], "PDF");
        }

        /// <summary>The text of a PDF (pdftotext, with the given options).</summary>
        private static string PdfText(string file, string options = "")
        {
            using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", options + " \"" + file + "\" -") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return text;
            }
        }

        // File > Print Reports (behind its licence check) lists the templates the build
        // ships in Reports (beside the exe; here the test host is the exe, so the report folder is
        // pointed there); the blast holes report, ticked and printed on the default printer (the PDF
        // queue .ci/run sets up), comes out with the blast's name and a line per hole.
        [Fact]
        public void PrintReportsPrintsTheShippedBlastHolesReportToThePdfQueue()
        {
            var blast = SmallLoadedBlast();
            string reports = Galmevo.SPReporting.Reporting.ReportFolder;
            Galmevo.SPReporting.Reporting.Instance.SetReportFolder(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports"));
            blast.FileHeader.Title = "Bench 12 North";
            string folder = PdfQueueFolder();
            var before = System.IO.Directory.Exists(folder) ? System.IO.Directory.GetFiles(folder, "*.pdf").ToList() : new List<string>();
            var listed = new List<string>();
            var opened = Application.OpenForms.Cast<Form>().ToList();
            bool printing = false;
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !opened.Contains(f)).ToList())
                    {
                        if (f is frmSelectReportDlg && !printing)
                        {
                            printing = true;
                            CheckedListBox list = All<CheckedListBox>(f).Single();
                            listed.AddRange(list.Items.Cast<string>());
                            list.SetItemChecked(list.Items.IndexOf("BlastHoles.en"), true);
                            // pressed after this tick, so the timer goes on to answer the print dialog
                            f.BeginInvoke((Action)(() =>
                            {
                                All<Button>(f).Single(b => b.Text == "Print").PerformClick();
                                f.Close();
                            }));
                        }
                        else if (f.Text == "Print")
                            All<Button>(f).Single(b => b.Text == "OK").PerformClick();
                    }
                };
                timer.Start();
                try
                {
                    frmSelectReportDlg.Execute(null, blast);
                }
                finally
                {
                    Galmevo.SPReporting.Reporting.Instance.SetReportFolder(reports);
                }
            }

            Assert.Contains("BlastHoles.en", listed);
            string text = "";
            for (int i = 0; i < 60 && !text.Contains("A2"); i++)
            {
                System.Threading.Thread.Sleep(500);
                string printed = System.IO.Directory.Exists(folder) ? System.IO.Directory.GetFiles(folder, "*.pdf").Except(before).FirstOrDefault() : null;
                if (printed == null)
                    continue;
                text = PdfText(printed);
                if (text.Contains("A2"))
                    System.IO.File.Delete(printed);
            }
            Assert.Contains("Bench 12 North", text);
            Assert.Contains("A1 ", text);
            Assert.Contains("A2 ", text);
        }

        /// <summary>
        /// Opens the blast report wizard from the main window's item, ticks the box, steps it through
        /// with Next on the PDF printer's A4 (which the queue lists as a paper of kind Custom) and
        /// Finishes into the file; gives back the titles of any other boxes (noted and closed).
        /// </summary>
        private static List<string> WriteBlastReport(SPMainForm form, string item, string box, string pdf)
        {
            var boxes = new List<string>();
            ((DevExpress.XtraBars.BarItem)MainProgramTests.Field(form, item)).PerformClick();
            frmBlastReport wizard = Application.OpenForms.OfType<frmBlastReport>().Single();
            ((DevExpress.XtraEditors.CheckEdit)typeof(frmBlastReport).GetField(box, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wizard)).Checked = true;
            for (int page = 1; page < 5; page++)
                All<Button>(wizard).Single(b => b.Text.StartsWith("Next")).PerformClick();
            var opened = Application.OpenForms.Cast<Form>().ToList();
            using (var timer = new Timer { Interval = 200 })
            {
                // The save dialog gets the file; any other box is noted and closed.
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !opened.Contains(f)).ToList())
                    {
                        opened.Add(f);
                        if (f.GetType().FullName.Contains("CommonDialog"))
                        {
                            All<ComboBox>(f).First(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("*")).Text = pdf;
                            f.BeginInvoke((Action)All<Button>(f).First(b => b.Text.Replace("&", "") == "Save").PerformClick);
                        }
                        else
                        {
                            boxes.Add(f.Text);
                            f.DialogResult = DialogResult.OK;
                        }
                    }
                };
                timer.Start();
                All<Button>(wizard).Single(b => b.Text.Replace("&", "") == "Finish").PerformClick();
            }
            return boxes;
        }

        // File > Print > Blast Report from its item on the main window's blast, with a map
        // section ticked: Finish writes the PDF without an error box, and its map page shows the holes
        // of the plan.
        [Fact]
        public void BlastReportWithAMapSectionWritesThePlanPage()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            string pdf = System.IO.Path.Combine(BlastFilesMenuTests.DialogFolder(), "Map.pdf");
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                blast.UndoManager.BeginTransaction("Add holes");
                foreach (double x in new[] { 0.0, 5.0 })
                    blast.AddHole(new T3DVector(x, 0, 100), new T3DVector(x, 0, 90), new HoleDesignData(), Guid.Empty);
                blast.UndoManager.CommitTransaction();
                blast.RefreshViews();

                Assert.Empty(WriteBlastReport(form, "mnuFilePrintBlastReport", "checkViewsTemperature", pdf));
                string png = System.IO.Path.ChangeExtension(pdf, null);
                using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftoppm", $"-r 75 -png -singlefile -f 2 -l 2 \"{pdf}\" \"{png}\"") { UseShellExecute = false }))
                    p.WaitForExit();
                using (var image = new System.Drawing.Bitmap(png + ".png"))
                {
                    // The two holes and their labels, 5 m apart about the middle of the page (below the
                    // title and north arrow), on the page's scale.
                    var holes = new List<int>();
                    for (int y = image.Height / 4; y < image.Height * 3 / 4; y++)
                        for (int x = 0; x < image.Width; x++)
                            if (image.GetPixel(x, y).GetBrightness() < 0.5f)
                                holes.Add(x);
                    Assert.NotEmpty(holes);
                    Assert.InRange(holes.Max() - holes.Min(), 5, image.Width / 3);
                }
            }
            finally
            {
                foreach (frmBlastReport wizard in Application.OpenForms.OfType<frmBlastReport>().ToList())
                    wizard.Close();
                MainProgramTests.Dispose(form);
                System.IO.Directory.Delete(System.IO.Path.GetDirectoryName(pdf), true);
            }
        }

        // BlastIQ > Blast Report of a blast linked to its plan on the local service writes
        // the BlastIQ report: after its front page, the notes page with a sub-heading band (user,
        // device, time) over each of the plan's two notes.
        [Fact]
        public void BlastIqBlastReportHasThePlansNotesOnTheirPage()
        {
            using (var service = new CloudServiceFixture())
            {
                SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
                string pdf = System.IO.Path.Combine(BlastFilesMenuTests.DialogFolder(), "BlastIq.pdf");
                try
                {
                    Guid site = Guid.NewGuid(), plan;
                    using (var client = CloudMenuTests.Client())
                    {
                        plan = (Guid)Newtonsoft.Json.Linq.JObject.Parse(client.PostAsync(CloudMenuTests.Api + site + "/plans", new System.Net.Http.StringContent("{\"name\":\"Bench 9\"}", System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result)["id"];
                        foreach (string note in new[] { "Wet holes on row 2", "Hard toe at A3" })
                            Assert.True(client.PostAsync(CloudMenuTests.Api + site + "/plans/" + plan + "/notes", new System.Net.Http.StringContent("{\"note\":\"" + note + "\"}", System.Text.Encoding.UTF8, "application/json")).Result.IsSuccessStatusCode);
                    }
                    ((SPBlast)MainProgramTests.Field(form, "_Project")).BlastHeader.CosmosSettings = new BlastCosmosSettings { SiteID = site, PlanID = plan };

                    Assert.Empty(WriteBlastReport(form, "mnuBlastIqBlastReport", "checkViewsBlastHeader", pdf));
                    string png = System.IO.Path.ChangeExtension(pdf, null);
                    using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftoppm", $"-r 75 -png \"{pdf}\" \"{png}\"") { UseShellExecute = false }))
                        p.WaitForExit();
                    Assert.Equal(2, System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(pdf), "*.png").Length);
                    using (var image = new System.Drawing.Bitmap(png + "-2.png"))
                    {
                        // the runs of rows a quarter or more of the sub-heading grey (its texts take some): one band over each note
                        int bands = 0;
                        bool band = false;
                        for (int y = 0; y < image.Height; y++)
                        {
                            int grey = 0;
                            for (int x = 0; x < image.Width; x++)
                            {
                                var c = image.GetPixel(x, y);
                                if (Math.Abs(c.R - 222) < 8 && Math.Abs(c.B - 230) < 8) grey++;
                            }
                            if (grey > image.Width / 4 && !band) bands++;
                            band = grey > image.Width / 4;
                        }
                        Assert.Equal(2, bands);
                    }
                }
                finally
                {
                    foreach (frmBlastReport wizard in Application.OpenForms.OfType<frmBlastReport>().ToList())
                        wizard.Close();
                    MainProgramTests.Dispose(form);
                    System.IO.Directory.Delete(System.IO.Path.GetDirectoryName(pdf), true);
                }
            }
        }

        // File > Print View from its item on the main window's 3 x 3 grid of holes, printed
        // from the preview's Print button on the PDF queue: the page is landscape, as the print asks,
        // and holds every hole's label, the top row's too (the view fills the page's printable area,
        // not cut at its margin).
        [Fact]
        public void PrintViewPrintsEveryHoleOfThePlanOnALandscapePage()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            string folder = PdfQueueFolder();
            var before = System.IO.Directory.Exists(folder) ? System.IO.Directory.GetFiles(folder, "*.pdf").ToList() : new List<string>();
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                blast.UndoManager.BeginTransaction("Add holes");
                for (int i = 0; i < 9; i++)
                    blast.AddHole(new T3DVector(i % 3 * 5, i / 3 * 4, 100), new T3DVector(i % 3 * 5, i / 3 * 4, 90), new HoleDesignData(), Guid.Empty);
                blast.UndoManager.CommitTransaction();
                blast.RefreshViews();
                var opened = Application.OpenForms.Cast<Form>().ToList();
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (s, e) =>
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !opened.Contains(f)).ToList())
                        {
                            opened.Add(f);
                            if (f is PrintPreviewDialog)
                            {
                                // Mono's preview tool bar: its first button prints (through the print dialog).
                                ToolBar bar = All<ToolBar>(f).Single();
                                f.BeginInvoke((Action)(() =>
                                {
                                    typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] { new ToolBarButtonClickEventArgs(bar.Buttons[0]) });
                                    f.Close();
                                }));
                            }
                            else if (f.Text == "Print")
                                All<Button>(f).Single(b => b.Text == "OK").PerformClick();
                        }
                    };
                    timer.Start();
                    ((DevExpress.XtraBars.BarItem)MainProgramTests.Field(form, "mnuPrintMgrTool")).PerformClick();
                }

                string text = "";
                for (int i = 0; i < 60 && !text.Contains("</page>"); i++)
                {
                    System.Threading.Thread.Sleep(500);
                    string printed = System.IO.Directory.Exists(folder) ? System.IO.Directory.GetFiles(folder, "*.pdf").Except(before).FirstOrDefault() : null;
                    if (printed == null)
                        continue;
                    text = PdfText(printed, "-bbox");
                    if (text.Contains("</page>"))
                        System.IO.File.Delete(printed);
                }
                var page = System.Text.RegularExpressions.Regex.Match(text, "<page width=\"([0-9.]+)\" height=\"([0-9.]+)\"");
                Assert.True(page.Success);
                Assert.True(double.Parse(page.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) > double.Parse(page.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture));
                for (int n = 1; n <= 9; n++)
                    Assert.Contains(">A" + n + "<", text);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Dialogs of SPCommon/Forms the main window opens, each through its Execute as the
        // main window calls it: each shows the values it is given and gives back what was entered.
        [Fact]
        public void DialogsOfTheMainWindowShowTheirDataAndGiveBackWhatWasEntered()
        {
            var blast = new SPBlast();
            BlastContext.Context = blast;
            blast.UndoManager.BeginTransaction("Add holes");
            var first = (SPHole)blast.AddHole(new T3DVector(0, 0, 100), new T3DVector(0, 0, 90), new HoleDesignData(), Guid.Empty);
            var second = (SPHole)blast.AddHole(new T3DVector(0.3, 0, 100), new T3DVector(0.3, 0, 90), new HoleDesignData(), Guid.Empty);
            blast.UndoManager.CommitTransaction();

            // File New: the blast header, shown with the given title, comes back edited.
            string title = "Bench 12", description = "", author = "", mine = "North pit", location = "", customer = "", notes = "";
            bool headerOk = Answering(d =>
            {
                TextBox box = All<TextBox>(d).First(t => t.Text == "Bench 12");
                box.Text = "Bench 14";
                Ok(d);
            }, () => frmEditProjectHeader.Execute(null, ref title, ref description, ref author, ref mine, ref location, ref customer, ref notes, out string templatePath, true));
            Assert.True(headerOk);
            Assert.Equal("Bench 14", title);
            Assert.Equal("North pit", mine);

            // Check for duplicates: the nearness entered (in the display length unit) comes back in
            // metres and selects one of the two holes 0.3 m apart, as the main window passes it on.
            double nearness = 0;
            bool includeManual = false;
            Assert.True(Answering(d =>
            {
                All<NumericUpDown>(d).Single().Value = 0.5M;
                All<CheckBox>(d).Single().Checked = true;
                Ok(d);
            }, () => frmSelectDuplicateHolesDlg.Execute(null, out nearness, out includeManual)));
            Assert.Equal(0.5, nearness, 9);
            Assert.True(includeManual);
            blast.SelectDuplicateHoles(nearness, includeManual);
            Assert.Equal(1, blast.SelectionCount);

            // Empty holes: all or only the selected ones.
            bool all = false;
            Assert.True(Answering(d =>
            {
                All<RadioButton>(d).First(r => r.Text.StartsWith("All")).Checked = true;
                Ok(d);
            }, () => frmAllOrSelectedDlg.Execute(null, out all, "Empty holes", "holes")));
            Assert.True(all);

            // Relabel duplicates: the repeated ID is listed with a free one and given to the hole.
            second.HoleID = first.HoleID;
            var shown = new List<string>();
            DialogResult relabel = Answering(d =>
            {
                shown.AddRange(All<ListView>(d).Single().Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + ">" + i.SubItems[1].Text));
                All<Button>(d).Single(b => b.Text == "Relabel").PerformClick();
            }, () => frmRelabelDuplsDlg.Execute(null, blast));
            Assert.Equal(DialogResult.OK, relabel);
            Assert.Single(shown);
            Assert.NotEqual(first.HoleID, second.HoleID);
            Assert.Equal(first.HoleID + ">" + second.HoleID, shown[0]);
        }

        // The front row report of a selection of holes (no rows) puts its summary block in the
        // bottom right corner of the first page, over the plan view, and its texts show there.
        [Fact]
        public void FrontRowReportOfSelectedHolesShowsItsSummaryBlock()
        {
            var blast = SmallLoadedBlast();
            blast.BlastHeader.Mine = "Mount Keith";
            var ps = new PrintingSystem();
            Activator.CreateInstance(typeof(SPBlast).Assembly.GetType("Galmevo.SPCommon.Printing.FrontRowReportPrintManager"),
                ps, null, blast, new SPRow[0], blast.Holes().OfType<SPHole>().ToList(), 500.0, 3.5, false, false, 1.0, true, false, 3.0, 6.0, false, false);

            string pdf = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "FrontRow" + Guid.NewGuid().ToString("N") + ".pdf");
            try
            {
                ps.ExportToPdf(pdf);
                Assert.True(InkWhereTheTextStands(pdf, ps.Pages[0], 1, "Mount Keith") > 20);
            }
            finally
            {
                foreach (string file in System.IO.Directory.GetFiles(System.IO.Path.GetTempPath(), System.IO.Path.GetFileNameWithoutExtension(pdf) + "*"))
                    System.IO.File.Delete(file);
            }
        }

        // Four profiles share a page when one profile per page is off: five holes take two pages,
        // each with profiles on it.
        [Fact]
        public void ProfilePrintOfFiveHolesFourToAPageTakesTwoPages()
        {
            var blast = SmallLoadedBlast();
            blast.UndoManager.BeginTransaction("Add holes");
            foreach (double x in new[] { 10.0, 15.0, 20.0 })
                blast.AddHole(new T3DVector(x, 0, 100), new T3DVector(x, 0, 90), new HoleDesignData(), Guid.Empty);
            blast.UndoManager.CommitTransaction();
            var ps = new PrintingSystem();

            new ProfilePrintManager(ps, null, false, 500, 3.5, false, false, blast.Holes().OfType<SPHole>().ToList(), new Calnoza.Utils.Set<Galmevo.SPCommon.Printing.ProfilePrintOptions>());

            Assert.Equal(2, ps.Pages.Count);
            Assert.All(ps.Pages, page => Assert.NotEmpty(Texts(page)));
        }

        // The EMEA profile print of two holes with their profiles to a face lays its front page
        // and hole pages out on landscape paper.
        [Fact]
        public void EmeaProfilePrintLaysItsPagesOutInLandscape()
        {
            var blast = SmallLoadedBlast();
            var face = new List<T3DVector>();
            for (int y = -10; y <= 10; y += 5)
                face.AddRange(new[] { new T3DVector(9, y, 100), new T3DVector(11, y, 88) });
            foreach (SPHole hole in blast.Holes())
                hole.CalculateProfile(new EVDelaunay(face, true), false, true);
            var ps = new PrintingSystem();

            new ProfilePrintManagerEmea(ps, null, 3.5, false, false, blast.Holes().OfType<SPHole>().ToList(), blast, new List<EVPolyline>(), new Calnoza.Utils.Set<Galmevo.SPCommon.Printing.ProfilePrintOptions>());

            var paper = (System.Drawing.Size)typeof(Page).GetProperty("PaperSizeHundredths", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ps.Pages.Last());
            Assert.True(paper.Width > paper.Height);
        }

        // The blast summary page of the blast report for the small blast: its title, the hole type
        // table and the totals table follow each other down the page with no gap of 10 mm or more
        // (the gap before the totals is 25 pixels, 6.6 mm).
        [Fact]
        public void BlastSummaryPageKeepsTheTotalsCloseBelowTheHoleTypeTable()
        {
            var blast = SmallLoadedBlast();
            var link = new PrintableComponentLink(new PrintingSystem()) { Component = new BlastReportBlastSummaryViewComponentLink(blast), Landscape = false };
            link.CreateDocument();

            var rows = TextBricks(link.PrintingSystem.Pages[0]).Select(b => b.Value).GroupBy(r => r.Top).OrderBy(g => g.Key).ToList();
            Assert.True(rows.Count >= 4, "rows: " + rows.Count);
            for (int i = 1; i < rows.Count; i++)
            {
                float gap = rows[i].Key - rows[i - 1].Max(r => r.Bottom);
                Assert.True(gap < BlastReportBlastSummaryViewComponentLink.MM(10), "gap above row " + i + ": " + gap);
            }
        }
    }
}
