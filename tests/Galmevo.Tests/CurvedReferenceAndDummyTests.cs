using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;
using Xunit;

namespace Galmevo.Tests
{
    [Collection("Cloud")]
    public class CurvedReferenceAndDummyTests
    {
        // Tools > General Functions > Curved Reference on a selected bench polygon, reference line
        // and reference point: its workbox lays out two rows along the line, and Create adds them
        // as holes inside the polygon.
        [Fact]
        public void CurvedReferenceWorkboxCreatesRowsOfHolesAlongTheLine()
        {
            var variant = QuateLio.SPFeatures.Variant;
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem;
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            frmCurvedReferenceWorkbox workbox = null;
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                ILayer layer = blast.LayerManager.LayerByID(SPLayerDefs.POLYLINES_LAYER);
                var entities = new BaseEntity[]
                {
                    new PolylineClass(PolylineClassType.Polygon, layer, new[] { new T3DVector(0, 0, 100), new T3DVector(60, 0, 100), new T3DVector(60, 40, 100), new T3DVector(0, 40, 100) }),
                    new PolylineClass(PolylineClassType.Polyline, layer, new[] { new T3DVector(-5, 2, 100), new T3DVector(20, 6, 100), new T3DVector(40, 6, 100), new T3DVector(65, 2, 100) }),
                    new PointClass(new T3DVector(2, -5, 100), layer)
                };
                foreach (var entity in entities)
                    blast.AddEntity(entity, false);
                blast.SelectNone();
                foreach (var entity in entities)
                    entity.Selected = true;

                ((BarItem)MainProgramTests.Field(form, "mnuToolsGeneralCurvedReference")).PerformClick();
                workbox = Application.OpenForms.OfType<frmCurvedReferenceWorkbox>().Single();
                Assert.True(workbox.Visible);
                workbox.Controls.OfType<NumericUpDown>().First().Value = 2;
                workbox.Controls.OfType<Button>().Single(b => b.Text == "Create").PerformClick();

                var holes = blast.Holes().ToList();
                Assert.True(holes.Count > 10);
                Assert.Equal(2, holes.Select(h => h.HoleID[0]).Distinct().Count());
                Assert.All(holes, h => Assert.InRange(h.Coords.X, 0, 60));
                Assert.All(holes, h => Assert.InRange(h.Coords.Y, 0, 40));
            }
            finally
            {
                workbox?.Dispose();
                MainProgramTests.Dispose(form);
                QuateLio.SPFeatures.Variant = variant;
            }
        }

        // Tools > Convert > Holes To Dummy Holes replaces the selected holes by connection points
        // on the blast's connection point layer.
        [Fact]
        public void HolesToDummyHolesPutsConnectionPointsOnTheirLayer()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                blast.UndoManager.BeginTransaction("Add holes");
                var holes = Enumerable.Range(0, 2)
                    .Select(i => (SPHole)blast.AddHole(new T3DVector(4 * i, 0, 100), new T3DVector(4 * i, 0, 90), new HoleDesignData(), Guid.Empty))
                    .ToList();
                blast.UndoManager.CommitTransaction();
                holes.ForEach(h => h.Selected = true);

                ((BarItem)MainProgramTests.Field(form, "mnuToolsConvertHolesToDummyHoles")).PerformClick();

                Assert.Empty(blast.Holes());
                var points = blast.Nodes.OfType<SPConnectionPoint>().ToList();
                Assert.Equal(2, points.Count);
                Assert.All(points, p => Assert.Equal(SPLayerDefs.CONN_POINT_LAYER, p.Layer.ID));
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // A bent reference line with two rows built on its outer side: the reference point lies
        // past the bend, nearer the start of each row, so no row is reversed, and the second row
        // is longer. Each row's holes are laid from where the reference point falls square on
        // that row, so one hole stands at that foot.
        [Fact]
        public void CurvedReferenceRowsStartAtTheReferencePointOnEachRow()
        {
            TestPreferences.Fresh("CurvedReferenceAndDummyTests");
            QuateLio.UnitsMgr.Initialize();
            var blast = new SPBlast();
            BlastContext.Context = blast;
            blast.SPDesignData.HoleDefaults[0].Burden = 4;
            blast.SPDesignData.HoleDefaults[0].Spacing = 3;
            var calculator = new CurvedReferenceCalculator(new CurvedReferenceSettings { NumRows = 2, ReverseDirection = true })
            {
                Polygon = new EVPolyline(true, new List<T3DVector> { new T3DVector(-200, -50, 0), new T3DVector(100, -50, 0), new T3DVector(100, 100, 0), new T3DVector(-200, 100, 0) }),
                ReferenceLine = new EVPolyline(false, new List<T3DVector> { new T3DVector(0, 0, 0), new T3DVector(20, 0, 0), new T3DVector(20, 20, 0), new T3DVector(-100, 20, 0) }),
                ReferencePoint = new T3DVector(25, 10, 0)
            };

            calculator.CalculateHolePositions();

            Assert.Equal(2, calculator.Rows.Count);
            foreach (EVPolyline row in calculator.Rows)
            {
                T3DVector foot = row.FindClosestApproach(calculator.ReferencePoint, out _);
                Assert.Contains(calculator.Holes, h => T3DVector.Distance2D(h._Coords, foot) < 0.01);
            }
        }
    }
}
