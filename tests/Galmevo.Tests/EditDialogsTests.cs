using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Xunit;

namespace Galmevo.Tests
{
    // The edit hole and blast outcomes dialogs: a field typed on its tab reaches the hole or the blast header.
    [Collection("Cloud")]
    public class EditDialogsTests
    {
        // Edit > Edit on one hole: the ID typed on the General tab is the hole's ID after OK.
        [Fact]
        public void HoleIdTypedOnTheGeneralTabReachesTheHole()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                blast.UndoManager.BeginTransaction("Add hole");
                var hole = (SPHole)blast.AddHole(new T3DVector(0, 0, 100), new T3DVector(0, 0, 90), new HoleDesignData(), Guid.Empty);
                blast.UndoManager.CommitTransaction();
                hole.Selected = true;
                ClickAnswering(form, "mnuEditEdit", "frmEditHoleDlg", "xtraTabGeneral", "editID", "Z9");
                Assert.Equal("Z9", hole.HoleID);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Edit > Blast Outcomes: the shot firer typed on the Header tab is the blast header's after OK.
        [Fact]
        public void ShotFirerTypedOnTheHeaderTabReachesTheBlastHeader()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                ClickAnswering(form, "mnuEditBlastOutcomes", "frmBlastOutcomesDlg", "TSHeader", "textEditShotFirer", "J. Smith");
                Assert.Equal("J. Smith", ((SPBlast)MainProgramTests.Field(form, "_Project")).BlastHeader.ShotFirer);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        /// <summary>Clicks the menu item; in the dialog it opens, types text into the editor found on the named tab and presses OK.</summary>
        private static void ClickAnswering(SPMainForm form, string item, string dialog, string tab, string editor, string text)
        {
            var seen = Application.OpenForms.Cast<Form>().ToList();
            var ticks = new Dictionary<Form, int>();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && !seen.Contains(x) && x.GetType().Name == dialog && MainProgramTests.AnswerDue(ticks, x));
                    if (f == null) return;
                    f.BeginInvoke(new Action(() =>
                    {
                        var page = (XtraTabPage)Field(f, tab);
                        var edit = (TextEdit)Field(f, editor);
                        if (All(page).Contains(edit)) edit.Text = text;
                        All(f).OfType<Button>().First(b => b.Text == "OK").PerformClick();
                    }));
                };
                timer.Start();
                ((BarItem)MainProgramTests.Field(form, item)).PerformClick();
            }
        }

        private static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        private static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in All(x)) yield return y;
            }
        }
    }
}
