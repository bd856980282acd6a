using System;
using System.Collections.Generic;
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
    // Main-menu items that failed in a sweep of every item on a new blast with holes.
    [Collection("Cloud")]
    public class MenuSweepTests
    {
        private static SPBlast AddHoles(SPMainForm form, int count)
        {
            var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
            blast.UndoManager.BeginTransaction("Add holes");
            for (int i = 0; i < count; i++)
                blast.AddHole(new T3DVector(100 + 5 * i, 200, 50), new T3DVector(100 + 5 * i, 200, 38), new HoleDesignData(), Guid.NewGuid());
            blast.UndoManager.CommitTransaction();
            return blast;
        }

        private static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        private static void Click(SPMainForm form, string item) => ((BarItem)MainProgramTests.Field(form, item)).PerformClick();

        /// <summary>Clicks the item; the window it opens is handed to answer (from the message loop), which closes it.</summary>
        private static void ClickAnswering(SPMainForm form, string item, Action<Form> answer)
        {
            var seen = Application.OpenForms.Cast<Form>().ToList();
            var ticks = new Dictionary<Form, int>();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !seen.Contains(f) && MainProgramTests.AnswerDue(ticks, f)).ToList())
                    {
                        f.BeginInvoke(new Action(() => answer(f)));
                    }
                };
                timer.Start();
                Click(form, item);
            }
        }

        // Edit > Copy then Edit > Paste adds copies of the selected holes, on the holes' layer.
        [Fact]
        public void PasteAddsTheCopiedHolesOnTheirLayer()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                SPBlast blast = AddHoles(form, 2);
                Click(form, "mnuEditSelectAll");
                Click(form, "mnuEditCopy");
                Click(form, "mnuEditPaste");

                List<BaseHole> holes = blast.Holes().ToList();
                Assert.Equal(4, holes.Count);
                Assert.All(holes, h => Assert.Same(holes[0].Layer, h.Layer));
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Calculations > MSW Vibration > Model opens the model window with delay steps its heat map can loop over.
        [Fact]
        public void MswModelWindowOpensWithDelaySteps()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                AddHoles(form, 2);
                decimal inter = -1, intra = -1;
                ClickAnswering(form, "mnuCalculationsMSWVibrationModel", f =>
                {
                    inter = ((DevExpress.XtraEditors.SpinEdit)Field(f, "editInterIncrement")).Value;
                    intra = ((DevExpress.XtraEditors.SpinEdit)Field(f, "editIntraIncrement")).Value;
                    f.DialogResult = DialogResult.Cancel;
                });

                Assert.True(inter > 0 && intra > 0, "steps " + inter + ", " + intra);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Calculations > Exceptions opens the analytics view on its first category, whose checks it lists.
        [Fact]
        public void ExceptionsViewOpensListingTheFirstCategory()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                AddHoles(form, 2);
                Click(form, "mnuCalculationsExceptions");
                Application.DoEvents(); // the window fills its list when shown, once the click has run

                var view = (Form)MainProgramTests.Field(form, "_AnalyticsView");
                Assert.True(view.Visible);
                Assert.True(((DevExpress.XtraEditors.ListBoxControl)Field(view, "listBoxSelection")).ItemCount > 0);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }
    }
}
