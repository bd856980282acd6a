/*
 * Settings page for choosing the NCVIB server and viewing or editing the proxy. The constructor
 * fills the server list from the configuration, filtered by IncludeServer, and selects the saved
 * server. AcceptChanges writes the chosen server back to NcvibWebServiceConnector and saves it.
 * The proxy button edits and saves the shared InternetConnection credentials straight away, so
 * that change does not wait for AcceptChanges.
 */
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Galmevo.SPTunnels.Properties;
using QuateLio;
using System;
using System.Windows.Forms;

namespace Galmevo.SPTunnels.Ncvib.Forms;
public partial class ucNcvibWebServiceConnector : XtraUserControl, IModuleAppSettingsPage, IucTranslationCheck
{
    public ucNcvibWebServiceConnector()
    {
        InitializeComponent();

        SetControlValues(InternetConnection.Instance.InternetSettings);
    }

    /// <summary>
    /// Tests the substrings in order, and the first match decides. For example, "dev-localhost"
    /// matches "localhost" first, so it is listed only under a debugger, whatever the test
    /// configuration. A name that matches none of the four is always listed.
    /// </summary>
    bool IncludeServer(string server)
    {
        if (server.Contains("localhost"))
            return System.Diagnostics.Debugger.IsAttached;

        if (server.Contains("calnoza"))
            return System.Diagnostics.Debugger.IsAttached;

        if (server.Contains("dev"))
            return AppUtils.AppTestConfiguration != AppUtils.TestConfiguration.Production;

        if (server.Contains("test"))
            return AppUtils.AppTestConfiguration != AppUtils.TestConfiguration.Production;

        return true;
    }

    /// <summary>
    /// Only the server preference is read from node. The proxy text comes from the shared
    /// InternetConnection instance.
    /// </summary>
    void SetControlValues(IPreferenceNode node)
    {
        comboServerAddress.Properties.Items.Clear();
        foreach (var server in NcvibConfigSection.Configuration().Servers)
        {
            if (IncludeServer(server.Name))
                comboServerAddress.Properties.Items.Add(new ListItemHelper<string>(server.Display, server.Name));
        }
        // Defaults to the first listed server. The loop below replaces it only when a listed
        // item's Payload equals the saved address.
        comboServerAddress.SelectedIndex = 0;
        string address = node.asString(NcvibWebServiceConnector.PREF_SERVER);
        for (int n = 0; n < comboServerAddress.Properties.Items.Count; ++n)
        {
            if ((comboServerAddress.Properties.Items[n] as ListItemHelper<string>).Payload.Equals(address))
            {
                comboServerAddress.SelectedIndex = n;
                break;
            }
        }
        labelProxySettings.Text = InternetConnection.Instance.ProxyCredentials.ProxyLongDescription();
    }

    void GetControlValues()
    {
        // Stores the Payload, which is the configured server Name, not the Display text shown in
        // the combo.
        NcvibWebServiceConnector.ServerAddress = (comboServerAddress.SelectedItem as ListItemHelper<string>).Payload;
        NcvibWebServiceConnector.SaveSettings();
    }

    public string GetSettingsCaption()
    {
        return strResources.stNcvibWebServiceConnector;
    }

    /// <summary>
    /// Always accepts and never sets restartRequired, so the caller sees no restart request from
    /// this page.
    /// </summary>
    public bool AcceptChanges(ref bool restartRequired)
    {
        GetControlValues();
        return true;
    }

    public void SetDataContainer(object dataContainer)
    {
    }

    public bool ProgramOnly()
    {
        return true;
    }

    public void CopyFromProgramSettings()
    {
    }

    private void btnChangeProxy_Click(object sender, EventArgs e)
    {
        InternetConnection.Instance.ProxyCredentials.EditProxyCredentials();
        // Refreshes the label after the edit so that it shows the new credentials before they are
        // saved.
        labelProxySettings.Text = InternetConnection.Instance.ProxyCredentials.ProxyLongDescription();
        InternetConnection.SaveSettings();
    }

    public int GetNumTranslationViews()
    {
        return 1;
    }

    public void ShowTranslationView(int view)
    {
    }
}
