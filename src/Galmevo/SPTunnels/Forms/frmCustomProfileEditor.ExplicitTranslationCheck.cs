/*
 * Explicitly implements the translation-check interface by passing Hide, Close and the Location
 * property straight to the form's own members, so code holding only the interface drives the same
 * window.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Calnoza.WinForms;

namespace Galmevo.SPTunnels.Forms
{
    public partial class frmCustomProfileEditor : XtraForm, IFormTranslationCheck, ISynchronizeInvoke, INotifyObserver
    {
        #region Public Interfaces
        #region IFormTranslationCheck Members

        void IFormTranslationCheck.Hide()
        {
            Hide();
        }

        void IFormTranslationCheck.Close()
        {
            Close();
        }

        Point IFormTranslationCheck.Location
        {
            get => Location;
            set => Location = value;
        }

        #endregion

        #endregion
    }
}
