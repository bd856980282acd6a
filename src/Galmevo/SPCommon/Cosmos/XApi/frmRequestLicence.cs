/*
 * Requests a licence in two stages. When first shown, the form switches to the production
 * environment, signs the user in, calls the available-licences endpoint and lists the licences
 * whose application code this application accepts. The Activate button then sends an activation
 * for the picked licence, and the reply is saved only after its checks pass. _Licences keeps the
 * listed licences in list-box order, so a selected index maps straight back to its licence, and
 * Execute reports _Success, which only a saved activation sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Calnoza.WinForms;
using Cosmos.Authentication;
using Cosmos.Security.Contracts.Get;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Client;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Galmevo.SPCommon.Cosmos.XApi
{
    /// <summary>
    /// Requests a Cosmos licence for this computer: signs in, lists the desktop licences of the
    /// application that the user may take, and activates the one picked. The licence that comes
    /// back is saved only when it is valid for this computer and application and correctly signed.
    /// </summary>
    public class frmRequestLicence : XtraForm
    {
        private readonly Label labProgress = new Label();
        private readonly ListBox lstLicences = new ListBox();
        private readonly Button btnActivate = new Button();
        private readonly Button btnCancel = new Button();
        /// <summary>
        /// Starts empty and is filled in the same order as lstLicences, so SelectedIndex indexes it
        /// directly.
        /// </summary>
        private List<DesktopLicenseListItem> _Licences = new List<DesktopLicenseListItem>();
        private bool _Success;

        /// <summary>
        /// Shows the dialog modally; true when a licence was activated and saved.
        /// </summary>
        public static bool Execute(IWin32Window parent)
        {
            using (var frm = new frmRequestLicence())
            {
                // The outcome comes from _Success rather than the dialog result, so closing by
                // Cancel or Escape gives false.
                frm.ShowDialog(parent);
                return frm._Success;
            }
        }

        public frmRequestLicence()
        {
            Text = StrResources.stRequestLicence;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(420, 240);

            labProgress.SetBounds(12, 12, 396, 36);
            lstLicences.SetBounds(12, 52, 396, 140);
            btnActivate.SetBounds(252, 204, 75, 25);
            btnCancel.SetBounds(333, 204, 75, 25);
            btnActivate.Text = StrResources.stActivate;
            // Enabled only by a selection change, so activation can't start before licences are
            // listed.
            btnActivate.Enabled = false;
            btnCancel.Text = StrResources.stCancel;
            btnCancel.DialogResult = DialogResult.Cancel;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { labProgress, lstLicences, btnActivate, btnCancel });

            lstLicences.SelectedIndexChanged += (s, e) => btnActivate.Enabled = lstLicences.SelectedIndex >= 0;
            btnActivate.Click += btnActivate_Click;
            // Sign-in and the licence fetch start on Shown, with the visible form passed to the
            // sign-in call.
            Shown += frmRequestLicence_Shown;
        }

        private async void frmRequestLicence_Shown(object sender, EventArgs e)
        {
            labProgress.Text = StrResources.stRequestSignin;
            try
            {
                // Forces the production environment before any sign-in or request.
                CosmosConfiguration.Environment = CosmosEnvironment.Production;
                var login = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(this);
                // Any status other than Success stops here; the list stays empty and Activate
                // stays disabled.
                if (login.Status != LoginResultStatus.Success)
                {
                    labProgress.Text = StrResources.stCosmosLoginFailed;
                    return;
                }

                labProgress.Text = StrResources.stRequestingLicences;
                var api = CreateApi();
                // A GET with no query parameters, body, form fields or files; only the headers
                // built by Headers are sent.
                var response = (IRestResponse)await api.Configuration.ApiClient.CallApiAsync("/v2/desktopLicenses/available", Method.GET,
                    new List<KeyValuePair<string, string>>(), null, Headers(api), new Dictionary<string, string>(),
                    new Dictionary<string, FileParameter>(), new Dictionary<string, string>(), api.Configuration.ApiClient.SelectHeaderContentType(new string[0]));
                // An error response is turned into an exception for the catch below; with no
                // factory set, the response is deserialized as it is.
                Exception error = api.ExceptionFactory?.Invoke("GetAvailableDesktopLicenses", response);
                if (error != null)
                    throw error;

                var list = (AvailableDesktopLicenseList)api.Configuration.ApiClient.Deserialize(response, typeof(AvailableDesktopLicenseList));
                // Keeps only licences whose application code is among this application's codes,
                // e.g. codes {A, B} with licences A, C, B lists A then B; a null deserialization
                // result gives an empty list.
                _Licences = list?.Licenses.Where(l => CosmosLicenceMgr.Instance.AppCodes.Contains(l.ApplicationCode)).ToList() ?? new List<DesktopLicenseListItem>();
                if (_Licences.Count == 0)
                {
                    labProgress.Text = StrResources.stNoLicencesAvailable;
                    return;
                }
                foreach (var licence in _Licences)
                    lstLicences.Items.Add($"{licence.SiteName} - {licence.ApplicationName} ({licence.ExpiryDate:d})");
                // Selecting the first row raises SelectedIndexChanged, which enables Activate.
                lstLicences.SelectedIndex = 0;
                labProgress.Text = "";
            }
            catch (Exception ex)
            {
                AppUtils.LogError(StrResources.stLicRequestError, ex);
                // A 402 shows the message field of the JSON error body; every other failure shows
                // the general error text, after logging in both cases.
                labProgress.Text = ex is ApiException apiEx && apiEx.ErrorCode == 402 ? (string)JObject.Parse(apiEx.ErrorContent)["message"] : StrResources.stLicRequestError;
            }
        }

        private async void btnActivate_Click(object sender, EventArgs e)
        {
            if (lstLicences.SelectedIndex < 0)
                return;
            var chosen = _Licences[lstLicences.SelectedIndex];
            // Disabled while the request runs so a second click can't send a second activation.
            btnActivate.Enabled = false;
            try
            {
                var api = CreateApi();
                var rsp = await api.ActivateDesktopInstallationWithHttpInfoAsync(chosen.SiteId, CosmosLicenceMgr.GetLicenseActivation(chosen.LicenseId));
                // Only status 200 is accepted; any other status falls through to the general error
                // message.
                if (rsp.StatusCode == 200)
                {
                    var licence = new CosmosLicence(rsp.Data);
                    // If either check fails, nothing is saved and the general error is shown
                    // below.
                    if (licence.LicenceValid(out _, CosmosLicenceMgr.Instance.AppCodes) && licence.SignatureValid())
                    {
                        CosmosLicenceMgr.SaveLicence(licence);
                        _Success = true;
                        // Setting DialogResult and calling Close ends ShowDialog, so Execute
                        // returns true.
                        DialogResult = DialogResult.OK;
                        Close();
                        return;
                    }
                }
                labProgress.Text = StrResources.stLicRequestError;
            }
            catch (Exception ex)
            {
                AppUtils.LogError(StrResources.stLicRequestError, ex);
                // Here a 402 shows the fixed denial text, not the server's message.
                labProgress.Text = ex is ApiException apiEx && apiEx.ErrorCode == 402 ? StrResources.stLicRequestDenied : StrResources.stLicRequestError;
            }
            // Re-enabled after a failure while a row is still selected, so the user can try again.
            btnActivate.Enabled = lstLicences.SelectedIndex >= 0;
        }

        /// <summary>
        /// Each call builds a fresh client carrying the current login's token, so a completed
        /// sign-in is required.
        /// </summary>
        private static DesktopLicensingApi CreateApi()
        {
            var api = new DesktopLicensingApi(CosmosConfiguration.DesktopLicensingApiUri().AbsoluteUri);
            api.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
            return api;
        }

        private static Dictionary<string, string> Headers(DesktopLicensingApi api)
        {
            // Copies the configuration's default headers so its own dictionary is left unchanged,
            // then sets Accept and a bearer Authorization header.
            var headers = new Dictionary<string, string>(api.Configuration.DefaultHeader);
            headers["Accept"] = api.Configuration.ApiClient.SelectHeaderAccept(new[] { "text/plain", "application/json", "text/json" });
            headers["Authorization"] = "Bearer " + api.Configuration.AccessToken;
            return headers;
        }
    }
}
