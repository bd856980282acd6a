/*
 * Opens the Blast Outcomes dialog on a new blast, answers it from a Windows Forms timer and then
 * checks the blast's outcomes. A product usage is added first. Each 200 ms tick looks for a newly
 * shown dialog of the expected type, reads the product cell, edits the quantity cell through the
 * dialog's private fields and clicks OK. The timer is started before the menu click, so it is
 * already ticking while the dialog is up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Xunit;

namespace Galmevo.Tests
{
    // Edit > Blast Outcomes: the products grid's columns are bound to the product usage's fields.
    [Collection("Cloud")]
    public class BlastOutcomesGridsTests
    {
        // The product column shows the usage's product text, and a quantity typed in the quantity
        // column is the usage's quantity after OK.
        [Fact]
        public void QuantityTypedInTheProductsGridReachesTheBlastOutcomes()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var outcomes = ((SPBlast)MainProgramTests.Field(form, "_Project")).BlastOutcomes;
                outcomes.Resources.Add(new ResourceUsage(115.0, 250.0, 240.0));
                string shown = null;
                // Forms that are already open are recorded, so only a window shown after the click
                // can be answered.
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
                            var view = (GridView)Field(f, "gridViewResources");
                            // The display text is read before the edit, so it is the product
                            // column's text for the usage as added.
                            shown = view.GetRowCellDisplayText(0, (GridColumn)Field(f, "gridColumn1"));
                            view.SetRowCellValue(0, (GridColumn)Field(f, "gridColumn2"), 260.0);
                            ((Button)Field(f, "btnOK")).PerformClick();
                        }));
                    };
                    timer.Start();
                    ((BarItem)MainProgramTests.Field(form, "mnuEditBlastOutcomes")).PerformClick();
                }
                Assert.Equal(outcomes.Resources[0].ResourceString, shown);
                Assert.Equal(260.0, outcomes.Resources[0].Quantity);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        /// <summary>
        /// GetField gives null for a name that is not a private instance field of the object's own
        /// runtime type, and GetValue then throws.
        /// </summary>
        private static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }
    }
}
