/*
 * Lists domains in a three-column list and returns the one the user picks. The constructor stores
 * each domain object in its row's Tag, and Execute reads the selected row's tag back after OK. OK
 * stays disabled until a row is selected, and a double click accepts only while OK is enabled.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QuateLio.BlueBlisWebService;

namespace Galmevo.SPCommon.Vibration
{
    /// <summary>Asks for the vibration modelling domain (site) to work in.</summary>
    public class frmPickDomain : XtraForm
    {
        /// <summary>
        /// Single selection, with HideSelection off, keeps the chosen row highlighted even when the
        /// list loses focus.
        /// </summary>
        private readonly ListView listDomains = new ListView { View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false, Dock = DockStyle.Fill };
        private readonly Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };

        private frmPickDomain(List<AVMDomainsListItem> domains)
        {
            Text = "Select Domain";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(460, 300);
            listDomains.Columns.Add("Domain", 150);
            listDomains.Columns.Add("Site", 120);
            listDomains.Columns.Add("Description", 180);
            foreach (var domain in domains)
                listDomains.Items.Add(new ListViewItem(new[] { domain._Name, domain._SiteName, domain._Description }) { Tag = domain });
            // The OK button follows the selection, so clearing the selection disables it again.
            listDomains.SelectedIndexChanged += (s, e) => btnOK.Enabled = listDomains.SelectedItems.Count > 0;
            listDomains.DoubleClick += (s, e) => { if (btnOK.Enabled) DialogResult = DialogResult.OK; };
            btnOK.Enabled = false;
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // With right-to-left flow, Cancel is added first and sits at the right edge, with OK
            // to its left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            Controls.Add(listDomains);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public static bool Execute(IWin32Window owner, List<AVMDomainsListItem> domains, out AVMDomainsListItem domain)
        {
            using (var dlg = new frmPickDomain(domains))
            {
                domain = null;
                if (dlg.ShowDialog(owner) != DialogResult.OK) return false;
                domain = dlg.listDomains.SelectedItems.Cast<ListViewItem>().FirstOrDefault()?.Tag as AVMDomainsListItem;
                // If no row is selected when the dialog closes with OK, domain stays null and
                // false is returned.
                return domain != null;
            }
        }
    }
}
