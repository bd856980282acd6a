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
    }
}
