using System.Collections.Generic;
using System.Windows.Forms;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPCommon.Blis
{
    /// <summary>Asks which of the user's sites on the blast information service to use.</summary>
    public class frmBlisPickSite : SimpleEditDlg
    {
        private readonly ListBox lstSites;

        private frmBlisPickSite(List<SiteData> sites) : base("Pick Site")
        {
            lstSites = AddRow("Site", new ListBox { Height = 160 });
            foreach (var site in sites)
                lstSites.Items.Add(site);
            if (lstSites.Items.Count > 0)
                lstSites.SelectedIndex = 0;
            AddOkCancel();
        }

        /// <summary>Shows the dialog; on OK with a site chosen, the site is returned with true.</summary>
        public static bool Execute(IWin32Window owner, List<SiteData> sites, out SiteData site)
        {
            site = null;
            using (var frm = new frmBlisPickSite(sites))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                site = frm.lstSites.SelectedItem as SiteData;
                return site != null;
            }
        }
    }
}
