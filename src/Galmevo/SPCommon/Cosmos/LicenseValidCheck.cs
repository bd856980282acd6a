using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Cosmos
{
    /// <summary>
    /// The licence check the program runs at start.
    /// </summary>
    public static class LicenseValidCheck
    {
        /// <summary>
        /// Verifies the Cosmos licence of this machine. A current licence, or one about to expire
        /// (after a warning), passes; no licence, an invalid one or an expired one refuses. A
        /// refused check offers no retry.
        /// </summary>
        public static bool CheckProtectionIsValid(out bool retry)
        {
            retry = false;

            CosmosLicenceResult result = CosmosLicenceMgr.VerifyLicence();
            AppUtils.LogInfo("LicenseValidCheck.CheckProtectionIsValid result " + result.VerificationResult);

            switch (result.VerificationResult)
            {
                case CosmosLicenceResult.CosmosLicenceVerifyResult.Licensed:
                    return true;

                case CosmosLicenceResult.CosmosLicenceVerifyResult.WarnExpiry:
                    XtraMessageBox.Show(result.Message, AppUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return true;

                default:
                    XtraMessageBox.Show(result.Message, AppUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
            }
        }
    }
}
