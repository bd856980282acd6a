using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Forms;
using Xunit;

namespace Galmevo.Tests
{
    /// <summary>The tool workboxes the main window's tool menu items open.</summary>
    [Collection("Cloud")]
    public class WorkboxWindowsTests
    {
        /// <summary>Runs a job on a new blast of the main window with a Premier licence.</summary>
        private static void WithMainWindow(Action<SPMainForm, SPBlast> job)
        {
            var variant = QuateLio.SPFeatures.Variant;
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem;
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                job(form, (SPBlast)MainProgramTests.Field(form, "_Project"));
            }
            finally
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    f.Dispose();
                MainProgramTests.Dispose(form);
                QuateLio.SPFeatures.Variant = variant;
            }
        }

        private static SPHole Add(SPBlast blast, T3DVector collar, T3DVector toe, double grade)
        {
            return SPHole.AddHole(blast, collar, toe, new HoleDesignData { DrillMethod = DrillingMethodType.DrillToRL, GradeRL = grade }, Guid.NewGuid());
        }

        private static object Field(Form form, string name)
        {
            return form.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
        }

        private static T OpenWorkbox<T>(SPMainForm form, string item) where T : Form
        {
            ((BarItem)MainProgramTests.Field(form, item)).PerformClick();
            // the workbox shows from the window's messages: they are run until it does (for ten seconds at most)
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (!Application.OpenForms.OfType<T>().Any(f => f.Visible) && watch.Elapsed.TotalSeconds < 10)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return Application.OpenForms.OfType<T>().Single(f => f.Visible);
        }

        // Hole measurement: the two selected holes fill From and To; the From point lies at the
        // depth down the From hole, the To point where the To hole passes that elevation, and Add to
        // plan puts that line in the blast. A vertical hole at (0,0) and one from (3,4,100) leaning
        // to (9,4,88): at 6 m down, elevation 94, the leaning hole is at x 6, so 7.21 m apart.
        [Fact]
        public void HoleMeasurementAddsTheLevelLineBetweenTwoHolesToThePlan() => WithMainWindow((form, blast) =>
        {
            blast.UndoManager.BeginTransaction("Add holes");
            var from = Add(blast, new T3DVector(0, 0, 100), new T3DVector(0, 0, 88), 88);
            var to = Add(blast, new T3DVector(3, 4, 100), new T3DVector(9, 4, 88), 88);
            blast.UndoManager.CommitTransaction();
            blast.Holes().ToList().ForEach(h => h.Selected = h == from || h == to);

            var box = OpenWorkbox<frmHoleMeasurementToolWorkbox>(form, "mnuHoleMeasureTool");
            ((SpinEdit)Field(box, "spinAtDepth")).EditValue = 6m;
            ((SimpleButton)Field(box, "btnAddToPlan")).PerformClick();

            var line = blast.Entities().OfType<TaggedLineClass>().Single();
            Assert.Equal(Math.Sqrt(52), T3DVector.Distance3D(line.Coords, line.EndCoords), 3);
            Assert.Equal(94, line.Coords.Z, 3);
        });

        // Flyrock: the calculator's exclusion zone for the charged holes goes into the blast as a
        // polygon reaching the largest horizontal range the window shows for the polygon's safety
        // factor.
        [Fact]
        public void FlyrockCalculatorAddsTheExclusionZoneItShows() => WithMainWindow((form, blast) =>
        {
            ((RMResourceMgr)blast.Resources).AddTestResources();
            ExplResource Product(string name) => blast.Resources.Resources().OfType<ExplResource>().First(r => r.Name == name);
            blast.UndoManager.BeginTransaction("Add hole");
            var hole = Add(blast, new T3DVector(0, 0, 100), new T3DVector(0, 0, 88), 88);
            var loading = new HoleLoading { Diameter = 127, Length = 12 };
            loading.Decks[0].Explosive = Product("Stemming");
            var charge = loading.AddDeck(1, HoleDeckType.Standard);
            charge.Explosive = Product("ANFO");
            charge.Length = 9;
            loading.UpdatePositions();
            hole.Loading = loading;
            blast.UndoManager.CommitTransaction();

            // The disclaimer the tool shows first is answered OK.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.DialogResult = DialogResult.OK);
                timer.Start();
                var box = OpenWorkbox<frmFlyrockCalculator>(form, "mnuFlyrockCalculatorTool");
                timer.Stop();
                ((SpinEdit)Field(box, "spinSafetyPolygon")).EditValue = 2m;
                ((SimpleButton)Field(box, "btnCalculate")).PerformClick();
                ((SimpleButton)Field(box, "btnAddPolygon")).PerformClick();

                var shown = box.Results.First();
                Assert.True(shown.MaxPolygonHorizontalRange > 0);
                var zone = blast.Entities().OfType<PolylineClass>().Single();
                double reach = zone.CoordsList.Max(p => T3DVector.Distance2D(hole.Coords, p));
                Assert.Equal(shown.MaxPolygonHorizontalRange / shown.SafetyFactor * 2, reach, 1);
            }
        });

        // Volume: the workbox shows the volume of the selected holes the blast's volume calculation
        // gives (the middle hole of a 5 m by 4 m pattern from RL 100 to 90 holds 200 m3), and the
        // holes it picks (design, adjusted, actual) go to that calculation.
        [Fact]
        public void VolumeWorkboxShowsTheSelectedHolesVolumeAndSetsItsMode() => WithMainWindow((form, blast) =>
        {
            blast.UndoManager.BeginTransaction("Add holes");
            var holes = new List<SPHole>();
            for (int row = 0; row < 3; row++)
                for (int i = 0; i < 3; i++)
                    holes.Add(Add(blast, new T3DVector(5 * i + 2.5 * (row % 2), 4 * row, 100), new T3DVector(5 * i + 2.5 * (row % 2), 4 * row, 90), 90));
            blast.UndoManager.CommitTransaction();
            blast.RefreshViews(false); // as the tools that add holes do: the volumes follow the blast's refresh
            blast.Holes().ToList().ForEach(h => h.Selected = h == holes[4]);

            var box = OpenWorkbox<frmVolumeWizard>(form, "mnuVolumeTool");
            Assert.StartsWith("200 ", ((Control)Field(box, "labelSelectedVolume")).Text);

            ((ComboBoxEdit)Field(box, "cbMode")).SelectedIndex = 2;
            Assert.Equal(SPVolumeInstance.VolumeMode.Actual, blast.VolumeCalc.DesignMode);
        });
    }
}
