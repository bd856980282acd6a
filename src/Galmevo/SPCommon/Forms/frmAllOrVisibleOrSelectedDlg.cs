/*
 * Asks whether an action covers all, the visible or the selected items, with an optional extra
 * check box. The three radio buttons sit at fixed positions on the form, so they stay mutually
 * exclusive, while a spacer row keeps the later rows clear of them. Each Execute overload builds
 * the dialog and reads the choice back only on OK; the out-parameter overload with the check box
 * passes its arguments to the ref overload with Visible allowed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Asks whether an action applies to all, the visible or the selected items.</summary>
    public class frmAllOrVisibleOrSelectedDlg : SimpleEditDlg
    {
        private readonly RadioButton rbAll, rbVisible, rbSelected;
        private readonly CheckBox chkOption;

        private frmAllOrVisibleOrSelectedDlg(string caption, string itemName, ItemSelection selection, bool allowVisible, string optionText = null, bool option = false) : base(caption)
        {
            rbAll = AddRadio("All " + itemName, selection == ItemSelection.All, 12);
            rbVisible = AddRadio("Visible " + itemName, selection == ItemSelection.Visible, 40);
            rbSelected = AddRadio("Selected " + itemName, selection == ItemSelection.Selected, 68);
            rbVisible.Enabled = allowVisible;
            // If Visible is requested but not allowed, All is checked instead. The radios share
            // the form as their container, so this also unchecks Visible.
            if (!allowVisible && rbVisible.Checked)
                rbAll.Checked = true;
            // An empty row 78 high holds the space of the radios at tops 12, 40 and 68, so the
            // check box and buttons added after it fall below them.
            AddRow("", new Label { Height = 78 });
            if (optionText != null)
                chkOption = AddCheck(optionText, option);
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
                // Selected is tested first, then Visible; if neither is checked, All is the
                // result.
                selection = frm.rbSelected.Checked ? ItemSelection.Selected : frm.rbVisible.Checked ? ItemSelection.Visible : ItemSelection.All;
                return true;
            }
        }

        /// <summary>The same choice with a check box for an extra option (e.g. whether manually loaded holes are included).</summary>
        public static bool Execute(IWin32Window owner, out ItemSelection selection, out bool option, string caption, string itemName, string optionText, ItemSelection defaultSelection)
        {
            // The out values get their defaults here because they are passed on by ref and must be
            // assigned first.
            selection = defaultSelection;
            option = false;
            return Execute(owner, ref selection, ref option, caption, itemName, optionText, defaultSelection, true);
        }

        /// <summary>The choice with the option check box, starting from the option's given value; unchanged when cancelled.</summary>
        public static bool Execute(IWin32Window owner, ref ItemSelection selection, ref bool option, string caption, string itemName, string optionText, ItemSelection defaultSelection, bool allowVisible)
        {
            // The check box starts from the option's current value, and both ref values are left
            // unchanged when the dialog is cancelled.
            using (var frm = new frmAllOrVisibleOrSelectedDlg(caption, itemName, defaultSelection, allowVisible, optionText, option))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                selection = frm.rbSelected.Checked ? ItemSelection.Selected : frm.rbVisible.Checked ? ItemSelection.Visible : ItemSelection.All;
                option = frm.chkOption.Checked;
                return true;
            }
        }
    }
}
