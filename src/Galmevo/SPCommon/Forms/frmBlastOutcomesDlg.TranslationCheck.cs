/*
 * Exposes the dialog to translation checking through IFormTranslationCheck: Hide, Close and
 * Location pass straight to the form, and each view index selects a tab page before the form is
 * shown.
 */
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using Calnoza.WinForms;

namespace Galmevo.SPCommon.Forms
{
    public partial class frmBlastOutcomesDlg : XtraForm, IFormTranslationCheck
    {
        void IFormTranslationCheck.Hide()
        {
            base.Hide();
        }

        void IFormTranslationCheck.Close()
        {
            base.Close();
        }

        System.Drawing.Point IFormTranslationCheck.Location
        {
            get { return this.Location; }
            set { this.Location = value; }
        }

        // One translation view per tab page.
        public int GetNumTranslationViews()
        {
            return xtraTabControl1.TabPages.Count;
        }

        public void ShowTranslationView(int view)
        {
            // Valid indexes run from 0 to GetNumTranslationViews() minus 1; selecting before Show
            // makes the form appear already on that tab.
            xtraTabControl1.SelectedTabPageIndex = view;
            this.Show();
        }
    }
}
