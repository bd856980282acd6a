using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Xunit;

namespace Galmevo.Tests
{
    // The main window's hole table, text export, hole edit, loading editor and view windows
    // on a blast of four holes.
    [Collection("Cloud")]
    public class ViewWindowsTests
    {
        /// <summary>A new blast in the main window with four 10 m holes 4 m apart, the second leaning east; all selected.</summary>
        private static SPMainForm ShowWithFourHoles(out List<SPHole> holes)
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
            blast.UndoManager.BeginTransaction("Add holes");
            holes = Enumerable.Range(0, 4)
                .Select(i => (SPHole)blast.AddHole(new T3DVector(4 * i, 0, 100), new T3DVector(4 * i + (i == 1 ? 3 : 0), 0, 90), new HoleDesignData(), Guid.Empty))
                .ToList();
            blast.UndoManager.CommitTransaction();
            holes.ForEach(h => h.Selected = true);
            return form;
        }

        private static void Click(SPMainForm form, string item)
        {
            ((BarItem)MainProgramTests.Field(form, item)).PerformClick();
        }

        /// <summary>While the click runs, each window it opens is handed to answer (again while it stays open).</summary>
        private static void ClickAnswering(SPMainForm form, string item, Action<Form> answer)
        {
            var seen = Application.OpenForms.Cast<Form>().ToList();
            var ticks = new Dictionary<Form, int>();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !seen.Contains(f) && MainProgramTests.AnswerDue(ticks, f)).ToList())
                    {
                        // Answered from the message loop, so that the timer goes on ticking in a window the answer opens.
                        f.BeginInvoke(new Action(() => answer(f)));
                    }
                };
                timer.Start();
                Click(form, item);
            }
        }

        private static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        private static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        private static void PressButton(Form f, string text)
        {
            AllControls(f).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        private static IEnumerable<Control> AllControls(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in AllControls(x)) yield return y;
            }
        }

        // View > Table View shows a row a hole as it opens, the bearing in degrees.
        [Fact]
        public void TableViewOpensWithTheHolesAndTheirBearingInDegrees()
        {
            SPMainForm form = ShowWithFourHoles(out _);
            try
            {
                Click(form, "mnuTableView");
                var grid = (DataGridView)Field(MainProgramTests.Field(form, "_HoleTableViewWindow"), "gridHoles");
                Assert.Equal(4, grid.Rows.Count);
                Assert.Equal("A2", grid.Rows[1].Cells["HoleID"].Value);
                Assert.Equal("90.0 °", grid.Rows[1].Cells["Bearing"].Value);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // View > Table View: with a row picked, a product added in its loading editor (Add, then a
        // click in the hole) is in that hole's loading.
        [Fact]
        public void TableViewAddsADeckToThePickedHolesLoading()
        {
            SPMainForm form = ShowWithFourHoles(out List<SPHole> holes);
            try
            {
                Click(form, "mnuTableView");
                object view = MainProgramTests.Field(form, "_HoleTableViewWindow");
                var grid = (DataGridView)Field(view, "gridHoles");
                grid.CurrentCell = grid.Rows[1].Cells[0];
                var editor = (ucLoadingEditor)Field(view, "ucLoadingEditor1");
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                ((Galmevo.RMLibrary.RMResourceMgr)blast.Resources).AddTestResources();
                string anfo = blast.Resources.Resources().OfType<Galmevo.RMLibrary.ExplResource>().First(r => r.Name == "ANFO").GetGRID();
                editor.ExplChoices = "ANFO;" + anfo + ";2;false;false;|";
                var list = (ListBox)Field(editor, "lbxAddItems");
                list.SelectedIndex = 0;
                Call(editor, "listBoxControl1_Click", list, EventArgs.Empty);
                var hole = (System.Drawing.Rectangle)Field(editor, "_HoleOutline");
                Call(editor, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, hole.X + hole.Width / 2, hole.Y + hole.Height / 2, 0));
                Assert.Contains(holes[1].Loading.Decks, d => d.ExplosiveGRID == anfo);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // File > Export > Text previews a row for each open-pit hole under the field row.
        [Fact]
        public void TextExportWritesTheOpenPitHoles()
        {
            SPMainForm form = ShowWithFourHoles(out _);
            string preview = null;
            try
            {
                ClickAnswering(form, "mnuFileExportText", f =>
                {
                    if (f.GetType().Name == "frmTextExportDialog")
                    {
                        // As a double click on the field tree's "hole data" does.
                        Call(f, "enterFields");
                        Call(f, "addFieldNode", "Export hole data");
                        PressButton(f, "Preview");
                        f.Close();
                    }
                    else
                    {
                        preview = ((Calnoza.WinForms.frmMemoOutput)f).Content;
                        f.Close();
                    }
                });
                string[] lines = preview.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                Assert.StartsWith("ID,", lines[0]);
                Assert.Equal(new[] { "A1", "A2", "A3", "A4" }, lines.Skip(1).Select(l => l.Split(',')[0]));
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Edit > Edit on a hole, OK with its optional fields left empty: no refusal, the length stays.
        [Fact]
        public void HoleEditWithEmptyOptionalFieldsKeepsTheLength()
        {
            SPMainForm form = ShowWithFourHoles(out List<SPHole> holes);
            var boxes = new List<string>();
            try
            {
                holes.Skip(1).ToList().ForEach(h => h.Selected = false);
                double length = holes[0].Length;
                Form dialog = null;
                ClickAnswering(form, "mnuEditEdit", f =>
                {
                    if (f.GetType().Name == "frmEditHoleDlg")
                    {
                        dialog = f;
                        PressButton(f, "OK");
                    }
                    else
                    {
                        boxes.Add(f.Text);
                        f.DialogResult = DialogResult.OK;
                        dialog.BeginInvoke(new Action(() => PressButton(dialog, "Cancel")));
                    }
                });
                Assert.Empty(boxes);
                Assert.Equal(length, holes[0].Length, 6);
                Assert.Null(holes[0].MeasuredLength);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Tools > Holes > Edit Loading on the selected holes: Add Deck, a length for it, OK.
        [Fact]
        public void AddDeckThenOkGivesEachSelectedHoleTwoDecks()
        {
            SPMainForm form = ShowWithFourHoles(out List<SPHole> holes);
            try
            {
                ClickAnswering(form, "mnuToolsHolesEditLoading", f =>
                {
                    if (f.GetType().Name == "frmEditExplLoadingDlg")
                    {
                        ((Control)Field(f, "btnAddDeck")).GetType().GetMethod("PerformClick").Invoke(Field(f, "btnAddDeck"), null);
                        var view = (DevExpress.XtraGrid.Views.Grid.GridView)Field(f, "gridExplView");
                        view.SetRowCellValue(view.FocusedRowHandle, "DisplayLengthNodelete", 5.0);
                    }
                    PressButton(f, "OK");
                });
                Assert.All(holes, h => Assert.Equal(2, h.Loading.NumDecks));
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // View > Loading shows the selected hole's loading.
        [Fact]
        public void LoadingWindowShowsTheSelectedHole()
        {
            SPMainForm form = ShowWithFourHoles(out List<SPHole> holes);
            try
            {
                holes.ForEach(h => h.Selected = h == holes[2]);
                Click(form, "mnuViewLoading");
                var window = (frmSingleHoleView)MainProgramTests.Field(form, "_LoadingWindow");
                Assert.Same(holes[2], window.Hole);
                var chart = (Galmevo.CommonDesign.Controls.LoadingChart)Field(window, "_Chart");
                Assert.Same(holes[2].Loading, chart.Loading);
                Assert.Equal("A3", chart.HoleID);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Tools > Front Row opens the Row View side on (the eye level with the blast), not in plan,
        // with the holes' collars and toes in the window.
        [Fact]
        public void FrontRowOpensTheRowViewSideOn()
        {
            SPMainForm form = ShowWithFourHoles(out List<SPHole> holes);
            try
            {
                Click(form, "mnuFrontRowTool");
                Application.DoEvents();
                var view = (EVOpenGLControl)Field(MainProgramTests.Field(form, "_RowView"), "glControl");
                view.Viewport.GetEyeAngles(out double elevation, out _);
                Assert.Equal(0, elevation, 6);
                Assert.All(holes.SelectMany(h => new[] { h.Coords, h.ToePt }), p => Assert.True(view.ClientRectangle.Contains(view.WorldToScreen(p)), p.ToString()));
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // View > Front Row Volume View shows each front-row hole's volume: four vertical 10 m holes 4 m
        // apart in a row, the face 3 m ahead at the collars and 5.5 m at the toes, give a middle hole
        // 4 m by 4.25 m on average over 21 half-metre levels, 178.5 m3.
        [Fact]
        public void FrontRowVolumeViewShowsTheHolesVolumes()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                blast.UndoManager.BeginTransaction("Add holes");
                for (int i = 0; i < 4; i++)
                    blast.AddHole(new T3DVector(0, 4 * i, 100), new T3DVector(0, 4 * i, 90), new HoleDesignData(), Guid.NewGuid());
                blast.UndoManager.CommitTransaction();
                var face = new[] { -10, 3, 6, 20 }.SelectMany(x => new[] { new T3DVector(x, -10, x < 5 ? 100 : 88), new T3DVector(x, 30, x < 5 ? 100 : 88) });
                ((SPSurfaceMgr)blast.SurfaceMgr).RegisterSurface(SPSurfaceType.BlastFace, new SPSurfaceClass { Delaunay = new EVDelaunay(face.ToArray(), true) }, null);
                Click(form, "mnuViewFrontRowVolumeView");
                Application.DoEvents();
                var grid = (DevExpress.XtraGrid.Views.Grid.GridView)Field(MainProgramTests.Field(form, "_FrontRowBurdenView"), "gridView1");
                Assert.Equal(178.5, (double)grid.GetRowCellValue(1, "DisplayVolume"), 6);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // View > Front Row Volume View on a blast with holes but no face surface lists the holes.
        [Fact]
        public void FrontRowVolumeViewListsTheHolesOfABlastWithoutAFace()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                blast.UndoManager.BeginTransaction("Add holes");
                for (int i = 0; i < 4; i++)
                    blast.AddHole(new T3DVector(0, 4 * i, 100), new T3DVector(0, 4 * i, 90), new HoleDesignData(), Guid.NewGuid());
                blast.UndoManager.CommitTransaction();
                Click(form, "mnuViewFrontRowVolumeView");
                Application.DoEvents();
                var grid = (DevExpress.XtraGrid.Views.Grid.GridView)Field(MainProgramTests.Field(form, "_FrontRowBurdenView"), "gridView1");
                Assert.Equal(4, grid.RowCount);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Tools > Project Line To Surface projects the selected polygon's points at the angle from
        // vertical typed in degrees: 30 degrees from 10 m above a flat surface lands 10 tan 30 m aside.
        [Fact]
        public void ProjectLineToSurfaceProjectsAtTheAngleTyped()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                var flat = new[] { new T3DVector(-100, -100, 0), new T3DVector(100, -100, 0), new T3DVector(100, 100, 0), new T3DVector(-100, 100, 0), new T3DVector(0, 0, 0) };
                ((SPSurfaceMgr)blast.SurfaceMgr).RegisterSurface(SPSurfaceType.Polygon, new SPSurfaceClass { Delaunay = new EVDelaunay(flat, true) }, null);
                var line = new PolylineClass(PolylineClassType.Polygon) { Layer = blast.LayerManager.DefaultLayer };
                line.CoordsList.AddRange(new[] { new T3DVector(0, -10, 10), new T3DVector(0, 10, 10) });
                blast.AddEntity(line, false);
                blast.Select(line);
                ClickAnswering(form, "mnuToolsProjectLineToSurface", f =>
                {
                    if (f is Galmevo.SPCommon.Forms.frmProjectLineToSurfaceInput)
                        ((NumericUpDown)Field(f, "editDistance")).Value = 30;
                    PressButton(f, "OK");
                });
                PolylineClass projected = blast.Entities().OfType<PolylineClass>().Single(p => p != line);
                Assert.Equal(2, projected.CoordsList.Count);
                Assert.All(projected.CoordsList, p => Assert.Equal(-10 * Math.Tan(Math.PI / 6), p.X, 6));
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // The horizontal slice cuts only the holes crossing its level, each where it crosses.
        [Fact]
        public void HorizontalSliceCutsTheHolesCrossingTheLevel()
        {
            SPMainForm form = ShowWithFourHoles(out List<SPHole> holes);
            try
            {
                Click(form, "mnuViewHorizontalSlice");
                var slice = (frmHorizontalSliceView)MainProgramTests.Field(form, "_HorizontalSliceView");
                slice.Level = holes[1].Coords.Z + (holes[1].ToePt.Z - holes[1].Coords.Z) / 2;
                var cuts = slice.Cuts();
                Assert.Equal(4, cuts.Count);
                var a2 = cuts.Single(c => c.Key == holes[1]).Value;
                Assert.Equal((holes[1].Coords.X + holes[1].ToePt.X) / 2, a2.X, 6);
                slice.Level = holes[0].Coords.Z + 1;
                Assert.Empty(slice.Cuts());
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }

        // Tools > Vibration Analysis marks the charges' firing times: an electronic charge without
        // its own time at its hole's, a non-electronic one with no time left out.
        [Fact]
        public void VibrationTraceTakesTheChargesFiringTimes()
        {
            SPMainForm form = ShowWithFourHoles(out List<SPHole> holes);
            try
            {
                Click(form, "mnuToolsVibrationAnalysis");
                var trace = (frmVibrationTraceSwift)MainProgramTests.Field(form, "_VibrationTraceWindow");
                FieldInfo charges = typeof(BaseHole).GetField("_Charges", BindingFlags.Instance | BindingFlags.NonPublic);
                holes.ForEach(h => h.MeanTime = 25);
                charges.SetValue(holes[0], new[] { new Galmevo.CommonDesign.Classes.ChargeInfo { EBS = true, MeanTime = -1 } });
                charges.SetValue(holes[1], new[] { new Galmevo.CommonDesign.Classes.ChargeInfo { MeanTime = 42 } });
                charges.SetValue(holes[2], new[] { new Galmevo.CommonDesign.Classes.ChargeInfo { MeanTime = 1e7 } });
                Assert.Equal(new[] { "A1:25", "A2:42" }, trace.FiringTimes().Select(x => x.Key + ":" + x.Value));
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }
    }
}
