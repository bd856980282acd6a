/*
 * Forwards Hide, Close and Location, when reached through an IFormTranslationCheck reference, to
 * the form's own inherited members.
 */
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using System.Drawing;


namespace Galmevo.SPCommon.MSW
{
    public partial class frmMSWAutoCalc : XtraForm, IFormTranslationCheck
    {
        void IFormTranslationCheck.Hide()
        {
            // This unqualified call binds to the form's inherited Hide, not to this explicit
            // member, so it does not recurse.
            Hide();
        }

        void IFormTranslationCheck.Close()
        {
            Close();
        }

        Point IFormTranslationCheck.Location
        {
            get
            {
                return this.Location; ;
            }
            set
            {
                this.Location = value;
            }
        }
    }
}
