/*
 * Shows a modal list dialog built in code and reports which items the user picked. The private
 * constructor lays out the prompt, list and buttons, and hooks the list's selection and
 * double-click events to UpdateOK and OK. UpdateOK keeps OK disabled while a required choice is
 * missing. Execute creates, shows and disposes the dialog, reading the selected indices before
 * disposal.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Asks the user to choose items of a list; gives back the indices of the chosen items.
    /// </summary>
    public class frmListBoxInput : XtraForm
    {
        private readonly Label lblPrompt = new Label();
        private readonly ListBox listBox = new ListBox();
        private readonly Button btnOK = new Button();
        /// <summary>
        /// Fixed at construction; UpdateOK reads it on every selection change.
        /// </summary>
        private readonly bool _MustSelect;

        private frmListBoxInput(string caption, object[] items, bool mustSelect, bool multiSelect, string prompt)
        {
            _MustSelect = mustSelect;
            Text = caption;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 300);
            lblPrompt.Text = prompt ?? "";
            lblPrompt.SetBounds(8, 8, 304, 32);
            lblPrompt.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            listBox.SetBounds(8, 44, 304, 212);
            listBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
            listBox.SelectionMode = multiSelect ? SelectionMode.MultiExtended : SelectionMode.One;
            // A null items array becomes an empty list, so the dialog still opens; with mustSelect
            // set, OK then stays disabled.
            listBox.Items.AddRange(items ?? new object[0]);
            listBox.SelectedIndexChanged += (s, e) => UpdateOK();
            // Double-click closes with OK only while OK is enabled, so it follows the same
            // mustSelect rule as the button.
            listBox.DoubleClick += (s, e) => { if (btnOK.Enabled) { DialogResult = DialogResult.OK; } };
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(156, 266, 75, 25);
            btnOK.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(237, 266, 75, 25);
            btnCancel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            Controls.AddRange(new Control[] { lblPrompt, listBox, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // Run once here so OK starts disabled when mustSelect is set and nothing is selected
            // yet.
            UpdateOK();
        }

        private void UpdateOK()
        {
            btnOK.Enabled = !_MustSelect || listBox.SelectedIndices.Count > 0;
        }

        /// <summary>
        /// Shows the items; true with the chosen indices (in list order) when the user pressed OK.
        /// With mustSelect, OK needs at least one chosen item; multiSelect allows more than one.
        /// </summary>
        public static bool Execute(IWin32Window owner, string caption, object[] items, bool mustSelect, bool multiSelect,
                                   out int[] selected, string prompt)
        {
            selected = new int[0];
            using (frmListBoxInput dlg = new frmListBoxInput(caption, items, mustSelect, multiSelect, prompt))
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK) return false;
                // Read before the using block disposes the form; sorted ascending, so a selection
                // {4, 1} comes back as [1, 4].
                selected = dlg.listBox.SelectedIndices.Cast<int>().OrderBy(i => i).ToArray();
                // Checks mustSelect again after closing; an OK with no choice returns false, and
                // selected stays empty.
                return !mustSelect || selected.Length > 0;
            }
        }
    }
}
