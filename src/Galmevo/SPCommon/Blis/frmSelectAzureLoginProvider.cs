using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QuateLio;

namespace Galmevo.SPCommon.Blis
{
    /// <summary>Asks which identity provider the user signs in with.</summary>
    public class frmSelectAzureLoginProvider : XtraForm
    {
        private readonly ListBox listProviders = new ListBox { DisplayMember = "Name" };

        private frmSelectAzureLoginProvider(IEnumerable<IdentityProviderInfo> providers)
        {
            listProviders.Height = 120;
            listProviders.Items.AddRange(providers.OrderBy(p => p).Cast<object>().ToArray());
            if (listProviders.Items.Count > 0) listProviders.SelectedIndex = 0;
            listProviders.DoubleClick += (s, e) => DialogResult = DialogResult.OK;
            Galmevo.SPCommon.Forms.DialogRows.Build(this, "Sign In", ("Sign in with", listProviders));
        }

        public static bool Execute(IWin32Window owner, IEnumerable<IdentityProviderInfo> providers, out IdentityProviderInfo provider)
        {
            using (var dlg = new frmSelectAzureLoginProvider(providers))
            {
                provider = dlg.ShowDialog(owner) == DialogResult.OK ? dlg.listProviders.SelectedItem as IdentityProviderInfo : null;
                return provider != null;
            }
        }
    }
}
