/*
 * Drives the main window's Loading Rules dialog through private fields and checks what its child
 * dialogs show or keep. Each test opens a main window with a new blast, seeds the blast's rules,
 * and registers an OnWindow handler before clicking the menu item, because that click does not
 * return until the modal dialog closes. The handler sets the tab and focus, registers a nested
 * handler for the child dialog, clicks a button and then cancels. Values are caught in locals and
 * asserted after the click returns, and finally restores the units and disposes the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Forms;
using Galmevo.CommonDesign.Initiation;
using Galmevo.RMLibrary;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using QuateLio;
using Xunit;

namespace Galmevo.Tests
{
    // The loading rules' initiation settings (in-hole detonator and primer points of a rule's
    // charge-length ranges) as the main window's Loading Rules item edits them.
    [Collection("Cloud")]
    public class PrimersLoadingTests
    {
        /// <summary>
        /// Finds only fields declared on the object's runtime type, so private fields of a base
        /// class are not found; a wrong name makes GetValue throw a NullReferenceException.
        /// </summary>
        private static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        /// <summary>When a new visible window of type F appears (also inside a modal loop), runs answer on it once.</summary>
        private static void OnWindow<F>(Action<F> answer) where F : Form
        {
            // The snapshot keeps windows that are already open from being taken as new; this
            // matters when F is as broad as Form.
            var before = Application.OpenForms.Cast<Form>().ToList();
            // A WinForms timer ticks on the UI thread through whatever message loop is running, so
            // it still fires inside a modal dialog's loop.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                F f = Application.OpenForms.OfType<F>().FirstOrDefault(x => x.Visible && !before.Contains(x));
                if (f == null)
                    return;
                // Disposed before answer runs, so the handler fires once even if answer opens
                // another modal loop that keeps pumping ticks.
                timer.Dispose();
                answer(f);
            };
            timer.Start();
        }

        // Add Range on the Initiation tab, in feet, starts from the focused range of 3.048..9.144 m:
        // it shows 10..30 ft (the copy's metres were shown as feet and so shrank on OK).
        [Fact]
        public void AddedRangeShowsTheCopiedLengthsInDisplayUnits()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                // false selects feet for this test; finally sets true again so later tests see the
                // default units.
                UnitsMgr.SetUnits(false);
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                var rule = new HoleInitiationRule { RulesType = InitiationRules.RULE_TYPE_PYRO };
                // At 0.3048 m per foot, 3.048 m is 10 ft and 9.144 m is 30 ft, the values the
                // asserts expect.
                rule.Ranges.Add(new DesignInitiationRange { MinLength = 3.048, MaxLength = 9.144 });
                blast.LoadingRules.InitiationRules.AddRule(rule);
                decimal min = 0, max = 0;
                // Registered before the menu click because that click blocks until this dialog
                // closes.
                OnWindow<frmEditOldLoadingRules>(f =>
                {
                    ((XtraTabControl)Field(f, "xtraTabControl1")).SelectedTabPage = (XtraTabPage)Field(f, "xtraTabPage2");
                    ((GridView)Field(f, "gridViewInitRules")).FocusedRowHandle = 0;
                    ((GridView)Field(f, "gridViewRanges")).FocusedRowHandle = 0;
                    // Registered before btnAddRange, since the range dialog is modal too and the
                    // click waits on it.
                    OnWindow<frmEditDesignRangeDlg>(r =>
                    {
                        min = ((SpinEdit)Field(r, "editMinLength")).Value;
                        max = ((SpinEdit)Field(r, "editMaxLength")).Value;
                        // Setting DialogResult on a modal form closes it and returns control to
                        // the PerformClick that opened it.
                        r.DialogResult = DialogResult.Cancel;
                    });
                    ((Button)Field(f, "btnAddRange")).PerformClick();
                    f.DialogResult = DialogResult.Cancel;
                });
                ((BarItem)MainProgramTests.Field(form, "mnuLoadingRules")).PerformClick();

                // Rounded because the metre-to-feet conversion leaves floating-point residue, for
                // example from 9.144 / 0.3048.
                Assert.Equal(10m, Math.Round(min, 3));
                Assert.Equal(30m, Math.Round(max, 3));
            }
            finally
            {
                UnitsMgr.SetUnits(true);
                MainProgramTests.Dispose(form);
            }
        }

        // Test on a blast's rule of ANFO: 89 mm, 12 m and a loading factor of 1 typed into the test
        // window reach the hole its chart draws, 59.7 kg of ANFO.
        [Fact]
        public void TestRulesDrawsTheHoleOfTheTypedDiameterAndLength()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                ((RMResourceMgr)blast.Resources).AddTestResources();
                HoleLoading template = blast.LoadingRules.AddRule().Loading;
                // First throws if the test resources hold no product named ANFO.
                template.Decks[0].Explosive = blast.Resources.Resources().OfType<ExplResource>().First(r => r.Name == "ANFO");
                template.SetVariableDeck(template.Decks[0]);
                double diameter = 0, length = 0, weight = 0;
                OnWindow<frmEditOldLoadingRules>(f =>
                {
                    OnWindow<frmTestRulesDlg>(t =>
                    {
                        ((SpinEdit)Field(t, "editDiameter")).EditValue = 89m;
                        ((SpinEdit)Field(t, "editLength")).EditValue = 12m;
                        ((SpinEdit)Field(t, "editLoadingFactor")).EditValue = 1m;
                        // The loading is read right after the edits are set, so the test relies on
                        // the dialog applying edit values to it at once.
                        var loading = (HoleLoading)Field(t, "_Loading");
                        diameter = loading.Diameter;
                        length = loading.Length;
                        weight = loading.ExplosiveWeight;
                        t.Close();
                    });
                    ((Button)Field(f, "btnTest")).PerformClick();
                    f.DialogResult = DialogResult.Cancel;
                });
                ((BarItem)MainProgramTests.Field(form, "mnuLoadingRules")).PerformClick();

                Assert.Equal(89, diameter, 6);
                Assert.Equal(12, length, 6);
                // 0.089 m diameter gives π/4 × 0.089² ≈ 0.006221 m². At 800 kg/m³ that is about
                // 4.977 kg/m, and over 12 m about 59.72 kg.
                Assert.Equal(Math.PI / 4 * 0.089 * 0.089 * 800 * 12, weight, 3);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Add Range on the Initiation tab, in feet, copies the focused range of 10..30 ft; OK on
        // the copy is refused as an overlap (the feet were compared with the stored metres).
        [Fact]
        public void AddedRangeOverlappingAnotherInFeetIsRefused()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            // Created outside the handlers so finally can dispose it even when a handler never
            // runs.
            var cancel = new Timer { Interval = 300 };
            try
            {
                UnitsMgr.SetUnits(false);
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                var rule = new HoleInitiationRule { RulesType = InitiationRules.RULE_TYPE_PYRO };
                rule.Ranges.Add(new DesignInitiationRange { MinLength = 3.048, MaxLength = 9.144 });
                blast.LoadingRules.InitiationRules.AddRule(rule);
                int ranges = 0;
                OnWindow<frmEditOldLoadingRules>(f =>
                {
                    ((XtraTabControl)Field(f, "xtraTabControl1")).SelectedTabPage = (XtraTabPage)Field(f, "xtraTabPage2");
                    ((GridView)Field(f, "gridViewInitRules")).FocusedRowHandle = 0;
                    ((GridView)Field(f, "gridViewRanges")).FocusedRowHandle = 0;
                    OnWindow<frmEditDesignRangeDlg>(r =>
                    {
                        // The refusal's message is answered, then the range dialog is cancelled.
                        OnWindow<Form>(m =>
                        {
                            m.DialogResult = DialogResult.OK;
                            // The range dialog stays open after the message, so this timer cancels
                            // it. The Visible check stops it from acting once the dialog has
                            // closed.
                            cancel.Tick += (s, e) => { if (r.Visible) r.DialogResult = DialogResult.Cancel; };
                            cancel.Start();
                        });
                        ((SimpleButton)Field(r, "btnOk")).PerformClick();
                    });
                    ((Button)Field(f, "btnAddRange")).PerformClick();
                    // Read after btnAddRange returns, once the range dialog has closed; a count of
                    // 1 means the copied range was not added.
                    ranges = ((OldHoleLoadingRules)Field(f, "_LoadingRules")).InitiationRules.InitRules[0].Ranges.Count;
                    f.DialogResult = DialogResult.Cancel;
                });
                ((BarItem)MainProgramTests.Field(form, "mnuLoadingRules")).PerformClick();

                Assert.Equal(1, ranges);
            }
            finally
            {
                // Without this the cancel timer would keep ticking after the test.
                cancel.Dispose();
                UnitsMgr.SetUnits(true);
                MainProgramTests.Dispose(form);
            }
        }
    }
}
