using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraBars.Docking;
using Galmevo.ShotPlus;
using Xunit;

namespace Galmevo.Tests
{
    // The main window as it opens: its dock panels wait for the View menu item or tool that shows
    // them, so the plan view fills the middle.
    [Collection("Cloud")]
    public class MainWindowLayoutTests
    {
        [Fact]
        public void MainWindowOpensWithThePlanViewAlone()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                Assert.Empty(form.Controls.OfType<DockPanel>().Where(p => p.Visible).Select(p => p.Text));
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }
    }
}
