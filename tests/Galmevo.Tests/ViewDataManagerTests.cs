/*
 * Checks that settings in the main window's Visibility Manager reach the controls and plan labels
 * they govern. Each test shows a main form with a new blast, clicks the menu item and runs one
 * pass of the message loop so the panel is built. It then reaches the panel's editors through
 * non-public instance fields. The form is disposed in a finally block, so a failed assertion still
 * closes it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Forms;
using Xunit;

namespace Galmevo.Tests
{
    [Collection("Cloud")]
    public class ViewDataManagerTests
    {
        /// <summary>
        /// Reads a non-public instance field by reflection. A name that matches no field makes
        /// GetField return null and the GetValue call throw, so the test fails at the lookup.
        /// </summary>
        private static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        // In View > Visibility Manager, the flag type picked in the Flags group enables the
        // check boxes of its page (and those of the other types stay disabled).
        [Fact]
        public void PickingAFlagTypeEnablesTheCheckBoxesOfItsPage()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                ((BarItem)MainProgramTests.Field(form, "mnuViewVisibilityManager")).PerformClick();
                // One pass of the message loop lets the click's pending messages be handled before
                // the panel's fields are read.
                Application.DoEvents();
                var view = (ucViewCustomData)MainProgramTests.Field(form, "ucViewCustomData2");
                var flagType = (ComboBoxEdit)Field(view, "comboBoxFlagTypeSelector");
                var redFlag = (CheckEdit)Field(view, "checkRedFlag");
                var noLog = (CheckEdit)Field(view, "chkNoLog");

                // Index 0 must enable its own page's boxes only: the red flag box turns on and the
                // no-log box, on another page, stays off.
                flagType.SelectedIndex = 0;
                Assert.True(redFlag.Enabled);
                Assert.False(noLog.Enabled);

                // Switching pages is checked both ways: the new page's box is enabled and the
                // previous page's box is disabled again.
                flagType.SelectedIndex = 3;
                Assert.True(noLog.Enabled);
                Assert.False(redFlag.Enabled);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Unticking Depth in the View Data Manager takes the hole's length off its plan label;
        // ticking it again puts it back.
        [Fact]
        public void DepthCheckBoxHidesAndShowsTheHolesLengthLabel()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                // The hole is committed in an undo transaction before the panel opens, so it is in
                // the blast when its label is built.
                blast.UndoManager.BeginTransaction("Add hole");
                // Collar at RL 100 and toe at RL 88 give a 12 m hole, which the label shows as
                // "12.0m".
                var hole = (SPHole)blast.AddHole(new T3DVector(0, 0, 100), new T3DVector(0, 0, 88), new HoleDesignData(), Guid.NewGuid());
                blast.UndoManager.CommitTransaction();
                ((BarItem)MainProgramTests.Field(form, "mnuViewVisibilityManager")).PerformClick();
                Application.DoEvents();
                var depth = (CheckEdit)Field(MainProgramTests.Field(form, "ucViewCustomData2"), "checkDepth");
                // Builds the hole's right text block afresh on each call, so each assertion sees
                // the current Depth setting.
                bool LengthShown() => hole.GetRightTextBlock(Color.Black, Color.White, Color.Red).Items.Any(i => i.Text.StartsWith("12.0m"));

                // Ticking first sets a known start, so the test does not depend on the box's
                // initial state.
                depth.Checked = true;
                Assert.True(LengthShown());
                depth.Checked = false;
                Assert.False(LengthShown());
                depth.Checked = true;
                Assert.True(LengthShown());
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }
    }
}
