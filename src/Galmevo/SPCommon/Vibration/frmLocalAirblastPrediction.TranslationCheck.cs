/*
 * Lets a translation check step through the form's tab pages one at a time, with the form marked
 * as a check instance before it shows.
 */
using Calnoza.WinForms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Vibration
{
    public partial class frmLocalAirblastPrediction : XtraForm, IFormTranslationCheck
    {
        public int GetNumTranslationViews()
        {
            return xtraTabControl1.TabPages.Count;
        }

        public void ShowTranslationView(int view)
        {
            // The flag is set before the page is chosen and the form shown.
            _TransCheck = true;

            xtraTabControl1.SelectedTabPageIndex = view;
            Show();
        }
    }
}
