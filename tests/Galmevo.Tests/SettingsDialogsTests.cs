using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Forms;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Forms;
using Xunit;

namespace Galmevo.Tests
{
    // The main window's settings dialogs (Edit > Properties, Edit > Options), each opened from its
    // menu item; a value changed on a page and OK must reach what the page edits.
    [Collection("Cloud")]
    public class SettingsDialogsTests
    {
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>
        /// Clicks the menu item and runs edit on the settings pages of type TPage in the dialog it opens, then OK
        /// (the program pages of earlier tests' blasts stay registered in this process, so a page may stand twice).
        /// </summary>
        private static void EditPage<TPage>(SPMainForm form, string item, Action<TPage> edit) where TPage : Control
        {
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var ticks = new Dictionary<Form, int>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !seen.Contains(f) && MainProgramTests.AnswerDue(ticks, f)).ToList())
                    {
                        foreach (TPage page in All(f).OfType<TPage>().ToList())
                            edit(page);
                        All(f).OfType<Button>().First(b => b.Name == "btnOk").PerformClick();
                    }
                };
                timer.Start();
                ((BarItem)MainProgramTests.Field(form, item)).PerformClick();
            }
        }

        // Edit > Properties, Loading rules: the backfill product picked for the blast becomes its backfill.
        [Fact]
        public void BlastLoadingRulesPageSetsTheBackfill()
        {
            var variant = QuateLio.SPFeatures.Variant;
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem;
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                string old = blast.BaseDesignData.BackfillRID, picked = null;
                EditPage<ucLoadingRulesPrefs>(form, "mnuEditProperties", page =>
                {
                    var combo = (ComboBoxEdit)All(page).First(c => c.Name == "cbxBackfill");
                    combo.SelectedIndex = (combo.SelectedIndex + 1) % combo.Properties.Items.Count;
                    picked = ((Galmevo.RMLibrary.PickListItem)combo.SelectedItem).XRID;
                });
                Assert.NotEqual(old, picked);
                Assert.Equal(picked, blast.BaseDesignData.BackfillRID);
            }
            finally
            {
                MainProgramTests.Dispose(form);
                QuateLio.SPFeatures.Variant = variant;
            }
        }

        // Edit > Options with no blast open, Loading options: the pillow decks choice is the one new blasts take.
        [Fact]
        public void DefaultLoadingOptionsPageSetsPillowDecksOfNewBlasts()
        {
            var variant = QuateLio.SPFeatures.Variant;
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem;
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                ((BarItem)MainProgramTests.Field(form, "mnuFileClose")).PerformClick();
                bool picked = false;
                EditPage<ucLoadingPrefs>(form, "mnuEditOptions", page =>
                {
                    var check = (CheckEdit)All(page).First(c => c.Name == "chkUsePillowDecks");
                    picked = check.Checked = !check.Checked;
                });
                Assert.Equal(picked, new DesignData().UsePillowDecks);
            }
            finally
            {
                MainProgramTests.Dispose(form);
                QuateLio.SPFeatures.Variant = variant;
            }
        }

        // Edit > Options with no blast open, Summary Block: the front row hole type is the one new blasts take.
        [Fact]
        public void DefaultSummaryBlockPageSetsFrontRowTypeOfNewBlasts()
        {
            var variant = QuateLio.SPFeatures.Variant;
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem;
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                ((BarItem)MainProgramTests.Field(form, "mnuFileClose")).PerformClick();
                int picked = 0;
                EditPage<ucSummaryBlockPrefs>(form, "mnuEditOptions", page =>
                {
                    var frontRowType = All(page).OfType<NumericUpDown>().ElementAt(1);
                    frontRowType.Value = picked = ((int)frontRowType.Value + 1) % 4;
                });
                Assert.Equal(picked, new SPUserSettings().SummaryBlockFrontRowType);
            }
            finally
            {
                MainProgramTests.Dispose(form);
                QuateLio.SPFeatures.Variant = variant;
            }
        }

        // Edit > Properties fits a 1280 x 900 screen: the strata page scrolls its definitions.
        [Fact]
        public void BlastPropertiesFitTheScreenAndTheStrataPageScrolls()
        {
            var variant = QuateLio.SPFeatures.Variant;
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem;
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                int height = 0;
                bool scrolls = false;
                EditPage<ucStrataPrefs>(form, "mnuEditProperties", page =>
                {
                    height = page.FindForm().Height;
                    var panel = (ScrollableControl)All(page).First(c => c.Name == "xtraScrollableControl1");
                    scrolls = panel.AutoScroll && panel.Controls.Cast<Control>().Max(c => c.Bottom) > panel.ClientSize.Height;
                });
                Assert.InRange(height, 1, 900);
                Assert.True(scrolls);
            }
            finally
            {
                MainProgramTests.Dispose(form);
                QuateLio.SPFeatures.Variant = variant;
            }
        }

        // Edit > Options, Units: the hole angle convention and the currency symbol each stand under their label.
        [Fact]
        public void UnitsPageLabelsItsFields()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var labels = new List<string>();
                EditPage<QuateLio.Forms.ucRMUnitsPrefs>(form, "mnuEditOptions", page =>
                {
                    foreach (Control field in All(page).Where(c => c is ComboBox || c is TextBox))
                        labels.Add(page.Controls.OfType<Label>().SingleOrDefault(l => l.Bottom == field.Top)?.Text);
                });
                Assert.Equal(new[] { "Currency symbol", "Hole angle convention" }, labels);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Edit > Properties, Restore Defaults: the blast takes the user's default wet-sides minimum
        // deck length of 0.7 m (it took the RMLibrary node's minimum deck length instead).
        [Fact]
        public void RestoreDefaultsGivesTheBlastTheDefaultWetSidesMinimumDeckLength()
        {
            var variant = QuateLio.SPFeatures.Variant;
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem;
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            double old = Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble("HoleLoadingRules/MinWSDeckLength", 0.2);
            try
            {
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("HoleLoadingRules/MinWSDeckLength", 0.7);
                EditPage<ucLoadingRulesPrefs>(form, "mnuEditProperties", page =>
                    All(page.FindForm()).OfType<Button>().First(b => b.Name == "btnRestore").PerformClick());
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                Assert.Equal(0.7, blast.BaseDesignData.MinWetSidesDeckLength, 6);
            }
            finally
            {
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("HoleLoadingRules/MinWSDeckLength", old);
                MainProgramTests.Dispose(form);
                QuateLio.SPFeatures.Variant = variant;
            }
        }
    }
}
