using System.Windows.Forms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPCommon.Imports.DXF
{
    /// <summary>
    /// Asks how a DXF file is read into the blast (grouping of points and lines, the smallest
    /// distance between imported points, the scale factor) and reads it on OK.
    /// </summary>
    public class frmDXFImportOptions : SimpleEditDlg
    {
        private readonly CheckBox chkGroupPoints, chkGroupLines;
        private readonly NumericUpDown nudMinDist, nudScale;

        private frmDXFImportOptions() : base("DXF Import")
        {
            chkGroupPoints = AddCheck("Import points as a group", true);
            chkGroupLines = AddCheck("Import lines as a group", false);
            nudMinDist = AddRow("Minimum point distance", Num(0.0, 3, 0));
            nudScale = AddRow("Scale factor", Num(1.0, 4, 0.0001));
            AddOkCancel();
        }

        /// <summary>
        /// Shows the options and, on OK, imports the file into the blast: the points and entities
        /// read, of all found, and the points left out for lying closer than the minimum distance
        /// to the last point kept.
        /// </summary>
        public static bool Execute(IWin32Window owner, SPBaseBlast blast, string fileName, out int numTotal, out int numToImport, out int numIgnored)
        {
            numTotal = numToImport = numIgnored = 0;
            using (var frm = new frmDXFImportOptions())
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                double minDist = (double)frm.nudMinDist.Value;
                T3DVector last = null;
                int ignored = 0;
                SPDxfReader.DxfPointFilter filter = p =>
                {
                    if (minDist > 0 && last != null && T3DVector.Distance3D(p, last) < minDist)
                    {
                        ignored++;
                        return false;
                    }
                    last = new T3DVector(p);
                    return true;
                };
                SPDxfReader.ReadDXF(fileName, blast, frm.chkGroupPoints.Checked, frm.chkGroupLines.Checked, filter,
                    out int nEntities, out int nPoints, out int _, (double)frm.nudScale.Value);
                numToImport = nEntities + nPoints;
                numIgnored = ignored;
                numTotal = numToImport + ignored;
                return true;
            }
        }
    }
}
