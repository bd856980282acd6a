using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Xunit;

namespace Galmevo.Tests
{
    public class ToolsAndVibrationTests
    {
        /// <summary>A new blast as the main window makes it (File New without a template).</summary>
        private static SPBlast NewBlast()
        {
            Calnoza.Utils.IO.XmlUserPreferenceMgr.Initialize("GalmevoTests", "ToolsAndVibrationTests", "");
            QuateLio.UnitsMgr.Initialize();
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

        // ---- Issue 14: design tools ----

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
                manager.CurrentTool = null;
            }
        });
    }
}
