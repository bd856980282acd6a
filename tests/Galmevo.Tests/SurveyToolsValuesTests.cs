using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Forms;
using Xunit;

namespace Galmevo.Tests
{
    /// <summary>
    /// The survey, surface and hole tools of the main window: the values entered reach the blast.
    /// </summary>
    [Collection("Cloud")]
    public class SurveyToolsValuesTests : IDisposable
    {
        private readonly QuateLio.SPFeatures.SPVariant _Variant = QuateLio.SPFeatures.Variant;

        public SurveyToolsValuesTests()
        {
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem;
        }

        public void Dispose()
        {
            QuateLio.SPFeatures.Variant = _Variant;
        }

        private static void WithMainWindow(Action<SPMainForm, SPBlast> act)
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                act(form, (SPBlast)MainProgramTests.Field(form, "_Project"));
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        private static void Click(SPMainForm form, string item) => ((BarItem)MainProgramTests.Field(form, item)).PerformClick();

        /// <summary>Clicks the item and answers the modal window of type T it opens.</summary>
        private static void ClickAnswering<T>(SPMainForm form, string item, Action<T> answer) where T : Form
        {
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    if (Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible) is T dlg)
                    {
                        timer.Stop();
                        answer(dlg);
                        dlg.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                Click(form, item);
            }
        }

        private static T Get<T>(object o, string name) =>
            (T)o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);

        // Create Points At Toe: dipped toes of all holes (none selected) go as points onto the
        // dipped toe layer, made when the blast has none.
        [Fact]
        public void PointsAtDippedToeOfAllHolesGoOntoTheirLayer() => WithMainWindow((form, blast) =>
        {
            blast.UndoManager.BeginTransaction("Add holes");
            var hole = blast.AddHole(new T3DVector(5, 5, 50), new T3DVector(5, 5, 38), new HoleDesignData(), Guid.NewGuid());
            blast.UndoManager.CommitTransaction();
            blast.SelectNone();

            ClickAnswering<frmSelectToePointType>(form, "mnuToolsHolesCreatePointsAtToe", dlg =>
            {
                Get<ComboBox>(dlg, "cbxType").SelectedIndex = 1;
                Get<CheckBox>(dlg, "checkUseAll").Checked = true;
            });

            PointClass point = Assert.Single(blast.Entities().OfType<PointClass>());
            Assert.Equal(0, T3DVector.Distance3D(hole.ToePt, point.Coords), 6);
            Assert.Equal(1002, point.Layer.ID);
        });

        // Lock Holes locks the holes layer and swaps to Unlock Holes, which unlocks it again.
        [Fact]
        public void LockHolesAndUnlockHolesToggleTheHolesLayer() => WithMainWindow((form, blast) =>
        {
            ILayer holes = blast.LayerManager.LayerByID(SPLayerDefs.COLLAR_LAYER);
            Assert.False(holes.Locked);

            Click(form, "mnuLockHolesTool");
            Assert.True(holes.Locked);
            Assert.Equal(BarItemVisibility.Always, ((BarItem)MainProgramTests.Field(form, "mnuUnlockHoles")).Visibility);
            Assert.Equal(BarItemVisibility.Never, ((BarItem)MainProgramTests.Field(form, "mnuLockHolesTool")).Visibility);

            Click(form, "mnuUnlockHoles");
            Assert.False(holes.Locked);
        });

        // Clip Polyline Inside Polygon: the piece of a line rising from RL 45 at X 15 to RL 55 at
        // X 40 inside a polygon from X 20 to 30 runs from side to side at the line's heights there
        // (RL 47 and 51).
        [Fact]
        public void ClippedPolylineKeepsItsHeight() => WithMainWindow((form, blast) =>
        {
            ILayer survey = blast.LayerManager.LayerByID(SPLayerDefs.SURVEY_LAYER);
            var polygon = new PolylineClass(PolylineClassType.Polygon, survey);
            polygon.CoordsList.AddRange(new[] { new T3DVector(20, 0, 50), new T3DVector(30, 0, 50), new T3DVector(30, 20, 50), new T3DVector(20, 20, 50) });
            var line = new PolylineClass(PolylineClassType.Polyline, survey);
            line.CoordsList.AddRange(new[] { new T3DVector(15, 10, 45), new T3DVector(40, 10, 55) });
            blast.AddEntity(polygon, false);
            blast.AddEntity(line, false);
            blast.SelectNone();
            polygon.Selected = line.Selected = true;

            Click(form, "mnuToolsSurveyClipPolylineInsidePolygon");

            PolylineClass piece = Assert.Single(blast.Entities().OfType<PolylineClass>().Where(p => p != line && p.PolylineType == PolylineClassType.Polyline));
            var ends = piece.CoordsList.OrderBy(p => p.X).ToList();
            Assert.Equal(2, ends.Count);
            Assert.Equal(20, ends[0].X, 3);
            Assert.Equal(47, ends[0].Z, 3);
            Assert.Equal(30, ends[1].X, 3);
            Assert.Equal(51, ends[1].Z, 3);
        });
    }
}
