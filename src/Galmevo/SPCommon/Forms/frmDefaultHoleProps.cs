/*
 * Builds a hole-design editor on SimpleEditDlg that starts from a given design or from the blast's
 * primary hole default. Choosing a design in the combo loads it into a working copy and resets
 * every field. Result() starts from that working copy and overwrites the edited fields. The two
 * static entry points differ in what they return on cancel.
 */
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
        /// <summary>
        /// Working design that holds the fields the dialog does not show; Result() starts from it.
        /// </summary>
        private readonly HoleDesignData _HoleData = new HoleDesignData();
        private readonly ComboBox cboDesign;
        private readonly NumericUpDown nudDiameter, nudLength, nudAngle, nudBearing, nudSubdrill, nudStemming;
        private readonly CheckBox chkBench;

        private frmDefaultHoleProps(HoleDesignData start) : base("Hole Properties")
        {
            var defaults = BlastContext.Context.SPDesignData.HoleDefaults;
            // A null start falls back to the primary design of the context's hole defaults. The
            // data is assigned in clone mode rather than by reference.
            _HoleData.AssignData(start ?? defaults.PrimaryDesignData(), UndoManager.AssignDataType.Clone);
            var designs = new System.Collections.Generic.List<HoleDesignData>();
            foreach (HoleDesignData design in defaults)
                designs.Add(design);
            // The combo's first selection is the default whose Name matches the start design; if
            // none matches, FirstOrDefault gives null.
            cboDesign = AddRow("Design", Choice(designs.FirstOrDefault(d => d.Name == _HoleData.Name), designs));
            nudDiameter = AddRow("Diameter", UnitNum(_HoleData.DrillDiameter, UnitType.Diameter, 0));
            nudLength = AddRow("Length", LengthNum(_HoleData.Length, 0));
            nudAngle = AddRow("Angle", UnitNum(_HoleData.Angle, UnitType.DrillAngle));
            nudBearing = AddRow("Bearing", UnitNum(_HoleData.Bearing, UnitType.Bearing));
            nudSubdrill = AddRow("Subdrill", LengthNum(_HoleData.Subdrill));
            nudStemming = AddRow("Stemming", LengthNum(_HoleData.Stemming, 0));
            chkBench = AddCheck("Drill from the bench surface", _HoleData.DrillFromBench);
            // Choosing another design shows its values.
            cboDesign.SelectedIndexChanged += (s, e) =>
            {
                var design = cboDesign.SelectedItem as HoleDesignData;
                if (design == null)
                    return;
                // The working data takes the chosen design, so fields without a control, such as
                // Loading, come from that design in Result().
                _HoleData.AssignData(design, UndoManager.AssignDataType.Clone);
                // Each value goes through the same converter used to build its row, so units and
                // decimals stay as they were built.
                nudDiameter.Value = UnitNum(design.DrillDiameter, UnitType.Diameter, 0).Value;
                nudLength.Value = LengthNum(design.Length, 0).Value;
                nudAngle.Value = UnitNum(design.Angle, UnitType.DrillAngle).Value;
                nudBearing.Value = UnitNum(design.Bearing, UnitType.Bearing).Value;
                nudSubdrill.Value = LengthNum(design.Subdrill).Value;
                nudStemming.Value = LengthNum(design.Stemming, 0).Value;
                chkBench.Checked = design.DrillFromBench;
            };
            AddOkCancel();
        }

        private HoleDesignData Result()
        {
            // A fresh object is returned, so the caller never holds the dialog's working data.
            var data = new HoleDesignData();
            data.AssignData(_HoleData, UndoManager.AssignDataType.Clone);
            data.DrillDiameter = UnitOf(nudDiameter, UnitType.Diameter);
            data.Length = LengthOf(nudLength);
            data.Angle = UnitOf(nudAngle, UnitType.DrillAngle);
            data.Bearing = UnitOf(nudBearing, UnitType.Bearing);
            data.Subdrill = LengthOf(nudSubdrill);
            data.Stemming = LengthOf(nudStemming);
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
                // Result() is read even after a cancel, so callers must check the returned flag
                // rather than the data.
                bool ok = frm.ShowDialog(owner) == DialogResult.OK;
                holeData = frm.Result();
                // Without rules, the loading type is forced to Template on whatever result comes
                // back, on OK and on cancel alike.
                if (!useRules)
                    holeData.Loading.LoadingType = HoleLoadingType.Template;
                return ok;
            }
        }

        /// <summary>Edits the hole tool's data (made when null); a cancel leaves it untouched.</summary>
        public static bool ExecuteTool(IWin32Window owner, ref HoleDesignData holeData)
        {
            // A null holeData works like Execute: the dialog starts from the primary default.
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
