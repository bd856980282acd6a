/*
 * Shows a modal dialog for activating a product key by hand. The static Execute builds the form
 * around an optional key object, shows it to the owner and disposes it when it closes. When a key
 * object is given, its key and activation request are copied into the two text fields during
 * construction. The activate button trims the entered text and hands it to that same object.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QuateLio;

namespace Galmevo.SHOTPlusUG.Forms
{
    public partial class frmManualProductKeyActivation : XtraForm, Calnoza.WinForms.IFormTranslationCheck
    {
        public BDProductInstallKey ProductKey { get; set; }

        /// <summary>
        /// Blocks until the user closes the dialog, after which the using block disposes the form.
        /// </summary>
        public static void Execute(IWin32Window owner, BDProductInstallKey productKey = null)
        {
            using (frmManualProductKeyActivation frm = new frmManualProductKeyActivation(productKey))
            {
                frm.ShowDialog(owner);
            }
        }

        Condor.CopyProtection _securityCheck = new Condor.CopyProtection();

        public frmManualProductKeyActivation()
        {
            InitializeComponent();
        }

        public frmManualProductKeyActivation(BDProductInstallKey productKey = null)
        {
            InitializeComponent();

            // With no key object, the fields keep their designer state and ProductKey stays null,
            // so the activate button then does nothing.
            if (productKey != null)
            {
                this.ProductKey = productKey;
                this.editManProductKey.Text = this.ProductKey.ProductKey.ToString();
                this.editActReq.Text = this.ProductKey.ActivationRequest.ToString();
            }
        }

        private void frmManualProductKeyActivation_Shown(object sender, EventArgs e)
        {
            SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
        }

        private void labelControl21_Click(object sender, EventArgs e)
        {

        }

        private void btnGenerateRequestCode_Click(object sender, EventArgs e)
        {


        }

        private void btnActivateProductKey_Click(object sender, EventArgs e)
        {
            if (this.ProductKey == null)
                return;

            // Trimming drops leading and trailing whitespace, such as that picked up from a pasted
            // key, before the text reaches ActivateProductKey.
            string key = this.txtProductActivationKey.Text.Trim();
            this.ProductKey.ActivateProductKey(key);
        }

        /// <summary>
        /// Reports a single translation view, and ShowTranslationView shows this form for any view
        /// number it is given.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            this.Show();
        }
    }
}
