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

        // Issue 21: the custom profile editor opened on a profile file shows that profile; a
        // polyline picked and converted becomes the profile (the old one goes, as does the
        // polyline), and Save then closing gives back the file, which holds the edited profile.
        [Fact]
        public void CustomProfileEditorConvertsAPickedPolylineToTheProfileAndSavesIt()
        {
            Calnoza.Utils.IO.XmlUserPreferenceMgr.Initialize("GalmevoTests", "TunnelsFormsTests", "");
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
            bool ok;
            string result = file;
            using (var timer = new Timer { Interval = 300 })
            {
                timer.Tick += (s, e) =>
                {
                    var editor = Application.OpenForms.OfType<frmCustomProfileEditor>().FirstOrDefault(f => f.Visible && !before.Contains(f));
                    // Shown opens the file; until then the editor has no profile to show.
                    if (editor == null || !(BlastContext.Context is SPTProfileOwner))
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
    }
}
