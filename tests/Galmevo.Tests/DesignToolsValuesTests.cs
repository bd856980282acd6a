/*
 * UI tests that run the main window's design tools on a new blast, fill in their dialogs and
 * workboxes as a user would, and check the holes, rows or settings that reach the blast. The
 * private helpers at the end do the driving: Click presses a menu item and pumps messages,
 * Answering fills in windows that a click opens, Workbox, Number and Press find a tool's window,
 * its number boxes and its buttons, ClickAt sends mouse clicks into the 3D view at world points,
 * and AddLine adds a polyline inside an undo transaction. Several tests switch to feet and check
 * that values typed in feet are stored in metres (1 ft = 0.3048 m). The constructor and Dispose
 * set and then restore the variant and units shared by all tests, and close the workboxes the
 * tools leave open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using QuateLio;
using Xunit;

namespace Galmevo.Tests
{
    // The blast design jobs of the main window: the values a user enters reach the blast.
    [Collection("Cloud")]
    public class DesignToolsValuesTests : IDisposable
    {
        /// <summary>
        /// Read when the instance is made, before the constructor changes the variant, so Dispose
        /// can put it back.
        /// </summary>
        private readonly SPFeatures.SPVariant _Variant = SPFeatures.Variant;

        // The premium variant registers every design tool of the main window.
        public DesignToolsValuesTests()
        {
            SPFeatures.Variant = SPFeatures.SPVariant.ShotplusPrem;
        }

        // The tools' workboxes only hide when closed, so they are disposed with the test.
        public void Dispose()
        {
            // Also undoes the two simple-tool tests, which switch to the basic variant.
            SPFeatures.Variant = _Variant;
            // Tests that switch to feet call SetUnits(false); this resets the units for the tests
            // that follow.
            UnitsMgr.SetUnits(true);
            // The list is copied first because disposing a form removes it from OpenForms while it
            // is being enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name.StartsWith("frmAdd") || x.GetType().Name == "frmDrillHolesBetweenLines").ToList())
                f.Dispose();
        }

        // Tools > Holes > Add Along Polyline: the offset and Reverse entered place the holes from
        // the line's far end, 2 m in, at the spacing.
        [Fact]
        public void AddAlongPolylineTakesTheOffsetAlongTheReversedLine()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                SPBlast blast = Blast(form);
                // A 20 m line along X at height 50, selected so the tool works on it.
                AddLine(blast, new T3DVector(0, 0, 50), new T3DVector(20, 0, 50)).Selected = true;
                Answering(new Dictionary<string, Action<Form>>
                {
                    ["frmAddHolesToLine"] = f =>
                    {
                        Number(f, "Spacing").Value = 4;
                        Number(f, "Offset along the line").Value = 2;
                        All(f).OfType<CheckBox>().Single(c => c.Text == "Reverse the line").Checked = true;
                        Press(f, "OK");
                    },
                }, () => Click(form, "mnuToolsHolesAddAlongPolyline"));
                // Reversed, the line starts at x 20; the 2 m offset puts the first hole at 18,
                // then every 4 m: 14 and 10.
                Assert.Equal(new[] { 18.0, 14.0, 10.0 }, blast.Holes().Take(3).Select(h => Math.Round(h.Coords.X, 2)));
                // All holes keep the line's height of 50.
                Assert.All(blast.Holes(), h => Assert.Equal(50, h.Coords.Z, 6));
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Tools > Holes > Create From Lines: the hole runs from the line's upper end to its lower end.
        [Fact]
        public void CreateFromLinesEndsTheHoleAtTheLinesLowerEnd()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                SPBlast blast = Blast(form);
                AddLine(blast, new T3DVector(40, 0, 50), new T3DVector(43, 0, 38)).Selected = true;
                // No handlers are given, so any window the command opens is answered with its OK
                // or Yes button.
                Answering(new Dictionary<string, Action<Form>>(), () => Click(form, "mnuToolsHolesCreateFromLines"));
                BaseHole hole = Assert.Single(blast.Holes());
                // The hole runs from (40, 0, 50) to (43, 0, 38): √(3² + 12²) = √153 ≈ 12.369.
                Assert.Equal(Math.Sqrt(9 + 144), hole.Length, 3);
                Assert.Equal(43, hole.ToePt.X, 3);
                Assert.Equal(38, hole.ToePt.Z, 3);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Edit > Edit on a hole with manual intercepts: the 22nd "imported" box sets the 22nd
        // intercept's flag alone.
        [Fact]
        public void HoleEditSetsTheImportedFlagOfTheInterceptTicked()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                SPBlast blast = Blast(form);
                blast.UndoManager.BeginTransaction("Add hole");
                var hole = (SPHole)blast.AddHole(new T3DVector(0, 0, 50), new T3DVector(0, 0, 38), new HoleDesignData(), Guid.NewGuid());
                blast.UndoManager.CommitTransaction();
                hole.Selected = true;
                Answering(new Dictionary<string, Action<Form>>
                {
                    ["frmEditHoleDlg"] = f =>
                    {
                        ((CheckEdit)Field(f, "chkManual")).Checked = true;
                        ((CheckEdit)Field(f, "chkImported22")).Checked = true;
                        Press(f, "OK");
                    },
                }, () => Click(form, "mnuEditEdit"));
                // The flags are indexed from zero, so box 22 is index 21, and the next index stays
                // clear.
                Assert.True(hole.ActualIntercepts[21]);
                Assert.False(hole.ActualIntercepts[22]);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Edit > Edit with the design unlocked: Assume wet ticked reaches the hole; the drill-to,
        // maintain plane and not drilled choices enable and disable their fields at once, so the
        // length typed after a click on "Design length" is the hole's.
        [Fact]
        public void HoleEditSavesAssumeWetAndFollowsTheChoicesThatEnableFields()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                SPBlast blast = Blast(form);
                // The design is unlocked so the dialog allows the design length to be changed.
                blast.SPDesignData.LockDesign = false;
                blast.UndoManager.BeginTransaction("Add hole");
                var hole = (SPHole)blast.AddHole(new T3DVector(0, 0, 100), new T3DVector(0, 0, 88), new HoleDesignData(), Guid.NewGuid());
                blast.UndoManager.CommitTransaction();
                // With drilling to bench height, the first check below expects the design length
                // field to be disabled.
                hole.DrillMethod = DrillingMethodType.DrillToBenchHeight;
                hole.Selected = true;
                // The Enabled states read at each step, compared all at once after the dialog
                // closes.
                var seen = new List<bool>();
                Answering(new Dictionary<string, Action<Form>>
                {
                    ["frmEditHoleDlg"] = f =>
                    {
                        var length = (Galmevo.WinForms.ucGroupSpinEdit)Field(f, "editDesignLength");
                        var x = ((Galmevo.SPCommon.Forms.ucCoordsEdit)Field(f, "designCoordsEdit")).editX;
                        var measured = (Control)Field(f, "editMeasuredLength");
                        var maintainPlane = (CheckEdit)Field(f, "chkMaintainPlane");
                        var notDrilled = (Galmevo.WinForms.ucCheckEdit)Field(f, "ucCheckNotDrilled");
                        seen.Add(length.Enabled);
                        // Radio buttons are clicked rather than set so their handlers run.
                        All((Control)Field(f, "rgbDrillMethod")).OfType<RadioButton>().First(b => b.Text == "Design length").PerformClick();
                        seen.Add(length.Enabled);
                        // Set only after the click has enabled the field; this is the length the
                        // hole must end up with.
                        length.spinEdit.Value = 15;
                        maintainPlane.Checked = true;
                        seen.Add(x.Enabled);
                        maintainPlane.Checked = false;
                        seen.Add(x.Enabled);
                        notDrilled.Value = true;
                        seen.Add(measured.Enabled);
                        // Not drilled is cleared again before OK so it does not affect the saved
                        // hole.
                        notDrilled.Value = false;
                        ((CheckEdit)Field(f, "chkIsWet")).Checked = true;
                        Press(f, "OK");
                    },
                }, () => Click(form, "mnuEditEdit"));
                // Disabled under bench height, enabled by "Design length", disabled and re-enabled
                // by maintain plane, disabled by not drilled.
                Assert.Equal(new[] { false, true, false, true, false }, seen);
                Assert.True(hole.AssumeWet);
                Assert.Equal(15, hole.Length, 6);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Pattern tool in feet: a 2 x 2 pattern at burden 12 ft, spacing 15 ft is laid out at
        // 3.6576 m and 4.572 m.
        [Fact]
        public void PatternToolTakesBurdenAndSpacingInTheDisplayUnit()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                // Feet are set after the window opens and before any value is typed.
                UnitsMgr.SetUnits(false);
                SPBlast blast = Blast(form);
                Click(form, "mnuPatternTool");
                // The pattern tool keeps a workbox open instead of a modal dialog, so it is filled
                // in directly without Answering.
                Form workbox = Workbox("frmAddPatternDlg");
                Number(workbox, "Burden").Value = 12;
                Number(workbox, "Spacing").Value = 15;
                Number(workbox, "Holes a row").Value = 2;
                Number(workbox, "Rows").Value = 2;
                var view = (EVOpenGLControl)MainProgramTests.Field(form, "glControl1");
                // Two clicks in the view set the line the pattern is laid along, from (0, 0, 0) to
                // (30, 0, 0).
                ClickAt(view, new T3DVector(0, 0, 0));
                ClickAt(view, new T3DVector(30, 0, 0));
                Assert.Equal(4, blast.Holes().Count());
                SPRow second = blast.Rows.Cast<SPRow>().Last();
                // 12 × 0.3048 = 3.6576 m.
                Assert.Equal(12 * 0.3048, second.Burden, 4);
                // 15 × 0.3048 = 4.572 m.
                Assert.Equal(15 * 0.3048, second.Spacing, 4);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Pattern tool over a selected polygon with "Fill the selected polygons": of a 5 x 3
        // pattern at burden 4, spacing 5 only the 3 x 2 holes inside the 13 x 7 polygon are made.
        [Fact]
        public void PatternToolFillsTheSelectedPolygonOnly()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                SPBlast blast = Blast(form);
                blast.UndoManager.BeginTransaction("Add polygon");
                var polygon = new PolylineClass(PolylineClassType.Polygon) { Layer = blast.LayerManager.DefaultLayer };
                // The polygon spans x −1 to 12 and y −1 to 6.
                polygon.CoordsList.AddRange(new[] { new T3DVector(-1, -1, 0), new T3DVector(12, -1, 0), new T3DVector(12, 6, 0), new T3DVector(-1, 6, 0) });
                blast.AddEntity(polygon, false);
                blast.UndoManager.CommitTransaction();
                polygon.Selected = true;
                Click(form, "mnuPatternTool");
                Form workbox = Workbox("frmAddPatternDlg");
                Number(workbox, "Burden").Value = 4;
                Number(workbox, "Spacing").Value = 5;
                Number(workbox, "Holes a row").Value = 5;
                Number(workbox, "Rows").Value = 3;
                All(workbox).OfType<CheckBox>().Single(c => c.Text == "Fill the selected polygons").Checked = true;
                var view = (EVOpenGLControl)MainProgramTests.Field(form, "glControl1");
                ClickAt(view, new T3DVector(0, 0, 0));
                ClickAt(view, new T3DVector(30, 0, 0));
                // Across, 0, 5, 10, 15 and 20 give three holes below 12; rows at 0, 4 and 8 give
                // two below 6, so 3 × 2 = 6.
                Assert.Equal(6, blast.Holes().Count());
                Assert.All(blast.Holes(), h => Assert.True(h.Coords.X < 12 && h.Coords.Y < 6));
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Pattern tool, 2 holes in each of 3 rows: counted from the last row, the holes of the
        // first row are in row 3 and those of the last row in row 1, as loading rules read them.
        [Fact]
        public void PatternHolesCountTheirRowFromTheLastRow()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                SPBlast blast = Blast(form);
                Click(form, "mnuPatternTool");
                Form workbox = Workbox("frmAddPatternDlg");
                Number(workbox, "Burden").Value = 4;
                // Spacing is left at the workbox's value; only the row count matters here.
                Number(workbox, "Holes a row").Value = 2;
                Number(workbox, "Rows").Value = 3;
                var view = (EVOpenGLControl)MainProgramTests.Field(form, "glControl1");
                ClickAt(view, new T3DVector(0, 0, 0));
                ClickAt(view, new T3DVector(30, 0, 0));
                Assert.Equal(6, blast.Holes().Count());
                Assert.Equal(new[] { 1, 2, 3 }, blast.Holes().Select(h => h.GetRowNum()).Distinct().OrderBy(n => n));
                // With three rows the reverse number is 4 minus the row number, so rows 1 and 3
                // swap and row 2 stays.
                Assert.All(blast.Holes(), h => Assert.Equal(4 - h.GetRowNum(), h.GetReverseRowNum()));
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Edit > Edit on a pattern's baseline: a first row offset of 2 m moves its rows and holes
        // 2 m out from the baseline.
        [Fact]
        public void BaselineEditMovesTheRowsByTheFirstRowOffset()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                SPBlast blast = Blast(form);
                Click(form, "mnuPatternTool");
                Form workbox = Workbox("frmAddPatternDlg");
                Number(workbox, "Burden").Value = 4;
                Number(workbox, "Holes a row").Value = 3;
                Number(workbox, "Rows").Value = 2;
                var view = (EVOpenGLControl)MainProgramTests.Field(form, "glControl1");
                ClickAt(view, new T3DVector(0, 0, 0));
                ClickAt(view, new T3DVector(30, 0, 0));
                // Switches to the select tool before the baseline is picked.
                Click(form, "mnuEVSelectTool");
                blast.SelectNone();
                ((SPBaseline)blast.Baselines.Cast<object>().Single()).Selected = true;
                Answering(new Dictionary<string, Action<Form>>
                {
                    ["frmEditBaselineDlg"] = f =>
                    {
                        All(f).OfType<NumericUpDown>().Single().Value = 2;
                        Press(f, "OK");
                    },
                }, () => Click(form, "mnuEditEdit"));
                // Rows 4 m apart at y 0 and 4 move out by 2 to y 2 and 6.
                Assert.Equal(new[] { 2.0, 6.0 }, blast.Holes().Select(h => Math.Round(h.Coords.Y, 3)).Distinct());
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Tools > General > Move Copy Entities in feet: a hole moved by X 10 ft is 3.048 m along,
        // its toe with it.
        [Fact]
        public void MoveCopyEntitiesTakesTheOffsetInTheDisplayUnit()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                UnitsMgr.SetUnits(false);
                SPBlast blast = Blast(form);
                blast.UndoManager.BeginTransaction("Add hole");
                BaseHole hole = blast.AddHole(new T3DVector(0, 0, 50), new T3DVector(0, 0, 38), new HoleDesignData(), Guid.NewGuid());
                blast.UndoManager.CommitTransaction();
                hole.Selected = true;
                Answering(new Dictionary<string, Action<Form>>
                {
                    ["frmMoveCopyEntitiesDlg"] = f =>
                    {
                        // The topmost number box is taken as the X offset.
                        All(f).OfType<NumericUpDown>().OrderBy(n => n.Top).First().Value = 10;
                        Press(f, "OK");
                    },
                }, () => Click(form, "mnuToolsGeneralMoveCopyEntities"));
                Assert.Equal(3.048, hole.Coords.X, 3);
                // The toe moves the same 3.048 m as the collar.
                Assert.Equal(3.048, hole.ToePt.X, 3);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Row tool in feet (no baseline): a row drawn at spacing 10 ft, hole offset 5 ft has its
        // holes 1.524 m in and 3.048 m apart.
        [Fact]
        public void RowToolTakesSpacingAndOffsetInTheDisplayUnit()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                UnitsMgr.SetUnits(false);
                SPBlast blast = Blast(form);
                Click(form, "mnuRowTool");
                Form workbox = Workbox("frmAddIndRowDlg");
                Number(workbox, "Spacing").Value = 10;
                Number(workbox, "Hole offset").Value = 5;
                var view = (EVOpenGLControl)MainProgramTests.Field(form, "glControl1");
                ClickAt(view, new T3DVector(0, 0, 0));
                ClickAt(view, new T3DVector(10, 0, 0));
                // Single fails unless the tool made exactly one row, with no baseline.
                SPRow row = (SPRow)Assert.Single(blast.Rows.Cast<object>());
                Assert.Equal(3.048, row.Spacing, 4);
                // 5 ft × 0.3048 = 1.524 m.
                Assert.Equal(1.524, row.HoleOfs, 4);
                List<BaseHole> holes = blast.Holes().OrderBy(h => h.Coords.X).ToList();
                // Compared to 2 decimals, so this only checks that the spacing was not left in
                // feet.
                Assert.Equal(3.048, holes[1].Coords.X - holes[0].Coords.X, 2);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Simple pattern tool (without advanced hole layout) in feet: a 3 x 2 pattern at burden
        // 12 ft, spacing 15 ft has its rows 3.6576 m and its holes 4.572 m apart.
        [Fact]
        public void SimplePatternToolTakesBurdenAndSpacingInTheDisplayUnit()
        {
            // The basic variant uses the simple dialogs instead of workboxes; Dispose restores the
            // variant.
            SPFeatures.Variant = SPFeatures.SPVariant.Shotplus;
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                UnitsMgr.SetUnits(false);
                // The simple tool asks for its values in a dialog before the view clicks, so that
                // dialog is answered during the menu click.
                Answering(new Dictionary<string, Action<Form>>
                {
                    ["frmAddSimplePatternDlg"] = f =>
                    {
                        Number(f, "Burden").Value = 12;
                        Number(f, "Spacing").Value = 15;
                        Number(f, "Holes a row").Value = 3;
                        Number(f, "Rows").Value = 2;
                        Press(f, "OK");
                    },
                }, () => Click(form, "mnuPatternTool"));
                var view = (EVOpenGLControl)MainProgramTests.Field(form, "glControl1");
                ClickAt(view, new T3DVector(0, 0, 0));
                ClickAt(view, new T3DVector(30, 0, 0));
                List<BaseHole> holes = Blast(form).Holes().ToList();
                Assert.Equal(6, holes.Count);
                // Holes 0 and 1 are next to each other in the first row: 15 × 0.3048 = 4.572 m
                // apart.
                Assert.Equal(15 * 0.3048, holes[1].Coords.X - holes[0].Coords.X, 3);
                // With three holes a row, hole 3 starts the second row, so the Y gap is the
                // burden: 12 × 0.3048 = 3.6576 m.
                Assert.Equal(12 * 0.3048, holes[3].Coords.Y - holes[0].Coords.Y, 3);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Simple row tool in feet: a row drawn at spacing 10 ft has its holes 3.048 m apart.
        [Fact]
        public void SimpleRowToolTakesTheSpacingInTheDisplayUnit()
        {
            SPFeatures.Variant = SPFeatures.SPVariant.Shotplus;
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                UnitsMgr.SetUnits(false);
                Answering(new Dictionary<string, Action<Form>>
                {
                    ["frmAddSimpleRowDlg"] = f =>
                    {
                        Number(f, "Spacing").Value = 10;
                        Press(f, "OK");
                    },
                }, () => Click(form, "mnuRowTool"));
                var view = (EVOpenGLControl)MainProgramTests.Field(form, "glControl1");
                ClickAt(view, new T3DVector(0, 0, 0));
                ClickAt(view, new T3DVector(10, 0, 0));
                List<BaseHole> holes = Blast(form).Holes().OrderBy(h => h.Coords.X).ToList();
                // A 10 m line at 3.048 m spacing holds holes at 0, 3.048, 6.096 and 9.144, four in
                // all.
                Assert.Equal(4, holes.Count);
                Assert.Equal(3.048, holes[1].Coords.X - holes[0].Coords.X, 3);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Drill Between Lines with a collar line and a toe line selected: Create at spacing 5 m
        // drills three holes, each to the point across on the toe line.
        [Fact]
        public void DrillBetweenLinesTakesTheLinesSelectedBeforeIt()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                SPBlast blast = Blast(form);
                // Collar line at height 50 along y 0.
                PolylineClass collars = AddLine(blast, new T3DVector(0, 0, 50), new T3DVector(10, 0, 50));
                // Toe line at height 38, 3 m across at y 3.
                PolylineClass toes = AddLine(blast, new T3DVector(0, 3, 38), new T3DVector(10, 3, 38));
                collars.Selected = true;
                // Both lines are selected before the tool opens, so it can take them as its collar
                // and toe lines.
                toes.Selected = true;
                Click(form, "mnuToolsDrillBetweenLinesTool");
                Form workbox = Workbox("frmDrillHolesBetweenLines");
                Number(workbox, "Spacing").Value = 5;
                Press(workbox, "Create");
                // Toes at 0, 5 and 10 along the 10 m toe line at 5 m spacing.
                Assert.Equal(new[] { 0.0, 5.0, 10.0 }, blast.Holes().Select(h => Math.Round(h.ToePt.X, 3)));
                Assert.All(blast.Holes(), h => Assert.Equal(3, h.ToePt.Y, 3));
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        private static SPBlast Blast(SPMainForm form)
        {
            return (SPBlast)MainProgramTests.Field(form, "_Project");
        }

        private static void Click(SPMainForm form, string item)
        {
            ((BarItem)MainProgramTests.Field(form, item)).PerformClick();
            // About 200 ms of message pumping lets the command open its windows and run its
            // handlers before the test goes on.
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        private static PolylineClass AddLine(SPBlast blast, params T3DVector[] points)
        {
            // The line is added and marked for undo inside one transaction, as the other entity
            // additions are.
            blast.UndoManager.BeginTransaction("Add line");
            var line = new PolylineClass(PolylineClassType.Polyline) { Layer = blast.LayerManager.DefaultLayer };
            foreach (T3DVector p in points)
                line.CoordsList.Add(p);
            blast.AddEntity(line, false);
            blast.UndoManager.MarkForAddUndo(line);
            blast.UndoManager.CommitTransaction();
            // Nothing is left selected, so each caller selects only what its tool should use.
            blast.SelectNone();
            return line;
        }

        // A left click on the view as the mouse gives it: down, up, click.
        private static void ClickAt(EVOpenGLControl view, T3DVector world)
        {
            // Converts the world point to the view's pixel position at its current zoom.
            System.Drawing.Point p = view.WorldToScreen(world);
            // The protected handlers are called through reflection in the order a real mouse gives
            // them, so the tool sees a complete left click.
            foreach (string handler in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
        }

        /// <summary>
        /// Runs the click while a timer answers each new window: by its type's handler, else (the
        /// hole properties, message boxes) with its first button, OK or Yes.
        /// </summary>
        private static void Answering(Dictionary<string, Action<Form>> handlers, Action click)
        {
            // Windows already open when the helper starts are never answered.
            var seen = Application.OpenForms.Cast<Form>().ToList();
            // Per-window state passed to AnswerDue, which decides on each tick whether a window is
            // due to be answered.
            var ticks = new Dictionary<Form, int>();
            // A Windows Forms timer ticks on the UI thread's message loop, so it can fire while
            // click is inside a window's own loop; the using block stops it once click returns.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && !seen.Contains(x) && MainProgramTests.AnswerDue(ticks, x)).ToList())
                    {
                        // BeginInvoke posts the answer to run after the tick returns rather than
                        // inside it.
                        f.BeginInvoke(new Action(() =>
                        {
                            if (handlers.TryGetValue(f.GetType().Name, out Action<Form> answer))
                                answer(f);
                            else
                                All(f).OfType<Button>().First(b => b.Text == "OK" || b.Text == "Yes").PerformClick();
                        }));
                    }
                };
                timer.Start();
                click();
            }
        }

        private static Form Workbox(string type)
        {
            // Last picks the most recently opened visible window of that type, in case an earlier
            // one is still open.
            return Application.OpenForms.Cast<Form>().Last(f => f.Visible && f.GetType().Name == type);
        }

        // The number box beside a label, in a table or a column of rows.
        private static NumericUpDown Number(Form f, string label)
        {
            // Matches the label's exact text; Single throws if it is missing or repeated.
            Label l = All(f).OfType<Label>().Single(x => x.Text == label);
            if (l.Parent is TableLayoutPanel table)
                return (NumericUpDown)table.Controls[table.Controls.IndexOf(l) + 1];
            // Otherwise the number box with the same parent whose top is closest to the label's is
            // taken.
            return All(f).OfType<NumericUpDown>().Where(n => n.Parent == l.Parent).OrderBy(n => Math.Abs(n.Top - l.Top)).First();
        }

        private static void Press(Form f, string text)
        {
            All(f).OfType<Button>().First(b => b.Text == text).PerformClick();
        }

        private static object Field(object o, string name)
        {
            // Reads a private instance field by name; a wrong name leaves GetField with null, so
            // GetValue throws.
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        private static IEnumerable<Control> All(Control c)
        {
            // Depth first: each control comes before its children, so First matches the outermost
            // control in tab order.
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in All(x))
                    yield return y;
            }
        }
    }
}
