/*
 * A dialog for exporting a blast plan to a remote server, of which these parts are the static
 * entry points and the error reporting. ExecuteAsync signs the user in and silently renews licence
 * activation, and only when sign-in succeeds does it open the modal dialog through Execute.
 * Failures go through HandleException, which logs the site and plan context and then hands off to
 * DisplayException. DisplayException moves itself onto the UI thread, unwraps aggregate exceptions
 * and maps each exception kind to a message. It then shows a message box and can close the export
 * dialog afterwards.
 */
using Calnoza.WinForms;
using Cosmos.Authentication;
using Cosmos.Holes.Contracts.Get;
using Cosmos.Products.Contracts.Get;
using Cosmos.SiteConfig.Contracts.Get;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Cosmos;
using Galmevo.SPCommon.Properties;
using Galmevo.WinForms.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Cosmos.XApi
{
    public partial class frmExportPlan : XtraForm, IFormTranslationCheck
    {
        private const int MEASUREMENTS_BATCH_SIZE = 1000;
        private const int DRILLDATA_BATCH_SIZE = 1000;
        private const int DECKS_BATCH_SIZE = 500;

        private Guid _SelectedSiteID;
        private Guid _SelectedPlanID;
        private string _SelectedSiteName;
        private string _SelectedPlanName;
        private Guid? _LastDesignUpdateId;
        private bool _IsQuarry;
        private bool _IsNewPlan;
        private bool _ExportSuccessful;
        private bool _ExportCollarsOutOfBounds;
        private bool _ExportRules;
        private bool _ExportTolerances;
        private bool _ExportStrata;
        private bool _ExportSurfaceTieUp;
        private bool _ExportDeckActuals;
        private SiteProductsArray _SiteProducts;
        private DrillDataArray _ExistingDrillData;
        private HoleArray _ExistingDeckActuals;
        private BlastControlSiteConfig _BlastControlSiteConfig;
        private bool _ExportNotReady;
        private bool _DuplicatePlanName;
        private bool _DeletedPlan;
        private Exception _ExportException;
        /// <summary>
        /// Each entry pairs two collar payloads.
        /// </summary>
        private List<Tuple<Tagged3DVectorPayload, Tagged3DVectorPayload>> _DuplicateCollars;
        private List<Tuple<Tagged3DVectorPayload, Tagged3DVectorPayload>> _DuplicateShotplusCollars;
        private bool _HasNotBlastControlLicence;

        private IContainer components;
        private LabelControl lblSite;
        private LabelControl lblPlanName;
        private TextEdit txtPlanName;
        private SimpleButton btnExport;
        private SimpleButton btnCancel;
        private SplashScreenManager splashScreenManager;
        private LookUpEdit cmbSite;
        private CheckEdit chkExportLoadingRules;
        private CheckEdit chkExportTolerances;
        private BackgroundWorker backgroundWorkerSites;
        private BackgroundWorker backgroundWorkerPlans;
        private BackgroundWorker backgroundWorkerProducts;
        private CheckEdit checkExportSurfaceTieUp;
        private LabelControl labelDisabledExceptInAlpha;
        private CheckEdit checkExportDeckActuals;
        private BackgroundWorker backgroundWorkerDeckActuals;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelHintSurfaceTieup;
        private LabelControl labelHintActualLoading;
        private ToolTipController toolTipController1;
        private BackgroundWorker backgroundWorkerPlanPreparation;
        private LabelControl labBlastControlLicenceWarning;

        private SPBlast Blast { get; set; }

        private bool _IncludeInitiators = true;
        private bool _IncludeSurfaceInitiators = true;
        private bool _IncludeDeckActuals = true;
        /// <summary>
        /// Starts at 2; the meaning of each option value is set by the code that reads this field.
        /// </summary>
        private int _DrillDataExportOption = 2;

        public frmExportPlan()
        {
            this.InitializeComponent();
            // The environment suffix is empty in production, so the title only gets a bracketed
            // environment name outside production.
            this.Text = String.Format(StrResources.stExportPlanToBlastIQ, GetEnvironmentNameForMessageOrTitle());
        }

        #region View Implementation

        /// <summary>
        /// The form exposes a single translation view, and showing it just opens the form
        /// modelessly.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            this.Show();
        }

        #endregion

        #region Show/Hide

        /// <summary>
        /// The using block disposes the dialog once ShowDialog returns. Only DialogResult.OK yields
        /// true.
        /// </summary>
        public static bool Execute(IWin32Window parent, SPBlast blast)
        {
            using frmExportPlan dlg = new frmExportPlan();
            dlg.Blast = blast;
            return dlg.ShowDialog(parent) == DialogResult.OK;
        }

        public static async Task<bool> ExecuteAsync(IWin32Window parent, SPBlast blast)
        {
            LoginResult loginResult;
            try
            {
                // Licence renewal runs after authentication returns, whatever the login status.
                loginResult = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(parent);
                CosmosLicenceMgr.SilentRenewActivation();
            }
            catch (Exception e)
            {
                // The parent is an IWin32Window, and DisplayException casts it to Form. If the
                // parent is not a Form, the error is only logged and no box is shown. The bare
                // throw then rethrows the original exception with its stack trace intact.
                HandleException(e, true, parent);
                throw;
            }

            switch (loginResult.Status)
            {
                case LoginResultStatus.Success:
                    // True means sign-in succeeded; the dialog's own result is not used here.
                    Execute(parent, blast);
                    return true;
                case LoginResultStatus.Error:
                    // This box has no owner window.
                    XtraMessageBox.Show(loginResult.Error);
                    return false;
                case LoginResultStatus.Cancelled:
                default:
                    return false;
            }
        }

        private static void DisplayException(Form parentForm, Exception exception, bool isServerError, bool closeDialogAfterDisplayingError = false)
        {
            // With no form to own the box, nothing is shown.
            if (parentForm == null || exception == null)
            {
                return;
            }

            // When this is set, the message is shown as a warning with a clickable link instead of
            // as an error.
            var setUploadDeckActualsFlagFalse = false;

            if (parentForm.InvokeRequired)
            {
                // Invoke is synchronous, so a background caller blocks until the user dismisses
                // the box.
                parentForm.Invoke(new Action<Form, Exception, bool, bool>(DisplayException), parentForm, exception, isServerError, closeDialogAfterDisplayingError);
                return;
            }

            // For example, an AggregateException wrapping another AggregateException that wraps a
            // TaskCanceledException unwraps to the TaskCanceledException. That case then gets the
            // timeout message in the default branch.
            while (exception is AggregateException && exception.InnerException != null)
            {
                exception = exception.InnerException;
            }

            string errorMessage = null;
            switch (exception)
            {
                case CosmosUnreachableException _:
                    errorMessage = StrResources.stCosmosUnreachable;
                    break;
                case Galmevo.SPCosmos.Client.ApiException apiException:
                    var errorMessageBuilder = new StringBuilder();
                    try
                    {
                        // The JSON body is read dynamically and needs code, message and an errors
                        // array. Invalid JSON, or a missing errors array making the foreach throw,
                        // falls through to the catch below.
                        dynamic error = JsonConvert.DeserializeObject(apiException.ErrorContent);
                        errorMessageBuilder.AppendLine($"Error code: {error.code}");
                        errorMessageBuilder.AppendLine($"Error message: {error.message}");

                        foreach (dynamic item in error.errors)
                        {
                            errorMessageBuilder.AppendLine($"Resource name: {item.displayResourceName.Value}");
                            errorMessageBuilder.AppendLine(item.message.Value);
                        }

                        // Codes of 500 and above are replaced by a generic message, and the full
                        // decoded detail goes only to the warning log; codes below 500 show the
                        // decoded detail to the user.
                        if (error.code >= 500)
                        {
                            errorMessage = StrResources.stCosmosApiUnhandledException;
                            AppUtils.LogWarning(errorMessageBuilder.ToString());
                        }
                        else
                        {
                            errorMessage = errorMessageBuilder.ToString();
                            // This check uses the exception's ErrorCode, not the code in the body.
                            // The licence warning therefore needs a body code below 500 and an
                            // ErrorCode of 402.
                            if (apiException.ErrorCode == 402)
                            {
                                setUploadDeckActualsFlagFalse = true;
                                errorMessage = "This site does not have a valid BlastIQ™ Control Licence. Please contact BlastIQ™ Support at <href=mailto:support@vendor.example>support@vendor.example</href>.";
                            }
                        }
                    }
                    catch (Exception capturedException)
                    {
                        // The builder may already hold lines appended before the failure, so those
                        // lines stay in front of this note.
                        errorMessageBuilder.AppendLine("Unable to decode API exception");
                        // The raw content is appended only when it is a string.
                        if (apiException.ErrorContent is string)
                        {
                            errorMessageBuilder.AppendLine((string)apiException.ErrorContent);
                        }

                        errorMessage = errorMessageBuilder.ToString();
                    }

                    break;
                default:
                    // isServerError only changes the wording here. A TaskCanceledException is
                    // reported as a timeout, and any other exception includes its own Message.
                    if (isServerError)
                    {
                        switch (exception)
                        {
                            case TaskCanceledException _:
                                errorMessage = string.Format(StrResources.stTheBlastIQServerDidNotRespondToYourRequestInATimelyFashion, GetEnvironmentNameForMessageOrTitle());
                                break;
                            default:
                                errorMessage = string.Format(StrResources.stExportFailedDueToServerErrorWithMessageCheckTheLogForMoreInformation, GetEnvironmentNameForMessageOrTitle(), exception.Message);
                                break;
                        }
                    }
                    else
                    {
                        errorMessage = string.Format(StrResources.stExportFailedWithMessageCheckTheLogForMoreInformation, exception.Message);
                    }

                    break;
            }

            if (setUploadDeckActualsFlagFalse)
            {
                // AllowHtmlText lets the link markup in the licence message render as a hyperlink.
                var messageBoxArgs = new XtraMessageBoxArgs
                {
                    Owner = parentForm,
                    Icon = Resources.BlastIQ_Warning,
                    Buttons = XtraMessageBoxHelpers.GetMessageBoxButtons(MessageBoxButtons.OK),
                    AllowHtmlText = DefaultBoolean.True,
                    Caption = StrResources.stWarning,
                    Text = errorMessage
                };

                messageBoxArgs.HyperlinkClick += (sender, ee) =>
                {
                    // The shell opens the clicked link target.
                    Process.Start(ee.Link);
                };

                XtraMessageBox.Show(messageBoxArgs);
            }
            else
            {
                XtraMessageBox.Show(
                    parentForm,
                    errorMessage,
                    StrResources.stError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Only the export dialog itself is closed. When the owner is another window, as it is
            // from ExecuteAsync, nothing is closed.
            if (closeDialogAfterDisplayingError && !parentForm.IsDisposed && parentForm is frmExportPlan)
            {
                parentForm.Close();
            }
        }

        /// <summary>
        /// Shows a warning box owned by the form, moving to the UI thread first if needed. A null
        /// form or an empty message shows nothing.
        /// </summary>
        private static void DisplayMessage(Form parentForm, string message)
        {
            if (parentForm == null || string.IsNullOrEmpty(message))
            {
                return;
            }

            if (parentForm.InvokeRequired)
            {
                parentForm.Invoke(new Action<Form, string>(DisplayMessage), parentForm, message);
                return;
            }

            XtraMessageBox.Show(
                parentForm,
                message,
                StrResources.stWarning,
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private static string GetEnvironmentNameForMessageOrTitle()
        {
            // The suffix has a leading space so callers can append it straight after their text,
            // for example " (Name)".
            return CosmosConfiguration.Environment == CosmosEnvironment.Production
                ? string.Empty
                : $" ({CosmosConfiguration.Name()})";
        }

        private static void HandleException(Exception exception, bool isServerError, IWin32Window parent = null, Guid? siteID = null, string siteName = null, string planName = null, bool closeDialogAfterDisplayingError = false)
        {
            var customProperties = new Dictionary<string, string>();
            // The header line depends only on whether the failure was a server error.
            var logMessageBuilder = new StringBuilder(isServerError
                ? "The Cosmos plan exporter encountered a server error."
                : "An error occurred in the Cosmos plan exporter.");

            // A site name is logged with its ID in parentheses when both exist; with no name, the
            // ID is logged alone. For example, site "North" with an ID and plan "P1" gives a
            // header, then "\tSite: North (id)", then "\tPlan: P1", each on a new line.
            if (!string.IsNullOrEmpty(siteName))
            {
                logMessageBuilder.Append($"{Environment.NewLine}\tSite: {siteName}");
                customProperties["SiteName"] = siteName;

                if (siteID != null)
                {
                    logMessageBuilder.Append($" ({siteID})");
                    customProperties["SiteID"] = siteID.Value.ToString();
                }
            }
            else if (siteID != null)
            {
                logMessageBuilder.Append($"{Environment.NewLine}\tSite ID: {siteID}");
                customProperties["SiteID"] = siteID.Value.ToString();
            }

            if (!string.IsNullOrEmpty(planName))
            {
                logMessageBuilder.Append($"{Environment.NewLine}\tPlan: {planName}");
                customProperties["PlanName"] = planName;
            }

            AppUtils.LogError(logMessageBuilder.ToString());
            // ToString logs the exception type, message, stack trace and inner exceptions as a
            // second entry after the context line.
            AppUtils.LogError(exception.ToString());

            // The exception passed on is the original one; DisplayException does the unwrapping
            // itself.
            DisplayException(parent as Form, exception, isServerError, closeDialogAfterDisplayingError);
        }

        #endregion
    }
}
