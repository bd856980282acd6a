/*
 * Runs the pack rows step in a modeless tool window. The constructor builds the first-row and
 * burden inputs through DialogRows and turns its accept button into a Pack action that leaves the
 * window open. Pack gathers the owner's selected baselines and wraps the change in one undo
 * transaction. It passes the inputs and this form, as IPackRowsView for status and refresh, to
 * PackRowsManager, then marks the owner dirty and redraws. Owner_ is looked up again through the
 * tool on every use.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// The workbox of the pack rows tool: from which row on, and at which design burden, the rows
    /// of the selected baselines are moved to design spacing. Pack runs it on the tool's blast.
    /// </summary>
    public class frmPackRowsToolWorkbox : XtraForm, IPackRowsView
    {
        private readonly NumericUpDown editStartRow = DialogRows.Number(1, 1, 10000, 0);
        private readonly ComboBox cbxBurden = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Label lblStatus = new Label { Height = 36 };
        private readonly SPPackRowsTool _Tool;

        private frmPackRowsToolWorkbox(SPPackRowsTool tool)
        {
            _Tool = tool;
            cbxBurden.Items.AddRange(Enum.GetNames(typeof(Burden)));
            // Pack casts SelectedIndex back to Burden, so the order of the list must match the
            // enum's values.
            cbxBurden.SelectedIndex = 0;
            DialogRows.Build(this, "Pack Rows", ("First row", editStartRow), ("Burden", cbxBurden), (null, lblStatus));
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            // Needs DialogRows.Build to have set AcceptButton and CancelButton to Buttons;
            // DialogResult None keeps a Pack click from closing the form.
            var btnPack = AcceptButton as Button;
            btnPack.Text = "Pack";
            btnPack.DialogResult = DialogResult.None;
            btnPack.Click += (s, e) => Pack();
            var btnClose = CancelButton as Button;
            btnClose.Text = "Close";
            btnClose.Click += (s, e) => Close();
        }

        private IEntityOwner Owner_ => _Tool?.Manager?.EntityOwner;

        private void Pack()
        {
            var owner = Owner_;
            // Only BaseBaseline entries of the selection are packed; other selected entities are
            // ignored.
            var targets = owner?.Selected().OfType<BaseBaseline>().ToList();
            if (targets == null || targets.Count == 0)
            {
                SetStatus("Select the baselines whose rows are packed.");
                return;
            }
            SetStatus("");
            owner.UndoManager.BeginTransaction(Text);
            foreach (var baseline in targets)
                owner.UndoManager.MarkForEditUndo(baseline);
            new PackRowsManager(targets, (int)editStartRow.Value, (Burden)cbxBurden.SelectedIndex, this).Execute();
            owner.UndoManager.CommitTransaction();
            owner.IsDirty = true;
            RefreshView();
        }

        public void RefreshView()
        {
            Owner_?.RefreshViews();
        }

        public void SetStatus(string text)
        {
            lblStatus.Text = text;
        }

        /// <summary>Shows the workbox for the tool, beside owner.</summary>
        public static void Execute(IWin32Window owner, SPPackRowsTool tool)
        {
            new frmPackRowsToolWorkbox(tool).Show(owner);
        }
    }
}
