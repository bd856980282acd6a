using System.Drawing;
using System.Windows.Forms;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Asks which holes lose their EBS programming: 0 the manual ones, 1 the EBS (not manual) ones,
    /// 2 the selected ones, 3 all.
    /// </summary>
    public class frmDeprogramEBSDlg : SimpleEditDlg
    {
        private readonly RadioButton[] _Choices = new RadioButton[4];

        private frmDeprogramEBSDlg() : base("Deprogram EBS")
        {
            string[] texts = { "Manually programmed holes", "EBS programmed holes", "Selected holes", "All holes" };
            for (int i = 0; i < texts.Length; i++)
            {
                _Choices[i] = new RadioButton { Text = texts[i], Location = new Point(12, 12 + 28 * i), Size = new Size(296, 22), Checked = i == 3 };
                Controls.Add(_Choices[i]);
            }
            AddRow("", new Label { Height = 28 * texts.Length - 6 });
            AddOkCancel();
        }

        /// <summary>Shows the dialog; on OK the chosen index is returned with true.</summary>
        public static bool Execute(IWin32Window owner, out int selection)
        {
            selection = 3;
            using (var frm = new frmDeprogramEBSDlg())
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                selection = System.Array.FindIndex(frm._Choices, rb => rb.Checked);
                return true;
            }
        }
    }
}
