/*
 * Shows a small tool window where the user ticks kinds of recorded hole data and clears them from
 * the blast's holes. The choices come from the ClearActualsOptions values, and the ticks are ORed
 * into one flag value passed to the blast. Because a user close only hides the window, the same
 * instance and its ticks are reused across openings, and the main form gets the focus back.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Lets the user tick which recorded (actual) data to clear from the holes, of all holes or of
    /// the selected ones, and clears it. A user close only hides the dialog, so the ticks stay for
    /// the next use.
    /// </summary>
    public class frmClearActualOptionsDlg : XtraForm
    {
        /// <summary>
        /// Form that receives the focus when the dialog hides itself; it may be null, which is why
        /// the close handler uses ?.Focus().
        /// </summary>
        private readonly Form _MainForm;
        private readonly SPBlast _Blast;
        /// <summary>
        /// CheckOnClick makes a single click toggle an item; otherwise the first click would only
        /// select the row.
        /// </summary>
        private readonly CheckedListBox _Options = new CheckedListBox { Location = new Point(12, 12), Size = new Size(216, 180), CheckOnClick = true };
        private readonly CheckBox _SelectedOnly = new CheckBox { Text = "Selected holes only", Location = new Point(12, 200), AutoSize = true };

        public frmClearActualOptionsDlg(Form mainForm, SPBlast blast)
        {
            _MainForm = mainForm;
            _Blast = blast;
            Text = StrResources.stClearActuals;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(240, 264);
            foreach (ClearActualsOptions option in Enum.GetValues(typeof(ClearActualsOptions)))
            {
                // None and All are left out because they are not single options: the cleared set
                // is built only by ORing the ticked items.
                if (option != ClearActualsOptions.None && option != ClearActualsOptions.All)
                    _Options.Items.Add(option, false);
            }
            var clear = new Button { Text = "Clear", Location = new Point(62, 228), Width = 80 };
            var close = new Button { Text = "Close", Location = new Point(148, 228), Width = 80, DialogResult = DialogResult.Cancel };
            clear.Click += (s, e) => ClearActuals();
            // Close only hides the dialog, so the form and its ticks stay alive for the next
            // opening.
            close.Click += (s, e) => Hide();
            Controls.AddRange(new Control[] { _Options, _SelectedOnly, clear, close });
            CancelButton = close;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // The Visible test lets the close go through when the form is already hidden. A
            // visible form closed by the user is hidden instead, so the ticks survive.
            if (e.CloseReason == CloseReason.UserClosing && Visible)
            {
                e.Cancel = true;
                Hide();
                _MainForm?.Focus();
            }
        }

        private void ClearActuals()
        {
            // The ticked items are ORed into one flag value, starting from None. Ticking two
            // options gives both of their bits; ticking none leaves None.
            var options = _Options.CheckedItems.Cast<ClearActualsOptions>().Aggregate(ClearActualsOptions.None, (all, o) => all | o);
            // With nothing ticked there is nothing to clear, so the blast is never called.
            if (options == ClearActualsOptions.None)
                return;
            _Blast.ClearActuals(options, _SelectedOnly.Checked);
        }
    }
}
