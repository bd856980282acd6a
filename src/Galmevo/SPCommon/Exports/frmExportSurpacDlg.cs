/*
 * Collects the export options in a small dialog, then asks for a target .str file and passes the
 * holes, template, style and string-numbering choices to SPExportSurpac. Cancelling either dialog
 * ends the export without writing anything.
 */
using System.Linq;
using System.Windows.Forms;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPCommon.Exports
{
    /// <summary>
    /// Exports the blast's holes (all or the selected ones) to a Surpac string file with a chosen
    /// template and string numbering.
    /// </summary>
    public class frmExportSurpacDlg : SimpleEditDlg
    {
        private readonly CheckBox chkSelected, chkBlastSsi, chkHoleType;
        private readonly ComboBox cboTemplate;
        private readonly NumericUpDown nudOffset;

        private frmExportSurpacDlg() : base("Export Surpac")
        {
            // The drop-down shows each template's Name but holds the template objects, which
            // Execute casts back.
            cboTemplate = AddRow("Template", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" });
            foreach (var template in SurpacExportTemplate.GetSystemTemplates())
                cboTemplate.Items.Add(template);
            // Requires at least one system template; the first is preselected.
            cboTemplate.SelectedIndex = 0;
            chkSelected = AddCheck("Selected holes only", false);
            chkBlastSsi = AddCheck("Use blast.ssi styles", false);
            chkHoleType = AddCheck("String number from hole type", false);
            // A whole-number offset from 0 to 32000, starting at 0.
            nudOffset = AddRow("String number offset", Num(0, 0, 0, 32000));
            // Must come after every row, because it places the buttons below them and sizes the
            // dialog.
            AddOkCancel();
        }

        /// <summary>Shows the options, asks for the file and writes the holes to it.</summary>
        public static void Execute(IWin32Window owner, SPBaseBlast blast)
        {
            using (var frm = new frmExportSurpacDlg())
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return;
                // Whichever set is taken, only SPHole entries are exported.
                var holes = (frm.chkSelected.Checked ? blast.Selected() : blast.Holes()).OfType<SPHole>().ToList();
                using (var sfd = new SaveFileDialog { Filter = "Surpac string files (*.str)|*.str", DefaultExt = "str" })
                {
                    if (sfd.ShowDialog(owner) != DialogResult.OK)
                        return;
                    // The offset box has no decimals, so the cast to int loses nothing.
                    SPExportSurpac.Execute(sfd.FileName, blast, holes, (SurpacExportTemplate)frm.cboTemplate.SelectedItem,
                        frm.chkBlastSsi.Checked, frm.chkHoleType.Checked, (int)frm.nudOffset.Value);
                }
            }
        }
    }
}
