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
using Galmevo.SPCommon.Forms;
using Xunit;

namespace Galmevo.Tests
{
    // The values a user enters in the timing commands of the main window reach the firing times.
    [Collection("Cloud")]
    public class TimingValuesTests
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

        private static void Click(SPMainForm form, string item) => ((BarItem)MainProgramTests.Field(form, item)).PerformClick();

        private static IEnumerable<Control> Descendants(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));

        /// <summary>Runs a click while a timer answers the first new window of type F.</summary>
        private static void Answering<F>(Action<F> answer, Action click) where F : Form
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    F f = Application.OpenForms.OfType<F>().FirstOrDefault(x => x.Visible && !before.Contains(x));
                    if (f == null)
                        return;
                    timer.Stop();
                    answer(f);
                };
                timer.Start();
                click();
            }
        }

        /// <summary>A left click on the main window's plan view at a world point.</summary>
        private static void ClickPlan(SPMainForm form, T3DVector world)
        {
            var view = (EVOpenGLControl)((ToolManager)MainProgramTests.Field(form, "_ToolManager")).EditView;
            if (view.Width < 100 || view.Height < 100)
            {
                view.Dock = DockStyle.None;
                view.Bounds = new Rectangle(0, 0, 400, 400);
                Application.DoEvents();
            }
            view.ZoomAll();
            Point at = view.WorldToScreen(world);
            var e = new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0);
            foreach (string handler in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { e });
        }

        /// <summary>A shock-tube product of one delay, put in the palette slot given.</summary>
        private static RMISSelector Tube(SPBlast blast, string name, double delay, int slot)
        {
            var tube = new ISResource { Name = name, PackName = "9m", Source = "AUS", DelayNum = delay.ToString(), Nom1 = delay, Mean1 = delay,
                TieType = ISResource.TTSIGDET, UnitLength = 9, CosmosID = Guid.NewGuid(), CosmosVariantID = Guid.NewGuid() };
            blast.Resources.AddResource(tube);
            blast.Resources.SelectAt(tube.GetGRID(), slot);
            return blast.Resources.GetSelector(slot);
        }

        /// <summary>
        /// Two rows 5 m apart of four holes 5 m apart along X, each with 9 m of ANFO fired by an
        /// electronic detonator at the bottom, not yet programmed.
        /// </summary>
        private static SPHole[] EbsHoles(SPBlast blast)
        {
            var resources = blast.Resources;
            ((RMResourceMgr)resources).AddTestResources();
            ExplResource Product(string name) => resources.Resources().OfType<ExplResource>().First(r => r.Name == name);
            var ebs = resources.Resources().OfType<ISResource>().Select(r => resources.GetSelector(r)).First(x => x != null && x.IsEBS());
            blast.UndoManager.BeginTransaction("Add holes");
            SPHole[] holes = Enumerable.Range(0, 8).Select(i =>
            {
                var hole = SPHole.AddHole(blast, new T3DVector(5 * (i % 4), -5 * (i / 4), 100), new T3DVector(5 * (i % 4), -5 * (i / 4), 88), new HoleDesignData { DrillMethod = DrillingMethodType.DrillToRL, GradeRL = 88 }, Guid.NewGuid());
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

        private static double[] ProgramTimes(SPHole[] holes) => holes.Select(h => Math.Round(h.Loading.InitPoints.First().ProgramTime, 2)).ToArray();

        private static ToolManager Tools(SPMainForm form) => (ToolManager)MainProgramTests.Field(form, "_ToolManager");

        // Tie tool: four holes with 500 ms in-hole detonators tied in a chain with a 42 ms surface
        // connector from the palette, a 0 ms lead-in on the first: they fire at 500, 542, 584, 626.
        [Fact]
        public void TieToolChainAddsTheSurfaceConnectorsDelay() => WithMainWindow((form, blast) =>
        {
            Tube(blast, "Surface", 42, 0);
            RMISSelector inhole = Tube(blast, "Inhole", 500, RMSelectorMgr.NUMBER_SURFITEMS);
            blast.UndoManager.BeginTransaction("Add holes");
            SPHole[] holes = Enumerable.Range(0, 4).Select(i => (SPHole)blast.AddHole(new T3DVector(5 * i, 0, 100), new T3DVector(5 * i, 0, 90), new HoleDesignData(), Guid.Empty)).ToArray();
            foreach (SPHole hole in holes)
                hole.Loading.AddInitPt(new InitiationPoint { Selector = inhole, Depth = 9 }, 0);
            blast.UndoManager.CommitTransaction();
            blast.RefreshViews(false);

            var palette = (ucISPalette)MainProgramTests.Field(form, "ucISPalette1");
            Click(form, "mnuTieTool");
            // One tie a click: multi and auto connect off, the surface connector pressed.
            palette.MultiConnect = false;
            palette.AutoConnect = false;
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Descendants(palette).OfType<CheckBox>().First(c => c.Text.StartsWith("Surface")), new object[] { EventArgs.Empty });
            foreach (SPHole hole in holes)
                ClickPlan(form, hole.Coords);
            Answering<frmEditLeadinDlg>(f =>
            {
                Descendants(f).OfType<NumericUpDown>().First().Value = 0;
                f.DialogResult = DialogResult.OK;
            }, () => Click(form, "mnuLeadinTool"));
            ClickPlan(form, holes[0].Coords);
            blast.RefreshViews(false);

            Assert.Equal(3, blast.Ties.Count);
            Assert.Equal(new[] { 500.0, 542, 584, 626 }, holes.Select(h => Math.Round(h.FirstFiringTime, 2)));
        });

        // EBS opening point: placed on the first hole with a 100 ms first time, the holes fire
        // 17 ms a 5 m spacing and 42 ms a 6 m burden on from it; its first time edited to 200
        // moves every hole on by 100 ms.
        [Fact]
        public void OpeningPointTimesTheHolesAndItsEditRetimesThem() => WithMainWindow((form, blast) =>
        {
            SPHole[] holes = EbsHoles(blast);
            Answering<frmEditEBSOpeningPointDlg>(f =>
            {
                Descendants(f).OfType<NumericUpDown>().First().Value = 100;
                f.DialogResult = DialogResult.OK;
            }, () => Click(form, "mnuEBSOpeningPtTool"));
            ClickPlan(form, holes[0].Coords);
            blast.RefreshViews(false);
            Assert.Equal(new[] { 100.0, 117, 134, 151, 135, 152, 169, 186 }, ProgramTimes(holes));

            var point = blast.SurveyEntities.OfType<SPEBSOpeningPoint>().Single();
            Answering<frmEditEBSOpeningPointDlg>(f =>
            {
                Descendants(f).OfType<NumericUpDown>().First().Value = 200;
                f.DialogResult = DialogResult.OK;
            }, () => point.Edit(Tools(form), new List<BaseEntity> { point }, null, 0));
            blast.RefreshViews(false);

            Assert.Equal(new[] { 200.0, 217, 234, 251, 235, 252, 269, 286 }, ProgramTimes(holes));
        });

        // EBS vee set (timing line): a line traced 2.5 m beyond the first row asks for its values
        // when finished; with 8 ms/m relief and a 100 ms offset the far row fires at 100 ms and
        // the near row 5 m x 8 ms/m later.
        [Fact]
        public void TimingLineTakesTheReliefAndOffsetEntered() => WithMainWindow((form, blast) =>
        {
            SPHole[] holes = EbsHoles(blast);
            Click(form, "mnuEBSVeeSetTool");
            ClickPlan(form, new T3DVector(-2.5, 2.5, 100));
            System.Threading.Thread.Sleep(SystemInformation.DoubleClickTime + 100);
            ClickPlan(form, new T3DVector(17.5, 2.5, 100));
            Answering<frmEditEBSTimingLineDlg>(f =>
            {
                List<NumericUpDown> values = Descendants(f).OfType<NumericUpDown>().ToList();
                values[1].Value = 8;
                values[2].Value = 100;
                f.DialogResult = DialogResult.OK;
            }, () => typeof(SPEBSTimeLineTool).GetMethod("mnuFinishEntry_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Tools(form).CurrentTool, new object[] { null, EventArgs.Empty }));
            blast.RefreshViews(false);

            Assert.Single(blast.SurveyEntities.OfType<SPEBSTimingLine>());
            Assert.Equal(new[] { 140.0, 140, 140, 140, 100, 100, 100, 100 }, ProgramTimes(holes));
        });

        // Edit Increments (EBS, offsets off as the menu item needs): a hole of two charges set to
        // 100 ms, given a 40 ms inter-deck delay, fires its upper charge 40 ms after the lower
        // one (the blast's deck method is Up).
        [Fact]
        public void EditIncrementsSpreadsTheDecksByTheDelayEntered() => WithMainWindow((form, blast) =>
        {
            var resources = blast.Resources;
            ((RMResourceMgr)resources).AddTestResources();
            ExplResource Product(string name) => resources.Resources().OfType<ExplResource>().First(r => r.Name == name);
            var ebs = resources.Resources().OfType<ISResource>().Select(r => resources.GetSelector(r)).First(x => x != null && x.IsEBS());
            blast.UndoManager.BeginTransaction("Add hole");
            var hole = SPHole.AddHole(blast, new T3DVector(0, 0, 100), new T3DVector(0, 0, 88), new HoleDesignData { DrillMethod = DrillingMethodType.DrillToRL, GradeRL = 88 }, Guid.NewGuid());
            var loading = new HoleLoading { Diameter = 127, Length = 12 };
            loading.Decks[0].Explosive = Product("Stemming");
            foreach (var deck in new[] { ("ANFO", 4.0), ("Stemming", 1.0), ("ANFO", 4.0) })
            {
                var added = loading.AddDeck(loading.Decks.Count, HoleDeckType.Standard);
                added.Explosive = Product(deck.Item1);
                added.Length = deck.Item2;
            }
            loading.AddInitPt(new InitiationPoint(ebs, InitPointPosition.Bottom), 1);
            loading.AddInitPt(new InitiationPoint(ebs, InitPointPosition.Bottom), 3);
            loading.UpdatePositions();
            hole.Loading = loading;
            blast.SPDesignData.EBSUseOffsets = false;
            hole.SetHorizonProgramTime(100, 0);
            blast.UndoManager.CommitTransaction();

            Answering<frmAdjustEBSIncrements>(f =>
            {
                Descendants(f).OfType<NumericUpDown>().First().Value = 40;
                f.DialogResult = DialogResult.OK;
            }, () => Click(form, "mnuToolsEBSEditIncrements"));

            Assert.Equal(DelayFiringMethod.Up, blast.SPDesignData.EBSInterDeckMethod);
            Assert.Equal(new[] { 140.0, 100 }, hole.Loading.InitPoints.OrderBy(p => p.Depth).Select(p => p.ProgramTime));
        });

        // Convert Pyro To EBS: the device list names its devices; each hole's detonator becomes
        // the device picked, programmed at the time the hole fired: lead-in 25 ms, 500 ms in the
        // hole, 42 ms hole to hole and 67 ms to the second row.
        [Fact]
        public void ConvertPyroToEbsProgramsTheTimesTheTiesGave() => WithMainWindow((form, blast) =>
        {
            RMISSelector surface = Tube(blast, "Surface", 42, 0);
            RMISSelector rowTie = Tube(blast, "Row", 67, 1);
            RMISSelector inhole = Tube(blast, "Inhole", 500, RMSelectorMgr.NUMBER_SURFITEMS);
            ((RMResourceMgr)blast.Resources).AddTestResources();
            RMISSelector ebs = blast.Resources.Resources().OfType<ISResource>().Select(r => blast.Resources.GetSelector(r)).First(x => x != null && x.IsEBS());
            blast.UndoManager.BeginTransaction("Add holes");
            SPHole[] holes = Enumerable.Range(0, 8).Select(i => (SPHole)blast.AddHole(new T3DVector(5 * (i % 4), -5 * (i / 4), 100), new T3DVector(5 * (i % 4), -5 * (i / 4), 90), new HoleDesignData(), Guid.Empty)).ToArray();
            foreach (SPHole hole in holes)
                hole.Loading.AddInitPt(new InitiationPoint { Selector = inhole, Depth = 9 }, 0);
            for (int i = 0; i < 8; i++)
                if (i % 4 != 3)
                    SPTie.AddTie(holes[i], holes[i + 1], surface, SPTie.BendType.None);
            SPTie.AddTie(holes[0], holes[4], rowTie, SPTie.BendType.None);
            blast.UndoManager.CommitTransaction();
            Answering<frmEditLeadinDlg>(f =>
            {
                Descendants(f).OfType<NumericUpDown>().First().Value = 25;
                f.DialogResult = DialogResult.OK;
            }, () => Click(form, "mnuLeadinTool"));
            ClickPlan(form, holes[0].Coords);
            blast.RefreshViews(false);

            string shown = null;
            Answering<frmEBSPickDeviceDlg>(f =>
            {
                var devices = Descendants(f).OfType<ComboBox>().Single();
                shown = devices.GetItemText(devices.SelectedItem);
                f.DialogResult = DialogResult.OK;
            }, () => Click(form, "mnuToolsTiesConvertPyroToEBS"));

            Assert.Equal(ebs.GetPickName(), shown);
            Assert.Empty(blast.Ties);
            Assert.Equal(new[] { 525.0, 567, 609, 651, 592, 634, 676, 718 }, ProgramTimes(holes));
        });

        // The sub-millisecond timing preference (EBS options) is read as that alone: it does not
        // also turn the row labels of new blasts right to left.
        [Fact]
        public void SubMillisecondTimingPreferenceLeavesTheLabelOrder()
        {
            Calnoza.Utils.IO.XmlUserPreferenceMgr.Initialize("GalmevoTests", "TimingValuesTests", "");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue(DesignData.PREF_NODENAME + "/" + DesignData.PREF_EBSSUBMSTIMES, true);
            try
            {
                var data = new DesignData();
                Assert.True(data.AllowSubMSTiming);
                Assert.False(data.LabelFromRight);
            }
            finally
            {
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue(DesignData.PREF_NODENAME + "/" + DesignData.PREF_EBSSUBMSTIMES, false);
            }
        }

        // EBS timing line over all horizons, applied to a hole timed by hand at 300 ms: undo of
        // its timing gives the hole back its 300 ms.
        [Fact]
        public void UndoOfATimingLineOverAManuallyTimedHoleRestoresItsTime() => WithMainWindow((form, blast) =>
        {
            SPHole[] holes = EbsHoles(blast);
            holes[0].SetHorizonProgramTime(300, 0);
            holes[0].SetHorizonToManual(0);
            var line = new SPEBSTimingLine { Layer = blast.LayerManager.LayerByID(9), ApplyToManuallyTimed = true, RequiresReCalc = true };
            line.CoordsList.Add(new T3DVector(-2.5, 2.5, 100));
            line.CoordsList.Add(new T3DVector(17.5, 2.5, 100));
            line.Data.Add(new SPEBSTimingLineItem(8, 8, 0, line.Data));
            blast.UndoManager.BeginTransaction("Add timing line");
            blast.AddEntity(line);
            blast.UndoManager.MarkForAddUndo(line);
            blast.UndoManager.CommitTransaction();
            line.ProgramBlast(new List<string>());
            Assert.NotEqual(300.0, ProgramTimes(holes)[0]);

            Assert.True(blast.UndoManager.Undo());

            Assert.Equal(300.0, ProgramTimes(holes)[0]);
        });
    }
}
