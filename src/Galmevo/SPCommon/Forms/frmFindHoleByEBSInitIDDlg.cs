using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Modeless find dialog for the holes whose EBS initiator, wireless DRX or wireless booster ID
    /// matches the text (the mode is given to Show); it selects them all at once or one after
    /// another and reports each find to the main window.
    /// </summary>
    public class frmFindHoleByEBSInitIDDlg : XtraForm
    {
        private readonly TextBox _Criteria = new TextBox { Location = new Point(12, 30), Width = 276 };
        private readonly CheckBox _Wildcards = new CheckBox { Text = "Allow wildcards (? and *)", Location = new Point(12, 58), AutoSize = true };
        private SPBlast _Blast;
        private FindHoleMode _Mode = FindHoleMode.ByEBSInitID;
        private Action<string, bool, int, int?> _AfterFind;

        public frmFindHoleByEBSInitIDDlg()
        {
            Text = "Find Holes by EBS Initiator ID";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 124);
            var findAll = new Button { Text = "Find All", Location = new Point(12, 88), Width = 86 };
            var findNext = new Button { Text = "Find Next", Location = new Point(106, 88), Width = 86 };
            var close = new Button { Text = "Close", Location = new Point(200, 88), Width = 86, DialogResult = DialogResult.Cancel };
            findAll.Click += (s, e) => FindAll();
            findNext.Click += (s, e) => FindNext();
            close.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { new Label { Text = "ID:", Location = new Point(12, 10), AutoSize = true }, _Criteria, _Wildcards, findAll, findNext, close });
            AcceptButton = findNext;
            CancelButton = close;
        }

        /// <summary>
        /// Shows the dialog for blast and the kind of ID in mode; afterFind gets the criteria, the
        /// wildcard flag, the number of matches and the index of the match now selected (null after
        /// Find All). lastCriteria (text, wildcards) is offered again when given.
        /// </summary>
        public void Show(IWin32Window owner, SPBlast blast, FindHoleMode mode, Action<string, bool, int, int?> afterFind, Tuple<string, bool> lastCriteria)
        {
            _Blast = blast;
            _Mode = mode;
            _AfterFind = afterFind;
            _Criteria.Text = lastCriteria?.Item1 ?? "";
            _Wildcards.Checked = lastCriteria?.Item2 ?? false;
            Show(owner);
        }

        private void FindAll()
        {
            string id = _Criteria.Text.Trim();
            if (id.Length == 0)
                return;
            int numMatches = _Blast.FindAllMatchingHolesByEBSInitID(id, _Wildcards.Checked, false, _Mode);
            _AfterFind?.Invoke(id, _Wildcards.Checked, numMatches, null);
        }

        private void FindNext()
        {
            string id = _Criteria.Text.Trim();
            if (id.Length == 0)
                return;
            Tuple<int, int> match;
            switch (_Mode)
            {
            case FindHoleMode.ByWirelessBoosterID:
                match = _Blast.FindNextMatchingHoleByWirelessBoosterID(id, _Wildcards.Checked);
                break;
            case FindHoleMode.ByWirelessDrxID:
                match = _Blast.FindNextMatchingHoleByWirelessDrxID(id, _Wildcards.Checked);
                break;
            default:
                match = _Blast.FindNextMatchingHoleByEBSInitID(id, _Wildcards.Checked, false, FindHoleMode.ByEBSInitID);
                break;
            }
            // Item1 is the index of the match now selected, Item2 the number of matches.
            _AfterFind?.Invoke(id, _Wildcards.Checked, match.Item2, match.Item1);
        }
    }
}
