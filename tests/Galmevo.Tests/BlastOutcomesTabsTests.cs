/*
 * Opens the Blast Outcomes dialog on a new blast and answers it from a 200 ms Windows Forms timer
 * started before the menu click: it types into two text editors and clicks OK, then the blast's
 * outcomes are checked. TypeOnTab types only into an editor found among the controls nested under
 * the named tab page. An editor placed on another tab therefore keeps its text, and the matching
 * assertion fails. All supplies that search and also finds the OK button by its caption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Xunit;

namespace Galmevo.Tests
{
    // Edit > Blast Outcomes: the outcome fields sit on the tabs their names give.
    [Collection("Cloud")]
    public class BlastOutcomesTabsTests
    {
        // The overbreak comment typed on the Overbreak tab and the wind direction typed on the
        // Environment tab are the blast's outcomes after OK; an editor not on its tab is not typed.
        [Fact]
        public void ValuesTypedOnTheOverbreakAndEnvironmentTabsReachTheBlastOutcomes()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                // Forms that are already open are left out, so the timer answers only the dialog
                // opened by the menu click.
                var seen = Application.OpenForms.Cast<Form>().ToList();
                var ticks = new Dictionary<Form, int>();
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (s, e) =>
                    {
                        Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && !seen.Contains(x) && x.GetType().Name == "frmBlastOutcomesDlg" && MainProgramTests.AnswerDue(ticks, x));
                        if (f == null) return;
                        f.BeginInvoke(new Action(() =>
                        {
                            TypeOnTab(f, "TSOverbreak", "textEditOverbreakComment", "Little back break");
                            TypeOnTab(f, "TSEnvironment", "textEditDirection", "NW");
                            All(f).OfType<Button>().First(b => b.Text == "OK").PerformClick();
                        }));
                    };
                    timer.Start();
                    ((BarItem)MainProgramTests.Field(form, "mnuEditBlastOutcomes")).PerformClick();
                }
                // The outcomes are read only after the menu click has returned.
                var outcomes = ((SPBlast)MainProgramTests.Field(form, "_Project")).BlastOutcomes;
                Assert.Equal("Little back break", outcomes.OverBreakComment);
                Assert.Equal("NW", outcomes.Direction);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        private static void TypeOnTab(Form f, string tab, string editor, string text)
        {
            var page = (XtraTabPage)Field(f, tab);
            var edit = (TextEdit)Field(f, editor);
            if (All(page).Contains(edit)) edit.Text = text;
        }

        private static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Walks the tree depth first and yields each child before its own descendants; c itself is
        /// never yielded. A page holding a panel that holds an editor gives the panel, then the
        /// editor.
        /// </summary>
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
