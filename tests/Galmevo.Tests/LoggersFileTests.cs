using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Forms;
using Xunit;

namespace Galmevo.Tests
{
    // The main window's Loggers window (Loggers item) with a Logger II logger: the transfer file it
    // writes for the logger and the logger's log it reads back.
    [Collection("Cloud")]
    public class LoggersFileTests
    {
        /// <summary>
        /// On a new blast in the main window: four holes 5 m apart, each fired by an electronic
        /// detonator (IDs 1000A1..1000A4) at 100, 125, 150, 175 ms, tied hole to hole with the EBS
        /// wire from a Logger II logger on the first; the Loggers window opened from its item, and
        /// the job given its panel, the blast, the holes and a new folder.
        /// </summary>
        private static void WithLoggers(Action<ucEBSFiringSummary, SPBlast, SPHole[], string> job)
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            string folder = Path.Combine(Path.GetTempPath(), "loggers-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                blast.SPDefaultValues.EBSBlasterModel = CDDefinitions.EBSBlasterType.BLASTER_3000;
                var resources = blast.Resources;
                ((RMResourceMgr)resources).AddTestResources();
                var ebs = resources.Resources().OfType<ISResource>().Select(r => resources.GetSelector(r)).First(x => x != null && x.IsEBS());
                blast.UndoManager.BeginTransaction("Logger");
                SPHole[] holes = Enumerable.Range(0, 4).Select(i =>
                {
                    var hole = SPHole.AddHole(blast, new T3DVector(5 * i, 0, 100), new T3DVector(5 * i, 0, 88), new HoleDesignData { DrillMethod = DrillingMethodType.DrillToRL, GradeRL = 88 }, Guid.NewGuid());
                    var loading = new HoleLoading { Diameter = 127, Length = 12 };
                    var charge = loading.AddDeck(1, HoleDeckType.Standard);
                    charge.Explosive = resources.Resources().OfType<ExplResource>().First(r => r.Name == "ANFO");
                    charge.Length = 9;
                    loading.AddInitPt(new InitiationPoint(ebs, InitPointPosition.Bottom) { IkonID = (uint)(0x1000A1 + i) }, 1);
                    loading.UpdatePositions();
                    hole.Loading = loading;
                    hole.SetHorizonProgramTime(100 + 25 * i, 0);
                    return hole;
                }).ToArray();
                SPEBSLeadin.AddToNode(blast, holes[0], 1, "Bench3", "Shot7", CDDefinitions.EBSLoggerType.IKON_LOGGER_II, false);
                for (int i = 0; i < 3; i++)
                    SPTie.AddTie(holes[i], holes[i + 1], ebs, SPTie.BendType.None);
                blast.UndoManager.CommitTransaction();
                blast.RefreshViews();

                ((BarItem)MainProgramTests.Field(form, "mnuCalculationsLoggers")).PerformClick();
                var window = (Form)MainProgramTests.Field(form, "_EBSFiringSummaryWindow");
                job(window.Controls.OfType<ucEBSFiringSummary>().Single(), blast, holes, folder);
            }
            finally
            {
                Directory.Delete(folder, true);
                MainProgramTests.Dispose(form);
            }
        }

        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        private static object Part(ucEBSFiringSummary panel, string name) => typeof(ucEBSFiringSummary).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);

        /// <summary>
        /// The window's transfer button (0 download, 1 upload) with the folder as the one last
        /// used, each box it opens answered Yes or OK (the folder browser keeps that folder).
        /// </summary>
        private static void Transfer(ucEBSFiringSummary panel, int direction, string folder)
        {
            ((DevExpress.XtraEditors.RadioGroup)Part(panel, "rg_UpDown")).SelectedIndex = direction;
            panel.RecentFolder = folder;
            var before = Application.OpenForms.Cast<Form>().ToList();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(x => x.Visible && x.Modal && !before.Contains(x)).ToList())
                    {
                        Button yes = All(box).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes");
                        if (yes != null) yes.PerformClick(); else box.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Part(panel, "btnImportExportForLogger"), new object[] { EventArgs.Empty });
            }
        }

        // The logger's file holds every hole on its harness, with its detonator and time.
        [Fact]
        public void LoggerIIFileHoldsEveryHoleOfTheLogger() => WithLoggers((panel, blast, holes, folder) =>
        {
            Transfer(panel, 0, folder);

            root file = QuateLio.Utilities.GUnzipStream(new MemoryStream(File.ReadAllBytes(Path.Combine(folder, "SP5_DWNLD_01.lgf")))).ToObject<root>();
            rootPatternBlasterLoggerHole[] written = file.Pattern.Blaster[0].Logger[0].Holes;
            Assert.Equal(holes.Select(h => h.Guid.ToString()), written.Select(h => h.UUID));
            Assert.Equal(new[] { "001000A1/100", "001000A2/125", "001000A3/150", "001000A4/175" }, written.Select(h => h.Det.Single().RimId + "/" + h.Det.Single().DelaySP5));
        });

        // The check the window makes before writing the file: a hole named past the Logger II's
        // eight characters of row and hole is reported as the bad ID.
        [Fact]
        public void LoggerIIIdCheckReportsAHoleNameTooLongForTheLogger() => WithLoggers((panel, blast, holes, folder) =>
        {
            SPEBSLeadin leadin = blast.Leadins.OfType<SPEBSLeadin>().Single();
            Assert.True(leadin.ValidEBSIds(out string bad));

            holes[2].HoleID = "ABCDEFGH9";
            Assert.False(leadin.ValidEBSIds(out bad));
            Assert.Equal("ABCDEFGH9", bad);
        });

        // The file the window writes passes the fingerprint check of the window's reader (the
        // upload's SPLogger.ReadXmlData) and reads back with the same holes and detonators.
        [Fact]
        public void LoggerIIFileReadsBackThroughItsFingerprintCheck() => WithLoggers((panel, blast, holes, folder) =>
        {
            Transfer(panel, 0, folder);

            using (var reader = new SPLogger(Handshake.None, Path.Combine(folder, "SP5_DWNLD_01.lgf")) { _leadin = new SPEBSLeadin() })
            {
                reader.ReadXmlData();
                Assert.Equal(holes.Select(h => (Guid?)h.Guid), reader._leadin.UploadedData.Select(d => d.HoleGuid));
                Assert.Equal(new uint[] { 0x1000A1, 0x1000A2, 0x1000A3, 0x1000A4 }, reader._leadin.UploadedData.Select(d => d.DetID));
            }
        });

        // An upload reads the log of the logger chosen in the window (its file ends in the logger's
        // name, L01B1), not the first log in the folder: the other loggers' logs come first here.
        [Fact]
        public void UploadReadsTheLogOfTheChosenLogger() => WithLoggers((panel, blast, holes, folder) =>
        {
            string logs = Path.Combine(folder, "logs");
            Directory.CreateDirectory(logs);
            Transfer(panel, 0, folder);
            File.Copy(Path.Combine(folder, "SP5_DWNLD_01.lgf"), Path.Combine(logs, "SP5_LOG_L01B1.lgf"));
            for (int k = 2; Directory.EnumerateFiles(logs).First().EndsWith("L01B1.lgf"); k++)
                File.WriteAllText(Path.Combine(logs, $"SP5_LOG_L{k:00}B1.lgf"), "another logger's log");

            Transfer(panel, 1, logs);

            Assert.Equal(new uint[] { 0x1000A1, 0x1000A2, 0x1000A3, 0x1000A4 }, blast.Leadins.OfType<SPEBSLeadin>().Single().UploadedData.Select(d => d.DetID));
        });

        // The upload report marks a detonator that reported leakage with a star before its ID.
        [Fact]
        public void UploadReportMarksALeakingDetonator() => WithLoggers((panel, blast, holes, folder) =>
        {
            SPEBSLeadin leadin = blast.Leadins.OfType<SPEBSLeadin>().Single();
            leadin.UploadedData.Add(new IkonDetUpData { DetID = 0x1000A1, Leakage = 1, RowID = "A", HoleID = 1 });

            typeof(ucEBSFiringSummary).GetMethod("GetImportReport_Ebs", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { leadin.ID });

            Assert.Equal("*1000A1", ((List<Galmevo.SPReporting.Classes.RPTEBSLogger>)Part(panel, "_ReportData")).Single().DetID);
        });

        // The blast's blaster changed to a WebGen 100 (wireless encoders) while the upload direction
        // was chosen: encoders can only be exported to, so the window goes back to export and its
        // encoder button says export.
        [Fact]
        public void WirelessBlastCaptionsTheEncoderButtonForTheForcedExport() => WithLoggers((panel, blast, holes, folder) =>
        {
            var direction = (DevExpress.XtraEditors.RadioGroup)Part(panel, "rg_UpDown");
            direction.SelectedIndex = 1;
            blast.SPDefaultValues.EBSBlasterModel = CDDefinitions.EBSBlasterType.WEBGEN_100;

            panel.RefreshView();

            Assert.Equal(0, direction.SelectedIndex);
            Assert.Equal("Export encoder", ((Control)Part(panel, "btnImportExportForEncoder")).Text);
        });
    }
}
