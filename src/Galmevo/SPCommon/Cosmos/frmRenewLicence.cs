/*
 * Runs a modal dialog that signs the user in and renews the activation of an existing licence on
 * this machine. Execute stores the licence and retry flag and then shows the form. The Shown
 * handler logs in and, on success, starts the background worker, whose handler calls the desktop
 * licensing API. That handler reports each stage through UpdateProgress, which closes the dialog
 * with OK, closes it with Cancel, or swaps in retry controls, depending on the step and the _Retry
 * flag. When the dialog closes with any result other than Cancel, FormClosing shows a summary of
 * the licence expiry dates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

using Calnoza.Utils;
using Calnoza.WinForms;
using Cosmos.Authentication;
using Cosmos.Security.Contracts.Post;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Client;
using Environment = System.Environment;

namespace Galmevo.SPCommon.Cosmos
{
    public partial class frmRenewLicence : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Supplies the licence and site ids sent in the renewal request; Execute sets it before
        /// the dialog is shown.
        /// </summary>
        private CosmosLicence _Licence;
        /// <summary>
        /// Set when a renewed licence has been validated and saved, or when a licence is chosen
        /// through btnSelectLicence; Execute returns it through its out parameter, and FormClosing
        /// uses it to choose the success or failure message.
        /// </summary>
        private bool _Success = false;
        private string _Error;
        /// <summary>
        /// When true, a failed step leaves the dialog open with retry controls instead of closing
        /// it.
        /// </summary>
        private bool _Retry;

        /// <summary>
        /// The return value is true only when the dialog closed with OK, while success separately
        /// carries _Success as it stood at close.
        /// </summary>
        public static bool Execute(IWin32Window parent, CosmosLicence licence, bool reTry, out bool success)
        {
            using (var frm = new frmRenewLicence())
            {
                frm._Licence = licence;
                frm._Retry = reTry;
                var ok = frm.ShowDialog(parent) == DialogResult.OK;
                success = frm._Success;
                return ok;
            }
        }

        public frmRenewLicence()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Ignores the call while the worker is already running, so repeated calls do not start a
        /// second renewal.
        /// </summary>
        private void DoRenew()
        {
            if (!this.backgroundWorker.IsBusy)
            {
                this.backgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Sets the production environment before authenticating, so the licensing API address used
        /// later matches it. Returns false for a non-success status without any message, and for an
        /// exception after showing the exception text.
        /// </summary>
        private async Task<bool> Login()
        {
            try
            {
                CosmosConfiguration.Environment = CosmosEnvironment.Production;
                var login = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(this, tryDeviceCode: true);
                return (login.Status == LoginResultStatus.Success);
            }
            catch (Exception e)
            {
                XtraMessageBox.Show(StrResources.stCosmosLoginFailed + Environment.NewLine + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Must run only after a successful Login, because the request carries the active login's
        /// access token.
        /// </summary>
        private async void backgroundWorkerHistory_DoWork(object sender, DoWorkEventArgs e)
        {
            var licenseId = _Licence.LicenseDetails.LicenseId;
            var siteId = _Licence.LicenseDetails.SiteId;
            var deviceId = CosmosLicence.GetDeviceID();
            var machineName = Environment.MachineName;
            var user = Environment.UserName;

            try
            {
                this.UpdateProgress(2);

                var licensingApi = new DesktopLicensingApi(CosmosConfiguration.DesktopLicensingApiUri().AbsoluteUri);
                licensingApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

                var newLicenceDetails = new DesktopInstallationLicenseActivation();
                newLicenceDetails.ComputerHash = deviceId;
                newLicenceDetails.ComputerName = machineName;
                newLicenceDetails.LocalUsername = user;
                newLicenceDetails.LicenseId = licenseId;
                newLicenceDetails.ApplicationVersion = CosmosLicenceMgr.GetVersion();
                newLicenceDetails.ApplicationStage = CosmosLicenceMgr.GetStage();
                newLicenceDetails.SigningThumbprint = CosmosLicence.GetThumbprint();
                var rsp = await licensingApi.ActivateDesktopInstallationWithHttpInfoAsync(siteId, newLicenceDetails);

                // A 200 response is saved only when the returned licence passes both the
                // application-code check and the signature check; otherwise step 4 reports failure
                // without setting any error text.
                if (rsp.StatusCode == 200)
                {
                    var licence = new CosmosLicence(rsp.Data);
                    if (licence.LicenceValid(out _, CosmosLicenceMgr.Instance.AppCodes) && licence.SignatureValid())
                    {
                        CosmosLicenceMgr.SaveLicence(licence);
                        this._Success = true;
                        this.UpdateProgress(3);
                    }
                    else
                    {
                        this.UpdateProgress(4);
                    }
                }
                else if (rsp.StatusCode == 402)
                {
                    // A 402 status deletes the stored licence file and turns on _Retry, so step 4
                    // shows retry controls even when the dialog was opened without retry.
                    this._Success = false;
                    CosmosLicenceMgr.DeleteLicenceFile(out _);
                    this._Retry = true;
                    this.UpdateProgress(4);
                }
                else
                {
                    // Any other status is formatted into the error text; for example, a 500
                    // response fills the message placeholder with 500.
                    this._Error = string.Format(StrResources.stRenewBadStatus, rsp.StatusCode);
                    this.UpdateProgress(4);
                }
            }
            catch (ApiException ex)
            {
                // A 402 raised as an exception also deletes the stored licence file, but leaves
                // _Retry unchanged.
                if (ex.ErrorCode == 402)
                {
                    CosmosLicenceMgr.DeleteLicenceFile(out _);
                    this._Error = StrResources.stRenewDenied;
                    this.UpdateProgress(4);
                }
            }
            catch (Exception ex)
            {
                // Other failures are logged and reported by exception type name rather than by
                // message.
                AppUtils.LogException(ex, false);
                this._Error = string.Format(StrResources.stRenewException, ex.GetType());
                this.UpdateProgress(4);
            }
        }

        /// <summary>
        /// Called from both the worker path and the UI handlers; off the UI thread it re-enters
        /// itself through Invoke, so every control change runs on the UI thread. Steps 1 and 2 set
        /// progress text, step 3 closes with OK, and step 4 handles failure.
        /// </summary>
        private void UpdateProgress(int step)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<int>(this.UpdateProgress), step);
                return;
            }
            switch (step)
            {
                case 1:
                    labProgress.Text = StrResources.stRequestSignin;
                    break;

                case 2:
                    labProgress.Text = StrResources.stRequestingRenewal;
                    break;

                case 3:
                    this.waitPic.Enabled = false;
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    break;

                case 4:
                    // Retry mode hides the animation, shows the warning icon panel, and replaces
                    // Cancel with Retry and Close; the designer gives Close a Cancel dialog
                    // result.
                    if (this._Retry)
                    {
                        this.waitPic.Enabled = false;
                        this.waitPic.Visible = false;
                        this.panelIcon.Visible = true;
                        labProgress.Text = this._Error;
                        labProgress.Text = StrResources.stLicRequestError;
                        this.btnRetry.Visible = true;
                        this.btnCancel.Visible = false;
                        this.btnClose.Visible = true;
                    }
                    else
                    {
                        this.DialogResult = DialogResult.Cancel;
                        this.Close();
                    }
                    break;
            }
        }

        /// <summary>
        /// Login is awaited on the UI thread; a failed login closes the dialog with Cancel, so
        /// FormClosing skips the summary.
        /// </summary>
        private async void frmRenewLicence_Shown(object sender, EventArgs e)
        {
            var ok = await Login();
            if (!ok)
            {
                this.DialogResult = DialogResult.Cancel;
                Close();
            }
            else
            {
                DoRenew();
            }
        }

        /// <summary>
        /// The form offers a single translation view, and ShowTranslationView shows the form
        /// non-modally whatever index is passed.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            this.Show();
        }

        /// <summary>
        /// The explicit interface members forward to the form's own Hide, Close and Location.
        /// </summary>
        void IFormTranslationCheck.Hide()
        {
            this.Hide();
        }

        void IFormTranslationCheck.Close()
        {
            this.Close();
        }

        Point IFormTranslationCheck.Location { get => this.Location; set => this.Location = value; }

        /// <summary>
        /// Cancel covers the Cancel and Close buttons and a failed login, so only other results
        /// reach the summary. The current licence is read again here, so after a successful renewal
        /// the summary reports the newly saved dates.
        /// </summary>
        private void frmRenewLicence_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.Cancel)
                return;

            var licence = CosmosLicenceMgr.GetCurrentLicence();
            if (licence == null)
                return;

            // Day counts compare calendar dates with today's UTC date and ignore time of day; an
            // expiry 31 days ahead gives 31 and the plain message, while 30 days or fewer adds the
            // will-expire line with that count.
            var siteDays = (licence.LicenseDetails.SiteLicenseExpiryDate.Date - DateTime.UtcNow.Date).Days;
            var licDays = (licence.LicenseDetails.ExpiryDate.Date - DateTime.UtcNow.Date).Days;

            var siteDaysMessage = string.Format(StrResources.stBlastIqLicenceExpiry, licence.LicenseDetails.SiteLicenseExpiryDate.ToString("d"), siteDays);
            var licDaysMessage = string.Format(StrResources.stBlastIqActivationExpiry, licence.LicenseDetails.ExpiryDate.ToString("d"), licDays);

            // Success uses the question icon and failure the warning icon; both list the site and
            // activation expiry lines.
            if (this._Success)
            {
                if (siteDays > 30)
                {
                    XtraMessageBox.Show(this, string.Join(Environment.NewLine, StrResources.stLicensingSuccess, siteDaysMessage, licDaysMessage), StrResources.stBlastIQAppLicensing, MessageBoxButtons.OK, MessageBoxIcon.Question);
                }
                else
                {
                    XtraMessageBox.Show(this, string.Join(Environment.NewLine, StrResources.stLicensingSuccess, string.Format(StrResources.stBlastIqLicenceWillExpire, siteDays), siteDaysMessage, licDaysMessage), StrResources.stBlastIQAppLicensing, MessageBoxButtons.OK, MessageBoxIcon.Question);
                }
            }
            else
            {
                if (siteDays > 30)
                {
                    XtraMessageBox.Show(this, string.Join(Environment.NewLine, StrResources.stBlastIQAppFailure, siteDaysMessage, licDaysMessage), StrResources.stBlastIQAppLicensing, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    XtraMessageBox.Show(this, string.Join(Environment.NewLine, StrResources.stBlastIQAppFailure, string.Format(StrResources.stBlastIqLicenceWillExpire, siteDays), siteDaysMessage, licDaysMessage), StrResources.stBlastIQAppLicensing, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Cancels the worker if it is still running, then closes with Cancel so no summary is
        /// shown.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if(this.backgroundWorker.IsBusy) 
                this.backgroundWorker.CancelAsync();
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Restores the waiting animation and sign-in text, then repeats the login and renewal. A
        /// failed login sets the sign-in error and returns to the step 4 failure state.
        /// </summary>
        private async void btnRetry_Click(object sender, EventArgs e)
        {
            this.UpdateProgress(1);
            this.waitPic.Enabled = true;
            this.waitPic.Visible = true;
            this.panelIcon.Visible = false;

            var ok = await Login();
            if (!ok)
            {
                this._Error = StrResources.stErrorSignin;
                this.UpdateProgress(4);
            }
            else
            {
                this.DoRenew();
            }
        }

        /// <summary>
        /// Draws the warning icon in a 32 by 32 square at the panel's top-left corner; the panel is
        /// shown only in retry mode.
        /// </summary>
        private void panelIcon_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawIcon(Resources.BlastIQ_Warning, new Rectangle(0, 0, 32, 32));
        }

        /// <summary>
        /// Lets the user supply a licence another way; when RequestLicence returns true the dialog
        /// ends as a success with OK, otherwise it stays open.
        /// </summary>
        private void btnSelectLicence_Click(object sender, EventArgs e)
        {
            if (CosmosLicenceMgr.RequestLicence())
            {
                this._Success = true;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
    }
}
