/*
 * Checks the Mark Out tool on the main window. A 3 x 3 grid of holes is added and the tool is
 * picked from its menu. A left click is then simulated on the centre hole, and the workbox's
 * labels are read by reflection. The constructor switches the static feature variant to premium
 * and Dispose restores it; xUnit calls Dispose after each test, so later tests see the variant
 * they started with.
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
    [Collection("Cloud")]
    public class MarkoutWorkboxTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the variant from
        /// before the switch, for Dispose to put back.
        /// </summary>
        private readonly QuateLio.SPFeatures.SPVariant _Variant = QuateLio.SPFeatures.Variant;

        // The Mark Out tool is registered in the premium variant.
        public MarkoutWorkboxTests()
        {
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem;
        }

        public void Dispose()
        {
            QuateLio.SPFeatures.Variant = _Variant;
        }

        // Mark Out: a click on the middle hole of a 3 x 3 pattern, 4 m apart along the holes'
        // bearing (east) and 5 m across it, shows burdens of 4 m each way and spacings of 5 m each
        // side, its nearest hole 4 m off.
        [Fact]
        public void MarkOutToolShowsThePickedHolesBurdenAndSpacing()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                blast.UndoManager.BeginTransaction("Add holes");
                // Holes sit at X 0, 4, 8 and Y 0, 5, 10, each 12 deep, so the centre hole at 4, 5
                // has neighbours 4 m off along X and 5 m off along Y.
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                        blast.AddHole(new T3DVector(4 * i, 5 * j, 50), new T3DVector(4 * i, 5 * j, 38), new HoleDesignData(), Guid.NewGuid());
                blast.UndoManager.CommitTransaction();
                // Views are refreshed, the selection cleared and the view zoomed to all, so
                // WorldToScreen maps the centre hole inside the control; DoEvents lets pending
                // messages run before the click.
                blast.RefreshViews();
                blast.SelectNone();
                var view = (EVOpenGLControl)MainProgramTests.Field(form, "glControl1");
                view.ZoomAll();
                Application.DoEvents();

                ((BarItem)MainProgramTests.Field(form, "mnuMarkOutTool")).PerformClick();
                // The screen position of the centre hole's collar.
                Point p = view.WorldToScreen(new T3DVector(4, 5, 50));
                // No real input is sent, so the protected mouse handlers are invoked directly, in
                // the order a real click raises them.
                foreach (string handler in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                    typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });

                // Single fails if the tool opened no workbox or more than one.
                Form workbox = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "frmMarkoutToolWorkbox");
                Func<string, string> text = name => ((Control)workbox.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(workbox)).Text;
                Assert.Equal("4.00 m", text("labelForeBurden"));
                Assert.Equal("4.00 m", text("labelBackBurden"));
                Assert.Equal("5.00 m", text("labelLeftSpacing"));
                Assert.Equal("5.00 m", text("labelRightSpacing"));
                // Only the end of the nearest-hole text is checked, as it may carry a prefix.
                Assert.EndsWith("4.00 m", text("labelNearestHole"));
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }
    }
}
