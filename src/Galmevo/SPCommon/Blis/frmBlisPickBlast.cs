using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPCommon.Blis
{
    /// <summary>
    /// Asks for a site and one of its blasts on the blast information service: to download (the
    /// blasts the user may read) or to upload to (the blasts the user may edit).
    /// </summary>
    public class frmBlisPickBlast : SimpleEditDlg
    {
        private readonly SPBlisInterfaceMgr _Mgr;
        private readonly bool _Download;
        private readonly ComboBox cboSite;
        private readonly ListBox lstBlasts;

        private sealed class BlastItem
        {
            public readonly BlastDataDisplay Data;
            public BlastItem(BlastDataDisplay data) { Data = data; }
            public override string ToString() { return string.IsNullOrEmpty(Data.BlastId) ? Data.Name : Data.BlastId + " - " + Data.Name; }
        }

        private frmBlisPickBlast(SPBlisInterfaceMgr mgr, string site, bool download) : base(download ? "Download Blast" : "Upload Blast")
        {
            _Mgr = mgr;
            _Download = download;
            mgr.GetSites(out List<SiteData> sites);
            cboSite = AddRow("Site", Choice(sites.FirstOrDefault(s => s.Value == site), sites));
            lstBlasts = AddRow("Blast", new ListBox { Height = 200 });
            cboSite.SelectedIndexChanged += (s, e) => LoadBlasts(null);
            AddOkCancel();
        }

        private void LoadBlasts(string selectBlast)
        {
            lstBlasts.Items.Clear();
            var site = cboSite.SelectedItem as SiteData;
            if (site == null)
                return;
            _Mgr.GetBlasts(site.Value, out List<BlastDataDisplay> blasts, !_Download);
            foreach (var blast in blasts.Where(b => !b.IsDeletedBool))
            {
                int i = lstBlasts.Items.Add(new BlastItem(blast));
                if (blast.GlobalId == selectBlast)
                    lstBlasts.SelectedIndex = i;
            }
        }

        /// <summary>
        /// Shows the dialog on the last site and blast; on OK with a blast chosen, the site, the
        /// blast's global ID (also as guid) and its blast ID (in bootInstructions) are returned with true.
        /// </summary>
        public static bool Execute(IWin32Window owner, SPBlisInterfaceMgr mgr, ref string site, ref string blast, ref string bootInstructions, out string guid, bool download)
        {
            guid = null;
            using (var frm = new frmBlisPickBlast(mgr, site, download))
            {
                frm.LoadBlasts(blast);
                if (frm.ShowDialog(owner) != DialogResult.OK || !(frm.lstBlasts.SelectedItem is BlastItem item))
                    return false;
                site = ((SiteData)frm.cboSite.SelectedItem).Value;
                blast = item.Data.GlobalId;
                guid = item.Data.GlobalId;
                bootInstructions = item.Data.BlastId;
                return true;
            }
        }
    }
}
