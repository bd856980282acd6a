using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Modeless find dialog: selects the holes of the blast whose ID matches the text (with ? and *
    /// when wildcards are allowed), all at once or one after another, and reports each find to the
    /// main window.
    /// </summary>
    public class frmFindHoleByIDDlg : XtraForm
    {
        private readonly TextBox _Criteria = new TextBox { Location = new Point(12, 30), Width = 276 };
        private readonly CheckBox _Wildcards = new CheckBox { Text = "Allow wildcards (? and *)", Location = new Point(12, 58), AutoSize = true };
        private SPBlast _Blast;
        private Action<string, bool, int, int?> _AfterFind;

        public frmFindHoleByIDDlg()
        {
            Text = "Find Holes by ID";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 124);
            var findAll = new Button { Text = "Find All", Location = new Point(12, 88), Width = 86 };
            var findNext = new Button { Text = "Find Next", Location = new Point(106, 88), Width = 86 };
            var close = new Button { Text = "Close", Location = new Point(200, 88), Width = 86, DialogResult = DialogResult.Cancel };
            findAll.Click += (s, e) => FindAll();
            findNext.Click += (s, e) => FindNext();
            close.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { new Label { Text = "Hole ID:", Location = new Point(12, 10), AutoSize = true }, _Criteria, _Wildcards, findAll, findNext, close });
            AcceptButton = findNext;
            CancelButton = close;
        }

        /// <summary>
        /// Shows the dialog for blast; afterFind gets the criteria, the wildcard flag, the number of
        /// matches and the index of the match now selected (null after Find All). lastCriteria
        /// (text, wildcards) is offered again when given.
        /// </summary>
        public void Show(IWin32Window owner, SPBlast blast, Action<string, bool, int, int?> afterFind, Tuple<string, bool> lastCriteria)
        {
            _Blast = blast;
            _AfterFind = afterFind;
            _Criteria.Text = lastCriteria?.Item1 ?? "";
            _Wildcards.Checked = lastCriteria?.Item2 ?? false;
            Show(owner);
        }

        private void FindAll()
        {
            if (_Criteria.Text.Trim().Length == 0)
                return;
            int numMatches = _Blast.FindAllMatchingHolesByID(_Criteria.Text.Trim(), _Wildcards.Checked);
            _AfterFind?.Invoke(_Criteria.Text.Trim(), _Wildcards.Checked, numMatches, null);
        }

        private void FindNext()
        {
            if (_Criteria.Text.Trim().Length == 0)
                return;
            // Item1 is the index of the match now selected, Item2 the number of matches.
            var match = _Blast.FindNextMatchingHoleByID(_Criteria.Text.Trim(), _Wildcards.Checked);
            _AfterFind?.Invoke(_Criteria.Text.Trim(), _Wildcards.Checked, match.Item2, match.Item1);
        }
    }
}
