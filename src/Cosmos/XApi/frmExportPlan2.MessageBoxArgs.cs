using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Properties;
using Galmevo.WinForms.Classes;

namespace Cosmos.XApi
{
    public partial class frmExportPlan2
    {
        private XtraMessageBoxArgs GetXtraMessageBoxArgsInformation(string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return XtraMessageBoxHelpers.GetXtraMessageBoxArgsInformation(this, text, StrResources.stInformation, buttons);
        }

        private XtraMessageBoxArgs GetXtraMessageBoxArgsConfirmation(string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return XtraMessageBoxHelpers.GetXtraMessageBoxArgsConfirmation(this, text, StrResources.stConfirmation, buttons);
        }

        private XtraMessageBoxArgs GetXtraMessageBoxArgsWarning(string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return XtraMessageBoxHelpers.GetXtraMessageBoxArgsWarning(this, text, StrResources.stWarning, buttons);
        }

        private XtraMessageBoxArgs GetXtraMessageBoxArgsError(string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return XtraMessageBoxHelpers.GetXtraMessageBoxArgsError(this, text, StrResources.stError, buttons);
        }

        /// <summary>
        /// Shows the plan name; callers run it from task continuations, so the update is
        /// marshalled to the UI thread.
        /// </summary>
        private void SetPlanName(string value)
        {
            InvokeOnUiThread(() => txtPlanName.EditValue = value);
        }
    }
}
