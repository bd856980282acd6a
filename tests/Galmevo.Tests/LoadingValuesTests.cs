using System.Collections.Generic;
using DevExpress.XtraBars;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Xunit;

namespace Galmevo.Tests
{
    // The main window's loading and quantities jobs: the values a user enters reach the blast and
    // what sums its loading.
    [Collection("Cloud")]
    public class LoadingValuesTests
    {
        // View > Summary Block shows the block on the plan (position 1) and a second click hides it.
        [Fact]
        public void SummaryBlockItemShowsThenHidesTheBlock()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                var item = (BarItem)MainProgramTests.Field(form, "mnuViewSummaryBlock");
                item.PerformClick();
                Assert.Equal(1, blast.UserSettings.SummaryBlockPosition);
                item.PerformClick();
                Assert.Equal(0, blast.UserSettings.SummaryBlockPosition);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }
    }
}
