/*
 * Writes one CSV row per hole holding the fixed code PO, hole ID, X, Y, a computed bottom level,
 * the whitespace-collapsed comment, the reversed bearing, the design angle and the collar level,
 * and returns the number of rows written.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using GemBox.Spreadsheet;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon.Exports
{
    public class SPLeicaExporter
    {
        public static int ExportToCsv(string fileName, IEnumerable<SPHole> holes)
        {
            SpreadsheetInfo.SetLicense("GEMBOX-LICENSE-KEY");
            var ef = new ExcelFile();

            var ws = ef.Worksheets.Add("CannotBeBlank");

            var i = 0;
            foreach (var hole in holes)
            {
                ws.Cells[i, 0].Value = "PO";
                ws.Cells[i, 1].Value = hole.HoleID;
                ws.Cells[i, 2].Value = UnitsMgr.Convert(hole.Coords.RealX,UnitType.Length).ToString("0.00000");
                ws.Cells[i, 3].Value = UnitsMgr.Convert(hole.Coords.RealY,UnitType.Length).ToString("0.00000");
                // Subtracts the vertical drop Length × cos(Angle), with Angle in radians; e.g.
                // collar 100, length 10 and angle 0 give 90.
                ws.Cells[i, 4].Value = UnitsMgr.Convert(hole.CollarRL - hole.Length*System.Math.Cos(hole.Angle),UnitType.Length).ToString("0.00000"); //vertical hole RL for report
                ws.Cells[i, 5].Value = Regex.Replace(hole.Comment, @"\s+", " "); //raw comment
                // Falls back to the measured bearing when no design bearing is set, and adds π to
                // turn it to the opposite direction.
                ws.Cells[i, 6].Value = UnitsMgr.Convert(EVGeometricAlgor.LimitAngle((hole.DesignBearing ?? hole.Bearing) + System.Math.PI),UnitType.Bearing);
                //Leica wants the dip
                ws.Cells[i, 7].Value = UnitsMgr.Convert(hole.DesignAngle, UnitType.Angle);

                ws.Cells[i, 8].Value = UnitsMgr.Convert(hole.CollarRL,UnitType.Length).ToString("0.00000");
                i++;
            }

            ef.Save(fileName, SaveOptions.CsvDefault);

            return i;
        }
    }
}
