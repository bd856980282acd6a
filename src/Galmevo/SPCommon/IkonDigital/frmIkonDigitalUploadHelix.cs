/*
 * Shows the Cosmos site and plan linked to a blast, checks whether an i-kon Digital file already
 * exists for that plan and whether the site is in the user's site list, then uploads the blast's
 * data on request. ExecuteAsync logs the user in and then calls Execute, which checks the blast's
 * IDs and opens the form as a modal dialog. On Load two background requests start, and their
 * continuations pass results back to the UI thread, where they fill _ExistingFile and _SiteList
 * and rerun UpdateEnableState. The upload button asks before overwriting an existing file, then
 * reports the result or sends errors to the shared Cosmos exception handler.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Calnoza.WinForms;
using Cosmos.ExternalApi.Contracts.Get;
using Cosmos.Files.Contracts;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.SPCommon.Properties;
using Cosmos.Authentication;
using Cosmos.XApi;
using Galmevo.SPCommon.Cosmos;
using Galmevo.SPCosmos.Services;

namespace Galmevo.SPCommon.IkonDigital
{
    public partial class frmIkonDigitalUploadHelix : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Passed as the source to CosmosHandleException for every failure reported from this form,
        /// including login failures in ExecuteAsync.
        /// </summary>
        private const string ExceptionSource = "Cosmos ikon Digital upload Helix file";
        /// <summary>
        /// Set by Execute before the dialog is shown; if it is still null at Load, InitializeForm
        /// returns early and the designer's default label texts remain.
        /// </summary>
        private SPBlast _Blast;
        private Guid? _SelectedSiteID;
        private Guid? _SelectedPlanID;
        /// <summary>
        /// First file from the plan's file list, or null when there is none; a non-null value makes
        /// the upload button ask for confirmation before uploading.
        /// </summary>
        HelixFileListItem _ExistingFile = null;
        /// <summary>
        /// Stays null until the site request completes; while null, UpdateEnableState hides the
        /// warning and leaves upload enabled.
        /// </summary>
        SiteList _SiteList = null;

        bool _UploadSuccess = false;
        private readonly UserInterfacePrefsMgr _UIPrefs;

        /// <summary>
        /// Does no login itself; refuses with an error box and false when either ID is missing, and
        /// returns true only when the dialog closes with DialogResult.OK.
        /// </summary>
        public static bool Execute(IWin32Window parent, SPBlast blast)
        {
            //Check plan has assigned site/plan ids
            if ( blast.BlastHeader.CosmosSettings?.SiteID == null || blast.BlastHeader.CosmosSettings?.PlanID == null)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(StrResources.stIkonDigitalNotUploaded1, StrResources.stWarning, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // The using block disposes the form once the modal dialog has returned.
            using (frmIkonDigitalUploadHelix form = new frmIkonDigitalUploadHelix())
            {
                form._Blast = blast;
                form._SelectedSiteID = blast.BlastHeader.CosmosSettings?.SiteID;
                form._SelectedPlanID = blast.BlastHeader.CosmosSettings?.PlanID;
                
                if (form.ShowDialog(parent) != DialogResult.OK)
                    return false;
                return true;
            }
        }

        public static async Task<bool> ExecuteAsync(IWin32Window parent, SPBlast blast)
        {
            // Site is checked before plan, so a blast missing both IDs reports only the missing
            // site.
            if (blast.BlastHeader.CosmosSettings?.SiteID == null)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(StrResources.stIkonDigitalMustSpecifySite, StrResources.stInformation, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (blast.BlastHeader.CosmosSettings?.PlanID == null)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(StrResources.stIkonDigitalMustSpecifyPlan, StrResources.stInformation, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            LoginResult result;
            try
            {
                // A login that throws is reported through the shared handler and then rethrown to
                // the caller; a successful login also triggers a silent licence renewal before the
                // status switch.
                result = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(parent, skipCache:true);

                if(result.Status == LoginResultStatus.Success)
                {
                    CosmosLicenceMgr.SilentRenewActivation();
                }
            }
            catch (Exception ex)
            {
                CosmosHandleException.HandleException(ex, false, ExceptionSource);
                throw;
            }

            // Success opens the dialog and reports true; Cancelled returns false with no message;
            // Error shows the returned error text. Any other status falls through to false.
            switch (result.Status)
            {
                case LoginResultStatus.Success:
                    Execute(parent, blast);
                    return true;
                case LoginResultStatus.Cancelled:
                    return false;
                case LoginResultStatus.Error:
                    XtraMessageBox.Show(result.Error);
                    return false;
            }
            return false;
        }

        public frmIkonDigitalUploadHelix()
        {
            InitializeComponent();
            // Tied to this form and saved when the form closes.
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        private void frmIkonDigitalSelectSite_Load(object sender, EventArgs e)
        {
            // At this point the background requests have only just started, so _SiteList is still
            // null and UpdateEnableState hides the warning and enables upload until the results
            // arrive.
            InitializeForm();
            UpdateEnableState();
        }
        
        private void frmIkonDigitalSelectSite_Shown(object sender, EventArgs e)
        {
            SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
        }

        private void frmIkonDigitalSelectSite_FormClosing(object sender, FormClosingEventArgs e)
        {
            _UIPrefs.Save();
        }

        private void InitializeForm()
        {
            if (_Blast == null)
                return;
            labelAssignedSite.Text  = _Blast.BlastHeader.CosmosSettings?.SiteName;
            labelPlanName.Text      = _Blast.BlastHeader.CosmosSettings?.PlanName;

            PopulateFileDetails();
            UpdateEnableState();
        }

        private void PopulateFileDetails()
        {
            // GetFileList and GetSiteList return as soon as their requests are started, so the
            // wait form closes without waiting for the responses, which update the labels later.
            splashScreenManager.ShowWaitForm();
            splashScreenManager.SetWaitFormDescription(StrResources.stRetrievingSiteData);
            splashScreenManager.Invalidate();

            GetFileList();
            GetSiteList();

            splashScreenManager.CloseWaitForm();
        }

        /// <summary>
        /// Checks if the current site id exists in the user's available sites
        /// </summary>
        private bool CheckSiteExists(Guid siteId)
        {
            try
            {
                var t1 = SiteService.GetSiteList(SiteService.SiteListTypes, new[] { "blast_management" });
                var t2 = SiteService.GetSiteList(SiteService.SiteListTypes, new[] { "control" });
                Task.WaitAll(t1, t2);

                foreach (var site in t2.Result.Sites)
                {
                    Guid id = site.Id;

                    if (id.Equals(siteId))
                    {
                        return true;
                    }
                }

                foreach (var site in t1.Result.Sites)
                {
                    Guid id = site.Id;

                    if (id.Equals(siteId))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the BlastCosmosSettings Environment to the current environment
        /// if the site exists in this environment
        /// Gives a warning if the environment does not match, as files are pulled based on Environment value
        /// </summary>
        private void CheckCorrectEnvironment()
        {
            if (string.IsNullOrEmpty(_Blast.BlastHeader.CosmosSettings?.Environment) && CheckSiteExists(_Blast.BlastHeader.CosmosSettings.SiteID))
            {
                _Blast.BlastHeader.CosmosSettings.Environment = CosmosConfiguration.Environment.ToString();
            }

            if (!string.IsNullOrEmpty(_Blast.BlastHeader.CosmosSettings?.Environment))
            {
                if (_Blast.BlastHeader.CosmosSettings?.Environment != CosmosConfiguration.Environment.ToString())
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(this, string.Format(StrResources.stIkonDigitalEnvironmentMismatch, _Blast.BlastHeader.CosmosSettings?.Environment), StrResources.stWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
        }

        /// <summary>
        /// Example: the site list holds sites A and B and _SelectedSiteID is C, so the warning is
        /// shown and upload is disabled. A null selected ID never matches any site.
        /// </summary>
        private void UpdateEnableState()
        {
            //Check site is available to user
            if (_SiteList != null)
            {
                bool siteAvailable = _SiteList.Sites.Any(x => x.Id == _SelectedSiteID);
                labelEnvironmentMismatchWarning.Visible = !(siteAvailable);
            }
            else
            {
                labelEnvironmentMismatchWarning.Visible = false;
            }

            btnUploadHelixFile.Enabled = !labelEnvironmentMismatchWarning.Visible;
        }


        /// <summary>
        /// When called from a worker thread, the method re-invokes itself through Invoke, which
        /// blocks that thread until the action has run on the UI thread.
        /// </summary>
        private void InvokeOnUiThread(Action action)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<Action>(InvokeOnUiThread), new object[] { action });
                return;
            }

            action();
        }

        /// <summary>
        /// Returns the exception of the first faulted task in array order. If no task faulted but
        /// any was cancelled, returns a new TaskCanceledException; otherwise returns null. Example:
        /// for [cancelled, faulted] the loop passes the cancelled task and returns the faulted
        /// task's exception.
        /// </summary>
        private static Exception GetException(params Task[] tasks)
        {
            bool wasCancelled = false;

            foreach (Task task in tasks)
            {
                Exception ex = task.Exception;
                if (ex != null)
                    return ex;

                if (task.IsCanceled)
                    wasCancelled = true;
            }

            if (!wasCancelled)
                return null;
            return new TaskCanceledException();
        }

        private void SetLastUpdated(HelixFileList files)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<HelixFileList>(SetLastUpdated), new object[] { files });
                return;
            }

            // A null or empty list clears _ExistingFile so the next upload will not ask to
            // confirm. Otherwise only the first file is used, and its modified time is shown with
            // the culture's short date and time pattern ("g").
            if (files == null || files.Files.Length == 0)
            {
                _ExistingFile = null;
                labelLastUpdated.Text = StrResources.stIkonDigitalNoExistingFile;
            }
            else
            {
                _ExistingFile = files.Files[0];
                labelLastUpdated.Text = _ExistingFile.DateModified.ToString("g");
            }

            UpdateEnableState();
        }

        private void SetSiteList(SiteList sites)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<SiteList>(SetSiteList), new object[] { sites });
                return;
            }

            // Replaces any earlier list, and the warning and button state are recomputed against
            // it.
            _SiteList = sites;

            UpdateEnableState();
        }

        private void gridView1_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            UpdateEnableState();
        }

        private void GetFileList()
        {
            // .Value throws when an ID is null; Execute only opens the form when both IDs are set.
            // The continuation can run off the UI thread, so t.Result is read only when
            // GetException finds no fault and is handed over through InvokeOnUiThread.
            SPIkonDigitalManager.GetDesignFileList(_SelectedSiteID.Value, _SelectedPlanID.Value).ContinueWith(t =>
            {
                Exception ex = GetException(t);
                if (ex == null)
                    InvokeOnUiThread(() => SetLastUpdated(t.Result));
                else
                    InvokeOnUiThread(() => HandleException(ex));
            });
        }

        private void GetSiteList()
        {
            // A single request for both list types; its result alone decides whether the site
            // counts as available.
            SiteService.GetSiteList(SiteService.SiteListTypes, new[] { "blast_management", "control" }).ContinueWith(t =>
            {
                Exception ex = GetException(t);
                if (ex == null)
                    InvokeOnUiThread(() => SetSiteList(t.Result));
                else
                    InvokeOnUiThread(() => HandleException(ex));
            });

        }
        

        private async Task UploadHelixFile()
        {
            // Awaiting the continuation means the click handler finishes only after the result has
            // been shown or the error handled, because faults go to HandleException rather than
            // out of the await.
            await SPIkonDigitalManager.UploadIkonData(_Blast).ContinueWith(t =>
            {
                Exception ex = GetException(t);
                if (ex == null)
                    InvokeOnUiThread(() => DisplayUploadResult(t.Result));
                else
                    InvokeOnUiThread(() => HandleException(ex));
            });
        }
        

        private void DisplayUploadResult(bool success)
        {
            // On success the message is shown and the form closes; on failure the form stays open
            // so the user can try again.
            _UploadSuccess = success;
            if (success)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(this, StrResources.stIkonDigitalSuccessfulUpload, StrResources.stInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            else
                DevExpress.XtraEditors.XtraMessageBox.Show(this, StrResources.stIkonDigitalUnsuccessfulUpload, StrResources.stInformation, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Uses the same source text and false flag as the login error path in ExecuteAsync.
        /// </summary>
        private static void HandleException(Exception exception)
        {
            CosmosHandleException.HandleException(exception, false, ExceptionSource);
        }

        #region IFormTranslationCheck interface implementation

        /// <summary>
        /// The form has a single view, so the translation check shows it as it is.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            Show();
        }

        void IFormTranslationCheck.Hide()
        {
            Hide();
        }

        void IFormTranslationCheck.Close()
        {
            Close();
        }

        /// <summary>
        /// Explicit interface member that reads and writes the form's own Location.
        /// </summary>
        System.Drawing.Point IFormTranslationCheck.Location
        {
            get { return Location; }
            set { Location = value; }
        }

        #endregion

        private void btnGetFileList_Click(object sender, EventArgs e)
        {

        }

        private async void btnUploadHelixFile_Click(object sender, EventArgs e)
        {
            _UploadSuccess = false;

            // Short-circuit evaluation means the confirmation box appears only when a file already
            // exists; answering No leaves the form unchanged and uploads nothing.
            if (_ExistingFile == null || XtraMessageBox.Show(StrResources.stIkonDigitalConfirmOverwrite, StrResources.stConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                await UploadHelixFile();
            }
        }
    }
}
