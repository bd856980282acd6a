using System.Drawing;
using System.Windows.Forms;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Asks whether an action applies to all items or only the selected ones, optionally with a
    /// check box for whether manually edited items are included.
    /// </summary>
    public class frmAllOrSelectedDlg : SimpleEditDlg
    {
        private readonly RadioButton rbAll, rbSelected;
        private readonly CheckBox chkManual;

        private frmAllOrSelectedDlg(string caption, string itemName, bool defaultAll, string manualText) : base(caption)
        {
            rbAll = AddRadio("All " + itemName, defaultAll, 12);
            rbSelected = AddRadio("Selected " + itemName, !defaultAll, 40);
            AddRow("", new Label { Height = 32 });
            if (manualText != null)
                chkManual = AddCheck(manualText, false);
            AddOkCancel();
        }

        private RadioButton AddRadio(string text, bool value, int top)
        {
            var rb = new RadioButton { Text = text, Checked = value, Location = new Point(12, top), Size = new Size(296, 22) };
            Controls.Add(rb);
            return rb;
        }

        /// <summary>Shows the dialog; on OK returns true with all set when all items were chosen.</summary>
        public static bool Execute(IWin32Window owner, out bool all, string caption, string itemName, bool defaultAll = false)
        {
            return Execute(owner, out all, out bool _, caption, itemName, null, defaultAll);
        }

        /// <summary>As above, also asking (with the given text) whether manually edited items are included.</summary>
        public static bool Execute(IWin32Window owner, out bool all, out bool applyManual, string caption, string itemName, string manualText, bool defaultAll)
        {
            all = defaultAll;
            applyManual = false;
            using (var frm = new frmAllOrSelectedDlg(caption, itemName, defaultAll, manualText))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                all = frm.rbAll.Checked;
                applyManual = frm.chkManual != null && frm.chkManual.Checked;
                return true;
            }
        }
    }
}
