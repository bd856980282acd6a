/*
 * Writes a set of holes to a comma-separated string file: a header line and a line of zeros, then
 * for each hole a collar line, a toe line and a zero separator line, and finally an end line. The
 * collar line follows the template's field order, while the toe line keeps only the template's X,
 * Y and Z fields. Execute stores the string-number options in two static fields before building
 * any line, because HoleTypeToStringID reads them while the collar and toe lines are built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Galmevo.SPCommon.Imports.Text;
using QuateLio;

namespace Galmevo.SPCommon.Exports
{
    public class SPExportSurpac
    {
        /// <summary>
        /// When false, every collar and toe line gets string number 1 and the offset is ignored.
        /// </summary>
        private static bool _UseHoleTypeForStringNum;
        /// <summary>
        /// Added to the hole type to give the string number, only when hole types are used.
        /// </summary>
        private static int _StringNumOffset;

        public static void Execute(string filename, SPBaseBlast blast, IEnumerable<SPHole> holes, SurpacExportTemplate template, bool isBlastSsi, bool useHoleTypeForStringNum, int stringNumOffset)
        {
            _UseHoleTypeForStringNum = useHoleTypeForStringNum;
            _StringNumOffset = stringNumOffset;

            // Gives the field order for both lines of each hole.
            var templateFields = template.FieldNames();

            // Falls back to a fixed description when the blast has a null or empty file name.
            var blastDescription = string.IsNullOrEmpty(blast.FileName) ? "SHOTPlus file" : blast.FileName;
            // Uses the local date, and month names follow the current culture.
            var exportDate = DateTime.Now.ToString("dd-MMM-yy");
            var exportDescription = "SHOTPlus_export";
            // Picks the styles reference from isBlastSsi.
            var stylesModelType = isBlastSsi ? "SSI_STYLES:blast.ssi" : "SSI_STYLES:styles.ssi";

            var sb = new StringBuilder();
            sb.AppendLine(blastDescription + "," + exportDate + "," + exportDescription + "," + stylesModelType);
            sb.AppendLine("0, 0, 0, 0, 0, 0, 0");
            foreach (var hole in holes)
            {
                // Each hole writes a collar line, then a toe line, then a zero separator line, in
                // that order.
                sb.AppendLine(FirstLineFromTemplate(hole, templateFields));
                sb.AppendLine(SecondLineFromTemplate(hole, templateFields));
                sb.AppendLine("0,0,0,0,");
            }
            // Marks the end of the data after the last hole's separator line.
            sb.AppendLine("0, 0.000, 0.000, 0.000, END");

            File.WriteAllText(filename, sb.ToString());
        }

        /// <summary>
        /// Starts with the string number and then adds one entry per template field. Fields not
        /// handled here become empty entries, so the column count still matches the template. For
        /// example, fields Y, X, Z and ID, with hole type 2 and offset 10, give "12,y,x,z,id".
        /// </summary>
        private static string FirstLineFromTemplate(SPHole hole, SPTextImporterFieldType[] fieldNames)
        {
            var results = new List<string>();
            results.Add(HoleTypeToStringID(hole.HoleType));

            foreach (var fld in fieldNames)
            {
                switch (fld)
                {
                    case SPTextImporterFieldType.X:
                        results.Add($"{hole.Coords.X:f3}");
                        break;
                    case SPTextImporterFieldType.Y:
                        results.Add($"{hole.Coords.Y:f3}");
                        break;
                    case SPTextImporterFieldType.Z:
                        results.Add($"{hole.Coords.Z:f3}");
                        break;
                    case SPTextImporterFieldType.Angle:
                        // Subtracts 90 after the unit conversion, so a converted angle of 0 is
                        // written as -90.00.
                        results.Add($"{-90.0 + UnitsMgr.Convert(hole.Angle, UnitType.Angle):f2}");
                        break;
                    case SPTextImporterFieldType.Bearing:
                        results.Add($"{UnitsMgr.Convert(hole.Bearing, UnitType.Bearing):f2}");
                        break;
                    case SPTextImporterFieldType.Length:
                        results.Add($"{hole.Length:f3}");
                        break;
                    case SPTextImporterFieldType.Diameter:
                        // Divides the diameter by 1000, so 115 is written as 0.115.
                        results.Add($"{hole.Diameter / 1000.0:f3}");
                        break;
                    case SPTextImporterFieldType.ID:
                        results.Add(hole.HoleID);
                        break;
                    default:
                        results.Add("");
                        break;
                }
            }

            return string.Join(",", results);
        }

        /// <summary>
        /// Only X, Y and Z produce entries, taken from the toe point in template order. Other
        /// fields are left out entirely rather than written blank, so this line can be shorter than
        /// the collar line.
        /// </summary>
        private static string SecondLineFromTemplate(SPHole hole, SPTextImporterFieldType[] fieldNames)
        {
            var results = new List<string>();
            results.Add(HoleTypeToStringID(hole.HoleType));

            foreach (var fld in fieldNames)
            {
                switch (fld)
                {
                    case SPTextImporterFieldType.X:
                        results.Add($"{hole.ToePt.X:f3}");
                        break;
                    case SPTextImporterFieldType.Y:
                        results.Add($"{hole.ToePt.Y:f3}");
                        break;
                    case SPTextImporterFieldType.Z:
                        results.Add($"{hole.ToePt.Z:f3}");
                        break;
                    default:
                        break;
                }
            }

            return string.Join(",", results);
        }

        /// <summary>
        /// With the flag off, the result is "1". With the flag on, hole type 3 and offset 100 give
        /// "103".
        /// </summary>
        private static string HoleTypeToStringID(int holeType)
        {
            if (!_UseHoleTypeForStringNum)
            {
                return "1";
            }

            return (holeType + _StringNumOffset).ToString();
        }
    }
}
