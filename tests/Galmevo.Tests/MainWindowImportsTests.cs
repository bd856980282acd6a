using System.IO;
using Galmevo.SPCommon.Imports.DeviGyro;
using Galmevo.SPCommon.Imports.LAS;
using Xunit;

namespace Galmevo.Tests
{
    public class MainWindowImportsTests
    {
        [Fact]
        public void LasFileGivesWellCurvesAndRowsWithNullsAsNaN()
        {
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, new[]
            {
                "~Version", "VERS. 2.0 : CWLS",
                "~Well", "WELL.  B12 : WELL NAME", "NULL.  -999.25 : NULL VALUE",
                "~Curve", "DEPT.F  : Depth", "GR.API : Gamma",
                "~A", "1.0 50.5", "2.0 -999.25",
            });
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
