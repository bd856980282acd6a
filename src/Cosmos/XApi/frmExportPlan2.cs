/*
 * Provides the dialog that exports a blast plan to the remote planning service, together with its
 * static entry points and message helpers. ExecuteAsync signs the user in first and opens the
 * modal dialog through Execute only when login succeeds. DisplayException and DisplayMessage may
 * be called from background threads: each re-runs itself on the form's UI thread before showing
 * anything. DisplayException turns an exception into user-facing text, decoding the JSON error
 * body of an API exception. GetEnvironmentNameForMessageOrTitle supplies the environment suffix
 * used in the title and in several messages.
 */
using Cosmos.Authentication;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Cosmos;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Client;
using static Galmevo.SPCosmos.Services.SecurityService;
using Galmevo.SPReporting;
using Galmevo.WinForms.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Properties = Galmevo.SPCommon.Properties;

namespace Cosmos.XApi
{
    public partial class frmExportPlan2 : DevExpress.XtraEditors.XtraForm, Calnoza.WinForms.IFormTranslationCheck
    {
        private const int MEASUREMENTS_BATCH_SIZE = 1000;
        private const int DRILLDATA_BATCH_SIZE = 1000;
        private const int DECKS_BATCH_SIZE = 500;

        private List<SiteListItemEx> _Sites = new List<SiteListItemEx>();
        /// <summary>
        /// Blast being exported; Execute sets it after construction and before the dialog is shown.
        /// </summary>
        private SPBlast Blast { get; set; }

        private Guid _SelectedSiteID;
        private Guid _SelectedPlanID;
        private string _SelectedSiteName;
        private string _SelectedPlanName;
        private Guid? _LastDesignUpdateId;

        private bool _IsQuarry;
        private SiteLicenseType _SiteLicenseType;
        private bool _IsNewPlan;

        private bool _ExportSuccessful;
        private bool _ExportCollarsOutOfBounds;
        private bool _ExportRules;
        private bool _ExportTolerances;
        private bool _ExportStrata;
        private bool _ExportSurfaceTieUp;
        private bool _ExportDeckActuals;
        private bool _IncludeInitiators = true;
        private bool _IncludeSurfaceInitiators = true;
        private bool _IncludeDeckActuals = true;
        private int _DrillDataExportOption = 2;
        private Cosmos.Products.Contracts.Get.SiteProductsArray _SiteProducts;
        private Cosmos.Holes.Contracts.Get.DrillDataArray _ExistingDrillData;
        private Cosmos.Holes.Contracts.Get.HoleArray _ExistingDeckActuals;
        private Cosmos.SiteConfig.Contracts.Get.BlastControlSiteConfig _BlastControlSiteConfig;

        private bool _ExportNotReady;
        private bool _DuplicatePlanName;
        private bool _DeletedPlan;
        private Exception _ExportException;
        private List<Tuple<Tagged3DVectorPayload,Tagged3DVectorPayload>> _DuplicateCollars;
        private List<Tuple<Tagged3DVectorPayload, Tagged3DVectorPayload>> _DuplicateShotplusCollars;
        private List<Guid> _HolesWithExcessiveComments = new List<Guid>();
        private bool _HasNotBlastControlLicence;
        private Cosmos.ExternalApi.Contracts.Get.Site _Site;

        /// <summary>
        /// Client for the external API, created once in the constructor from the configured base
        /// address.
        /// </summary>
        private readonly IPlanApi planApi;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl lblSite;
        private DevExpress.XtraEditors.LabelControl lblPlanName;
        private DevExpress.XtraEditors.TextEdit txtPlanName;
        private DevExpress.XtraEditors.SimpleButton btnExport;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager;
        private DevExpress.XtraEditors.LookUpEdit cmbSite;
        private DevExpress.XtraEditors.CheckEdit chkExportLoadingRules;
        private DevExpress.XtraEditors.CheckEdit chkExportTolerances;
        private System.ComponentModel.BackgroundWorker backgroundWorkerSites;
        private System.ComponentModel.BackgroundWorker backgroundWorkerPlans;
        private System.ComponentModel.BackgroundWorker backgroundWorkerProducts;
        private DevExpress.XtraEditors.CheckEdit checkExportSurfaceTieUp;
        private DevExpress.XtraEditors.LabelControl labelDisabledExceptInAlpha;
        private DevExpress.XtraEditors.CheckEdit checkExportDeckActuals;
        private System.ComponentModel.BackgroundWorker backgroundWorkerDeckActuals;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelHintSurfaceTieup;
        private DevExpress.XtraEditors.LabelControl labelHintActualLoading;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private System.ComponentModel.BackgroundWorker backgroundWorkerPlanPreparation;
        private DevExpress.XtraEditors.LabelControl labBlastControlLicenceWarning;

        public frmExportPlan2()
        {
            InitializeComponent();
            // The title gets an environment suffix from GetEnvironmentNameForMessageOrTitle:
            // nothing in production, or for example " (Test)" in an environment named Test.
            Text = String.Format(Properties.StrResources.stExportPlanToBlastIQ, GetEnvironmentNameForMessageOrTitle());

            txtPlanName.ErrorImageOptions.Alignment = ErrorIconAlignment.MiddleRight;
            this.planApi = new PlanApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
        }

        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            Show();
        }

        public static bool Execute(IWin32Window parent, SPBlast blast)
        {
            // The using block disposes the dialog as soon as ShowDialog returns. The result is
            // true only when the dialog closed with OK.
            using (var dialog = new frmExportPlan2())
            {
                dialog.Blast = blast;
                var result = (dialog.ShowDialog(parent) == DialogResult.OK);
                return result;
            }
        }

        public static async Task<bool> ExecuteAsync(IWin32Window parent, SPBlast blast)
        {
            LoginResult loginResult;
            try
            {
                // Interactive login. On success, the licence activation is renewed silently before
                // the dialog opens.
                loginResult = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(parent, true);
                if (loginResult.Status == LoginResultStatus.Success)
                {
                    CosmosLicenceMgr.SilentRenewActivation(false);
                }
            }
            catch (Exception e)
            {
                // Any failure during login or renewal goes to HandleException with the parent
                // window and is then rethrown, so callers still see the exception.
                var parentForm = parent;
                HandleException(e, true, parentForm);
                throw;
            }
            
            // The return value reflects only the login outcome. After a successful login it is
            // true whatever result the dialog closed with.
            switch (loginResult.Status)
            {
                case LoginResultStatus.Success:
                    Execute(parent, blast);
                    return true;
                case LoginResultStatus.Error:
                    // Login errors show the login result's error text in a plain message box with
                    // no owner.
                    XtraMessageBox.Show(loginResult.Error);
                    return false;
                // Cancelled and any future status are treated as a quiet cancel, with no message
                // shown.
                case LoginResultStatus.Cancelled:
                default:
                    return false;
            }
        }

        private static void DisplayException(Form parentForm, Exception exception, bool isServerError, bool closeDialogAfterDisplayingError = false)
        {
            // A null form or a null exception shows nothing.
            if (parentForm == null || exception == null)
            {
                return;
            }

            var stackTraceShown = false;
            // Off the UI thread, the same call is marshalled through Invoke with all four
            // arguments, and the original call returns once that completes. Every path below
            // therefore runs on the UI thread.
            if (parentForm.InvokeRequired)
            {
                parentForm.Invoke(new Action<Form, Exception, bool, bool>(DisplayException), parentForm, exception, isServerError, closeDialogAfterDisplayingError);
                return;
            }

            // Strips nested AggregateException layers, such as those from awaited tasks, until a
            // non-aggregate exception or one with no inner exception remains, so the type checks
            // below see the underlying cause.
            while (exception is AggregateException && exception.InnerException != null)
            {
                exception = exception.InnerException;
            }

            string message = null;
            // The checks run in order: unreachable server, API error, then isServerError, then a
            // generic failure. The first match sets the message.
            if (exception is CosmosUnreachableException)
            {
                message = Properties.StrResources.stCosmosUnreachable;
            }
            else if (exception is ApiException apiException)
            {
                var stringBuilder = new System.Text.StringBuilder();
                dynamic content;
                try
                {
                    // This timeout body is plain text rather than JSON, so it is formatted
                    // directly as a 500 without parsing.
                    if (apiException.ErrorContent == "The request timed-out.")
                    {
                        stringBuilder.AppendLine("Error code: 500");
                        stringBuilder.AppendLine("Error message: The request timed-out.");
                        message = stringBuilder.ToString();
                    }
                    else
                    {
                        // The body is read as dynamic JSON expected to hold code, message and an
                        // errors array whose items have displayResourceName and message. A missing
                        // member or invalid JSON throws and falls through to the catch below.
                        content = JsonConvert.DeserializeObject(apiException.ErrorContent);
                        stringBuilder.AppendLine(string.Format("Error code: {0}", content.code));
                        stringBuilder.AppendLine(string.Format("Error message: {0}", content.message));
                        foreach (var error in content.errors)
                        {
                            stringBuilder.AppendLine(string.Format("Resource name: {0}", error.displayResourceName.Value));
                            stringBuilder.AppendLine(error.message.Value);
                        }
                        // For codes of 500 or more, the user sees a generic resource message and
                        // the decoded details go to the log as a warning. Lower codes show the
                        // details themselves.
                        if (content.code >= 500)
                        {
                            message = Properties.StrResources.stCosmosApiUnhandledException;
                            Calnoza.WinForms.AppUtils.LogWarning(stringBuilder.ToString());
                        }
                        else
                        {
                            message = stringBuilder.ToString();
                            // An HTTP 402 replaces the details with a licence warning and sets the
                            // flag that selects the HTML warning box below.
                            if (apiException.ErrorCode == 402)
                            {
                                stackTraceShown = true;
                                message = "This site does not have a valid BlastIQ™ Control Licence. Please contact BlastIQ™ Support at <href=mailto:support@vendor.example>support@vendor.example</href>.";
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Fallback when decoding fails: a fixed line followed by the raw error body.
                    stringBuilder.AppendLine("Unable to decode API exception");
                    if (apiException.ErrorContent is string)
                    {
                        stringBuilder.AppendLine(apiException.ErrorContent);
                    }
                    message = stringBuilder.ToString();
                }
            }
            else if (isServerError)
            {
                // A TaskCanceledException during a server call is reported as the server not
                // responding in time. Other server errors include the exception message.
                if (exception is TaskCanceledException)
                {
                    message = String.Format(Properties.StrResources.stTheBlastIQServerDidNotRespondToYourRequestInATimelyFashion, GetEnvironmentNameForMessageOrTitle());
                }
                else
                {
                    message = String.Format(Properties.StrResources.stExportFailedDueToServerErrorWithMessageCheckTheLogForMoreInformation,
                        GetEnvironmentNameForMessageOrTitle(), exception.Message);
                }
            }
            else
            {
                message = String.Format(Properties.StrResources.stExportFailedWithMessageCheckTheLogForMoreInformation, exception.Message);
            }
            
            // The flag is set only in the 402 licence case. It selects a warning box that renders
            // HTML and opens clicked links through Process.Start, while every other message uses a
            // plain error box.
            if (stackTraceShown)
            {
                var args = new XtraMessageBoxArgs
                {
                    Owner = parentForm,
                    Icon = Properties.Resources.BlastIQ_Warning,
                    Buttons = XtraMessageBoxHelpers.GetMessageBoxButtons(MessageBoxButtons.OK),
                    AllowHtmlText = DefaultBoolean.True,
                    Caption = Properties.StrResources.stWarning,
                    Text = message
                };
                args.HyperlinkClick += (sender, ee) =>
                {
                    Process.Start(ee.Link);
                };
                XtraMessageBox.Show(args);
            }
            else
            {
                XtraMessageBox.Show(parentForm, message, Properties.StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Closing is optional and applies only to an undisposed instance of this dialog. Any
            // other form passed in is left open.
            if (closeDialogAfterDisplayingError && !parentForm.IsDisposed && parentForm is frmExportPlan2)
            {
                parentForm.Close();
            }
        }

        private static void DisplayMessage(Form parentForm, string message)
        {
            // Nothing is shown for a missing form or for a null or empty message. As in
            // DisplayException, calls from other threads are re-run on the UI thread through
            // Invoke.
            if (parentForm == null || String.IsNullOrEmpty(message))
            {
                return;
            }

            if (parentForm.InvokeRequired)
            {
                parentForm.Invoke(new Action<Form, string>(DisplayMessage), parentForm, message);
                return;
            }

            XtraMessageBox.Show(parentForm, message, Properties.StrResources.stWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Production returns an empty string, so titles and messages carry no suffix. Any other
        /// environment returns its configured name in parentheses with a leading space, e.g. "
        /// (Test)".
        /// </summary>
        private static string GetEnvironmentNameForMessageOrTitle()
        {
            return CosmosConfiguration.Environment == CosmosEnvironment.Production
                       ? String.Empty
                       : " (" + CosmosConfiguration.Name() + ")";
        }
    }
}
