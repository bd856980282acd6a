using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galmevo.ShotPlus;
using Galmevo.SPCommon.Forms;
using Xunit;

namespace Galmevo.Tests
{
    [Collection("Cloud")]
    public class ViewDataManagerTests
    {
        private static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        // Issue 54: in View > Visibility Manager, the flag type picked in the Flags group enables the
        // check boxes of its page (and those of the other types stay disabled).
        [Fact]
        public void PickingAFlagTypeEnablesTheCheckBoxesOfItsPage()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                ((BarItem)MainProgramTests.Field(form, "mnuViewVisibilityManager")).PerformClick();
                Application.DoEvents();
                var view = (ucViewCustomData)MainProgramTests.Field(form, "ucViewCustomData2");
                var flagType = (ComboBoxEdit)Field(view, "comboBoxFlagTypeSelector");
                var redFlag = (CheckEdit)Field(view, "checkRedFlag");
                var noLog = (CheckEdit)Field(view, "chkNoLog");

                flagType.SelectedIndex = 0;
                Assert.True(redFlag.Enabled);
                Assert.False(noLog.Enabled);

                flagType.SelectedIndex = 3;
                Assert.True(noLog.Enabled);
                Assert.False(redFlag.Enabled);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }
    }
}
