using Calnoza.WinForms;
using Cosmos.Authentication;
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCosmos.Classes;
using Galmevo.SPCosmos.Client;
using RestSharp;
using System;
using System.Linq;
using System.Reflection.Emit;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Galmevo.SPCosmos;


namespace Cosmos.XApi
{
    public static class CosmosHandleException
    {
        /// <summary>
        /// Handle the cosmos exception.
        /// </summary>
        /// <param name="exception">The exception to handle.</param>
        /// <param name="isServerError">Indicating whether the exception related to cosmos server error.</param>
        /// <param name="parent">The parent window to display the prompt messages.</param>
        /// <param name="errorSource">Identifies the source where the error occurred.</param>
        /// <param name="siteID">The current site id, if any.</param>
        /// <param name="siteName">The current site name, if any.</param>
        /// <param name="planID">The current plan id, if any.</param>
        /// <param name="planName">The current plan name, if any.</param>
        /// <param name="closeDialogAfterDisplayingError">If true, the given parentForm will be closed after the error dialog has been displayed.</param>
        public static void HandleException(Exception exception, bool isServerError, string errorSource, IWin32Window parent = null, Guid? siteID = null, string siteName = null, Guid? planID = null, string planName = null, bool closeDialogAfterDisplayingError = false)
        {
            // Log error based on the parameters passed
            var sb = new StringBuilder(isServerError ? errorSource + " encountered a server error." : "An error occurred in the " + errorSource + ".");

            // A site name gives "Site: name", with " (id)" added when an ID is known. An ID alone
            // gives "Site ID: id". With neither, no site line is written.
            if (!string.IsNullOrEmpty(siteName))
            {
                sb.Append($"{Environment.NewLine}\tSite: {siteName}");
                if (siteID.HasValue)
                {
                    sb.Append($" ({siteID})");
                }
            }
            else if(siteID.HasValue)
            {
                sb.Append($"{Environment.NewLine}\tSite ID: {siteID}");
            }

            // Plan details follow the same name-or-ID rules as the site line above.
            if (!string.IsNullOrEmpty(planName))
            {
                sb.Append($"{Environment.NewLine}\tPlan: {planName}");
                if (planID.HasValue)
                {
                    sb.Append($" ({planID})");
                }
            }
            else if (planID.HasValue)
            {
                sb.Append($"{Environment.NewLine}\tPlan ID: {planID}");
            }


            // The context line and the full exception text, with its stack trace, are logged as
            // two separate entries.
            AppUtils.LogError(sb.ToString());
            AppUtils.LogError(exception.ToString());

            // Only a Form can host the message box. Any other window, or none, means the error is
            // logged but nothing is shown.
            DisplayException(parent as Form, exception, isServerError, closeDialogAfterDisplayingError);
        }

        private static void DisplayException(Form parentForm, Exception exception, bool isServerError, bool closeDialogAfterDisplayingError = false)
        {
            if (parentForm != null)
            {
                if (parentForm.InvokeRequired)
                {
                    // Calls back into this method on the UI thread with the same arguments. The
                    // return stops the worker thread from showing the message a second time.
                    parentForm.Invoke(new Action<Form, Exception, bool, bool>(DisplayException), parentForm, exception, isServerError, closeDialogAfterDisplayingError);
                    return;
                }

                // Unwrap an aggregate exception
                while (exception is AggregateException && exception.InnerException != null)
                {
                    // Only the first inner exception is followed at each level. Nested aggregates
                    // are unwrapped until a non-aggregate is reached or no inner exception
                    // remains.
                    exception = exception.InnerException;
                }

                // Display user friendly message on prompt
                string message = null;

                if (exception is Cosmos.Authentication.CosmosUnreachableException)
                {
                    message = StrResources.stCosmosUnreachable;
                }
                else if (exception is ApiException ex)
                {
                    // API is sometimes returning plain text, even when it shouldn't, which results in JSON exceptions when handling errors
                    // This is an attempt to avoid that
                    if (ex.ErrorContent != null && ex.ErrorContent.Length > 0 && ex.ErrorContent[0] == '{')
                    {
                        message = StrResources.stCosmosApiUnhandledException;

                        var errorBuilder = new StringBuilder();
                        // The untyped result is dynamic, so the code, message and errors members
                        // below are resolved at run time.
                        dynamic parsed = JsonConvert.DeserializeObject(ex.ErrorContent);
                        if (HasProperty(parsed, "code"))
                        {
                            errorBuilder.AppendLine(string.Format("Error code: {0}", parsed.code));
                        }
                        if (HasProperty(parsed, "message"))
                        {
                            errorBuilder.AppendLine(string.Format("Error message: {0}", parsed.message));
                        }
                        if (HasProperty(parsed, "errors"))
                        {
                            foreach (var error in parsed.errors)
                            {
                                errorBuilder.AppendLine(error.message.Value);
                            }
                        }
                        AppUtils.LogWarning(errorBuilder.ToString());
                    }
                    else
                    {
                        // An empty payload falls back to the exception's own message so the prompt
                        // is not blank.
                        message = ex.ErrorContent == "" ? ex.Message : ex.ErrorContent;
                    }
                }
                else if (isServerError)
                {
                    // A cancelled task is reported as the server not responding in time rather
                    // than as a general server error.
                    if (exception is TaskCanceledException)
                    {
                        message = string.Format(StrResources.stTheBlastIQServerDidNotRespondInATimelyFashion, GetEnvironmentNameForMessageOrTitle());
                    }
                    else
                    {
                        message = string.Format(StrResources.stOperationFailedDueToServerErrorWithMessageCheckTheLogForMoreInformation, GetEnvironmentNameForMessageOrTitle(), exception.Message);
                    }
                }
                else
                {
                    message = string.Format(StrResources.stOperationFailedWithMessageCheckTheLogForMoreInformation, exception.Message);
                }

                XtraMessageBox.Show(parentForm, message, StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // The form may have been disposed while the modal box was open. Closing it then
                // would fail, so it is only closed if still alive.
                if (closeDialogAfterDisplayingError && !parentForm.IsDisposed)
                {
                    parentForm.Close();
                }
            }
        }

        public static string GetEnvironmentNameForMessageOrTitle()
        {
            // Production adds nothing to messages. Other environments add a suffix with a leading
            // space, e.g. " (Name)", so it can follow text directly.
            return CosmosConfiguration.Environment == CosmosEnvironment.Production
                ? string.Empty
                : " (" + CosmosConfiguration.Name() + ")";
        }

        //https://stackoverflow.com/a/34616818
        public static bool HasProperty(dynamic dyn, string propertyName)
        {
            // A null value has no properties, so it reports false instead of failing on GetType.
            if (dyn == null) return false;
            // A parsed JSON object holds its fields as keys, not as properties of its type.
            if (dyn is Newtonsoft.Json.Linq.JObject jObject) return jObject.ContainsKey(propertyName);

            Type type = dyn.GetType();
            return type.GetProperties().Where(p => p.Name.Equals(propertyName)).Any();
        }

        public static string RetrieveAggregateExceptionMessage(Exception exception)
        {
            // Unwrap an aggregate exception
            while (exception is AggregateException && exception.InnerException != null)
            {
                exception = exception.InnerException;
            }

            // Display user friendly message on prompt
            if (exception is ApiException ex)
            {
                // API is sometimes returning plain text, even when it shouldn't, which results in JSON exceptions when handling errors
                // This is an attempt to avoid that
                if (ex.ErrorContent != null && ex.ErrorContent.Length > 0 && ex.ErrorContent[0] == '{')
                {
                    // Content that looks like JSON is read as the typed error shape, and each
                    // entry's message goes on its own line.
                    ApiExceptionContent content = JsonConvert.DeserializeObject<ApiExceptionContent>(ex.ErrorContent);
                    return string.Join(Environment.NewLine, content.errors.Select(x => x.message));
                }

                // A non-JSON payload is returned unchanged, including an empty or null value.
                return ex.ErrorContent;
            }
            else
            {
                // For exceptions other than ApiException, the full text is returned, including
                // type and stack trace.
                return exception.ToString();
            }
        }
    }
}
