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
    [Collection("Cloud")]
    public class PlanViewToolsTests : IDisposable
    {
        private readonly QuateLio.SPFeatures.SPVariant _Variant = QuateLio.SPFeatures.Variant;

        // The premium variant registers every design tool of the main window.
        public PlanViewToolsTests()
        {
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem;
        }

        public void Dispose()
        {
            QuateLio.SPFeatures.Variant = _Variant;
        }

        // The main window with a new blast of six holes 5 m apart, its plan view zoomed to them.
        private static SPMainForm ShowWithHoles(out SPBlast blast, out EVOpenGLControl view)
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            blast = (SPBlast)MainProgramTests.Field(form, "_Project");
            blast.UndoManager.BeginTransaction("Add holes");
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 2; j++)
                    blast.AddHole(new T3DVector(5 * i, 5 * j, 50), new T3DVector(5 * i, 5 * j, 38), new HoleDesignData(), Guid.NewGuid());
            blast.UndoManager.CommitTransaction();
            blast.RefreshViews();
            view = (EVOpenGLControl)MainProgramTests.Field(form, "glControl1");
            view.ZoomAll();
            Application.DoEvents();
            return form;
        }

        // A left click on the view as the mouse gives it: down, up, click.
        private static void ClickAt(EVOpenGLControl view, Point p)
        {
            foreach (string handler in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
        }

        // Select tool: a click on a hole in the plan view selects that hole alone.
        [Fact]
        public void SelectToolClickOnAHoleSelectsIt()
        {
            SPMainForm form = ShowWithHoles(out SPBlast blast, out EVOpenGLControl view);
            try
            {
                ((BarItem)MainProgramTests.Field(form, "mnuEVSelectTool")).PerformClick();
                blast.SelectNone();
                ClickAt(view, view.WorldToScreen(new T3DVector(5, 5, 50)));
                BaseHole hole = Assert.Single(blast.Holes().Where(h => h.Selected));
                Assert.Equal(5, hole.Coords.X, 3);
                Assert.Equal(5, hole.Coords.Y, 3);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Hole Measure: with two selected holes where the To hole does not reach the From point's
        // elevation, the workbox opens and tells why instead of failing.
        [Fact]
        public void HoleMeasureToolTellsWhenTheToHoleMissesTheElevation()
        {
            SPMainForm form = ShowWithHoles(out SPBlast blast, out EVOpenGLControl view);
            try
            {
                blast.UndoManager.BeginTransaction("Add hole");
                blast.AddHole(new T3DVector(20, 0, 100), new T3DVector(20, 0, 88), new HoleDesignData(), Guid.NewGuid());
                blast.UndoManager.CommitTransaction();
                blast.SelectNone();
                foreach (BaseHole hole in blast.Holes().Where(h => h.Coords.X == 20 || (h.Coords.X == 0 && h.Coords.Y == 0)))
                    hole.Selected = true;
                ((BarItem)MainProgramTests.Field(form, "mnuHoleMeasureTool")).PerformClick();
                Form workbox = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "frmHoleMeasurementToolWorkbox");
                var status = (Control)workbox.GetType().GetField("labelStatus", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(workbox);
                Assert.StartsWith("Hole invalid elevation", status.Text);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Profile: with a face 4 m east of the last column at its crest and 6 m at its toe 12 m
        // down, the workbox opens and the grid gives a picked hole's burden to the face.
        [Fact]
        public void ProfileToolGivesAPickedHolesBurdenToTheFace()
        {
            SPMainForm form = ShowWithHoles(out SPBlast blast, out EVOpenGLControl view);
            try
            {
                var face = new List<T3DVector>();
                for (int y = -10; y <= 15; y += 5)
                    face.AddRange(new[] { new T3DVector(14, y, 50), new T3DVector(16, y, 38) });
                ((SPSurfaceMgr)blast.SurfaceMgr).RegisterSurface(SPSurfaceType.BlastFace, new SPSurfaceClass { Delaunay = new EVDelaunay(face, true) }, null);
                ((BarItem)MainProgramTests.Field(form, "mnuProfileTool")).PerformClick();
                blast.SelectNone();
                ClickAt(view, view.WorldToScreen(new T3DVector(10, 0, 50)));
                Application.DoEvents();
                Form workbox = Application.OpenForms.OfType<frmProfileToolWorkbox>().Single();
                var grid = (DevExpress.XtraGrid.GridControl)workbox.GetType().GetField("gridControl1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(workbox);
                BurdenValRec at6m = ((List<BurdenValRec>)grid.DataSource).Single(r => Math.Abs(r.Dist - 6) < 1e-6);
                Assert.Equal(5, at6m.Burden, 6);
            }
            finally
            {
                foreach (Form f in Application.OpenForms.OfType<frmProfileToolWorkbox>().ToList())
                    f.Dispose();
                MainProgramTests.Dispose(form);
            }
        }
    }
}
