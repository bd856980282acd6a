using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Xunit;

namespace Galmevo.Tests
{
    // The timing commands of the main window (lead-in tool, advanced timing line, loggers, timing
    // analysis windows) and its project costs, each run from its menu item on a small blast.
    [Collection("Cloud")]
    public class TimingMenuTests
    {
        /// <summary>Runs a job on the main window with a new blast, then closes it.</summary>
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

        private static void Click(SPMainForm form, string item) => ((BarItem)MainProgramTests.Field(form, item)).PerformClick();

        /// <summary>Runs a click while a timer answers the first new window that matches.</summary>
        private static void Answering(Func<Form, bool> match, Action<Form> answer, Action click)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && !before.Contains(x) && match(x));
                    if (f == null)
                        return;
                    timer.Stop();
                    answer(f);
                };
                timer.Start();
                click();
            }
        }

        private static IEnumerable<Control> Descendants(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));

        /// <summary>A left click on the main window's plan view at a world point, as the view hands it to its tool.</summary>
        private static void ClickPlan(SPMainForm form, T3DVector world)
        {
            var manager = (ToolManager)MainProgramTests.Field(form, "_ToolManager");
            var view = (EVOpenGLControl)manager.EditView;
            // The plan view gets room where a layout saved by an earlier run squeezed it shut.
            if (view.Width < 100 || view.Height < 100)
            {
                view.Dock = DockStyle.None;
                view.Bounds = new Rectangle(0, 0, 400, 400);
                Application.DoEvents();
            }
            view.ZoomAll();
            Point at = view.WorldToScreen(world);
            var e = new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0);
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { e });
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { e });
        }

        /// <summary>
        /// Four holes 5 m apart along X, each with a 17/500 ms detonator (17 ms at the surface) whose
        /// down-line is tied on to the next hole.
        /// </summary>
        private static SPHole[] FourTiedHoles(SPBlast blast)
        {
            var det = new ISResource { Name = "Det", PackName = "9m", Source = "AUS", DelayNum = "17/500", Nom1 = 17, Mean1 = 17, Nom2 = 500, Mean2 = 500,
                TieType = ISResource.TTGOLDDET, UnitLength = 9, CosmosID = Guid.NewGuid(), CosmosVariantID = Guid.NewGuid() };
            blast.Resources.AddResource(det);
            blast.Resources.SelectAt(det.GetGRID(), 1);
            RMISSelector inhole = blast.Resources.GetSelector(1);
            blast.UndoManager.BeginTransaction("Add holes");
            SPHole[] holes = Enumerable.Range(0, 4).Select(i => (SPHole)blast.AddHole(new T3DVector(5 * i, 0, 100), new T3DVector(5 * i, 0, 90), new HoleDesignData(), Guid.Empty)).ToArray();
            foreach (SPHole hole in holes)
                hole.Loading.AddInitPt(new InitiationPoint { Selector = inhole, Depth = 9 }, 0);
            blast.UndoManager.CommitTransaction();
            for (int i = 0; i < 3; i++)
            {
                blast.UndoManager.BeginTransaction("Tie");
                SPTie.AddTie(holes[i], holes[i + 1], inhole, SPTie.BendType.None);
                blast.UndoManager.CommitTransaction();
            }
            blast.RefreshViews(false);
            return holes;
        }

        /// <summary>
        /// Four holes 5 m apart along X, each with 9 m of ANFO fired by an electronic detonator at
        /// the bottom, not yet programmed.
        /// </summary>
        private static SPHole[] FourEbsHoles(SPBlast blast)
        {
            var resources = blast.Resources;
            ((RMResourceMgr)resources).AddTestResources();
            ExplResource Product(string name) => resources.Resources().OfType<ExplResource>().First(r => r.Name == name);
            var ebs = resources.Resources().OfType<ISResource>().Select(r => resources.GetSelector(r)).First(x => x != null && x.IsEBS());
            blast.UndoManager.BeginTransaction("Add holes");
            SPHole[] holes = Enumerable.Range(0, 4).Select(i =>
            {
                var hole = SPHole.AddHole(blast, new T3DVector(5 * i, 0, 100), new T3DVector(5 * i, 0, 88), new HoleDesignData { DrillMethod = DrillingMethodType.DrillToRL, GradeRL = 88 }, Guid.NewGuid());
                var loading = new HoleLoading { Diameter = 127, Length = 12 };
                loading.Decks[0].Explosive = Product("Stemming");
                var charge = loading.AddDeck(1, HoleDeckType.Standard);
                charge.Explosive = Product("ANFO");
                charge.Length = 9;
                loading.AddInitPt(new InitiationPoint(ebs, InitPointPosition.Bottom), 1);
                loading.UpdatePositions();
                hole.Loading = loading;
                return hole;
            }).ToArray();
            blast.UndoManager.CommitTransaction();
            blast.RefreshViews(false);
            return holes;
        }

        // Lead-in tool: its delay is asked for, then a click on the first hole of the tied row adds a
        // lead-in there, and the row fires from the lead-in's delay on, 17 ms a tie.
        [Fact]
        public void LeadinToolAddsItsDelayToTheHoleClicked() => WithMainWindow((form, blast) =>
        {
            SPHole[] holes = FourTiedHoles(blast);
            Answering(f => f is Galmevo.SPCommon.Forms.frmEditLeadinDlg, f =>
            {
                Descendants(f).OfType<NumericUpDown>().First().Value = 10;
                f.DialogResult = DialogResult.OK;
            }, () => Click(form, "mnuLeadinTool"));
            ClickPlan(form, holes[0].Coords);
            blast.RefreshViews(false);

            Assert.Single(blast.Leadins);
            Assert.Equal(new[] { 10.0, 27, 44, 61 }, holes.Select(h => Math.Round(h.MeanTime, 2)));
        });

        // EBS advanced timing line: a line traced from the first hole to the last and added from the
        // workbox gives the holes it crosses their times from the start offset on, the burden
        // relief (ms/m) times their distance along it.
        [Fact]
        public void AdvancedTimingLineTimesTheHolesItCrosses() => WithMainWindow((form, blast) =>
        {
            SPHole[] holes = FourEbsHoles(blast);
            Click(form, "mnuEBSAdvTimingLineTool");
            var tool = (SPEBSAdvTimingLineTool)((ToolManager)MainProgramTests.Field(form, "_ToolManager")).CurrentTool;
            ClickPlan(form, holes[0].Coords);
            ClickPlan(form, holes[3].Coords);
            // Finish from the tool's menu.
            typeof(SPEBSAdvTimingLineTool).GetMethod("mnuFinishEntry_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tool, new object[] { null, EventArgs.Empty });
            Form box = Application.OpenForms.OfType<Galmevo.SPCommon.Forms.frmEBSAdvTimingAddBox>().Single();
            List<NumericUpDown> values = Descendants(box).OfType<NumericUpDown>().ToList();
            values[values.Count - 2].Value = 20;
            values[values.Count - 1].Value = 10;
            Descendants(box).OfType<Button>().Single(b => b.Text == "Add").PerformClick();
            blast.RefreshViews(false);

            Assert.Single(blast.SurveyEntities.OfType<SPEBSTimingLine>());
            Assert.Equal(new[] { 20.0, 70, 120, 170 }, holes.Select(h => Math.Round(h.Loading.InitPoints.First().ProgramTime, 2)));
        });

        // Loggers: the window's firing summary writes a Logger II logger's download (the timing it
        // sends) as a transfer file in the folder picked, and reads back the log file the logger
        // writes after logging (found in the folder picked), giving the logger its logged
        // detonators. Boxes are answered as a user would (OK, Yes).
        [Fact]
        public void LoggersWindowWritesTheDownloadFileAndReadsALogBack() => WithMainWindow((form, blast) =>
        {
            // Logger II loggers are on a Blaster 3000.
            blast.SPDefaultValues.EBSBlasterModel = CDDefinitions.EBSBlasterType.BLASTER_3000;
            SPHole[] holes = FourEbsHoles(blast);
            var wire = blast.Resources.Resources().OfType<ISResource>().Select(r => blast.Resources.GetSelector(r)).First(x => x != null && x.IsEBS());
            blast.UndoManager.BeginTransaction("Logger");
            SPEBSLeadin.AddToNode(blast, holes[0], 1, "Bench3", "Shot7", CDDefinitions.EBSLoggerType.IKON_LOGGER_II, false);
            for (int i = 0; i < 3; i++)
                SPTie.AddTie(holes[i], holes[i + 1], wire, SPTie.BendType.None);
            for (int i = 0; i < 4; i++)
            {
                holes[i].SetHorizonProgramTime(100 + 25 * i, 0);
                holes[i].Loading.InitPoints.First().IkonID = (uint)(0x1000A1 + i);
            }
            blast.UndoManager.CommitTransaction();
            blast.RefreshViews();
            SPEBSLeadin leadin = blast.Leadins.OfType<SPEBSLeadin>().Single();
            string sent = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "loggers-" + Guid.NewGuid().ToString("N"));
            string logged = sent + "-log";
            System.IO.Directory.CreateDirectory(sent);
            System.IO.Directory.CreateDirectory(logged);
            try
            {
                Click(form, "mnuCalculationsLoggers");
                var window = (frmEBSFiringSummary)MainProgramTests.Field(form, "_EBSFiringSummaryWindow");
                var panel = Descendants(window).OfType<Galmevo.SPCommon.Forms.ucEBSFiringSummary>().Single();
                Control Part(string name) => (Control)typeof(Galmevo.SPCommon.Forms.ucEBSFiringSummary).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
                // The transfer button's click, each box it opens answered OK (Yes to a question).
                void Transfer()
                {
                    var before = Application.OpenForms.Cast<Form>().ToList();
                    using (var timer = new Timer { Interval = 200 })
                    {
                        timer.Tick += (s, e) =>
                        {
                            foreach (Form box in Application.OpenForms.Cast<Form>().Where(x => x.Visible && x.Modal && !before.Contains(x)).ToList())
                            {
                                Button yes = Descendants(box).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes");
                                if (yes != null) yes.PerformClick(); else box.DialogResult = DialogResult.OK;
                            }
                        };
                        timer.Start();
                        typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Part("btnImportExportForLogger"), new object[] { EventArgs.Empty });
                    }
                }

                panel.RecentFolder = sent;
                Transfer();
                string download = System.IO.Path.Combine(sent, "SP5_DWNLD_01.lgf");
                Assert.True(System.IO.File.Exists(download));
                string xml = System.Text.Encoding.UTF8.GetString(QuateLio.Utilities.GUnzipStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(download))));
                Assert.Contains("RimId=\"001000A1\" Order=\"1\" DelaySP5=\"100\"", xml);

                // The logger's log: the detonator logged at its delay, with the fingerprint of the log.
                xml = xml.Replace("Delay=\"unassigned\"", "Delay=\"100\"");
                xml = System.Text.RegularExpressions.Regex.Replace(xml, "Fingerprint Value=\"[0-9A-F]+\"", "Fingerprint Value=\"" + leadin.GetLoggerIIFingerprint(xml).ToString("X8") + "\"");
                System.IO.File.WriteAllText(System.IO.Path.Combine(logged, "SP5_LOG_L01B1.lgf"), xml);
                ((DevExpress.XtraEditors.RadioGroup)Part("rg_UpDown")).SelectedIndex = 1;
                panel.RecentFolder = logged;
                Transfer();

                Assert.Equal(new[] { 0x1000A1u, 0x1000A2u, 0x1000A3u, 0x1000A4u }, leadin.UploadedData.Select(d => d.DetID));
                Assert.Equal(new[] { 100.0, 100.0, 100.0, 100.0 }, leadin.UploadedData.Select(d => d.Delay));
            }
            finally
            {
                System.IO.Directory.Delete(sent, true);
                System.IO.Directory.Delete(logged, true);
            }
        });

        // Time envelope: the timing overlap window draws how many charges vibrate at once, each for
        // the time window from its firing, and lists the charges firing within the window at the
        // peak: with holes firing every 10 ms and a 25 ms window, the first three.
        [Fact]
        public void TimingOverlapListsTheChargesFiringWithinTheWindow() => WithMainWindow((form, blast) =>
        {
            SPHole[] holes = FourEbsHoles(blast);
            var wire = blast.Resources.Resources().OfType<ISResource>().Select(r => blast.Resources.GetSelector(r)).First(x => x != null && x.IsEBS());
            blast.UndoManager.BeginTransaction("Logger");
            SPEBSLeadin.AddToNode(blast, holes[0], 1, "Bench3", "Shot7", CDDefinitions.EBSLoggerType.IKON_LOGGER_II, false);
            for (int i = 0; i < 3; i++)
                SPTie.AddTie(holes[i], holes[i + 1], wire, SPTie.BendType.None);
            for (int i = 0; i < 4; i++)
                holes[i].SetHorizonProgramTime(100 + 10 * i, 0);
            blast.UndoManager.CommitTransaction();
            blast.RefreshViews();

            Click(form, "mnuCalculationsTimeEnvelope");
            var window = (frmTimingOverlap)MainProgramTests.Field(form, "_TimingOverlapWindow");
            Descendants(window).OfType<NumericUpDown>().Single().Value = 25;

            var table = (ListView)typeof(FloatingDataForm).GetField("_Table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
            Assert.Equal(holes.Take(3).Select(h => h.HoleID), table.Items.Cast<ListViewItem>().Select(r => r.Text));
        });

        // Project costs: each product's cost is its quantity in the units the cost is per (tonnes of
        // a bulk product) times the cost in the blast's cost scheme, not the catalogue's.
        [Fact]
        public void ProjectCostsAreQuantityInTheCostsUnitsTimesTheSchemesCost() => WithMainWindow((form, blast) =>
        {
            ((RMResourceMgr)blast.Resources).AddTestResources();
            ExplResource anfo = blast.Resources.Resources().OfType<ExplResource>().First(r => r.Name == "ANFO");
            blast.UndoManager.BeginTransaction("Add hole");
            var hole = (SPHole)blast.AddHole(new T3DVector(0, 0, 100), new T3DVector(0, 0, 90), new HoleDesignData(), Guid.Empty);
            var loading = new HoleLoading { Diameter = 127, Length = 10 };
            loading.Decks[0].Explosive = anfo;
            loading.UpdatePositions();
            hole.Loading = loading;
            blast.UndoManager.CommitTransaction();
            blast.ResourceCostMgr.Records[anfo.GetGRID()] = new RMResourceCostRecord(anfo.GetGRID(), "ANFO", 650, "$/tne");

            Click(form, "mnuCalculationsProjectCosts");

            var window = (frmProjectCosts)MainProgramTests.Field(form, "_ProjectCostsWindow");
            var table = (ListView)typeof(FloatingDataForm).GetField("_Table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
            ListViewItem row = table.Items.Cast<ListViewItem>().Single(r => r.Text == "ANFO 0.8");
            double kg = blast.Consumption.Consumption.Values.Single(c => c.Resource == anfo).Quantity;
            Assert.True(kg > 0);
            Assert.Equal("650.00", row.SubItems[2].Text);
            Assert.Equal((kg / 1000 * 650).ToString("0.00"), row.SubItems[3].Text);
        });
    }
}
