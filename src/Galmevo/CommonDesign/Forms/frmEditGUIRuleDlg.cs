/*
 * Edits one loading rule's name and its optional diameter and temperature bounds, and writes them
 * back only when every check passes. Execute fills the controls from the rule through SetBound,
 * which converts stored values to display units. It then shows the form modally. When the form
 * closes with OK, the FormClosing handler reads the controls back through GetBound, which converts
 * to stored units. It checks the name and both ranges. It either keeps the form open with a
 * message or assigns all five values to the rule. The rule and the list of other rules are held in
 * fields between Execute and FormClosing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Properties;
using QuateLio;

namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// Edits the name and the diameter and temperature ranges of a loading rule. A range bound
    /// left unticked is no bound (null).
    /// </summary>
    public class frmEditGUIRuleDlg : XtraForm
    {
        /// <summary>
        /// The rule that is changed in place, and only by a close that passes validation.
        /// </summary>
        private HoleLoadingRule2 _Rule;
        /// <summary>
        /// Other rules checked for name clashes; null skips the uniqueness check.
        /// </summary>
        private List<HoleLoadingRule2> _Rules;
        private UserInterfacePrefsMgr _UIPrefs;

        private LabelControl labelName;
        private TextEdit editName;
        private CheckEdit chkMinDia, chkMaxDia, chkMinTemp, chkMaxTemp;
        private SpinEdit spinMinDia, spinMaxDia, spinMinTemp, spinMaxTemp;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;

        public frmEditGUIRuleDlg()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Returns true when the dialog closes with OK; the values are then written to rule. rules
        /// are the other rules of the list (the edited one taken out): a name used by one of them
        /// is refused.
        /// </summary>
        public static bool Execute(IWin32Window parent, HoleLoadingRule2 rule, List<HoleLoadingRule2> rules, List<MwdProfileAlternative> profileAlternatives)
        {
            using (var dlg = new frmEditGUIRuleDlg())
            {
                dlg._Rule = rule;
                dlg._Rules = rules;
                dlg.editName.Text = rule.RuleName;
                // A null bound leaves its box unticked and its spin showing converted 0, so
                // ticking it later starts from that value.
                SetBound(dlg.chkMinDia, dlg.spinMinDia, rule.MinDiameter, UnitType.Diameter);
                SetBound(dlg.chkMaxDia, dlg.spinMaxDia, rule.MaxDiameter, UnitType.Diameter);
                SetBound(dlg.chkMinTemp, dlg.spinMinTemp, rule.MinTemperature, UnitType.Temperature);
                SetBound(dlg.chkMaxTemp, dlg.spinMaxTemp, rule.MaxTemperature, UnitType.Temperature);
                return dlg.ShowDialog(parent) == DialogResult.OK;
            }
        }

        /// <summary>
        /// Converts the stored value to display units for the spin; the spin is enabled only when a
        /// bound exists.
        /// </summary>
        private static void SetBound(CheckEdit chk, SpinEdit spin, double? value, UnitType unit)
        {
            chk.Checked = value.HasValue;
            spin.Value = (decimal)UnitsMgr.Convert(value ?? 0.0, unit);
            spin.Enabled = chk.Checked;
        }

        /// <summary>
        /// Converts back to stored units; an unticked box yields null whatever the spin holds.
        /// </summary>
        private static double? GetBound(CheckEdit chk, SpinEdit spin, UnitType unit)
        {
            return chk.Checked ? UnitsMgr.ConvertExternal((double)spin.Value, unit) : (double?)null;
        }

        private void frmEditGUIRuleDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel, Escape (through CancelButton) and the window's close box all skip validation
            // and leave the rule untouched.
            if (DialogResult == DialogResult.Cancel)
            {
                return;
            }

            string name = editName.Text.Trim();
            double? minDia = GetBound(chkMinDia, spinMinDia, UnitType.Diameter);
            double? maxDia = GetBound(chkMaxDia, spinMaxDia, UnitType.Diameter);
            double? minTemp = GetBound(chkMinTemp, spinMinTemp, UnitType.Temperature);
            double? maxTemp = GetBound(chkMaxTemp, spinMaxTemp, UnitType.Temperature);
            string error = null;
            // Checks run in order and only the first failure is shown. The bounds are compared in
            // stored units and equal bounds pass. For example, min 5 and max 3 fail with
            // stInvalidDiaCombo, while min 5 and max 5 pass.
            if (name.Length == 0)
                error = StrResources.stInvalidRulename;
            else if (_Rules != null && _Rules.Any(r => r != _Rule && r.RuleName == name))
                error = StrResources.stAllLoadingRulesMustHaveAUniqueName;
            else if (minDia.HasValue && maxDia.HasValue && minDia.Value > maxDia.Value)
                error = StrResources.stInvalidDiaCombo;
            else if (minTemp.HasValue && maxTemp.HasValue && minTemp.Value > maxTemp.Value)
                error = StrResources.stInvalidTempCombo;
            // Cancelling the close keeps the dialog open with the user's entries, and nothing is
            // written.
            if (error != null)
            {
                XtraMessageBox.Show(error);
                e.Cancel = true;
                return;
            }

            // All five values are assigned together, only after every check has passed.
            _Rule.RuleName = name;
            _Rule.MinDiameter = minDia;
            _Rule.MaxDiameter = maxDia;
            _Rule.MinTemperature = minTemp;
            _Rule.MaxTemperature = maxTemp;
            _UIPrefs.Save();
        }

        /// <summary>
        /// The ref parameters let this method create the field controls. They are copied to locals
        /// because a lambda cannot capture a ref parameter.
        /// </summary>
        private void AddBound(ref CheckEdit chk, ref SpinEdit spin, string caption, int y)
        {
            chk = new CheckEdit();
            spin = new SpinEdit();
            chk.Location = new System.Drawing.Point(12, y + 2);
            chk.Size = new System.Drawing.Size(170, 19);
            chk.Properties.Caption = caption;
            spin.Location = new System.Drawing.Point(190, y);
            spin.Size = new System.Drawing.Size(100, 20);
            // The range is in display units, and SetBound must not assign a converted value
            // outside it.
            spin.Properties.MinValue = -1000;
            spin.Properties.MaxValue = 10000;
            SpinEdit s = spin;
            CheckEdit c = chk;
            // Keeps each spin enabled in step with its box while the user edits.
            chk.CheckedChanged += (o, e) => s.Enabled = c.Checked;
            Controls.Add(chk);
            Controls.Add(spin);
        }

        private void InitializeComponent()
        {
            labelName = new LabelControl();
            editName = new TextEdit();
            btnOk = new SimpleButton();
            btnCancel = new SimpleButton();
            SuspendLayout();

            labelName.Location = new System.Drawing.Point(12, 15);
            labelName.Text = "Name:";
            editName.Location = new System.Drawing.Point(90, 12);
            editName.Size = new System.Drawing.Size(200, 20);
            Controls.Add(labelName);
            Controls.Add(editName);
            AddBound(ref chkMinDia, ref spinMinDia, "Min " + StrResources.stDiameter, 44);
            AddBound(ref chkMaxDia, ref spinMaxDia, "Max " + StrResources.stDiameter, 72);
            AddBound(ref chkMinTemp, ref spinMinTemp, "Min " + StrResources.stTemperature, 100);
            AddBound(ref chkMaxTemp, ref spinMaxTemp, "Max " + StrResources.stTemperature, 128);

            btnOk.Location = new System.Drawing.Point(134, 164);
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnCancel.Location = new System.Drawing.Point(215, 164);
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.Text = StrResources.stCancel;
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(btnOk);
            Controls.Add(btnCancel);

            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(302, 199);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmEditGUIRuleDlg";
            StartPosition = FormStartPosition.CenterParent;
            Text = StrResources.stLoadingRules;
            FormClosing += frmEditGUIRuleDlg_FormClosing;
            ResumeLayout(false);
        }
    }
}
