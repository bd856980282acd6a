using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Fragmentation;
using Galmevo.SPCommon.Vibration;
using Xunit;

namespace Galmevo.Tests
{
    public class ToolsAndVibrationTests
    {
        /// <summary>A new blast as the main window makes it (File New without a template).</summary>
        private static SPBlast NewBlast()
        {
            // The program reads its preferences, starts its units and sets its general options first.
            TestPreferences.Fresh("ToolsAndVibrationTests");
            QuateLio.UnitsMgr.Initialize();
            Galmevo.ShotPlus.GeneralOptions.Initialize();
            var blast = new SPBlast();
            BlastContext.Context = blast;
            return blast;
        }

        /// <summary>
        /// Runs a job in a blast made under the premium variant (the licence the row, volume,
        /// section and monitor point tools are registered for), then puts the variant back.
        /// </summary>
        private static void Premium(Action<SPBlast> job)
        {
            var before = QuateLio.SPFeatures.Variant;
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem;
            try
            {
                job(NewBlast());
            }
            finally
            {
                QuateLio.SPFeatures.Variant = before;
            }
        }

        /// <summary>A hole by collar and toe as the main window adds one, in its own undo transaction.</summary>
        private static SPHole Add(SPBlast blast, T3DVector collar, T3DVector toe, HoleDesignData data = null)
        {
            blast.UndoManager.BeginTransaction("Add hole");
            var hole = SPHole.AddHole(blast, collar, toe, data ?? new HoleDesignData(), Guid.NewGuid());
            blast.UndoManager.CommitTransaction();
            return hole;
        }

        /// <summary>Runs a call while answering OK to each window it opens (windows open before it are left alone).</summary>
        private static T AnsweringOk<T>(Func<T> call)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !before.Contains(f)).ToList())
                        form.DialogResult = DialogResult.OK;
                };
                timer.Start();
                return call();
            }
        }

        /// <summary>The main window's plan view of the blast, with the tool manager the main window wires to it.</summary>
        private static ToolManager ShowPlan(Form form, SPBlast blast, DevExpress.XtraBars.BarManager bars)
        {
            var view = new EVOpenGLControl { Dock = DockStyle.Fill, BackColor = Color.White };
            form.ClientSize = new Size(200, 200);
            form.Controls.Add(view);
            form.Show();
            Application.DoEvents();
            blast.AttachView(view);
            view.InvalidateView();
            view.ZoomAll();
            return new ToolManager { EntityOwner = blast, EditView = view, _BarManager = bars, _ParentForm = form };
        }

        /// <summary>A left click on the view, handed by the view to the tool manager as a real click is.</summary>
        private static void Click(EVOpenGLControl view, Point at)
        {
            var e = new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0);
            MethodInfo onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo onMouseUp = typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic);
            onMouseDown.Invoke(view, new object[] { e });
            onMouseUp.Invoke(view, new object[] { e });
        }

        private static T3DVector WorldAt(EVOpenGLControl view, Point at)
        {
            var world = new T3DVector();
            view.ScreenToWorld(at.X, at.Y, world);
            return world;
        }

        // ---- Design tools ----

        // The hole tool asks for the hole design when it starts, then a click on the plan view adds
        // a hole there, at the design's RL, with the blast's next hole ID, in one undo step.
        [Fact]
        public void HoleToolAddsAHoleWhereThePlanViewIsClicked()
        {
            SPBlast blast = NewBlast();
            Add(blast, new T3DVector(0, 0, 100), new T3DVector(0, 0, 90));
            Add(blast, new T3DVector(100, 100, 100), new T3DVector(100, 100, 90));

            using (var form = new Form())
            using (var bars = new DevExpress.XtraBars.BarManager())
            {
                ToolManager manager = ShowPlan(form, blast, bars);
                var view = (EVOpenGLControl)manager.EditView;
                var tool = new SPHoleTool();
                manager.AddTool(tool);
                AnsweringOk(() => manager.CurrentTool = tool);
                Assert.Same(tool, manager.CurrentTool);

                Point at = view.WorldToScreen(new T3DVector(40, 60, 100));
                T3DVector expected = WorldAt(view, at);
                string id = blast.SPDesignData.NextHoleID;
                Click(view, at);

                SPHole hole = blast.Holes().OfType<SPHole>().Single(h => h.HoleID == id);
                Assert.Equal(3, blast.Holes().Count());
                Assert.Equal(expected.X, hole.Coords.X, 6);
                Assert.Equal(expected.Y, hole.Coords.Y, 6);
                // The click lies on the plane of the design RL the tool set as the view's reference.
                Assert.Equal(expected.Z, hole.Coords.Z, 6);
                Assert.Equal(blast.SPDesignData.HoleDefaults.PrimaryDesignData().RL, hole.Coords.Z, 3);
                Assert.NotEqual(id, blast.SPDesignData.NextHoleID);
                Assert.True(blast.UndoManager.Undo());
                Assert.Equal(2, blast.Holes().Count());
            }
        }

        // The blast's volume is the rock between the collar level and the grade its holes are
        // drilled to: each hole takes the mean of its collar and toe areas times its height, so a
        // hole inside a staggered 5 m by 4 m pattern of vertical holes from RL 100 to grade 90 holds
        // 5 x 4 x 10 m3, and a grade 2 m deeper adds a fifth to every hole.
        [Fact]
        public void BlastVolumeIsTheRockBetweenCollarAndToeLevels() => Premium(blast =>
        {
            List<SPHole> Pattern(SPBlast b, double grade)
            {
                var data = new HoleDesignData { DrillMethod = DrillingMethodType.DrillToRL, GradeRL = grade };
                var made = new List<SPHole>();
                for (int row = 0; row < 3; row++)
                    for (int i = 0; i < 3; i++)
                        made.Add(Add(b, new T3DVector(5 * i + 2.5 * (row % 2), 4 * row, 100), new T3DVector(5 * i + 2.5 * (row % 2), 4 * row, grade), data));
                return made;
            }
            List<SPHole> holes = Pattern(blast, 90);
            SPHole middle = holes[4];

            // As the main window does before a report.
            blast.VolumeCalc.ForceCalculationIfRequired();
            double volume = blast.CalculateBlastVolume();
            Assert.Equal(200, blast.VolumeCalc.DesignHoleVolume(middle), 6);
            Assert.Equal(holes.Sum(h => blast.VolumeCalc.DesignHoleVolume(h)), volume, 6);

            var deeper = NewBlast();
            Pattern(deeper, 88);
            deeper.VolumeCalc.ForceCalculationIfRequired();
            Assert.Equal(volume * 1.2, deeper.CalculateBlastVolume(), 6);
        });

        /// <summary>The box control the user enters a value in, found by the label before it.</summary>
        private static T Field<T>(Control box, string label) where T : Control
        {
            foreach (Control parent in Descendants(box))
            {
                var children = parent.Controls.Cast<Control>().ToList();
                int i = children.FindIndex(c => c is Label && c.Text == label);
                if (i >= 0 && i + 1 < children.Count && children[i + 1] is T)
                    return (T)children[i + 1];
            }
            throw new InvalidOperationException("no field " + label);
        }

        private static IEnumerable<Control> Descendants(Control c)
        {
            yield return c;
            foreach (Control child in c.Controls)
                foreach (Control d in Descendants(child))
                    yield return d;
        }

        // The row tool lays out holes from its first click to its second at the spacing entered in
        // its workbox, as one row that a single undo takes away.
        [Fact]
        public void RowToolMakesARowOfHolesBetweenTwoPointsAtTheSpacingAsked() => Premium(blast =>
        {
            Add(blast, new T3DVector(0, 0, 100), new T3DVector(0, 0, 90));
            Add(blast, new T3DVector(100, 100, 100), new T3DVector(100, 100, 90));

            using (var form = new Form())
            using (var bars = new DevExpress.XtraBars.BarManager())
            {
                ToolManager manager = ShowPlan(form, blast, bars);
                var view = (EVOpenGLControl)manager.EditView;
                var tool = new SPRowTool();
                manager.AddTool(tool);
                var before = Application.OpenForms.Cast<Form>().ToList();
                manager.CurrentTool = tool;
                Form workbox = Application.OpenForms.Cast<Form>().Single(f => !before.Contains(f));
                Field<NumericUpDown>(workbox, "Spacing").Value = 4;
                Field<NumericUpDown>(workbox, "Hole offset").Value = 0;

                Point a = view.WorldToScreen(new T3DVector(20, 50, 100));
                Point b = view.WorldToScreen(new T3DVector(80, 50, 100));
                T3DVector wa = WorldAt(view, a), wb = WorldAt(view, b);
                Click(view, a);
                Click(view, b);

                SPRow row = blast.Rows.Cast<SPRow>().Single();
                Assert.Equal(4, row.Spacing, 6);
                var holes = blast.Holes().OfType<SPHole>().Where(h => h.Row == row).OrderBy(h => h.Coords.X).ToList();
                double length = EVGeometricAlgor.Distance3D(wa, wb);
                Assert.Equal((int)Math.Floor(length / 4 + 1e-9) + 1, holes.Count);
                for (int i = 0; i < holes.Count; i++)
                {
                    // Each collar lies on the line between the clicks, 4 m on from the one before.
                    Assert.Equal(4.0 * i, EVGeometricAlgor.Distance3D(wa, holes[i].Coords), 4);
                    Assert.Equal(0, EVGeometricAlgor.FindClosestApproachSegment(holes[i].Coords, wa, wb, new T3DVector(), out _), 4);
                }
                Assert.Equal(holes.Count + 2, blast.Holes().Count());

                Assert.True(blast.UndoManager.Undo());
                Assert.Equal(2, blast.Holes().Count());
                Assert.Empty(blast.Rows);
                // Closing the tool closes its workbox for good.
                manager.CurrentTool = null;
                Assert.True(workbox.IsDisposed);
            }
        });

        // Row tool designing at grade, inclined bench method, vertical holes, 10 m bench: the row
        // clicked at grade is raised one bench, 10 m, not one unit.
        [Fact]
        public void RowToolAtGradeOnAnInclinedBenchRaisesAVerticalRowOneBench() => Premium(blast =>
        {
            using (var form = new Form())
            using (var bars = new DevExpress.XtraBars.BarManager())
            {
                ToolManager manager = ShowPlan(form, blast, bars);
                var view = (EVOpenGLControl)manager.EditView;
                var tool = new SPRowTool();
                manager.AddTool(tool);
                var before = Application.OpenForms.Cast<Form>().ToList();
                manager.CurrentTool = tool;
                Form workbox = Application.OpenForms.Cast<Form>().Single(f => !before.Contains(f));
                Field<NumericUpDown>(workbox, "Spacing").Value = 4;
                tool.GetType().GetField("_HoleData", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(tool,
                    new HoleDesignData { DesignAtGrade = true, DrillMethod = DrillingMethodType.InclinedBench, BenchHeight = 10, Angle = 0 });

                Point a = view.WorldToScreen(new T3DVector(20, 50, 100));
                Point b = view.WorldToScreen(new T3DVector(80, 50, 100));
                double grade = WorldAt(view, a).Z;
                Click(view, a);
                Click(view, b);

                SPRow row = blast.Rows.Cast<SPRow>().Single();
                Assert.Equal(grade + 10, row.StartCoords.Z, 4);
                Assert.Equal(grade + 10, row.EndCoords.Z, 4);
                manager.CurrentTool = null;
            }
        });

        // Section tool: two clicks across a row draw a section named from its workbox (S1, then
        // S2); of the row's holes the section cuts only the one within its thickness of the line,
        // halfway along it. One undo takes the section away.
        [Fact]
        public void SectionAcrossARowCutsTheHoleItCrosses() => Premium(blast =>
        {
            var row = Enumerable.Range(0, 5).Select(i => Add(blast, new T3DVector(30 + 10 * i, 50, 100), new T3DVector(30 + 10 * i, 50, 90))).ToList();

            using (var form = new Form())
            using (var bars = new DevExpress.XtraBars.BarManager())
            {
                ToolManager manager = ShowPlan(form, blast, bars);
                var view = (EVOpenGLControl)manager.EditView;
                var tool = new SPSectionTool();
                manager.AddTool(tool);
                manager.CurrentTool = tool;

                Point a = view.WorldToScreen(new T3DVector(50, 30, 100));
                Point b = view.WorldToScreen(new T3DVector(50, 70, 100));
                T3DVector wa = WorldAt(view, a), wb = WorldAt(view, b);
                Click(view, a);
                Click(view, b);

                SPSectionClass section = blast.Entities().OfType<SPSectionClass>().Single();
                Assert.Equal("S1", section.ID);
                Assert.Equal(EVGeometricAlgor.Distance3D(wa, wb), section.Length, 6);
                var cut = row.Where(h =>
                {
                    section.GetLocalMeasures(h.Coords, out double along, out double off);
                    return Math.Abs(off) <= section.Thickness / 2 && along >= 0 && along <= section.Length;
                }).ToList();
                Assert.Same(row[2], Assert.Single(cut));
                section.GetLocalMeasures(row[2].Coords, out double distance, out _);
                Assert.Equal(section.Length / 2, distance, 1);

                // The next section drawn takes the next ID.
                Click(view, view.WorldToScreen(new T3DVector(70, 30, 100)));
                Click(view, view.WorldToScreen(new T3DVector(70, 70, 100)));
                Assert.Equal(new[] { "S1", "S2" }, blast.Entities().OfType<SPSectionClass>().Select(x => x.ID).OrderBy(x => x));
                Assert.True(blast.UndoManager.Undo());
                Assert.Equal("S1", blast.Entities().OfType<SPSectionClass>().Single().ID);
                manager.CurrentTool = null;
                // the workbox the tool keeps for reuse goes with its window, as when the program closes
                foreach (Form left in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList()) left.Dispose();
            }
        });

        // ---- Vibration, airblast, fragmentation ----

        /// <summary>
        /// Two holes 5 m apart on the X axis, each 3 m of stemming over 9 m of ANFO fired by an
        /// electronic detonator at the bottom, the first at 0 ms and the second at 200 ms (so
        /// their waves do not meet), with a monitor point added as the monitor point tool adds it.
        /// </summary>
        private static SPMonitorPointClass SmallTimedBlast(SPBlast blast, T3DVector monitorAt)
        {
            var resources = blast.Resources;
            ((RMResourceMgr)resources).AddTestResources();
            ExplResource Product(string name) => resources.Resources().OfType<ExplResource>().First(r => r.Name == name);
            var ebs = resources.Resources().OfType<ISResource>().Select(r => resources.GetSelector(r)).First(x => x != null && x.IsEBS());
            blast.UndoManager.BeginTransaction("Add holes");
            for (int i = 0; i < 2; i++)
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
                hole.SetHorizonProgramTime(200 * i, 0);
            }
            blast.UndoManager.CommitTransaction();

            blast.UndoManager.BeginTransaction("Add monitor point");
            var point = new SPMonitorPointClass(monitorAt, blast.LayerManager.LayerByID(29)) { ID = blast.GetNextMonitorPtID() };
            blast.AddEntity(point, false);
            blast.UndoManager.MarkForAddUndo(point);
            blast.UndoManager.CommitTransaction();
            blast.RefreshViews(false);
            return point;
        }

        /// <summary>
        /// Opens a prediction window as the main window's command does and, once it shows, runs
        /// its calculate button and hands back the result line it shows; boxes it opens are
        /// answered OK and their texts kept; look sees the window's fields before and after.
        /// </summary>
        private static string RunPrediction<TForm>(Action open, List<string> boxes, Action<Func<string, Control>, bool> look = null) where TForm : Form
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            string result = null;
            using (var answer = new Timer { Interval = 200 })
            using (var calc = new Timer { Interval = 300 })
            {
                answer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !(f is TForm) && !before.Contains(f)).ToList())
                    {
                        boxes.Add(box.GetType().Name + ": " + string.Join(" ", Descendants(box).Select(c => c.Text)));
                        box.DialogResult = DialogResult.OK;
                    }
                };
                calc.Tick += (s, e) =>
                {
                    var window = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible);
                    if (window == null)
                        return;
                    calc.Stop();
                    Control Field(string name) => (Control)typeof(TForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
                    look?.Invoke(Field, false);
                    // The button's click as the user gives it (PerformClick needs the button on the page in view).
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Field("btnCalculate"), new object[] { EventArgs.Empty });
                    result = Field("labelPPVResult").Text;
                    look?.Invoke(Field, true);
                    window.Close();
                };
                answer.Start();
                calc.Start();
                open();
            }
            return result;
        }

        private static double Leading(string text) => double.Parse(text.Split(' ')[0], System.Globalization.CultureInfo.CurrentCulture);

        // Vibration prediction window: the blast's decks are scaled by the square root of their
        // charge weights at their distances to the monitor point, the monitor calculation (053)
        // runs on the blast's own timing and the window shows the mean peak velocity: with no
        // scatter, the site law A SD^-B of the closest scaled deck.
        [Fact]
        public void VibrationAtAMonitorPointIsPredictedFromTheBlastsChargesAndDistances() => Premium(blast =>
        {
            string dir = Path.Combine(Path.GetTempPath(), "vibp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                blast.DataFileMgr.Filename = Path.Combine(dir, "small.spb");
                SPMonitorPointClass monitor = SmallTimedBlast(blast, new T3DVector(105, 0, 100));
                string seed = Path.Combine(dir, "seed.txt");
                File.WriteAllLines(seed, new[] { "Created by CYCAD", "Number of header lines = 3", "time rad trans vert" }
                    .Concat(Enumerable.Range(0, 64).Select(i =>
                    {
                        double t = i * 0.001, v = Math.Sin(2 * Math.PI * 40 * t);
                        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} 0 {2}", t, v, 0.8 * v);
                    })));
                monitor.VibSeedFileName = seed;
                monitor.SeedType = MonitorSeedType.SeedInVelocity;
                // The site's model without delay scatter or random fluctuation, as set in the window.
                monitor.VibModelData.VIB_Scatter = false;
                monitor.VibModelData.VIB_Fluctuations = false;
                monitor.VibModelData.VIB_COV = 0;

                var boxes = new List<string>();
                string shown = RunPrediction<frmLocalVibrationPrediction>(() => frmLocalVibrationPrediction.Execute(null, blast, false), boxes);

                Assert.True(shown != null && char.IsDigit(shown[0]), shown + " | " + string.Join(" | ", boxes));
                double closest = blast.Holes().OfType<SPHole>().SelectMany(h => h.Charges.Where(c => c.ExplWeight > 0).Select(c =>
                    T3DVector.Distance3D(T3DVector.FindIntermediate(h.Coords, h.ToePt, c.MidLocation), monitor.Coords) / Math.Sqrt(c.ExplWeight))).Min();
                double expected = monitor.VibModelData.VIB_ScaleA * Math.Pow(closest, -monitor.VibModelData.VIB_ScaleB);
                // The seed is sampled every millisecond, so its peak is met to within a per cent or two.
                Assert.InRange(Leading(shown), expected * 0.98, expected * 1.02);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        });

        // Airblast prediction window: the decks are scaled by the cube root of their charge
        // weights, and with no scatter the window shows the peak of the closest scaled deck,
        // A SD^-B pascals, in decibels.
        [Fact]
        public void AirblastAtAMonitorPointIsPredictedFromTheBlastsChargesAndDistances() => Premium(blast =>
        {
            string dir = Path.Combine(Path.GetTempPath(), "airp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                blast.DataFileMgr.Filename = Path.Combine(dir, "small.spb");
                SPMonitorPointClass monitor = SmallTimedBlast(blast, new T3DVector(-20, 300, 100));
                string seed = Path.Combine(dir, "airseed.csv");
                File.WriteAllLines(seed, new[] { "time,pressure" }.Concat(Enumerable.Range(0, 64).Select(i =>
                    string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1}", i * 0.001, 30 * Math.Sin(2 * Math.PI * 15 * i * 0.001)))));
                monitor.ABSeedFileName = seed;
                monitor.VibModelData.AB_Scatter = false;
                monitor.VibModelData.AB_COV = 0;

                var boxes = new List<string>();
                string shown = RunPrediction<frmLocalAirblastPrediction>(() => frmLocalAirblastPrediction.Execute(null, blast), boxes);

                double closest = blast.Holes().OfType<SPHole>().SelectMany(h => h.Charges.Where(c => c.ExplWeight > 0).Select(c =>
                    T3DVector.Distance3D(T3DVector.FindIntermediate(h.Coords, h.ToePt, c.MidLocation), monitor.Coords) / Math.Pow(c.ExplWeight, 1 / 3.0))).Min();
                double expected = MonteCarloLib.AirblastCalculator.ConvertToDb(monitor.VibModelData.AB_ScaleA * Math.Pow(closest, -monitor.VibModelData.AB_ScaleB));
                Assert.True(shown != null && char.IsDigit(shown[0]), shown + " | " + string.Join(" | ", boxes));
                Assert.InRange(Leading(shown), expected - 0.3, expected + 0.3);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        });

        /// <summary>The blast's holes tied in turn by an EBS harness, as the tie tool ties them with an EBS product.</summary>
        private static void TieByHarness(SPBlast blast)
        {
            var ebs = blast.Resources.Resources().OfType<ISResource>().Select(r => blast.Resources.GetSelector(r)).First(x => x != null && x.IsEBS());
            SPHole[] holes = blast.Holes().OfType<SPHole>().OrderBy(h => h.Coords.X).ToArray();
            blast.UndoManager.BeginTransaction("Add ties");
            for (int i = 0; i + 1 < holes.Length; i++)
                SPTie.AddTie(holes[i], holes[i + 1], ebs, SPTie.BendType.None);
            blast.UndoManager.CommitTransaction();
        }

        // Vibration prediction of a blast tied by an EBS harness from its first hole (the link
        // list once led that hole to itself, and the calculation never ended): the window shows
        // the site law of the closest scaled deck, read from a seed with a heading line.
        [Fact]
        public void VibrationOfABlastTiedByAnEbsHarnessIsPredicted() => Premium(blast =>
        {
            string dir = Path.Combine(Path.GetTempPath(), "vibt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                blast.DataFileMgr.Filename = Path.Combine(dir, "tied.spb");
                SPMonitorPointClass monitor = SmallTimedBlast(blast, new T3DVector(105, 0, 100));
                TieByHarness(blast);
                monitor.VibSeedFileName = Path.Combine(dir, "seed.txt");
                File.WriteAllLines(monitor.VibSeedFileName, new[] { "time s, radial, transverse, vertical" }.Concat(Enumerable.Range(0, 32).Select(i =>
                    string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},0,{2}", i * 0.001, Math.Sin(2 * Math.PI * 40 * i * 0.001), 0.8 * Math.Sin(2 * Math.PI * 40 * i * 0.001)))));
                monitor.SeedType = MonitorSeedType.SeedInVelocity;
                monitor.VibModelData.VIB_Scatter = false;
                monitor.VibModelData.VIB_Fluctuations = false;
                monitor.VibModelData.VIB_COV = 0;

                var boxes = new List<string>();
                string shown = RunPrediction<frmLocalVibrationPrediction>(() => frmLocalVibrationPrediction.Execute(null, blast, false), boxes);

                Assert.True(shown != null && char.IsDigit(shown[0]), shown + " | " + string.Join(" | ", boxes));
                double closest = blast.Holes().OfType<SPHole>().SelectMany(h => h.Charges.Select(c =>
                    T3DVector.Distance3D(T3DVector.FindIntermediate(h.Coords, h.ToePt, c.MidLocation), monitor.Coords) / Math.Sqrt(c.ExplWeight))).Min();
                double expected = monitor.VibModelData.VIB_ScaleA * Math.Pow(closest, -monitor.VibModelData.VIB_ScaleB);
                Assert.InRange(Leading(shown), expected * 0.98, expected * 1.02);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        });

        // The vibration window as a user meets it: Calculate and the result line on the page it
        // opens at, Select Waveform File on a page whose tab is shown, and the result still in
        // view once the calculation has added the charts' pages.
        [Fact]
        public void VibrationWindowKeepsSeedCalculateAndResultWithinReach() => Premium(blast =>
        {
            string dir = Path.Combine(Path.GetTempPath(), "vibw-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                blast.DataFileMgr.Filename = Path.Combine(dir, "reach.spb");
                SPMonitorPointClass monitor = SmallTimedBlast(blast, new T3DVector(105, 0, 100));
                monitor.VibSeedFileName = Path.Combine(dir, "seed.txt");
                File.WriteAllLines(monitor.VibSeedFileName, new[] { "time s, radial, transverse, vertical" }.Concat(Enumerable.Range(0, 32).Select(i =>
                    string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},0,0", i * 0.001, Math.Sin(2 * Math.PI * 40 * i * 0.001)))));
                monitor.SeedType = MonitorSeedType.SeedInVelocity;

                var seen = new List<string>();
                string shown = RunPrediction<frmLocalVibrationPrediction>(() => frmLocalVibrationPrediction.Execute(null, blast, false), new List<string>(), (field, calculated) =>
                {
                    Control select = field("btnSelectWaveformFile"), page = select;
                    while (!(page is TabPage)) page = page.Parent;
                    seen.Add(calculated ? "result " + field("labelPPVResult").Visible
                        : "calculate " + field("btnCalculate").Visible + " result " + field("labelPPVResult").Visible + " seed tab " + ((TabControl)field("xtraTabControl1")).TabPages.Contains((TabPage)page));
                });

                Assert.Equal(new[] { "calculate True result True seed tab True", "result True" }, seen);
                Assert.True(shown != null && char.IsDigit(shown[0]), shown);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        });

        // Airblast prediction of the same harness-tied blast, from a "time,pressure" seed: the
        // peak of the closest deck scaled by the cube root of its charge, in decibels.
        [Fact]
        public void AirblastOfABlastTiedByAnEbsHarnessIsPredicted() => Premium(blast =>
        {
            string dir = Path.Combine(Path.GetTempPath(), "airt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                blast.DataFileMgr.Filename = Path.Combine(dir, "tied.spb");
                SPMonitorPointClass monitor = SmallTimedBlast(blast, new T3DVector(-20, 300, 100));
                TieByHarness(blast);
                monitor.ABSeedFileName = Path.Combine(dir, "airseed.txt");
                File.WriteAllLines(monitor.ABSeedFileName, new[] { "time,pressure" }.Concat(Enumerable.Range(0, 32).Select(i =>
                    string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1}", i * 0.001, 30 * Math.Sin(2 * Math.PI * 15 * i * 0.001)))));
                monitor.VibModelData.AB_Scatter = false;
                monitor.VibModelData.AB_COV = 0;

                var boxes = new List<string>();
                string shown = RunPrediction<frmLocalAirblastPrediction>(() => frmLocalAirblastPrediction.Execute(null, blast), boxes);

                Assert.True(shown != null && char.IsDigit(shown[0]), shown + " | " + string.Join(" | ", boxes));
                double closest = blast.Holes().OfType<SPHole>().SelectMany(h => h.Charges.Select(c =>
                    T3DVector.Distance3D(T3DVector.FindIntermediate(h.Coords, h.ToePt, c.MidLocation), monitor.Coords) / Math.Pow(c.ExplWeight, 1 / 3.0))).Min();
                double expected = MonteCarloLib.AirblastCalculator.ConvertToDb(monitor.VibModelData.AB_ScaleA * Math.Pow(closest, -monitor.VibModelData.AB_ScaleB));
                Assert.InRange(Leading(shown), expected - 0.3, expected + 0.3);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        });

        // Fragmentation map: the calculate button takes the blast's base case to each hole's own
        // pattern, charge and rock, giving one Swebrec curve a hole that passes 50% at its X50
        // (so two holes charged differently get different sizes), and a check value that tells
        // the window when the results no longer fit the design.
        [Fact]
        public void FragmentationMapGivesEachHoleItsSizeAtHalfPassing() => Premium(blast =>
        {
            SmallTimedBlast(blast, new T3DVector(0, 300, 100));
            SPHole[] holes = blast.Holes().OfType<SPHole>().OrderBy(h => h.Coords.X).ToArray();
            blast.UndoManager.BeginTransaction("Edit loading");
            holes[1].Loading.Decks[1].Length = 6;
            blast.UndoManager.CommitTransaction();
            blast.RefreshViews(false);
            // The map's settings: the site's rock, and ANFO's effective energy from the site's product list.
            blast.FragmentationModelling.BaseCase.Rock = new RMRockClass { Name = "Basalt" };
            blast.Resources.Resources().OfType<ExplResource>().First(r => r.Name == "ANFO").EffEnergy = BaseResource.ANFO_MJperKG;

            using (var calculator = new FragmentationCalculator())
                Assert.True(calculator.Execute(blast, null, null), string.Join("; ", calculator.Errors));

            var results = blast.FragmentationModelling.Results.Results;
            Assert.Equal(holes.Select(h => h.Guid).OrderBy(g => g), results.Select(r => r.HoleGuid).OrderBy(g => g));
            double P50(SPHole h) => results.Single(r => r.HoleGuid == h.Guid).InterpolatePassing(50);
            // The curve's 50% passing size is its X50 (cm), given in mm.
            foreach (var r in results)
                Assert.InRange(r.InterpolatePassing(50), r.SwebrecX50 * 10 * 0.97, r.SwebrecX50 * 10 * 1.03);
            Assert.NotEqual(P50(holes[0]), P50(holes[1]), 1);
            // The map marks its results stale once a hole's charge changes.
            using (var calculator = new FragmentationCalculator())
            {
                Assert.False(calculator.HasCRCChanged(blast));
                blast.UndoManager.BeginTransaction("Edit loading");
                holes[0].Loading.Decks[1].Length = 8;
                blast.UndoManager.CommitTransaction();
                Assert.True(calculator.HasCRCChanged(blast));
            }
        });

        // Under imperial units the prediction windows show the design spacing in feet and give
        // the calculator its 5 m in metres.
        [Fact]
        public void PredictionWindowsGiveTheDesignSpacingInMetresUnderImperialUnits() => Premium(blast =>
        {
            string dir = Path.Combine(Path.GetTempPath(), "vibu-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            bool wasMetric = QuateLio.UnitsMgr.IsMetric;
            // The airblast calculation fails here after its inputs are written, and the window
            // then leaves the console on its closed memo: it is put back for the tests after this.
            TextWriter console = Console.Out;
            try
            {
                blast.DataFileMgr.Filename = Path.Combine(dir, "imperial.spb");
                SPMonitorPointClass monitor = SmallTimedBlast(blast, new T3DVector(105, 0, 100));
                monitor.VibSeedFileName = Path.Combine(dir, "seed.txt");
                File.WriteAllLines(monitor.VibSeedFileName, new[] { "time s, radial, transverse, vertical" }.Concat(Enumerable.Range(0, 32).Select(i =>
                    string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},0,0", i * 0.001, Math.Sin(2 * Math.PI * 40 * i * 0.001)))));
                monitor.SeedType = MonitorSeedType.SeedInVelocity;
                monitor.ABSeedFileName = Path.Combine(dir, "airseed.txt");
                File.WriteAllLines(monitor.ABSeedFileName, new[] { "time,pressure" }.Concat(Enumerable.Range(0, 32).Select(i =>
                    string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1}", i * 0.001, 30 * Math.Sin(2 * Math.PI * 15 * i * 0.001)))));
                monitor.VibModelData.VIB_DesignSp = 5;
                QuateLio.UnitsMgr.SetUnitsDirect(false);
                // The spacing is the seventh field of the first BPARAMS line.
                double Spacing() => double.Parse(File.ReadAllLines(Path.Combine(dir, "BPARAMS.TXT"))[0].Split(',')[6], System.Globalization.CultureInfo.InvariantCulture);

                RunPrediction<frmLocalVibrationPrediction>(() => frmLocalVibrationPrediction.Execute(null, blast, false), new List<string>());
                Assert.Equal(5, Spacing(), 2);
                RunPrediction<frmLocalAirblastPrediction>(() => frmLocalAirblastPrediction.Execute(null, blast), new List<string>());
                Assert.Equal(5, Spacing(), 2);
            }
            finally
            {
                Console.SetOut(console);
                QuateLio.UnitsMgr.SetUnitsDirect(wasMetric);
                Directory.Delete(dir, true);
            }
        });
    }
}
