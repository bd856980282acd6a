/*
 * Edits one alternative in a modal dialog. Execute copies its two optional limits into tick boxes
 * and spinners, and the FormClosing handler checks the entered values and writes them back. A tick
 * box decides whether its limit exists, and UpdateEnableState keeps each spinner usable only while
 * its box is ticked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Properties;
using QuateLio;

namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// Edits the two limits of one loading scheme alternative: the thickness from the surface
    /// (MinAbove) and from the toe (MinBelow). A limit left unticked is no limit (null).
    /// </summary>
    public class frmEditAlternateDlg : XtraForm
    {
        private SchemeAlternative _Alternative;
        private List<SchemeAlternative> _Others;
        private UserInterfacePrefsMgr _UIPrefs;

        private CheckEdit chkAbove;
        private CheckEdit chkBelow;
        private SpinEdit spinAbove;
        private SpinEdit spinBelow;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;

        public frmEditAlternateDlg()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Returns true when the dialog closes with OK; the limits are then written to alternative.
        /// others, when given, are the scheme's other alternatives: an alternative equal to one of
        /// them is refused.
        /// </summary>
        public static bool Execute(IWin32Window parent, SchemeAlternative alternative, List<SchemeAlternative> others, int ischeme, int ihorizon)
        {
            using (var dlg = new frmEditAlternateDlg())
            {
                dlg._Alternative = alternative;
                dlg._Others = others;
                dlg.chkAbove.Checked = alternative.MinAbove.HasValue;
                dlg.chkBelow.Checked = alternative.MinBelow.HasValue;
                // An absent limit shows as 0 in a disabled spinner.
                dlg.spinAbove.Value = (decimal)UnitsMgr.Convert(alternative.MinAbove ?? 0.0, UnitType.Length);
                dlg.spinBelow.Value = (decimal)UnitsMgr.Convert(alternative.MinBelow ?? 0.0, UnitType.Length);
                // This call is needed because setting Checked to the value it already holds raises
                // no CheckedChanged event. Without it, an unticked limit would leave its spinner
                // enabled.
                dlg.UpdateEnableState();
                return dlg.ShowDialog(parent) == DialogResult.OK;
            }
        }

        private void UpdateEnableState()
        {
            spinAbove.Enabled = chkAbove.Checked;
            spinBelow.Enabled = chkBelow.Checked;
        }

        private void frmEditAlternateDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel, which a modal form also gets when it is closed by its title bar button,
            // skips the check and leaves the alternative unchanged.
            if (DialogResult == DialogResult.Cancel)
            {
                return;
            }

            // An unticked box gives null, and a ticked one gives the spinner value turned back by
            // ConvertExternal. A ticked 0 is therefore a real limit of zero.
            double? minAbove = chkAbove.Checked ? UnitsMgr.ConvertExternal((double)spinAbove.Value, UnitType.Length) : (double?)null;
            double? minBelow = chkBelow.Checked ? UnitsMgr.ConvertExternal((double)spinBelow.Value, UnitType.Length) : (double?)null;
            var test = new SchemeAlternative { MinAbove = minAbove, MinBelow = minBelow };
            if (_Others != null && _Others.Contains(test))
            {
                XtraMessageBox.Show(StrResources.stDuplicateAlt);
                // Cancelling the close keeps the dialog open for another try, and the alternative
                // has not been changed yet.
                e.Cancel = true;
                return;
            }

            _Alternative.MinAbove = minAbove;
            _Alternative.MinBelow = minBelow;
            _UIPrefs.Save();
        }

        private void InitializeComponent()
        {
            chkAbove = new CheckEdit();
            chkBelow = new CheckEdit();
            spinAbove = new SpinEdit();
            spinBelow = new SpinEdit();
            btnOk = new SimpleButton();
            btnCancel = new SimpleButton();
            SuspendLayout();

            chkAbove.Location = new System.Drawing.Point(12, 14);
            chkAbove.Size = new System.Drawing.Size(170, 19);
            chkAbove.Properties.Caption = StrResources.stFromSurface;
            chkAbove.CheckedChanged += (s, e) => UpdateEnableState();
            spinAbove.Location = new System.Drawing.Point(190, 12);
            spinAbove.Size = new System.Drawing.Size(100, 20);
            spinAbove.Properties.MaxValue = 1000;

            chkBelow.Location = new System.Drawing.Point(12, 44);
            chkBelow.Size = new System.Drawing.Size(170, 19);
            chkBelow.Properties.Caption = StrResources.stFromToe;
            chkBelow.CheckedChanged += (s, e) => UpdateEnableState();
            spinBelow.Location = new System.Drawing.Point(190, 42);
            spinBelow.Size = new System.Drawing.Size(100, 20);
            spinBelow.Properties.MaxValue = 1000;

            btnOk.Location = new System.Drawing.Point(134, 80);
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnCancel.Location = new System.Drawing.Point(215, 80);
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.Text = StrResources.stCancel;
            btnCancel.DialogResult = DialogResult.Cancel;

            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(302, 115);
            Controls.AddRange(new Control[] { chkAbove, spinAbove, chkBelow, spinBelow, btnOk, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmEditAlternateDlg";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Edit Alternative";
            FormClosing += frmEditAlternateDlg_FormClosing;
            ResumeLayout(false);
        }
    }
}
