using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galmevo.ShotPlus;
using Xunit;

namespace Galmevo.Tests
{
    // The main window's toolbars as it opens: they share rows by their DockRow/DockCol (menu; file/edit
    // and view; survey and design; loading, EBS and drawing; management and BlastIQ), so the plan view
    // keeps most of the window; a hidden bar leaves no gap.
    [Collection("Cloud")]
    public class MainToolbarLayoutTests
    {
        private static List<Control> ShownBars(Control dock)
        {
            Application.DoEvents();
            return dock.Controls.Cast<Control>().Where(c => c.Visible).ToList();
        }

        [Fact]
        public void ToolbarsShareFiveRowsWithoutOverlapAndLeaveThePlanViewRoom()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var top = (Control)MainProgramTests.Field(form, "barDockControlTop");
                var bars = ShownBars(top);
                Assert.Equal(10, bars.Count);
                Assert.Equal(5, bars.Select(c => c.Top).Distinct().Count());
                Assert.True(top.Height <= 5 * 30, "top dock " + top.Height + " px");
                Assert.True(((Control)MainProgramTests.Field(form, "glControl1")).Height >= 600);
                foreach (Control a in bars)
                {
                    Assert.True(top.ClientRectangle.Contains(a.Bounds), a.Bounds + " outside " + top.ClientRectangle);
                    Assert.DoesNotContain(bars, b => b != a && b.Bounds.IntersectsWith(a.Bounds));
                }
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // SetBarVisibility hides a bar (as for a bar with no visible items): its row-mate takes the row.
        [Fact]
        public void AHiddenBarLeavesNoGap()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var top = (Control)MainProgramTests.Field(form, "barDockControlTop");
                int height = top.Height;
                foreach (string name in new[] { "barViewTools", "barBlastManagement", "barBlastIqTools" })
                    typeof(SPMainForm).GetMethod("SetBarVisibility", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(form, new object[] { (Bar)MainProgramTests.Field(form, name), false });
                var bars = ShownBars(top);
                Assert.Equal(7, bars.Count);
                Assert.Equal(4, bars.Select(c => c.Top).Distinct().Count());
                Assert.True(top.Height < height);
                Assert.Contains(bars, c => c.Left == 0 && c.Width == top.ClientSize.Width && c.Top > 0);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }
    }
}
