/*
 * Modal dialog that lists every country and returns the three-letter code the user picks. Execute
 * shows it and then reads the code, which FormClosing stores only when OK closes the dialog with a
 * list item selected. OK stays disabled until the combo box selection is a country item. Closing
 * any other way asks for confirmation first, and the window's position and size are saved whenever
 * the close goes ahead.
 */
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Properties;
using Galmevo.WinForms;
using System;
using System.Windows.Forms;

namespace Galmevo.SPCommon.CountryResources
{
  //  Ask the user to select a country code

    public partial class frmAskForCountry : XtraForm, IFormTranslationCheck
    {

        /// <summary>
        /// Set only in FormClosing on OK, and read by Execute after ShowDialog returns and before
        /// the form is disposed.
        /// </summary>
        string _CountryCode;
        /// <summary>
        /// Stays false until the combo box reports a selection, and OK is disabled until then.
        /// </summary>
        bool codeOK = false;
        /// <summary>
        /// Set by GetNumTranslationViews so that Load skips the preference and list setup when the
        /// form is shown only for a translation check.
        /// </summary>
        bool _TransCheck = false;


        readonly UserInterfacePrefsMgr _UIPrefs = null;


        /// <summary>
        /// Actual asking code
        /// </summary>
        public static bool Execute(IWin32Window parent, out string countryCode)
        {
            using (var frm = new frmAskForCountry())
            {
                if (frm.ShowDialog(parent) == DialogResult.OK)
                {
                    // ShowDialog returns only after FormClosing has run, so the code is already
                    // set here.
                    countryCode = frm._CountryCode;
                    return true;
                }
                else
                {
                    countryCode = null;
                    return false;
                }
            }

        }


        public frmAskForCountry()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }


        private void frmSelectDrillDiameter_Load(object sender, EventArgs e)
        {
            if (_TransCheck) return;

            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
            UIEditControlsMgr.SetUIEditors(this);

            // Each item keeps the Country object so FormClosing can read its code, while the name
            // is what the user sees.
            foreach (Country c in Country.List)
                this.cbxCountries.Properties.Items.Add(new ListItemHelper<Country>(c.Name, c));

            // codeOK is still false at this point, so OK starts disabled.
            UpdateEnableState();

        }

        private void frmSelectDrillDiameter_Shown(object sender, EventArgs e)
        {
            SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
        }


        private void frmSelectDrillDiameter_FormClosing(object sender, FormClosingEventArgs e)
        {
            //  if ok button, then check that we are going to proceed and if so save prefs
            if (this.DialogResult == DialogResult.OK)
            {
                // Text typed over the selection leaves no list item selected; the dialog then
                // stays open.
                var item = cbxCountries.SelectedItem as ListItemHelper<Country>;
                if (item == null)
                {
                    e.Cancel = true;
                    return;
                }
                _CountryCode = item.Payload.ThreeLetterCode;
                AppUtils.LogInfo("Ask for country selected: " + _CountryCode);
            }
            else
            {
                // Covers Cancel, Escape and the window's close box; answering No keeps the dialog
                // open and skips saving preferences.
                if (XtraMessageBox.Show(this,
                    StrResources.stThisWillClose,
                    this.Text,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Information) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
                AppUtils.LogInfo("Ask for country cancelled");

            }
            // Reached only when the dialog really closes.
            _UIPrefs.Save();
        }

        void UpdateEnableState()
        {
            this.btnOK.Enabled = codeOK;
        }

       
        private void editDrillDiameter_EditValueChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }


        public int GetNumTranslationViews()
        {
            _TransCheck = true;
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            // Shows the form without making it modal; the view index is not used, because only one
            // view exists.
            Show();
        }

        private void comboBoxEdit1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Text typed in that matches no item leaves no Country item selected, which keeps OK
            // disabled.
            codeOK = cbxCountries.SelectedItem is ListItemHelper<Country>;
            UpdateEnableState();
        }
    }



}
