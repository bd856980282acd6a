/*
 * Checks the cell areas and volumes worked out for blast hole patterns, both through the main form
 * and directly on a DistanceVoronoi subclass. The first two tests use a new blast held by the
 * form. They add holes to it in one undo transaction. Then they reach private menu items and
 * controls by reflection and run Mark Out and Help > Find Missing Objects as a user would. The
 * third test builds a 3 x 3 pattern straight into Pattern and measures one cell. The constructor
 * sets the feature variant to premium and Dispose puts back the saved one, so each test leaves the
 * variant as it found it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Xunit;

namespace Galmevo.Tests
{
    /// <summary>
    /// The class runs in the "Cloud" collection, so xUnit does not run it in parallel with the
    /// other tests of that collection. This matters because QuateLio.SPFeatures.Variant is set
    /// through the type, not an instance, and so is seen by every test.
    /// </summary>
    [Collection("Cloud")]
    public class DistanceVoronoiTests : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so this holds the variant as it was
        /// before the test changed it.
        /// </summary>
        private readonly QuateLio.SPFeatures.SPVariant _Variant = QuateLio.SPFeatures.Variant;

        // The Mark Out tool is registered in the premium variant.
        public DistanceVoronoiTests()
        {
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem;
        }

        /// <summary>
        /// xUnit calls this after each test, including a failing one, so the variant is put back
        /// whatever the outcome.
        /// </summary>
        public void Dispose()
        {
            QuateLio.SPFeatures.Variant = _Variant;
        }

        // Mark Out on the middle hole of a 3 x 3 pattern, 4 m by 5 m, shows its whole cell's area.
        [Fact]
        public void MarkOutShowsTheMiddleHolesWholeArea()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                // The nine AddHole calls form one undo step. Each hole drops from height 50 to 38,
                // and the holes lie on a grid from (0, 0) to (8, 10), so the middle hole at (4, 5)
                // has neighbours 4 m away in X and 5 m away in Y.
                blast.UndoManager.BeginTransaction("Add holes");
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                        blast.AddHole(new T3DVector(4 * i, 5 * j, 50), new T3DVector(4 * i, 5 * j, 38), new HoleDesignData(), Guid.NewGuid());
                blast.UndoManager.CommitTransaction();
                // The views are refreshed and zoomed to all so that WorldToScreen below places the
                // middle hole inside the control. DoEvents lets the redraw run first.
                blast.RefreshViews();
                blast.SelectNone();
                var view = (EVOpenGLControl)MainProgramTests.Field(form, "glControl1");
                view.ZoomAll();
                Application.DoEvents();

                // The forms already open are remembered, so the Single below can pick out only the
                // workbox that the tool opens.
                var before = Application.OpenForms.Cast<Form>().ToList();
                ((BarItem)MainProgramTests.Field(form, "mnuMarkOutTool")).PerformClick();
                Point p = view.WorldToScreen(new T3DVector(4, 5, 50));
                // Control's protected mouse handlers are invoked in the order a real click raises
                // them: down, then up, then click.
                foreach (string handler in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                    typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });

                Form workbox = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "frmMarkoutToolWorkbox" && !before.Contains(f));
                // The middle cell reaches halfway to each neighbour, 2 m either side in X and 2.5
                // m either side in Y, so its area is 4 x 5 = 20. The label's text is compared as
                // shown, with two decimals and the unit.
                Assert.Equal("20.00 m²", ((Control)workbox.GetType().GetField("labelArea", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(workbox)).Text);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // A hole mistyped 300 km off three holes 4 m by 5 m apart: the volumes are computed (the
        // Voronoi areas' expanded surface filled the 300 km outline edges and never ended), and Help >
        // Find Missing Objects lists the far hole and deletes it.
        [Fact]
        public void AFarHoleHasTheVolumesComputedAndIsFoundAndDeleted()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                blast.UndoManager.BeginTransaction("Add holes");
                // Three holes form an L 4 m by 5 m at the origin, and the fourth lies 300000 along
                // X.
                foreach (var p in new[] { new T3DVector(0, 0, 50), new T3DVector(4, 0, 50), new T3DVector(0, 5, 50), new T3DVector(300000, 0, 50) })
                    blast.AddHole(p, new T3DVector(p.X, p.Y, 38), new HoleDesignData(), Guid.NewGuid());
                blast.UndoManager.CommitTransaction();
                // The calculation runs on a worker task with a 60 s limit, so a calculation that
                // never ends fails this test instead of hanging the run.
                Assert.True(System.Threading.Tasks.Task.Run(() => blast.VolumeCalc.ForceCalculation(new List<string>())).Wait(TimeSpan.FromSeconds(60)), "the volume calculation did not end");
                // Only the three near holes (X below 10) are checked. Each of these 12 m deep
                // holes must get a volume between 100 and 500.
                Assert.All(blast.Holes().Where(h => h.Coords.X < 10), h => Assert.InRange(((SPHole)h).DesignHoleVolume(), 100, 500));
                blast.RefreshViews();
                ((EVOpenGLControl)MainProgramTests.Field(form, "glControl1")).ZoomAll();
                Application.DoEvents();

                var listed = new List<string>();
                var before = Application.OpenForms.Cast<Form>().ToList();
                // The assertions only follow after the using block, so the dialog is read and
                // answered from the timer while PerformClick runs. The timer ticks every 200 ms on
                // the UI thread and looks for a visible, newly opened "Isolated data" form.
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (s, e) =>
                    {
                        Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && !before.Contains(x) && x.Text == "Isolated data");
                        if (f == null)
                            return;
                        // The timer is stopped before the dialog is touched, so a later tick
                        // cannot act on the dialog a second time.
                        timer.Stop();
                        // The items that are checked when the dialog opens are recorded as text,
                        // which is the form the assertion below compares.
                        listed.AddRange(f.Controls.OfType<CheckedListBox>().Single().CheckedItems.Cast<object>().Select(i => i.ToString()));
                        f.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().First(b => b.Text == "Delete checked").PerformClick();
                    };
                    timer.Start();
                    ((BarItem)MainProgramTests.Field(form, "mnuHelpFindMissingObjects")).PerformClick();
                }

                // Only the far hole was listed. After "Delete checked" the three near holes
                // remain.
                Assert.Equal(new[] { "SPHole (300000.0, 0.0, 50.0)" }, listed);
                Assert.Equal(3, blast.Holes().Count());
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        /// <summary>
        /// Exposes DistanceVoronoi's setup to a test. It stores the two break distances, then
        /// inserts a fixed 3 x 3 grid of points 4 m by 5 m apart that all share the bearing passed
        /// in. The points are named H0 to H8 in the order they are added.
        /// </summary>
        private class Pattern : DistanceVoronoi
        {
            public Pattern(double backBreak, double sideBreak, double bearing)
            {
                _BackBreak = backBreak;
                _SideBreak = sideBreak;
                var bound = new T3DRectPrism();
                var pts = new List<BHMarkoutPoint>();
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                    {
                        pts.Add(new BHMarkoutPoint(new T3DVector(4 * i, 5 * j, 0), DelPointID.BLASTHOLE, "H" + pts.Count, bearing, null));
                        // Each point widens the bounding box, which must hold every point before
                        // the super triangles are built from it.
                        bound.Include(pts.Last());
                    }
                // The super triangles are set up before any InsertPoint call. The same index
                // variable is passed by ref to every insertion.
                SetupSuperTriangles(bound, 0.0);
                int index = 0;
                foreach (var pt in pts)
                    InsertPoint(pt, ref index);
            }
        }

        // A corner hole's cell reaches the back break past the outline along the holes' bearing
        // (east) and the side break across it: (2 + 0.5) x (2.5 + 0.2).
        [Fact]
        public void AnOutlineHolesRegionEndsTheBreaksPastTheOutline()
        {
            var pattern = new Pattern(0.5, 0.2, Math.PI / 2);
            // A bearing of pi/2 runs east, so the corner cell at the origin spans 2 + 0.5 = 2.5 in
            // X and 2.5 + 0.2 = 2.7 in Y, giving 6.75. Abs accepts the region in either winding.
            Assert.Equal(6.75, Math.Abs(EVGeometricAlgor.Get2DArea(pattern.GetRegion(0))), 6);
        }
    }
}
