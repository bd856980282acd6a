using System.Drawing;
using System.Windows.Forms;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Asks whether an action applies to all, the visible or the selected items.</summary>
    public class frmAllOrVisibleOrSelectedDlg : SimpleEditDlg
    {
        private readonly RadioButton rbAll, rbVisible, rbSelected;

        private frmAllOrVisibleOrSelectedDlg(string caption, string itemName, ItemSelection selection, bool allowVisible) : base(caption)
        {
            rbAll = AddRadio("All " + itemName, selection == ItemSelection.All, 12);
            rbVisible = AddRadio("Visible " + itemName, selection == ItemSelection.Visible, 40);
            rbSelected = AddRadio("Selected " + itemName, selection == ItemSelection.Selected, 68);
            rbVisible.Enabled = allowVisible;
            if (!allowVisible && rbVisible.Checked)
                rbAll.Checked = true;
            AddRow("", new Label { Height = 78 });
            AddOkCancel();
        }

        private RadioButton AddRadio(string text, bool value, int top)
        {
            var rb = new RadioButton { Text = text, Checked = value, Location = new Point(12, top), Size = new Size(296, 22) };
            Controls.Add(rb);
            return rb;
        }

        /// <summary>Shows the dialog on the given choice; on OK the chosen items are returned with true.</summary>
        public static bool Execute(IWin32Window owner, out ItemSelection selection, string caption, string itemName, ItemSelection defaultSelection, bool allowVisible)
        {
            selection = defaultSelection;
            using (var frm = new frmAllOrVisibleOrSelectedDlg(caption, itemName, defaultSelection, allowVisible))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                selection = frm.rbSelected.Checked ? ItemSelection.Selected : frm.rbVisible.Checked ? ItemSelection.Visible : ItemSelection.All;
                return true;
            }
        }
    }
}
