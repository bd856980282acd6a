/*
 * Shows a modal dialog with one checkbox for reversing hole coordinates before a Surpac DTM
 * import, and Execute reports the checkbox state only when the user confirms. A preferences
 * manager built in the constructor is given the form and the checkbox's Checked property on Load
 * and told to save on FormClosing. The translation-check members forward to the form's own Show,
 * Hide, Close and Location.
 */
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using SHOTPlus.Services;
using System;
using System.Drawing;
using System.Windows.Forms;


namespace Galmevo.SPCommon.Imports.Surpac
{
    public partial class frmSurpacDtmDialog : XtraForm, IFormTranslationCheck
    {
        private readonly UserInterfacePrefsMgr _UIPrefs;


        /// <summary>
        /// Returns true with the checkbox state on OK; any other close returns false with
        /// reverseCoordinates set to false.
        /// </summary>
        public static bool Execute(IWin32Window owner, out bool reverseCoordinates)
        {
            using (frmSurpacDtmDialog f = new frmSurpacDtmDialog())
            {
                if (f.ShowDialog(owner) == DialogResult.OK)
                {
                    reverseCoordinates = f.checkReverseHoleCoordinates.Checked;
                    return true;
                }

                reverseCoordinates = false;
                return false;
            }
        }

        public frmSurpacDtmDialog()
        {
            InitializeComponent();

            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        private void frmSurpacDtmDialog_Load(object sender, EventArgs e)
        {
            // Registration happens on Load, after InitializeComponent has created the checkbox.
            _UIPrefs.RememberForm(UIPrefsFormResize.None);
            _UIPrefs.RememberProperty(checkReverseHoleCoordinates, nameof(CheckEdit.Checked));
        }

        private void frmSurpacDtmDialog_Shown(object sender, EventArgs e)
        {
            AnalyticsService.Instance.TrackFormView(this);
        }

        private void frmSurpacDtmDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            _UIPrefs.Save();
        }

        #region IFormTranslationCheck Members

        public int GetNumTranslationViews()
        {
            // The dialog has a single layout, so ShowTranslationView ignores its argument.
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            // Shows the form modelessly, unlike Execute.
            Show();
        }

        void IFormTranslationCheck.Hide()
        {
            Hide();
        }

        void IFormTranslationCheck.Close()
        {
            Close();
        }
        #endregion

        Point IFormTranslationCheck.Location
        {
            get
            {
                return Location;
            }
            set
            {
                Location = value;
            }
        }
    }

}
