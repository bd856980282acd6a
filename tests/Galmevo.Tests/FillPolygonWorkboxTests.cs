using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galmevo.EVLibrary;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Forms;
using Xunit;

namespace Galmevo.Tests
{
    [Collection("Cloud")]
    public class FillPolygonWorkboxTests
    {
        // Fill Polygon Wizard on a selected 20 x 12 m rectangle, burden 4, spacing 5, bearing 90
        // (rows run east), square, no offset. Rule: rows one burden apart from the polygon's
        // lowest extent across the rows, holes one spacing apart from its lowest extent along
        // them, kept where inside the polygon (edges count as inside): rows y = 0, 4, 8, 12 and
        // holes x = 0, 5, 10, 15, 20, that is 4 x 5 = 20 holes, added by Create.
        [Fact]
        public void FillPolygonWizardFillsARectangleWithAPatternOfHoles()
        {
            var variant = QuateLio.SPFeatures.Variant;
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem;
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            frmFillPolygonWorkbox workbox = null;
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                var polygon = new PolylineClass(PolylineClassType.Polygon, blast.LayerManager.LayerByID(SPLayerDefs.POLYLINES_LAYER),
                    new[] { new T3DVector(0, 0, 100), new T3DVector(20, 0, 100), new T3DVector(20, 12, 100), new T3DVector(0, 12, 100) });
                blast.AddEntity(polygon, false);
                blast.SelectNone();
                polygon.Selected = true;

                ((BarItem)MainProgramTests.Field(form, "mnuFillPolygonWizard")).PerformClick();
                workbox = Application.OpenForms.OfType<frmFillPolygonWorkbox>().Single();
                var numbers = workbox.Controls.OfType<NumericUpDown>().ToList();
                numbers[0].Value = 4;   // burden
                numbers[1].Value = 5;   // spacing
                numbers[2].Value = 90;  // pattern bearing
                numbers[3].Value = 0;   // offset from boundary
                workbox.Controls.OfType<CheckBox>().Single().Checked = false;
                Assert.Contains("20", workbox.Controls.OfType<Label>().Last().Text);
                workbox.Controls.OfType<Button>().Single(b => b.Text == "Create").PerformClick();

                var expected = from y in new[] { 0, 4, 8, 12 } from x in new[] { 0, 5, 10, 15, 20 } select (x, y);
                var holes = blast.Holes().Select(h => ((int)System.Math.Round(h.Coords.X), (int)System.Math.Round(h.Coords.Y))).OrderBy(p => p.Item2).ThenBy(p => p.Item1);
                Assert.Equal(expected, holes);
            }
            finally
            {
                workbox?.Dispose();
                MainProgramTests.Dispose(form);
                QuateLio.SPFeatures.Variant = variant;
            }
        }
    }
}
