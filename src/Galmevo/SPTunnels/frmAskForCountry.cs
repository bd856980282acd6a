/*
 * Shows a modal dialog where the user picks a country from Country.List, and returns that
 * country's three-letter code. Execute shows the form and returns the code that the FormClosing
 * handler captured. The combo's selection handler sets codeOK, and UpdateEnableState copies it
 * onto the OK button. An OK close with no country selected is cancelled, and any other close asks
 * for confirmation first.
 */
using Calnoza.WinForms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galmevo.SPTunnels.Properties;
using System;
using System.Windows.Forms;

namespace Galmevo.SPTunnels
{
    public class frmAskForCountry : XtraForm, IFormTranslationCheck
    {
        private String _CountryCode;
        /// <summary>
        /// True only while the selected combo item is a country entry; OK's enabled state follows
        /// it.
        /// </summary>
        private bool codeOK;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.ComboBoxEdit cbxCountries;

        public static bool Execute(IWin32Window parent, out string countryCode)
        {
            // The form is disposed here, so the code is copied out during FormClosing, before
            // disposal.
            using (frmAskForCountry editor = new frmAskForCountry())
            {
                if (editor.ShowDialog(parent) == DialogResult.OK)
                {
                    countryCode = editor._CountryCode;
                    return true;
                }
                else
                {
                    // On any result other than OK the out value is null, so callers should check
                    // the return value before using the code.
                    countryCode = null;
                    return false;
                }
            }
        }

        public frmAskForCountry()
        {
            InitializeComponent();
            // Load uses this to restore the window layout, and FormClosing uses it to save the
            // layout.
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        private void frmSelectDrillDiameter_Load(object sender, EventArgs e)
        {
            // In translation-check mode the form is shown only to check its text, so prefs,
            // editors and the country list are skipped.
            if (_TransCheck) return;

            _UIPrefs.RememberForm(false);

            Galmevo.WinForms.UIEditControlsMgr.SetUIEditors(this);

            foreach (Country country in Country.List)
            {
                // Each entry shows the country name and carries the Country object, whose
                // ThreeLetterCode is read in FormClosing.
                cbxCountries.Properties.Items.Add(new ListItemHelper<Country>(country.Name, country));
            }
            // OK starts disabled until a country is picked.
            UpdateEnableState();
        }

        private void frmSelectDrillDiameter_Shown(object sender, EventArgs e)
        {
            SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
        }

        private void frmSelectDrillDiameter_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // The code is read while closing, because the combo box cannot be read once the
                // form is disposed.
                ListItemHelper<Country> item = cbxCountries.SelectedItem as ListItemHelper<Country>;
                if (item == null)
                {
                    // An OK close without a country entry is cancelled silently, and the dialog
                    // stays open.
                    e.Cancel = true;
                    return;
                }
                _CountryCode = item.Payload.ThreeLetterCode;
                AppUtils.LogInfo("Ask for country selected: " + _CountryCode);
            }
            else
            {
                // Any close that is not OK, including the title-bar close, asks for confirmation;
                // answering No keeps the dialog open.
                if (XtraMessageBox.Show(this, strResources.stThisWillClose, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
                AppUtils.LogInfo("Ask for country cancelled");
            }
            // Window prefs are saved only when the close goes ahead.
            _UIPrefs.Save();
        }

        private void UpdateEnableState()
        {
            btnOK.Enabled = codeOK;
        }

        bool _TransCheck;

        /// <summary>
        /// Reports one view and sets _TransCheck, so the Load that follows ShowTranslationView
        /// skips prefs, editors and the country list.
        /// </summary>
        public int GetNumTranslationViews()
        {
            _TransCheck = true;
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            Show();
        }

        private readonly UserInterfacePrefsMgr _UIPrefs;

        private void comboBoxEdit1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // OK is enabled only while a country from the list is selected.
            codeOK = cbxCountries.SelectedItem is ListItemHelper<Country>;
            // Changing the selection is the only thing that re-enables or disables OK after Load.
            UpdateEnableState();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton and CancelButton are set here, so Enter closes as OK and Esc closes as
        /// Cancel, and both go through the FormClosing checks.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAskForCountry));
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.cbxCountries = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCountries.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // cbxCountries
            // 
            resources.ApplyResources(this.cbxCountries, "cbxCountries");
            this.cbxCountries.Name = "cbxCountries";
            this.cbxCountries.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit1.Properties.Buttons"))))});
            this.cbxCountries.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit1_SelectedIndexChanged);
            // 
            // frmAskForCountry
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.cbxCountries);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAskForCountry";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSelectDrillDiameter_FormClosing);
            this.Load += new System.EventHandler(this.frmSelectDrillDiameter_Load);
            this.Shown += new System.EventHandler(this.frmSelectDrillDiameter_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.cbxCountries.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
