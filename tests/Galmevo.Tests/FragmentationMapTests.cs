using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Fragmentation;
using Xunit;

namespace Galmevo.Tests
{
    [Collection("Cloud")]
    public class FragmentationMapTests
    {
        private static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        private static IEnumerable<Control> AllControls(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x)));

        // Calculations > Fragmentation Map on four 10 m holes of 89 mm in the blast's 4 x 4 m pattern,
        // 3 m of stemming over 7 m of ANFO (RWS 100), with a granite (2.7 t/m3, E 45 GPa, joints 0.4 m,
        // blocks 1.5 m) picked for their material type in the grid. Kuz-Ram: Q = pi/4 x 0.089^2 x 800
        // x 7 = 34.84 kg, K = Q / 160 m3 = 0.2177 kg/m3, A = 0.06 x (35 + 40 + 17.5 + 45/3) = 6.45,
        // A K^-0.8 Q^(1/6) (115/100)^(19/30) = 43.12 cm; n = (2.2 - 14 x 4/89) x (1 - 0.67/4) x 1.1^0.1
        // x 0.7 = 0.924, and the median is ln2^(1/n) / Gamma(1 + 1/n) = 0.648 of it: X50 = 27.95 cm.
        // Mapping settings, Size passing at 300 mm: the Swebrec curve (X50 279.5 mm, b 2.614, Xmax 1990 mm)
        // has 1 / (1 + (ln(1990/300) / ln(1990/279.5))^2.614) = 52.4 % finer than 300 mm in each hole.
        [Fact]
        public void CalculateGivesEachHoleTheKuzRamX50OfTheRockPickedForItsMaterialType()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            var boxes = new List<string>();
            List<string> shown = null;
            List<double> mapped = null;
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                ((RMResourceMgr)blast.Resources).AddTestResources();
                ExplResource Product(string name) => blast.Resources.Resources().OfType<ExplResource>().First(r => r.Name == name);
                Product("ANFO").EffEnergy = BaseResource.ANFO_MJperKG;
                blast.UndoManager.BeginTransaction("Add holes");
                for (int i = 0; i < 4; i++)
                {
                    var hole = (SPHole)blast.AddHole(new T3DVector(4 * (i % 2), -4 * (i / 2), 100), new T3DVector(4 * (i % 2), -4 * (i / 2), 90), new HoleDesignData(), Guid.NewGuid());
                    var loading = new HoleLoading { Diameter = 89, Length = 10 };
                    loading.Decks[0].Explosive = Product("Stemming");
                    loading.Decks[0].LengthSetter = 3;
                    var anfo = loading.AddDeck(1, HoleDeckType.Standard);
                    anfo.Explosive = Product("ANFO");
                    anfo.LengthSetter = 7;
                    loading.UpdatePositions();
                    hole.Loading = loading;
                }
                blast.UndoManager.CommitTransaction();
                var granite = new RMRockClass { Name = "Granite", RockDensity = 2.7, YoungsModulus = 45, InSituBlockSize = 1.5, JointSpacing = 0.4 };
                ((RMRockClassMgr)MainProgramTests.Field(form, "_RockClassMgr")).Rocks.Add(granite);

                var seen = Application.OpenForms.Cast<Form>().ToList();
                var ticks = new Dictionary<Form, int>();
                int tick = 0, pickedAt = -1;
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (s, e) =>
                    {
                        tick++;
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !seen.Contains(f) && MainProgramTests.AnswerDue(ticks, f)).ToList())
                        {
                            if (!(f is frmFragmentationMap))
                            {
                                if (ticks[f] == 0) boxes.Add(string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)));
                                f.Close();
                                continue;
                            }
                            if (shown == null)
                                f.BeginInvoke(new Action(() =>
                                {
                                    Application.DoEvents(); // the window's Shown first, as a user picks once it is up
                                    var view = (GridView)Field(f, "gridView1");
                                    view.SetRowCellValue(0, "RockId", granite.GlobalId);
                                    shown = Enumerable.Range(0, 2).Select(r => view.GetRowCellDisplayText(r, view.Columns["RockId"])).ToList();
                                    pickedAt = tick;
                                }));
                        }
                        // The picked rock reaches the map through the notification thread, which waits meanwhile
                        // for the main window to handle earlier notifications (and this timer may tick inside
                        // one of them), so the window is calculated on a later tick once the rock is there, not
                        // in a wait here; after 30 s it is calculated anyway, so that the test ends.
                        var map = Application.OpenForms.OfType<frmFragmentationMap>().FirstOrDefault(f => f.Visible);
                        if (map != null && pickedAt >= 0 && mapped == null
                            && (blast.FragmentationModelling.MaterialTypeMgr.Map[0].Rock.Name == "Granite" || tick - pickedAt > 150))
                        {
                            pickedAt = int.MaxValue;
                            map.BeginInvoke(new Action(() =>
                            {
                                ((SimpleButton)Field(map, "btnCalculate")).PerformClick();
                                // Mapping settings: Size passing at 300 mm, applied, maps each hole's percentage finer than 300 mm.
                                AllControls(map).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Text == "Mapping settings").PerformClick();
                                ((CheckEdit)Field(map, "radSizePassingMode")).Checked = true;
                                ((SpinEdit)Field(map, "spinSizePassing")).EditValue = 300m;
                                ((SimpleButton)Field(map, "btnMappingSettingsApply")).PerformClick();
                                mapped = ((List<frmFragmentationMap.MapResult>)Field(map, "mapResults")).Select(m => m.Value).ToList();
                                map.Close();
                            }));
                        }
                    };
                    timer.Start();
                    ((BarItem)MainProgramTests.Field(form, "mnuCalculationsFragmentationMap")).PerformClick();
                }

                Assert.Empty(boxes);
                // The picked rock shows its name; the base case's own rock, not in the library, shows no text (not its id).
                Assert.Equal(new[] { "Granite", "" }, shown);
                var results = blast.FragmentationModelling.Results.Results;
                Assert.Equal(4, results.Count);
                Assert.All(results, r => Assert.Equal(27.95, r.SwebrecX50, 2));
                Assert.All(mapped, v => Assert.Equal(52.4, v, 0));
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // A copy of a blast's fragmentation keeps the map colours picked in the mapping settings
        // (green for the finest, black for the coarsest), not the default blue and red.
        [Fact]
        public void CopiedFragmentationKeepsTheMapColoursPicked()
        {
            var modelling = new FragmentationModelling();
            modelling.Results.MappingFinestColor = System.Drawing.Color.Green.ToArgb();
            modelling.Results.MappingCoarsestColor = System.Drawing.Color.Black.ToArgb();

            var copy = (FragmentationModelling)modelling.Clone();

            Assert.Equal(System.Drawing.Color.Green.ToArgb(), copy.Results.MappingFinestColor);
            Assert.Equal(System.Drawing.Color.Black.ToArgb(), copy.Results.MappingCoarsestColor);
        }
    }
}
