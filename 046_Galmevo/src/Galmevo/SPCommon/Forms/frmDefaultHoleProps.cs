using System;
using System.Linq;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Asks for the hole design new holes are made with: a design of the blast's hole defaults,
    /// with its diameter, length, angle, bearing, subdrill, stemming and bench drilling.
    /// </summary>
    public class frmDefaultHoleProps : SimpleEditDlg
    {
        private readonly HoleDesignData _HoleData = new HoleDesignData();
        private readonly ComboBox cboDesign;
        private readonly NumericUpDown nudDiameter, nudLength, nudAngle, nudBearing, nudSubdrill, nudStemming;
        private readonly CheckBox chkBench;

        private frmDefaultHoleProps(HoleDesignData start) : base("Hole Properties")
        {
            var defaults = BlastContext.Context.SPDesignData.HoleDefaults;
            _HoleData.AssignData(start ?? defaults.PrimaryDesignData(), UndoManager.AssignDataType.Clone);
            var designs = new System.Collections.Generic.List<HoleDesignData>();
            foreach (HoleDesignData design in defaults)
                designs.Add(design);
            cboDesign = AddRow("Design", Choice(designs.FirstOrDefault(d => d.Name == _HoleData.Name), designs));
            nudDiameter = AddRow("Diameter (mm)", Num(_HoleData.DrillDiameter, 1, 0, 10000));
            nudLength = AddRow("Length", Num(_HoleData.Length, 2, 0, 10000));
            nudAngle = AddRow("Angle (deg)", Num(Deg(_HoleData.Angle), 1, -180, 180));
            nudBearing = AddRow("Bearing (deg)", Num(Deg(_HoleData.Bearing), 1, 0, 360));
            nudSubdrill = AddRow("Subdrill", Num(_HoleData.Subdrill, 2, -1000, 1000));
            nudStemming = AddRow("Stemming", Num(_HoleData.Stemming, 2, 0, 10000));
            chkBench = AddCheck("Drill from the bench surface", _HoleData.DrillFromBench);
            // Choosing another design shows its values.
            cboDesign.SelectedIndexChanged += (s, e) =>
            {
                var design = cboDesign.SelectedItem as HoleDesignData;
                if (design == null)
                    return;
                _HoleData.AssignData(design, UndoManager.AssignDataType.Clone);
                nudDiameter.Value = Num(design.DrillDiameter, 1, 0, 10000).Value;
                nudLength.Value = Num(design.Length, 2, 0, 10000).Value;
                nudAngle.Value = Num(Deg(design.Angle), 1, -180, 180).Value;
                nudBearing.Value = Num(Deg(design.Bearing), 1, 0, 360).Value;
                nudSubdrill.Value = Num(design.Subdrill, 2, -1000, 1000).Value;
                nudStemming.Value = Num(design.Stemming, 2, 0, 10000).Value;
                chkBench.Checked = design.DrillFromBench;
            };
            AddOkCancel();
        }

        // The design keeps its angles in radians; the dialog shows degrees.
        private static double Deg(double radians)
        {
            return radians * 180 / Math.PI;
        }

        private HoleDesignData Result()
        {
            var data = new HoleDesignData();
            data.AssignData(_HoleData, UndoManager.AssignDataType.Clone);
            data.DrillDiameter = (double)nudDiameter.Value;
            data.Length = (double)nudLength.Value;
            data.Angle = (double)nudAngle.Value * Math.PI / 180;
            data.Bearing = (double)nudBearing.Value * Math.PI / 180;
            data.Subdrill = (double)nudSubdrill.Value;
            data.Stemming = (double)nudStemming.Value;
            data.DrillFromBench = chkBench.Checked;
            return data;
        }

        /// <summary>
        /// Shows the dialog on the primary design; the entered data is returned either way (true on
        /// OK). Without rules the holes take the design's loading template.
        /// </summary>
        public static bool Execute(IWin32Window owner, out HoleDesignData holeData, bool useRules)
        {
            using (var frm = new frmDefaultHoleProps(null))
            {
                bool ok = frm.ShowDialog(owner) == DialogResult.OK;
                holeData = frm.Result();
                if (!useRules)
                    holeData.Loading.LoadingType = HoleLoadingType.Template;
                return ok;
            }
        }

        /// <summary>Edits the hole tool's data (made when null); a cancel leaves it untouched.</summary>
        public static bool ExecuteTool(IWin32Window owner, ref HoleDesignData holeData)
        {
            using (var frm = new frmDefaultHoleProps(holeData))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                holeData = frm.Result();
                return true;
            }
        }
    }
}
