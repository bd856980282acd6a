using System;
using System.Xml;
using System.Threading;
using Calnoza.WinForms;

namespace QuateLio
{
    /// <summary>
    /// Sends an error report to the development team, many customisation checks which
    /// will be configurable options worked in note current design is single instance with 
    /// private singleton constructor.
    /// 
    /// These options are security and privacy related, IP of the developers/support Email,
    /// email from address the level of detail sent into the report, the data source name( if
    /// sensitive or secure), username and password for database connectivity( if required),
    /// the email provider name which allows the developers to determine the source of the 
    /// error report.
    /// 
    /// Current design is single instance with private singleton constructor, this will likey
    /// change when confirguable options added so future class instances will be handled individually.
    /// </summary>
    public class ErrorReporting
    {
        private string _AppName;
        private string _AppVersion;
        private string _UserInformation;
        private string _ExceptionType;
        private string _StackDump;

        /// <summary>
        /// Shows the report dialog and sends the report only if the user presses OK. The send runs
        /// on a new thread so the UI does not wait on the web service.
        /// </summary>
        public static void ExecuteErrorReporting(string warning, string userInformation, string exceptionType, string stackDump)
        {
            frmErrorReporting dlg = new frmErrorReporting();
            dlg.SetMessage(warning);

            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // The report is stored on the shared instance. A second report started before the
            // first thread reads these fields would overwrite them.
            ErrorReporting.Instance.SetErrorReport(userInformation, exceptionType, stackDump);

            Thread mainthread = new Thread(new ThreadStart(ErrorReporting.Instance.Run));
            mainthread.Start();
        }

        public static ErrorReporting Instance
        {
            get
            {
                return Nested.ErrorReporting;
            }
        }

        private ErrorReporting()
        {
        }

        /// <summary>
        /// Call this before any report is sent, or the name and version go out as null.
        /// </summary>
        public static void Initialize(string appName, string appVersion)
        {
            Instance._AppName = appName;
            Instance._AppVersion = appVersion;
        }

        public void SetErrorReport(string userInformation, string exceptionType, string stackDump)
        {
            _UserInformation = userInformation;
            _ExceptionType = exceptionType;
            _StackDump = stackDump;
        }


        /// <summary>
        /// Runs on a worker thread. Every failure is only logged, because nothing here can report
        /// back to the user.
        /// </summary>
        public void Run()
        {
            try
            {
                string strResult = WebServiceConnector.WebService.ReportError(Environment.MachineName, Environment.UserName, _AppName, _AppVersion, _UserInformation, _ExceptionType, _StackDump);

                XmlElement xmlResult = Utilities.CreateXMLDocument(Utilities.MakeXMLCompliant(strResult));
                int iErrorCode;
                string strErrorMessage;

                // There are three outcomes: an unparsable response, error code 0 for success, or
                // any other code together with its message.
                if (Utilities.GetStandardResponseCodes(xmlResult, out iErrorCode, out strErrorMessage) == false)
                {
                    AppUtils.LogError("ErrorReporting: Web service response poorly formed");
                }
                else if (iErrorCode == 0)
                {
                    AppUtils.LogInfo("ErrorReporting: Successful");
                }
                else
                {
                    AppUtils.LogError("ErrorReporting: Failed with reason: " + strErrorMessage);
                }
            }
            catch (Exception ex)
            {
                AppUtils.LogError("Unhandled exception in ErrorReporting thread: " + ex.Message );
            }
        }

        private class Nested
        {
            // Explicit static constructor to tell C# compiler not to mark type as beforefieldinit
            static Nested()
            {
            }

            internal static readonly ErrorReporting ErrorReporting = new ErrorReporting();
        }

    }
}
