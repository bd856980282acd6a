using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cosmos.Products.Contracts.Get;
using Cosmos.Products.Contracts.Get.Variants;
using DevExpress.XtraBars;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Forms;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Cosmos.XApi;
using Galmevo.SPCommon.Forms;
using Xunit;

namespace Galmevo.Tests
{
    // Ties that start at an in-hole detonator, as the main window's loading commands leave them.
    [Collection("Cloud")]
    public class TieLoadingTests
    {
        /// <summary>When a new visible window of type F appears (also inside a modal loop), runs answer on it once.</summary>
        private static void OnWindow<F>(Action<F> answer) where F : Form
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                F f = Application.OpenForms.OfType<F>().FirstOrDefault(x => x.Visible && !before.Contains(x));
                if (f == null)
                    return;
                timer.Dispose();
                answer(f);
            };
            timer.Start();
        }

        private static IEnumerable<Control> Descendants(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));

        private static void Ok(Form f) => Descendants(f).OfType<Button>().First(b => b.DialogResult == DialogResult.OK).PerformClick();

        // Edit Loading on all holes gives the holes after the first a copy of the edited loading;
        // a tie from such a hole then starts at the detonator now in its loading, not the one it replaced.
        [Fact]
        public void EditLoadingPointsTiesAtTheHolesNewDetonators()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                var det = new ISResource { Name = "Det", PackName = "9m", Source = "AUS", DelayNum = "17/500", Nom1 = 17, Mean1 = 17, Nom2 = 500, Mean2 = 500,
                    TieType = ISResource.TTGOLDDET, UnitLength = 9, CosmosID = Guid.NewGuid(), CosmosVariantID = Guid.NewGuid() };
                blast.Resources.AddResource(det);
                blast.Resources.SelectAt(det.GetGRID(), 1);
                RMISSelector inhole = blast.Resources.GetSelector(1);
                blast.UndoManager.BeginTransaction("Add holes");
                SPHole[] holes = Enumerable.Range(0, 3).Select(i => (SPHole)blast.AddHole(new T3DVector(5 * i, 0, 100), new T3DVector(5 * i, 0, 90), new HoleDesignData(), Guid.Empty)).ToArray();
                foreach (SPHole hole in holes)
                    hole.Loading.AddInitPt(new InitiationPoint { Selector = inhole, Depth = 9 }, 0);
                blast.UndoManager.CommitTransaction();
                blast.UndoManager.BeginTransaction("Tie");
                SPTie tie = SPTie.AddTie(holes[1], holes[2], inhole, SPTie.BendType.None);
                blast.UndoManager.CommitTransaction();

                OnWindow<frmAllOrSelectedDlg>(f =>
                {
                    OnWindow<frmEditExplLoadingDlg>(Ok);
                    Descendants(f).OfType<RadioButton>().First(r => r.Text.StartsWith("All")).Checked = true;
                    Ok(f);
                });
                ((BarItem)MainProgramTests.Field(form, "mnuToolsHolesEditLoading")).PerformClick();

                InitiationPoint now = Assert.Single(holes[1].Loading.InitPoints);
                Assert.Same(now, tie.InitiationPt);
                Assert.Same(tie, now.DLineExt);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // The palette of a new blast holds no product; after a site's products are loaded (as Set Site
        // and Resources maps them) its product list offers them, and the one picked is put on the
        // palette and pressed, so ties can be drawn with it.
        [Fact]
        public void PaletteOffersTheSitesProductsAndPressesThePickedOne()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                ((BarItem)MainProgramTests.Field(form, "mnuToolsTiesShowPalette")).PerformClick();
                var palette = (ucISPalette)MainProgramTests.Field(form, "ucISPalette1");
                var connector = new SurfaceConnector { Id = Guid.NewGuid(), Name = "Surface 42", Abbreviation = "S42",
                    Variants = new[] { new SurfaceConnectorVariant { Id = Guid.NewGuid(), Length = 6, Delay = 42, DisplayName = "6m" } } };
                int updated = 0;
                CosmosProductMgr.UpdateProduct(blast.Resources, connector, new List<string>(), ref updated, "North Pit", Guid.NewGuid());
                Assert.Null(palette.CurrentSelector);

                var list = (ComboBox)typeof(ucISPalette).GetField("cboAdd", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(palette);
                typeof(ComboBox).GetMethod("OnDropDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty });
                list.SelectedItem = Assert.Single(list.Items.Cast<PickListItem>());
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty });

                Assert.Equal("Surface 42", palette.CurrentSelector.GetPickName());
                Assert.Same(blast.Resources.Selectors[0], palette.CurrentSelector);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Tying again from a hole whose only detonator already starts the tie to the next hole,
        // with the same product: the tie is drawn again and still starts at that detonator.
        [Fact]
        public void RetyingWithTheSameDetonatorKeepsItsInitiationPoint()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                var det = new ISResource { Name = "Det", PackName = "9m", Source = "AUS", DelayNum = "17/500", Nom1 = 17, Mean1 = 17, Nom2 = 500, Mean2 = 500,
                    TieType = ISResource.TTGOLDDET, UnitLength = 9, CosmosID = Guid.NewGuid(), CosmosVariantID = Guid.NewGuid() };
                blast.Resources.AddResource(det);
                blast.Resources.SelectAt(det.GetGRID(), 1);
                RMISSelector inhole = blast.Resources.GetSelector(1);
                blast.UndoManager.BeginTransaction("Add holes");
                SPHole[] holes = Enumerable.Range(0, 2).Select(i => (SPHole)blast.AddHole(new T3DVector(5 * i, 0, 100), new T3DVector(5 * i, 0, 90), new HoleDesignData(), Guid.Empty)).ToArray();
                holes[0].Loading.AddInitPt(new InitiationPoint { Selector = inhole, Depth = 9 }, 0);
                blast.UndoManager.CommitTransaction();
                blast.UndoManager.BeginTransaction("Tie");
                SPTie.AddTie(holes[0], holes[1], inhole, SPTie.BendType.None);
                SPTie again = SPTie.AddTie(holes[0], holes[1], inhole, SPTie.BendType.Clockwise);
                blast.UndoManager.CommitTransaction();

                InitiationPoint point = Assert.Single(holes[0].Loading.InitPoints);
                Assert.Same(again, SPTie.GetTie(holes[0], holes[1]));
                Assert.Same(point, again.InitiationPt);
                Assert.Same(again, point.DLineExt);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // The main window's tie legend drawn while no blast context is set shows its warning
        // and does not throw.
        [Fact]
        public void TieLegendDrawnWithNoBlastContextDoesNotThrow()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            IBlastContext context = BlastContext.Context;
            try
            {
                var view = (EVOpenGLControl)MainProgramTests.Field(form, "glControl1");
                BlastContext.Context = null;
                SPTieLegend.DrawTieLegend(null, view);
            }
            finally
            {
                BlastContext.Context = context;
                MainProgramTests.Dispose(form);
            }
        }
    }
}
