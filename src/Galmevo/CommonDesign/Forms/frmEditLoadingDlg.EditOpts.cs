using System;

namespace Galmevo.CommonDesign.Forms
{
    public partial class frmEditLoadingDlg
    {
        /// <summary>
        /// Option flags of the tunnel callers. FormReadonly is the dialog's read-only bit; the
        /// others take bits above the EL_ options.
        /// </summary>
        [Flags]
        public enum EditOpts
        {
            FormReadonly = EL_READ_ONLY,
            CanDisplay = 4096,
            ShowChargeGroup = 8192,
            ShowRuleAppliedField = 16384,
            ShowHorizonGroupsPage = 32768,
            ShowHorizonMass = 65536,
        }
    }
}
