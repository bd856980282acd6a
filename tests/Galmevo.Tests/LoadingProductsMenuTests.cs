/*
 * Tests the main window's product items on a new blast: each test shows the window, builds what it
 * needs, then disposes the window in its finally block. A window that a click or call opens is
 * answered through OnWindow. OnWindow arms a 200 ms timer before the opening call, so that the
 * ticks handled by the window's own message loop can find the window and fill in its controls. The
 * answer then sets DialogResult, which closes the window. Non-public controls are reached by
 * reflection through Field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Xunit;

namespace Galmevo.Tests
{
    // The main window's product items: Swap Products, Resource Availability and View > Language.
    [Collection("Cloud")]
    public class LoadingProductsMenuTests
    {
        /// <summary>
        /// Looks up the field on the object's runtime type, and GetField returns null when the name
        /// is not there, so a misspelt control name throws on GetValue rather than returning null.
        /// </summary>
        private static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        /// <summary>Hands the first new visible window named name to answer once it says it is ready (true).</summary>
        private static void OnWindow(string name, Func<Form, bool> answer)
        {
            // The windows already open, the main window among them, are left out of the search, so
            // only a window opened after this call can be answered.
            var before = Application.OpenForms.Cast<Form>().ToList();
            // The timer is disposed only by the tick on which the answer returns true; until then
            // it keeps polling every 200 ms.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Windows are matched by their simple type name, and when several match, the first
                // in Application.OpenForms order is taken.
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && !before.Contains(x) && x.GetType().Name == name);
                // An answer that returns false, for example because the window's contents are not
                // filled yet, leaves the timer running for another try.
                if (f != null && answer(f))
                    timer.Dispose();
            };
            timer.Start();
        }

        // Swap Products (any explosive) of Centra Gold 1.2 for ANFO reloads both holes with ANFO
        // (the type entry left for any explosive was not selected, so no explosive was listed).
        [Fact]
        public void SwapProductsTurnsTheExplosiveOfEveryHoleIntoTheOther()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                ((RMResourceMgr)blast.Resources).AddTestResources();
                ExplResource Product(string name) => blast.Resources.Resources().OfType<ExplResource>().First(r => r.Name == name);
                blast.UndoManager.BeginTransaction("Add holes");
                // Two holes 4 m apart at x = 0 and x = 4, each 10 m deep from z 100 to z 90, are
                // added in a single undo transaction.
                var holes = Enumerable.Range(0, 2).Select(i => (SPHole)blast.AddHole(new T3DVector(4 * i, 0, 100), new T3DVector(4 * i, 0, 90), new HoleDesignData(), Guid.NewGuid())).ToList();
                foreach (var hole in holes)
                {
                    var loading = new HoleLoading { Diameter = 127, Length = 10 };
                    // The single deck takes the whole 10 m, so Centra Gold 1.2 is the only
                    // explosive in each hole before the swap.
                    loading.Decks[0].Explosive = Product("Centra Gold 1.2");
                    loading.UpdatePositions();
                    hole.Loading = loading;
                }
                blast.UndoManager.CommitTransaction();

                OnWindow("frmSwapProducts", f =>
                {
                    // Returns the index of the first combo item whose text starts with the name,
                    // or -1 when no item does; the prefix match also accepts item text that
                    // carries more after the name.
                    int Index(string field, string name) => ((ComboBoxEdit)Field(f, field)).Properties.Items.Cast<object>().ToList().FindIndex(x => x.ToString().StartsWith(name));
                    int from = Index("cbxFromResource", "Centra Gold 1.2"), to = Index("cbxToResource", "ANFO");
                    // When either product is not listed, Cancel closes the window, so the test
                    // ends on the assertion instead of waiting.
                    if (from < 0 || to < 0)
                        f.DialogResult = DialogResult.Cancel;
                    else
                    {
                        ((ComboBoxEdit)Field(f, "cbxFromResource")).SelectedIndex = from;
                        ((ComboBoxEdit)Field(f, "cbxToResource")).SelectedIndex = to;
                        f.DialogResult = DialogResult.OK;
                    }
                    // Both branches return true, so the window is answered once and the timer
                    // stops.
                    return true;
                });
                ((BarItem)MainProgramTests.Field(form, "mnuSwapProducts")).PerformClick();

                Assert.All(holes, h => Assert.Equal("ANFO", h.Loading.Decks[0].Explosive.Name));
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Edit > Resource Availability lists explosives and stemming besides initiation and
        // boosters (initiation was asked for three times instead).
        [Fact]
        public void ResourceAvailabilityListsExplosivesAndStemming()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var roots = new List<string>();
                OnWindow("frmProductAvailableDlg", f =>
                {
                    var tree = (TreeList)Field(f, "treeList1");
                    // A window without root nodes yet is left open and checked again on the next
                    // tick.
                    if (tree.Nodes.Count == 0)
                        return false;
                    // Reads the text in column 0 of each root node, in the tree's order.
                    roots.AddRange(tree.Nodes.Cast<TreeListNode>().Select(n => (string)n.GetValue(0)));
                    f.DialogResult = DialogResult.Cancel;
                    return true;
                });
                ((BarItem)MainProgramTests.Field(form, "mnuEditResourceAvailability")).PerformClick();

                // The four roots must appear in exactly this order.
                Assert.Equal(new[] { "Initiation", "Explosives", "Boosters", "Stemming" }, roots);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // View > Language: after Spanish, English can be chosen back (the items were in no group,
        // so a click on the still checked English unchecked it).
        [Fact]
        public void EnglishIsChosenBackAfterSpanish()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                ((BarItem)MainProgramTests.Field(form, "mnuLanguageSpanish")).PerformClick();
                ((BarItem)MainProgramTests.Field(form, "mnuLanguageEnglish")).PerformClick();

                // English is expected to be chosen even though Spanish was clicked last before it.
                Assert.Equal("en", QuateLio.LocalizationMgr.CurrentCultureName);
                Assert.False(((BarCheckItem)MainProgramTests.Field(form, "mnuLanguageSpanish")).Checked);
            }
            finally
            {
                // The culture is reset even when an assertion fails, so later tests in the
                // collection still run in English.
                QuateLio.LocalizationMgr.CurrentCultureName = "en";
                MainProgramTests.Dispose(form);
            }
        }

        // Swap products in holes, explosives: both lists offer the blast's explosives, so Centra
        // Gold 1.2 for ANFO passes OK (the lists were never put into the combos, which stayed empty).
        [Fact]
        public void SwapProductsInHoleListsTheExplosivesAndTakesAPick()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                ((RMResourceMgr)blast.Resources).AddTestResources();
                OnWindow("frmSwapProductsInHole", f =>
                {
                    ((ComboBoxEdit)Field(f, "cbxType")).SelectedIndex = 0;
                    int Index(string field, string name) => ((ComboBoxEdit)Field(f, field)).Properties.Items.Cast<object>().ToList().FindIndex(x => x.ToString().StartsWith(name));
                    int from = Index("cbxFromResource", "Centra Gold 1.2"), to = Index("cbxToResource", "ANFO");
                    if (from < 0 || to < 0)
                        f.DialogResult = DialogResult.Cancel;
                    else
                    {
                        ((ComboBoxEdit)Field(f, "cbxFromResource")).SelectedIndex = from;
                        ((ComboBoxEdit)Field(f, "cbxToResource")).SelectedIndex = to;
                        f.DialogResult = DialogResult.OK;
                    }
                    return true;
                });

                // The window is opened here by a direct call, not a menu click, and the call is
                // expected to return true once the answer has pressed OK.
                Assert.True(Galmevo.RMLibrary.Forms.frmSwapProductsInHole.Execute(form, blast));
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }
    }
}
