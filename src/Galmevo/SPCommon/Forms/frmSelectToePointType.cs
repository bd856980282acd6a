/*
 * Asks for a toe point type and, when the tick box is shown, whether to use every hole. Execute
 * returns the chosen type as the combo index together with the tick, and fills both out values
 * even when the dialog is cancelled.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Asks which toe points are made (0 = design toe, 1 = dipped toe) and, where offered, whether
    /// all holes are used rather than the selected ones.
    /// </summary>
    public class frmSelectToePointType : XtraForm
    {
        private readonly ComboBox cbxType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox checkUseAll = new CheckBox { Text = "Use all holes (not only the selected ones)" };

        private frmSelectToePointType(string prompt, bool showUseAll)
        {
            // Item order carries the meaning returned as gradePointType (0 design, 1 dipped), so
            // inserting or reordering items changes what callers receive.
            cbxType.Items.AddRange(new object[] { "Design toe", "Dipped toe" });
            cbxType.SelectedIndex = 0;
            checkUseAll.Visible = showUseAll;
            // A null prompt shows as an empty label.
            var lblPrompt = new Label { Text = prompt ?? "", Height = 32 };
            DialogRows.Build(this, "Points at Toe", (null, lblPrompt), ("Toe point", cbxType), (null, checkUseAll));
        }

        public static bool Execute(IWin32Window owner, string prompt, bool showUseAll, out int gradePointType, out bool useAll)
        {
            using (var dlg = new frmSelectToePointType(prompt, showUseAll))
            {
                bool ok = dlg.ShowDialog(owner) == DialogResult.OK;
                gradePointType = dlg.cbxType.SelectedIndex;
                // When the box is hidden, useAll is false even if the box was ticked.
                useAll = showUseAll && dlg.checkUseAll.Checked;
                return ok;
            }
        }
    }
}
