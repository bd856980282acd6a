/*
 * Drives the running main window end to end, from building a blast to the file that quantities
 * export writes. The test adds a surface tube and an in-hole tube to the blast's resources and
 * adds four holes, each holding an in-hole detonator. It then ties the holes with the Tie tool by
 * sending mouse events to the edit view, and answers the save dialog from a timer. It checks the
 * CSV counts for both delays. The main form's private fields are reached through
 * MainProgramTests.Field, and the folder the dialog opens in comes from
 * BlastFilesMenuTests.DialogFolder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Forms;
using Xunit;

namespace Galmevo.Tests
{
    // Surface connectors drawn with the Tie tool reach the blast's quantities.
    [Collection("Cloud")]
    public class TieQuantitiesTests
    {
        /// <summary>
        /// Walks the control tree depth first, yielding each control before its children, so
        /// dialogs and palettes can be searched for a control by type and text.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>
        /// Clicks a menu item held in one of the form's private fields, so each command runs as it
        /// would from the menu.
        /// </summary>
        private static void Click(SPMainForm form, string item) => ((BarItem)MainProgramTests.Field(form, item)).PerformClick();

        /// <summary>
        /// Adds a tube of the given delay to the blast's resources and puts it in the given
        /// selector slot. It returns that slot's selector, which holes and ties then refer to.
        /// </summary>
        private static RMISSelector Tube(SPBlast blast, string name, double delay, int slot)
        {
            // The delay appears three times, as DelayNum text and as Nom1 and Mean1, and the
            // export labels the tube "42 ms #42" or "500 ms #500" from it.
            var tube = new ISResource { Name = name, PackName = "9m", Source = "AUS", DelayNum = delay.ToString(), Nom1 = delay, Mean1 = delay,
                TieType = ISResource.TTSIGDET, UnitLength = 9, CosmosID = Guid.NewGuid(), CosmosVariantID = Guid.NewGuid() };
            blast.Resources.AddResource(tube);
            blast.Resources.SelectAt(tube.GetGRID(), slot);
            return blast.Resources.GetSelector(slot);
        }

        // Four holes with a 500 ms in-hole detonator each, chained by the Tie tool with a 42 ms
        // surface connector: File > Export > Quantities lists 3 connectors and 4 detonators (the
        // surface ties counted nothing and the initiation section was never written).
        [Fact]
        public void TieToolChainCountsThreeSurfaceConnectorsInTheQuantitiesExport()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            string folder = BlastFilesMenuTests.DialogFolder(), file = System.IO.Path.Combine(folder, "Quantities.csv");
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                Tube(blast, "Surface", 42, 0);
                // The surface tube is in slot 0 and the in-hole tube in the slot numbered
                // RMSelectorMgr.NUMBER_SURFITEMS, so the two selectors are kept apart.
                RMISSelector inhole = Tube(blast, "Inhole", 500, RMSelectorMgr.NUMBER_SURFITEMS);
                // The holes and their initiation points are added inside one undo transaction and
                // committed before the views refresh.
                blast.UndoManager.BeginTransaction("Add holes");
                // The collars are at x = 0, 5, 10 and 15 on one line at z 100, with the toes 10 m
                // below, so their screen points fall left to right in click order.
                SPHole[] holes = Enumerable.Range(0, 4).Select(i => (SPHole)blast.AddHole(new T3DVector(5 * i, 0, 100), new T3DVector(5 * i, 0, 90), new HoleDesignData(), Guid.Empty)).ToArray();
                foreach (SPHole hole in holes)
                    hole.Loading.AddInitPt(new InitiationPoint { Selector = inhole, Depth = 9 }, 0);
                blast.UndoManager.CommitTransaction();
                blast.RefreshViews(false);

                var palette = (ucISPalette)MainProgramTests.Field(form, "ucISPalette1");
                Click(form, "mnuTieTool");
                // Both connect options are cleared before the clicks, so the three connectors
                // counted at the end follow from the clicks alone.
                palette.MultiConnect = false;
                palette.AutoConnect = false;
                // CheckBox.OnClick is protected, so it is invoked by reflection to pick the
                // surface option on the palette just as a user's click would.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(All(palette).OfType<CheckBox>().First(c => c.Text.StartsWith("Surface")), new object[] { EventArgs.Empty });
                var view = (EVOpenGLControl)((ToolManager)MainProgramTests.Field(form, "_ToolManager")).EditView;
                // The view is undocked and given a fixed 400 by 400 size. DoEvents lets that size
                // take effect before ZoomAll fits the holes into it, so WorldToScreen returns
                // points inside the view.
                view.Dock = DockStyle.None;
                view.Bounds = new Rectangle(0, 0, 400, 400);
                Application.DoEvents();
                view.ZoomAll();
                foreach (SPHole hole in holes)
                {
                    Point at = view.WorldToScreen(hole.Coords);
                    // Sending a press and a release at each of the four holes in turn chains
                    // neighbours, so 4 holes give 3 ties.
                    foreach (string handler in new[] { "OnMouseDown", "OnMouseUp" })
                        typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) });
                }
                blast.RefreshViews(false);

                // Mono's save dialog (it opens in the folder last used, here the test's own): its file
                // name typed in and Save pressed.
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (s, e) =>
                    {
                        // The dialog is taken to be the first visible form, other than the main
                        // window, that holds a Save button; when there is none, an empty list
                        // makes the next checks return.
                        var f = Application.OpenForms.Cast<Form>().Where(x => x.Visible && x != form).Select(x => All(x).ToList())
                            .FirstOrDefault(c => c.OfType<Button>().Any(b => b.Text.Replace("&", "") == "Save")) ?? new List<Control>();
                        // The exact-type check skips ComboBox subclasses, and the editable
                        // DropDown style picks the file name box.
                        var name = f.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                        var save = f.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Save");
                        // The timer only acts once both controls exist; until then the tick does
                        // nothing and waits for the next one.
                        if (name == null || save == null) return;
                        name.Text = file; // again on each tick while the dialog stays open (a press it takes before it is ready is lost)
                        save.PerformClick();
                    };
                    timer.Start();
                    // When Click returns, the dialog has closed and the export has run, so the
                    // file can be read straight away.
                    Click(form, "mnuFileExportQuantities");
                }

                string csv = System.IO.File.ReadAllText(file);
                // Each row holds the quoted pack name and delay label followed by the count: 3
                // surface connectors at 42 ms and 4 in-hole detonators at 500 ms.
                Assert.Contains(",\"9m\",\"42 ms #42\",3,", csv);
                Assert.Contains(",\"9m\",\"500 ms #500\",4,", csv);
            }
            finally
            {
                // The form is disposed and the dialog folder deleted even when an assertion fails,
                // so later tests in the Cloud collection start clean.
                MainProgramTests.Dispose(form);
                System.IO.Directory.Delete(folder, true);
            }
        }
    }
}
