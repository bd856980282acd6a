/*
 * Checks three importers. The main window's Surpac import runs through its menu and dialog, while
 * the LAS and deviation-gyro readers are called directly on small temporary files. The Surpac test
 * answers the import dialog and any later prompt with one polling timer, then compares the blast's
 * holes and entities with the file's strings. The temporary files are deleted afterwards, the
 * Surpac one in finally.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galmevo.EVLibrary;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Imports.DeviGyro;
using Galmevo.SPCommon.Imports.LAS;
using Xunit;

namespace Galmevo.Tests
{
    [Collection("Cloud")]
    public class MainWindowImportsTests
    {
        // File > Import > Surpac on an open-pit blast, diameters from the file: the drill-and-blast
        // strings become holes with the file's collars (first point), toes and diameters (in m), and
        // the point and line strings are kept.
        [Fact]
        public void SurpacImportAddsTheFilesHolesWithTheirDiametersAndThePointAndLine()
        {
            // Each drill-and-blast string is a collar record carrying the hole name and a diameter
            // in metres, then a toe record, then a 0 separator. String 5 is a single point and
            // string 6 a two-point line.
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[]
            {
                "holes,14-Dec-26,,", "0,0.000,0.000,0.000,",
                "1,200.000,100.000,50.000,drillblast,,S1,,0.115", "1,200.000,100.000,38.000", "0,0,0,0,",
                "1,200.000,104.000,50.000,drillblast,,S2,,0.102", "1,201.000,104.000,38.500", "0,0,0,0,",
                "1,205.000,100.000,50.000,drillblast,,S3,,0.089", "1,205.000,100.000,39.000", "0,0,0,0,",
                "5,210.000,102.000,50.000", "0,0,0,0,",
                "6,195.000,96.000,50.000", "6,195.000,108.000,50.000", "0,0,0,0,",
                "0,0.000,0.000,0.000,END"
            });
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                // Forms open before the import are ignored; AnswerDue, given ticks, decides per
                // new form whether this tick answers it.
                var before = Application.OpenForms.Cast<Form>().ToList();
                var ticks = new Dictionary<Form, int>();
                // The timer is disposed when the using block ends, after the menu click has
                // returned, so it no longer polls during the assertions.
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (s, e) =>
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && !before.Contains(x) && MainProgramTests.AnswerDue(ticks, x)).ToList())
                        {
                            // The Surpac dialog is filled through its private fields: file name,
                            // template 0, then the Import button. Any other new window is accepted
                            // with OK.
                            if (f is Galmevo.SPTunnels.Imports.frmSurpacImportDialog)
                            {
                                T Get<T>(string name) => (T)f.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f);
                                Get<Control>("editFilename").Text = file;
                                Get<DevExpress.XtraEditors.RadioGroup>("radioTemplates").SelectedIndex = 0;
                                Get<Button>("btnImport").PerformClick();
                            }
                            else
                                f.DialogResult = DialogResult.OK;
                        }
                    };
                    timer.Start();
                    ((BarItem)MainProgramTests.Field(form, "mnuFileImportSurpac")).PerformClick();
                }

                // Holes are sorted by ID and shown as ID, collar, toe and diameter. A record's
                // first two numbers land as Y then X, so 200,100,50 becomes collar 100,200,50.
                // S2's toe shows the second record is the toe, and 0.102 m becomes 102.
                Assert.Equal(new[] { "S1 100,200,50 100,200,38 115", "S2 104,200,50 104,201,38.5 102", "S3 100,205,50 100,205,39 89" },
                    blast.Holes().OrderBy(h => h.HoleID).Select(h => $"{h.HoleID} {h.Coords.X},{h.Coords.Y},{h.Coords.Z} {h.ToePt.X},{h.ToePt.Y},{h.ToePt.Z} {h.Diameter}"));
                // The single point's second number, 102, becomes its X.
                Assert.Equal(102, Assert.Single(blast.Entities().OfType<PointClass>()).GetOrigin().X, 3);
                // The line string keeps both its points.
                Assert.Equal(2, Assert.Single(blast.Entities().OfType<PolylineClass>()).CoordsList.Count);
            }
            finally
            {
                MainProgramTests.Dispose(form);
                File.Delete(file);
            }
        }

        [Fact]
        public void LasFileGivesWellCurvesAndRowsWithNullsAsNaN()
        {
            var file = Path.GetTempFileName();
            // A minimal LAS well log: well B12, a null marker, a depth curve in feet (unit F), a
            // gamma curve, and two rows, the second holding the null gamma.
            File.WriteAllLines(file, new[]
            {
                "~Version", "VERS. 2.0 : CWLS",
                "~Well", "WELL.  B12 : WELL NAME", "NULL.  -999.25 : NULL VALUE",
                "~Curve", "DEPT.F  : Depth", "GR.API : Gamma",
                "~A", "1.0 50.5", "2.0 -999.25",
            });
            // ReadLas gives the well name, the curve mnemonics without units, whether depths are
            // in feet, and the rows; the null value comes back as NaN.
            frmImportLasFiles.ReadLas(file, out var well, out var curves, out var feet, out var rows);
            File.Delete(file);

            Assert.Equal("B12", well);
            Assert.Equal(new[] { "DEPT", "GR" }, curves);
            Assert.True(feet);
            Assert.Equal(2, rows.Count);
            Assert.Equal(50.5, rows[0][1]);
            Assert.True(double.IsNaN(rows[1][1]));
        }

        [Fact]
        public void DeviCsvTakesOffsetColumnsFromHeader()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            var file = Path.Combine(dir, "A7.csv");
            // The hole ID comes from the file name, and the offset columns are found by their
            // header names, so the second row gives X 0.5 and Z -9.9.
            File.WriteAllLines(file, new[] { "Depth,Dip,Azimuth,East,North,Elevation", "0,90,0,0,0,0", "10,85,45,0.5,0.6,-9.9" });
            var track = frmImportDeviGyroFiles.ReadFile(file);
            Directory.Delete(dir, true);

            Assert.Equal("A7", track._HoleID);
            Assert.Equal(2, track._Polyline.Count);
            Assert.Equal(0.5, track._Polyline[1].X);
            Assert.Equal(-9.9, track._Polyline[1].Z);
        }
    }
}
