/*
 * Shows a modal dialog for a deck's profile rules. Execute builds the form, loads the two lengths
 * into spinners in display units and lists the alternatives. On OK it converts the spinner values
 * back and returns them through the ref parameters.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Properties;
using Galmevo.RMLibrary;
using QuateLio;

namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// Edits the profile rule settings of a deck: the trigger distance and the minimum deck
    /// length, and lists the deck's alternative products by profile value.
    /// </summary>
    public class frmDeckProfileRulesDlg : XtraForm
    {
        /// <summary>
        /// Holds the form's interface preferences. Save is called only after an accepted close.
        /// </summary>
        private UserInterfacePrefsMgr _UIPrefs;
        private LabelControl labelExplosive;
        private LabelControl labelTrigger;
        private LabelControl labelMinLen;
        private SpinEdit spinTrigger;
        private SpinEdit spinMinLen;
        private ListBoxControl listAlternates;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;

        public frmDeckProfileRulesDlg()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Returns true when the dialog closes with OK; triggerDist and minLength (metric) then
        /// hold the entered values.
        /// </summary>
        public static bool Execute(IWin32Window parent, ExplResource explosive, ref double triggerDist, ref double minLength, List<ProfileAlternate> alternates)
        {
            using (var dlg = new frmDeckProfileRulesDlg())
            {
                dlg.labelExplosive.Text = explosive != null ? explosive.ToString() : string.Empty;
                // Convert on the way in and ConvertExternal on the way out keep the ref values in
                // the caller's unit while the spinners show the user's unit.
                dlg.spinTrigger.Value = (decimal)UnitsMgr.Convert(triggerDist, UnitType.Length);
                dlg.spinMinLen.Value = (decimal)UnitsMgr.Convert(minLength, UnitType.Length);
                if (alternates != null)
                {
                    foreach (ProfileAlternate alt in alternates)
                    {
                        // Each entry reads condition, value and product: for example, ">", 5 and a
                        // name N give "> 5 : N". The list is for display only and is never read
                        // back.
                        dlg.listAlternates.Items.Add(alt.ConditionStr + " " + alt.ProfileValue + " : " + alt.ExplosiveName);
                    }
                }
                if (dlg.ShowDialog(parent) == DialogResult.OK)
                {
                    triggerDist = UnitsMgr.ConvertExternal((double)dlg.spinTrigger.Value, UnitType.Length);
                    minLength = UnitsMgr.ConvertExternal((double)dlg.spinMinLen.Value, UnitType.Length);
                    dlg._UIPrefs.Save();
                    return true;
                }
                // On Cancel the ref values keep what the caller passed, and no preferences are
                // saved.
                return false;
            }
        }

        private void InitializeComponent()
        {
            labelExplosive = new LabelControl();
            labelTrigger = new LabelControl();
            labelMinLen = new LabelControl();
            spinTrigger = new SpinEdit();
            spinMinLen = new SpinEdit();
            listAlternates = new ListBoxControl();
            btnOk = new SimpleButton();
            btnCancel = new SimpleButton();
            SuspendLayout();

            labelExplosive.Location = new System.Drawing.Point(12, 12);
            labelTrigger.Location = new System.Drawing.Point(12, 40);
            labelTrigger.Text = "Trigger distance:";
            spinTrigger.Location = new System.Drawing.Point(160, 37);
            spinTrigger.Size = new System.Drawing.Size(100, 20);
            spinTrigger.Properties.MaxValue = 1000;
            labelMinLen.Location = new System.Drawing.Point(12, 68);
            labelMinLen.Text = "Minimum deck length:";
            spinMinLen.Location = new System.Drawing.Point(160, 65);
            spinMinLen.Size = new System.Drawing.Size(100, 20);
            spinMinLen.Properties.MaxValue = 1000;
            listAlternates.Location = new System.Drawing.Point(12, 96);
            listAlternates.Size = new System.Drawing.Size(330, 100);

            btnOk.Location = new System.Drawing.Point(186, 206);
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnCancel.Location = new System.Drawing.Point(267, 206);
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.Text = StrResources.stCancel;
            btnCancel.DialogResult = DialogResult.Cancel;

            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(354, 241);
            Controls.AddRange(new Control[] { labelExplosive, labelTrigger, spinTrigger, labelMinLen, spinMinLen, listAlternates, btnOk, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmDeckProfileRulesDlg";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Deck Profile Rules";
            ResumeLayout(false);
        }
    }
}
