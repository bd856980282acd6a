using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Forms;
using Xunit;

namespace Galmevo.Tests
{
    public class TunnelsFormsTests
    {
        private static List<T3DVector> Rectangle(double width, double height)
        {
            return new List<T3DVector>
            {
                new T3DVector(-width / 2, 0, 0), new T3DVector(-width / 2, height, 0),
                new T3DVector(width / 2, height, 0), new T3DVector(width / 2, 0, 0)
            };
        }

        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>Clicks the named menu item of the editor, as the user does.</summary>
        private static void Click(Form editor, string item)
        {
            var field = editor.GetType().GetField(item, BindingFlags.Instance | BindingFlags.NonPublic);
            ((DevExpress.XtraBars.BarItem)field.GetValue(editor)).PerformClick();
        }

        /// <summary>A new blast as the main window makes it, with a selected 10 m square.</summary>
        private static Galmevo.SPCommon.SPBlast BlastWithSelectedSquare(out PolylineClass square)
        {
            TestPreferences.Fresh("TunnelsFormsTests");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSInterDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSIntraDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("Recovery/RecoveryFiles", "");
            var blast = new Galmevo.SPCommon.SPBlast();
            BlastContext.Context = blast;
            square = new PolylineClass(PolylineClassType.Polygon, blast.LayerManager.LayerByID(SPLayerDefs.BOUNDS_LAYER));
            square.CoordsList.AddRange(new[] { new T3DVector(0, 0, 0), new T3DVector(10, 0, 0), new T3DVector(10, 10, 0), new T3DVector(0, 10, 0) });
            blast.UndoManager.BeginTransaction("Add polygon");
            blast.AddEntity(square, false);
            blast.UndoManager.MarkForAddUndo(square);
            blast.UndoManager.CommitTransaction();
            blast.Select(square);
            return blast;
        }

        /// <summary>Runs a dialog call, filling the dialog of type T it opens and pressing OK.</summary>
        private static bool Answering<T>(Func<bool> call, Action<T> fill) where T : Form
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && !before.Contains(f));
                    if (dialog == null)
                        return;
                    timer.Stop();
                    fill(dialog);
                    ((Button)dialog.AcceptButton).PerformClick();
                };
                timer.Start();
                return call();
            }
        }

        // The custom profile editor opened on a profile file shows that profile; a
        // polyline picked and converted becomes the profile (the old one goes, as does the
        // polyline), and Save then closing gives back the file, which holds the edited profile.
        [Fact]
        public void CustomProfileEditorConvertsAPickedPolylineToTheProfileAndSavesIt()
        {
            TestPreferences.Fresh("TunnelsFormsTests");
            // As the program's general options set it at start.
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetDefault("General/BlackBackground", (object)"false");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".SPP2");
            var owner = new SPTProfileOwner();
            var profile = new SPTCustomProfileObject();
            profile.CoordsList.AddRange(Rectangle(4, 4));
            profile.PrepareEndPoints();
            profile.Layer = owner.LayerManager.LayerByID((int)SPT_LayerType.IrregularProfile);
            owner.AddEntity(profile, false);
            var polyline = new PolylineClass(PolylineClassType.Polyline, owner.LayerManager.LayerByID(SPLayerDefs.POLYLINES_LAYER));
            polyline.CoordsList.AddRange(Rectangle(6, 5));
            owner.AddEntity(polyline, false);
            owner.FileName = file;
            owner.DataFileMgr.Thumbnail = new Bitmap(8, 8);
            owner.SaveFile();

            int shownPoints = -1;
            Exception failure = null;
            var before = Application.OpenForms.Cast<Form>().ToList();
            object stale = BlastContext.Context; // this test's owner, or one an earlier test left
            bool ok;
            string result = file;
            using (var timer = new Timer { Interval = 300 })
            {
                timer.Tick += (s, e) =>
                {
                    var editor = Application.OpenForms.OfType<frmCustomProfileEditor>().FirstOrDefault(f => f.Visible && !before.Contains(f));
                    // Shown opens the file; until then the editor has no profile to show.
                    if (editor == null || !(BlastContext.Context is SPTProfileOwner) || BlastContext.Context == stale)
                        return;
                    timer.Stop();
                    try
                    {
                        var shown = (SPTProfileOwner)BlastContext.Context;
                        shownPoints = shown.FindProfile().CoordsList.Count;
                        shown.Select(shown.Entities().OfType<PolylineClass>().Single(p => !(p is SPTCustomProfileObject)));
                        Click(editor, "mnuToolsConvertPolylineToProfile");
                        Click(editor, "mnuFileSave");
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                    }
                    editor.Close();
                };
                timer.Start();
                ok = frmCustomProfileEditor.ExecuteEdit(null, ref result, true);
            }

            Assert.Null(failure);
            Assert.True(ok);
            Assert.Equal(file, result);
            Assert.Equal(4, shownPoints);

            var read = new SPTProfileOwner { FileName = file };
            read.ReadFile(false);
            var saved = read.FindProfile();
            Assert.Equal(Rectangle(6, 5).Select(p => (p.X, p.Y)), saved.CoordsList.Select(p => (p.X, p.Y)));
            Assert.Single(read.Entities());
            Assert.NotEqual(-1, saved.StartPoint);
            Assert.NotEqual(-1, saved.EndPoint);
        }
        // Expand Polygon as the main window runs it: the tunnel dialog's distance,
        // expansion and keep choice go to the blast, whose selected square grows by the distance
        // on every side, the original kept beside it.
        [Fact]
        public void ExpandPolygonDialogGrowsTheBlastsSelectedSquareKeepingTheOriginal()
        {
            var blast = BlastWithSelectedSquare(out PolylineClass square);
            double distance = 0;
            int expansion = 0;
            bool keep = false;
            Assert.True(Answering<frmExpandPolygonDlg>(() => frmExpandPolygonDlg.Execute(null, out distance, out expansion, out keep),
                dialog => dialog.Controls.OfType<NumericUpDown>().Single().Value = 1));
            blast.ExpandPolygon(distance, expansion, keep);

            var polygons = blast.Entities().OfType<PolylineClass>().Where(p => p.PolylineType == PolylineClassType.Polygon).ToList();
            Assert.Equal(2, polygons.Count);
            Assert.Equal(0, square.CoordsList.Min(p => p.X));
            var grown = polygons.Single(p => p != square);
            Assert.Equal(-1, grown.CoordsList.Min(p => p.X), 6);
            Assert.Equal(11, grown.CoordsList.Max(p => p.X), 6);
            Assert.Equal(-1, grown.CoordsList.Min(p => p.Y), 6);
            Assert.Equal(11, grown.CoordsList.Max(p => p.Y), 6);
        }

        // Move / Copy Entities as the main window runs it: with Copy ticked the selected
        // square is copied by the dialog's offset and the original stays where it was.
        [Fact]
        public void MoveCopyDialogCopiesTheSelectedSquareByTheOffset()
        {
            var blast = BlastWithSelectedSquare(out PolylineClass square);
            T3DVector offset = null;
            bool copy = false;
            Assert.True(Answering<frmMoveCopyEntitiesDlg>(() => frmMoveCopyEntitiesDlg.Execute(null, out offset, out copy), dialog =>
            {
                var numbers = dialog.Controls.OfType<NumericUpDown>().OrderBy(n => n.Top).ToList();
                numbers[0].Value = 3;
                numbers[1].Value = 4;
                dialog.Controls.OfType<CheckBox>().Single().Checked = true;
            }));
            blast.MoveCopyEntities(offset, copy);

            var polygons = blast.Entities().OfType<PolylineClass>().Where(p => p.PolylineType == PolylineClassType.Polygon).ToList();
            Assert.Equal(2, polygons.Count);
            Assert.Equal(0, square.CoordsList.Min(p => p.X));
            var copied = polygons.Single(p => p != square);
            Assert.Equal(new[] { (3.0, 4.0), (13.0, 4.0), (13.0, 14.0), (3.0, 14.0) }, copied.CoordsList.Select(p => (p.X, p.Y)));
        }

        // The powder factor workbox in feet: four corner holes picked round a 4 x 3 face of a round
        // advancing 3.5 m give 42 m3 of rock, shown in cubic feet, the unit its label names.
        [Fact]
        public void PowderFactorWorkboxShowsTheRockVolumeInTheVolumeUnit()
        {
            TestPreferences.Fresh("TunnelsFormsTests");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSInterDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSIntraDeckMethod", "0");
            var cut = new SPTCutOwner(null, false) { RequiredAdvance = 3.5 };
            BlastContext.Context = cut;
            foreach (var p in new[] { (0, 0), (4, 0), (4, 3), (0, 3) })
            {
                var hole = new SPTHole(new T3DVector(p.Item1, p.Item2, 0), new SPTHoleDesignData()) { Layer = cut.LayerManager.LayerByID(2) };
                cut.AddEntity(hole, false);
                cut.Select(hole);
            }
            QuateLio.UnitsMgr.SetUnits(false);
            try
            {
                using (var workbox = new frmPowderFactorWorkbox { Blast = cut })
                {
                    Control Of(string name) => (Control)typeof(frmPowderFactorWorkbox).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(workbox);
                    ((DevExpress.XtraEditors.CheckEdit)Of("checkEdit2")).Checked = true;
                    workbox.Notification(new NotificationSelectionChanged());
                    Assert.Equal(QuateLio.UnitsMgr.Convert(42.0, QuateLio.UnitType.Volume).ToString("f3"), Of("labelRockVolume").Text);
                }
            }
            finally
            {
                QuateLio.UnitsMgr.SetUnits(true);
            }
        }

        // A second point file imported into the tunnel scan (the shotcrete scan after the blasted
        // one) gives the scan the points it holds, not those of the earlier import.
        [Fact]
        public void TunnelScanShotcreteImportTakesTheNewFilesPoints()
        {
            TestPreferences.Fresh("TunnelsFormsTests");
            string folder = BlastFilesMenuTests.DialogFolder(), file = Path.Combine(folder, "shotcrete.las");
            using (var w = new BinaryWriter(File.Create(file), System.Text.Encoding.ASCII))
            {
                w.Write(System.Text.Encoding.ASCII.GetBytes("LASF"));
                w.Write(new byte[20]); w.Write((byte)1); w.Write((byte)2); w.Write(new byte[68]);
                w.Write((ushort)227); w.Write((uint)227); w.Write((uint)0); w.Write((byte)1); w.Write((ushort)28); w.Write((uint)2); w.Write(new byte[20]);
                foreach (double d in new[] { 0.01, 0.01, 0.01, 0, 0, 0, 0, 0, 0, 0, 0, 0 }) w.Write(d);
                for (int i = 0; i < 2; i++) { w.Write(100 * i); w.Write(0); w.Write(0); w.Write(new byte[16]); }
            }
            var project = new Galmevo.SPTunnels.SPTProject(false, false);
            project.TunnelCoordinates.ProjectLine.AddRange(new[] { new T3DVector(0, 0, 0), new T3DVector(0, 100, 0) });
            using (var scanForm = new frmTunnelScan())
            {
                scanForm.TunnelScan.SetCoordinates(project.TunnelCoordinates, new SPTBlastCoordinates { DistanceAlongLine = 10 });
                object Of(string name) => typeof(frmTunnelScan).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(scanForm);
                // As Execute and Load link them.
                typeof(frmTunnelScan).GetField("_Blast", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(scanForm, new Galmevo.SPTunnels.SPTBlast(false, false, 3.0));
                ((ucTunnelScanTools)Of("ucTunnelScanTools1")).TunnelScanForm = scanForm;
                ((ucTunnelScanResults)Of("ucTunnelScanResults1")).TunnelScanForm = scanForm;
                var owner = (TunnelScanEntityOwner)Of("_DataOwner");
                // The blasted scan's points, as its import left them.
                var blasted = new PolylineClass(PolylineClassType.Points, owner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_BLASTED_POINTS));
                blasted.CoordsList.AddRange(Rectangle(4, 4));
                owner.AddEntity(blasted, false);

                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (s, e) =>
                    {
                        var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f != scanForm
                            && All(f).OfType<Button>().Any(b => b.Text.Replace("&", "") == "Open"));
                        if (dialog == null)
                            return;
                        All(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
                    };
                    timer.Start();
                    typeof(frmTunnelScan).GetMethod("ImportLAS", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(scanForm,
                        new object[] { "", scanForm.TunnelScan.ShotcreteScan, owner.LayerManager.LayerByID(TunnelScanEntityOwner.LAYER_SHOTCRETE_POINTS) });
                }

                Assert.Equal(2, scanForm.TunnelScan.ShotcreteScan.PointCount());
                Assert.Equal(TunnelScanEntityOwner.LAYER_BLASTED_POINTS, blasted.Layer.ID);
            }
            Directory.Delete(folder, true);
        }

        // The tunnel view of a project with no tunnel line shows no data, and moving along the
        // line (as picking a scan in the section list does) leaves it so.
        [Fact]
        public void TunnelViewOfAProjectWithNoTunnelLineTakesADistance()
        {
            TestPreferences.Fresh("TunnelsFormsTests");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetDefault("General/BlackBackground", (object)"false");
            var errors = new List<Exception>();
            System.Threading.ThreadExceptionEventHandler caught = (s, e) => errors.Add(e.Exception);
            Application.ThreadException += caught;
            try
            {
                using (var view = new frmTunnelView { DataOwner = new Galmevo.SPTunnels.SPTProject(false, false) })
                {
                    view.Show();
                    Application.DoEvents();
                    view.SetDistance(5);
                    view.Close();
                }
            }
            finally
            {
                Application.ThreadException -= caught;
            }
            Assert.Empty(errors);
        }

        // The long section of the tunnel line draws before a project is given to it.
        [Fact]
        public void TunnelLineOverviewPaintsWithoutAProject()
        {
            using (var overview = new ucTunnelLineOverview { Size = new Size(300, 120) })
            using (var image = new Bitmap(300, 120))
            {
                var chart = (Control)typeof(ucTunnelLineOverview).GetField("chartTunnel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(overview);
                chart.DrawToBitmap(image, new System.Drawing.Rectangle(0, 0, 300, 120));
            }
        }

        // The cut editor opened for a new cut has the project it was given while it is shown.
        [Fact]
        public void NewCutEditorHasItsProjectWhileShown()
        {
            TestPreferences.Fresh("TunnelsFormsTests");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetDefault("General/BlackBackground", (object)"false");
            var project = new Galmevo.SPTunnels.SPTProject(false, false);
            object shownProject = null;
            var before = Application.OpenForms.Cast<Form>().ToList();
            using (var timer = new Timer { Interval = 300 })
            {
                timer.Tick += (s, e) =>
                {
                    var header = Application.OpenForms.OfType<frmEditCutHeader>().FirstOrDefault(f => f.Visible);
                    var editor = Application.OpenForms.OfType<frmCutEditor>().FirstOrDefault(f => f.Visible && !before.Contains(f));
                    if (editor == null)
                        return;
                    if (header != null)
                    {
                        shownProject = typeof(frmCutEditor).GetField("_Project", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor);
                        header.DialogResult = DialogResult.Cancel;
                        return;
                    }
                    timer.Stop();
                    editor.Close();
                };
                timer.Start();
                frmCutEditor.ExecuteNew(null, out string name, project);
            }
            Assert.Same(project, shownProject);
        }

        // The tunnel exception window can be shown with no blast attached, as its Shown allows.
        [Fact]
        public void ExceptionViewIsShownWithNoBlast()
        {
            TestPreferences.Fresh("TunnelsFormsTests");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetDefault("General/BlackBackground", (object)"false");
            var view = new frmExceptionView();
            try
            {
                view.Show();
                typeof(frmExceptionView).GetMethod("frmExceptionView_Shown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { view, EventArgs.Empty });
            }
            finally
            {
                view.ForceClose();
            }
        }

        /// <summary>Heat map data whose values are all the same, 0.3 in every cell.</summary>
        private class FlatHeatMapData : Galmevo.SPTunnels.Controls.IHeatMapData
        {
            public bool ValidData => true;
            public int NumX => 4;
            public int NumY => 4;
            public double GetZ(int i, int j) => 0.3;
            public double MinZ => 0.3;
            public double MaxZ => 0.3;
            public double GetX(int i) => i;
            public double GetY(int i) => i;
            public string MissingDataMessage => "";
        }

        // The scan contour plot's heat map image, as the plot takes it, of a scan whose values are
        // all equal, in the rainbow colours: it is drawn, in one colour.
        [Fact]
        public void HeatMapOfEqualValuesIsDrawnInTheRainbowColours()
        {
            using (var heatMap = new Galmevo.SPTunnels.Controls.HeatMapControl())
            using (Bitmap image = heatMap.GetBitmap(new Size(40, 40), new FlatHeatMapData()))
                Assert.Equal(image.GetPixel(5, 5), image.GetPixel(30, 30));
        }

        // The tunnel view in feet: dragging the slider shows the distance in feet in the spin box,
        // and a distance set in metres puts the slider at its feet.
        [Fact]
        public void TunnelViewSliderAndSpinBoxKeepToTheDisplayUnits()
        {
            TestPreferences.Fresh("TunnelsFormsTests");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetDefault("General/BlackBackground", (object)"false");
            QuateLio.UnitsMgr.SetUnitsDirect(false);
            try
            {
                using (var view = new frmTunnelView { DataOwner = new Galmevo.SPTunnels.SPTProject(false, false) })
                {
                    const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                    view.Show();
                    Application.DoEvents();
                    // A 100 m line, as SetBaseline leaves it: the slider runs to its 328 ft.
                    typeof(frmTunnelView).GetField("_LineLength", flags).SetValue(view, 100.0);
                    var slider = new DevExpress.XtraEditors.TrackBarControl();
                    slider.Properties.Maximum = 328;
                    typeof(frmTunnelView).GetMethod("repositoryItemTrackBar1_EditValueChanging", flags)
                        .Invoke(view, new object[] { slider, new DevExpress.XtraEditors.Controls.ChangingEventArgs(0, 164) });
                    var spin = (DevExpress.XtraBars.BarEditItem)typeof(frmTunnelView).GetField("barSpinDepth", flags).GetValue(view);
                    Assert.Equal(164.04, Convert.ToDouble(spin.EditValue), 2);

                    view.SetDistance(30);
                    var track = (DevExpress.XtraBars.BarEditItem)typeof(frmTunnelView).GetField("mnuTrackBar", flags).GetValue(view);
                    Assert.Equal(98, Convert.ToInt32(track.EditValue));
                }
            }
            finally
            {
                QuateLio.UnitsMgr.SetUnitsDirect(true);
            }
        }

        // Deleting a project cut from the cut tool's list deletes it from the project, so it does
        // not come back when the project is read again.
        [Fact]
        public void CutToolDeletesAProjectCutFromTheProject()
        {
            TestPreferences.Fresh("TunnelsFormsTests");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSInterDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSIntraDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("Recovery/RecoveryFiles", "");
            // The templates' cache folder, which the list's cache is written to.
            Directory.CreateDirectory(Path.Combine(Calnoza.WinForms.AppUtils.GetAppDataSubfolder("CutTemplates"), "Cache"));
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".stz");
            var project = new Galmevo.SPTunnels.SPTProject(false, false);
            project.DataFileMgr.Filename = file;
            project.SaveFile();
            var cut = new SPTCutOwner(null, false);
            cut.DataFileMgr.Thumbnail = new Bitmap(16, 16);
            Assert.True(project.AddCut(cut));
            var shown = new List<string>();
            using (var workbox = new Galmevo.SPTunnels.Tools.frmCutToolWorkbox { Blast = new Galmevo.SPTunnels.SPTBlast(false, false, 3.0) { Project = project } })
            using (var timer = new Timer { Interval = 200 })
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                object Of(string name) => typeof(Galmevo.SPTunnels.Tools.frmCutToolWorkbox).GetField(name, flags).GetValue(workbox);
                // As its Shown lists the project's cuts and selects the first.
                typeof(Galmevo.SPTunnels.Tools.frmCutToolWorkbox).GetMethod("LoadProjectCuts", flags).Invoke(workbox, null);
                ((DevExpress.XtraGrid.GridControl)Of("gridControl1")).DataSource = Of("_Data");
                ((DevExpress.XtraGrid.Views.Grid.GridView)Of("gridView1")).FocusedRowHandle = 0;
                // The confirmation is answered Yes, as is any other box.
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.AcceptButton != null).ToList())
                    {
                        // Mono's message box draws its text, which it keeps in msgbox_text.
                        shown.Add(box.GetType().GetField("msgbox_text", flags)?.GetValue(box) as string);
                        ((Button)box.AcceptButton).PerformClick();
                    }
                };
                timer.Start();
                typeof(Galmevo.SPTunnels.Tools.frmCutToolWorkbox).GetMethod("btnDeleteTemplate_Click", flags).Invoke(workbox, new object[] { null, EventArgs.Empty });
            }
            Assert.Single(shown);
            Assert.Empty(project.Cuts);
            var read = new Galmevo.SPTunnels.SPTProject(false, false);
            read.DataFileMgr.Filename = file;
            read.ReadFile(false);
            Assert.Empty(read.Cuts);
            File.Delete(file);
        }

        // The hole legend of a cut that shows each hole's number of charges labels it as charges.
        [Fact]
        public void HoleLegendLabelsTheNumberOfChargesAsCharges()
        {
            TestPreferences.Fresh("TunnelsFormsTests");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSInterDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSIntraDeckMethod", "0");
            var cut = new SPTCutOwner(null, false);
            BlastContext.Context = cut;
            cut.HoleVisibilityMgr.SetVisible(Galmevo.SPCommon.SPHoleVisibilityType.NUMBER_OF_CHARGES, true);
            var printed = new List<string>();
            using (var form = new Form { ClientSize = new Size(300, 200) })
            {
                var view = new EVOpenGLControl { Dock = DockStyle.Fill };
                form.Controls.Add(view);
                form.Show();
                Application.DoEvents();
                cut.AttachView(view);
                view.AfterRender = gl => Galmevo.SPTunnels.SPTHoleViewObj.DrawHoleLegend(cut, gl);
                view.DoPaint();
                // The texts drawn, as the view's text printer keeps them.
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                object printer = typeof(EVOpenGLControl).GetField("_TextPrinter", flags).GetValue(view);
                var cache = (System.Collections.IDictionary)printer.GetType().GetField("_Cache", flags).GetValue(printer);
                printed.AddRange(cache.Keys.Cast<string>().Select(k => k.Split('\u0001')[0]));
            }
            Assert.Contains("Charges", printed);
        }
    }
}
