/*
 * Edits the orientation and margins of a PageSettings. Execute loads the settings into the
 * controls, converting each margin from hundredths of an inch to millimetres. On OK it writes them
 * back, converting again, and on cancel it leaves the settings untouched. The margins are replaced
 * with a new Margins object rather than changed field by field.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Page settings of a printout: orientation and the four margins (in millimetres on screen, kept
    /// in hundredths of an inch in the page settings).
    /// </summary>
    public class frmPrintPageSettingsDlg : XtraForm
    {
        private readonly CheckBox chkLandscape = new CheckBox();
        /// <summary>
        /// Indexed left, right, top, bottom, which is the order of MarginNames and of the Margins
        /// constructor arguments.
        /// </summary>
        private readonly NumericUpDown[] spinMargins = new NumericUpDown[4];
        private static readonly string[] MarginNames = { "Left (mm)", "Right (mm)", "Top (mm)", "Bottom (mm)" };

        public frmPrintPageSettingsDlg()
        {
            Text = "Page Settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(260, 200);
            chkLandscape.Text = "Landscape";
            chkLandscape.SetBounds(12, 12, 200, 22);
            Controls.Add(chkLandscape);
            for (int i = 0; i < 4; i++)
            {
                Label l = new Label { Text = MarginNames[i] };
                l.SetBounds(12, 44 + i * 28, 100, 22);
                // Each margin goes up to 500 mm, with one decimal.
                spinMargins[i] = new NumericUpDown { DecimalPlaces = 1, Maximum = 500 };
                spinMargins[i].SetBounds(120, 42 + i * 28, 120, 22);
                Controls.Add(l);
                Controls.Add(spinMargins[i]);
            }
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(84, 164, 75, 25);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(165, 164, 75, 25);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// One hundredth of an inch is 0.254 mm, so 100 (one inch) shows as 25.4. The result is
        /// rounded to the spinner's one decimal.
        /// </summary>
        private static decimal ToMM(int hundredthsInch) => Math.Round(hundredthsInch * 0.254m, 1);

        /// <summary>
        /// Converts back to hundredths of an inch, rounded to the nearest whole number. 25.4 mm
        /// gives 100, and 10 mm gives 39.37, stored as 39, which shows as 9.9 mm next time.
        /// </summary>
        private static int FromMM(decimal mm) => (int)Math.Round(mm / 0.254m);

        /// <summary>Shows the dialog for the page settings; on OK writes the entered values back.</summary>
        public static bool Execute(IWin32Window owner, PageSettings pageSettings)
        {
            using (frmPrintPageSettingsDlg dlg = new frmPrintPageSettingsDlg())
            {
                Margins m = pageSettings.Margins;
                dlg.chkLandscape.Checked = pageSettings.Landscape;
                int[] values = { m.Left, m.Right, m.Top, m.Bottom };
                // Values above Maximum are clamped because setting Value beyond it throws. A
                // margin over 500 mm is therefore written back as 500 mm after OK.
                for (int i = 0; i < 4; i++) dlg.spinMargins[i].Value = Math.Min(dlg.spinMargins[i].Maximum, ToMM(values[i]));
                if (dlg.ShowDialog(owner) != DialogResult.OK) return false;
                pageSettings.Landscape = dlg.chkLandscape.Checked;
                pageSettings.Margins = new Margins(FromMM(dlg.spinMargins[0].Value), FromMM(dlg.spinMargins[1].Value),
                                                   FromMM(dlg.spinMargins[2].Value), FromMM(dlg.spinMargins[3].Value));
                return true;
            }
        }
    }
}
