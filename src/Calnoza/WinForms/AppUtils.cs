/*
 * Holds application-wide static state for a Windows Forms program: command-line arguments, build
 * and test configuration, main and active form, splash screen, and callbacks for error reporting
 * and status display. Start must run before any window exists and keeps a fixed order: exception
 * hooks, visual styles, machine data folder, VirtualStore cleanup, log file, session log, user
 * folder, then preferences, whose stored DiagnosticLevel overrides the build-based one. Exceptions
 * that reach either unhandled-exception hook end in LogException, which logs them and shows the
 * error-report dialog. Folder helpers derive their paths from ApplicationName, UseAppVersion and
 * UserDocFolderFormat.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Reflection;
using Calnoza.WinForms.Properties;
using Calnoza.Utils;
using Calnoza.Utils.IO;


namespace Calnoza.WinForms
{
    public static class AppUtils
    {
        public enum CompileConfiguration { Debug, Release }
        public enum TestConfiguration { Alpha, Beta, Production, None, Ci, Cosmos, Off }

        /// <summary>
        /// Starts as an empty array so HasCmdSwitch works before Start; Start replaces it with the
        /// args it is given, which must be non-null because Start reads args.Length.
        /// </summary>
        public static string[] CmdLineParams = new string[0];

        /// <summary>
        /// These defaults hold until Start overwrites them; Start checks the compile configuration
        /// for Release to pick the first log level.
        /// </summary>
        public static CompileConfiguration AppCompileConfiguration = CompileConfiguration.Release;
        public static TestConfiguration AppTestConfiguration = TestConfiguration.Production;

        /// <summary>
        /// Seconds the splash must stay up, counted from ShowSplashScreen; 0 lets HideSplashForm
        /// hide it at once.
        /// </summary>
        public static int MinSplashDisplaySecs = 0;
        public static SplashForm SplashForm = null;
        public static Form MainForm = null;
        private static Form _ActiveForm = null;
        public static HelpProvider Help_Provider = null;
        public static bool UseAppVersion = false;
        /// <summary>
        /// Optional hooks set by the host application; each caller in this class checks for null
        /// and then either does nothing or shows a fallback.
        /// </summary>
        public static ReportExceptionDelegate ReportException = null;
        public static ShowStatusMessageDelegate ShowStatusMessageProc = null;
        public static ShowConnectionStatusDelegate ShowConnectionStatusProc = null;
        /// <summary>
        /// Passed to the error-reporting dialog for every exception.
        /// </summary>
        public static string ErrorEmail = "support@vendor.example";
        /// <summary>
        /// {0} is replaced by ApplicationName, so MyApp gives the folder name "My MyApp projects".
        /// </summary>
        public static string UserDocFolderFormat = "My {0} projects";
        public static string ApplicationName = "MyApplication";

        public static bool ReverseMouseWheelZoom = false;

        public static bool Full3DRotate = true;

        public static bool UseLegacyGraphicsCalls = false;

        /// <summary>
        /// The earliest moment HideSplashForm may hide the splash; set by ShowSplashScreen.
        /// </summary>
        private static DateTime _SplashShowTime;

        public static Form ActiveForm 
        {
            // Falls back to MainForm while no form has been set, or after null is assigned.
            get { return _ActiveForm ?? MainForm; }
            set { _ActiveForm = value; }
        }

        /// <summary>
        /// Use default exception handling unless the app takes care of it.
        /// </summary>
        /// <param name="args"></param>
        /// <param name="applicationName"></param>
        public static void Start(string[] args, string applicationName, CompileConfiguration compileConfiguration, TestConfiguration testConfiguration, bool defaultExceptionHandling = true)
        {
            CmdLineParams = args;
            AppUtils.ApplicationName = applicationName;
            AppCompileConfiguration = compileConfiguration;
            AppTestConfiguration = testConfiguration;

            // Do the first things that we want to do...
            if (defaultExceptionHandling)
            {
                // ThreadException receives UI-thread exceptions, which are reported with unhandled
                // false; the domain's UnhandledException covers the rest, reported with unhandled
                // true. CatchException mode is what routes UI exceptions to ThreadException, and
                // it must be set before any control is created.
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Domain_Exception);
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            }

            // SetCompatibleTextRenderingDefault throws if a window already exists, so these calls
            // stay ahead of any form being shown.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            // Machine App data folder is needed for global cfg files AND sessions logs
            AppUtils.CheckMachineAppDataFolder(AppUtils.ApplicationName, AppUtils.UseAppVersion);

            // Clean out visual store -- do this after machine folder is created.  
            // Also don't use LogFile as it will create the Visual store folders if logging turned on.
            AppUtils.CleanVirtualStore();

            // Bug fix for installation folder not having read/write access for everyone.
            if (args.Length > 0 && args[0].ToLower() == "/postinstall")
            {
                // Only args[0] is checked, after lowercasing, so /PostInstall also matches; such a
                // run stops after the folder work above and opens no log or preferences.
                return;
            }

            // The version stays empty unless UseAppVersion is set; it is passed to
            // LogFile.Initialize, in the same way as to the preference manager below.
            string ver = "";
            if (UseAppVersion)
            {
                ver = CalnozaWinUtils.GetMajorMinorVersion();
            }

            // Create and initialise the singleton log file here. Need the file name.
            LogFile.Initialize("Application.log", WindowsConstants.CSIDL.COMMON_APPDATA,
                Application.CompanyName, ApplicationName, ver);

            // Cannot put this inside LogFile.Initialize() as that is also called from DLL apps that don't have the AppUtils.AppCompileConfiguration defined.
            if (AppCompileConfiguration == CompileConfiguration.Release)
            {
                // Release builds log Information and above and other builds log Debug; this lasts
                // only until the user preference is read below.
                LogFile.Instance.DiagnosticLevel = LogLevel.Information;
            }
            else
            {
                LogFile.Instance.DiagnosticLevel = LogLevel.Debug;
            }


            // The start line goes to the main log through LogInfo, and, with separators and the
            // list of assemblies loaded so far, to the session log.
            AppUtils.LogInfo(string.Format("Application [{0}] v {1} starting...", Path.GetFileName(Application.ExecutablePath), Application.ProductVersion));
            AppUtils.LogSession(".");
            AppUtils.LogSession(string.Format("Application [{0}] v {1} starting...", Path.GetFileName(Application.ExecutablePath), Application.ProductVersion));
            AppUtils.LogSession(".");
            AppUtils.LogSession("Loaded assemblies");
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                AppUtils.LogSession(assembly.FullName);
            }

            AppUtils.LogSession(".");
            AppUtils.LogSession(string.Format("Logging initialised. Log file [{0}]", LogFile.Instance.FullName()));
            AppUtils.LogSession(string.Format("Logging initialised. Session file [{0}]", LogFile.Instance.SessionName()));

            // Create the user App data directory if it is missing
            string userAppData = CalnozaWinUtils.MakeUserAppDataFolder(AppUtils.ApplicationName, AppUtils.UseAppVersion);
            // The user folder was created just above; these lines only record where the
            // application, machine data and user data live.
            LogSession(string.Format("Application folder [{0}]", AppUtils.ExePath()));
            LogSession(string.Format("Application data folder [{0}]", CalnozaWinUtils.AppDataFolder(AppUtils.ApplicationName, AppUtils.UseAppVersion)));
            LogSession(string.Format("User data folder [{0}]", userAppData));

            // Preferences must be initialized before UserData is read below; that read replaces
            // the build-based DiagnosticLevel with the one stored under Logs, passing Information
            // as the default.
            if (UseAppVersion)
            {
                XmlUserPreferenceMgr.Initialize(Application.CompanyName, ApplicationName, CalnozaWinUtils.GetMajorMinorVersion());
            }
            else
            {
                XmlUserPreferenceMgr.Initialize(Application.CompanyName, ApplicationName, "");
            }

            // Now that preferences are valid, set it from user settings.
            LogFile.Instance.DiagnosticLevel = (LogLevel)UserData.NavigatePath("Logs").asEnum("DiagnosticLevel", typeof(LogLevel), LogLevel.Information);
            LogSession($"Preferences initialised [{PreferenceMgr.Instance.GetType()}]");

            // Passing false only reports the document folder path; the folder is not created here.
            LogSession(string.Format("User document folder [{0}]", AppUtils.GetUserDocFolder(false)));
        }

        public static void MakeUserDocFolder()
        {
            CalnozaWinUtils.MakeUserDocFolder(ApplicationName, UserDocFolderFormat);
        }

        public static string GetAppDataSubfolder(string folder)
        {
            return CalnozaWinUtils.MakeMachineAppDataSubFolder(ApplicationName, UseAppVersion, folder);
        }

        /// <summary>
        /// The folder is appended to the install folder with a backslash and is created only when
        /// create is true and it does not exist yet; the path is returned either way.
        /// </summary>
        public static string GetAppSubfolder(string folder, bool create)
        {
            string appFolder = CalnozaWinUtils.AppFolder() + "\\" + folder;
            if (!Directory.Exists(appFolder) && create)
            {
                AppUtils.LogInfo("GetAppSubfolder() making " + appFolder);
                Directory.CreateDirectory(appFolder);
            }
            return appFolder;
        }

        /// <summary>
        /// The folder is created only when create is true, whereas GetUserDocSubFolder below always
        /// creates its folder; Directory.CreateDirectory also builds any missing parents.
        /// </summary>
        public static string GetUserDocFolder(bool create)
        {
            string docFolder = CalnozaWinUtils.UserDocumentFolder(string.Format(UserDocFolderFormat, ApplicationName));
            if (!Directory.Exists(docFolder) && create)
            {
                Directory.CreateDirectory(docFolder);
            }
            return docFolder;
        }

        public static string GetUserDocSubFolder(string subFolder)
        {
            string docFolder = CalnozaWinUtils.UserDocumentFolder(string.Format(UserDocFolderFormat, ApplicationName)) + "\\" + subFolder;
            if (!Directory.Exists(docFolder))
            {
                Directory.CreateDirectory(docFolder);
            }
            return docFolder;
        }

        /// <summary>
        /// Two sources are checked in turn, the Examples folder under machine app data and the one
        /// beside the executable, and both copy into the same Examples subfolder of the user
        /// documents; a missing source is skipped. Each check writes the count UpdateFolder reports
        /// to the session log, and only non-zero counts reach the main log.
        /// </summary>
        public static void CopyExampleFiles()
        {
            string surfacer8AppDataFolder = CalnozaWinUtils.AppDataFolder(AppUtils.ApplicationName, AppUtils.UseAppVersion) + "\\Examples";
            if (Directory.Exists(surfacer8AppDataFolder))
            {
                string userDocFolder = GetUserDocSubFolder(StrResources.strExamples);
                int count = 0;
                CalnozaUtils.UpdateFolder(surfacer8AppDataFolder, userDocFolder, out count);
                LogSession($"Checked examples folder and copied {count} example files.");
                if (count > 0)
                {
                    AppUtils.LogInfo(string.Format("Copied {0} example files to {1}", count, userDocFolder));
                }
            }
            surfacer8AppDataFolder = CalnozaWinUtils.AppFolder() + "\\Examples";
            if (Directory.Exists(surfacer8AppDataFolder))
            {
                string userDocFolder = GetUserDocSubFolder(StrResources.strExamples);
                int count = 0;
                CalnozaUtils.UpdateFolder(surfacer8AppDataFolder, userDocFolder, out count);
                LogSession($"Checked examples folder and copied {count} example files.");
                if (count > 0)
                {
                    AppUtils.LogInfo(string.Format("Copied {0} example files to {1}", count, userDocFolder));
                }
            }
        }

        public static void ShowSplashScreen(SplashForm splashForm)
        {
            SplashForm = splashForm;
            SplashForm.Show();
            // Sets the deadline for HideSplashForm: with MinSplashDisplaySecs at 3 and
            // HideSplashForm called one second after showing, it waits about two more seconds.
            // DoEvents lets the form paint before start-up work continues.
            _SplashShowTime = DateTime.Now.AddSeconds(MinSplashDisplaySecs);
            Application.DoEvents();
        }

        public static void HideSplashForm()
        {
            if (SplashForm == null || SplashForm.IsDisposed)
            {
                return;
            }

            // Pumps messages and sleeps 10 ms per loop, so the UI keeps responding while it waits.
            while (DateTime.Now < _SplashShowTime)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            HideSplashFormImmediate();
            // Clearing the reference makes SplashStatus and ReShowSplashForm do nothing
            // afterwards, unlike HideSplashFormImmediate, which keeps it for re-showing.
            SplashForm = null;
        }

        public static string SplashStatus
        {
            set
            {
                if (SplashForm == null || SplashForm.IsDisposed)
                {
                    return;
                }

                SplashForm.SetStatus(value);
            }
        }

        /// <summary>
        /// Hides without waiting for the minimum display time and without disposing, so
        /// ReShowSplashForm can bring the same form back.
        /// </summary>
        public static void HideSplashFormImmediate()
        {
            if (SplashForm == null)
            {
                return;
            }

            // Hide it..
            if (!SplashForm.IsDisposed && SplashForm.Visible)
            {
                SplashForm.Hide();
            }
        }

        public static void ReShowSplashForm()
        {
            if (SplashForm == null)
            {
                return;
            }

            if (!SplashForm.IsDisposed && !SplashForm.Visible)
            {
                SplashForm.Show();
            }
        }


        // Log File Handling

        public static void LogSession(string item)
        {
            LogFile.AddSession(item);
        }

        public static void LogInfo(string item)
        {
            LogFile.Add(LogLevel.Information, item);
        }

        public static void LogDebug(string item)
        {
            LogFile.Add(LogLevel.Debug, item);
        }

        public static void LogConsole(string item)
        {
            // Writes to standard output only, with a tab between the timestamp and the text;
            // nothing reaches the log file.
            Console.WriteLine(DateTime.Now.ToString("yyyy MM dd hh mm ss.fff") + "\t" + item);
        }

        public static void LogError(string item)
        {
            AppUtils.LogError(item, null);
        }

        /// <summary>
        /// A null exception adds nothing and the trailing newline is trimmed, so LogError(" Disk
        /// full ") logs "Disk full"; with an exception, its ToString text follows on the next line.
        /// </summary>
        public static void LogError(string item, Exception exception)
        {
            string output = (item?.Trim() + Environment.NewLine + exception)?.Trim();
            LogFile.Add(LogLevel.Error, output);
        }

        public static void LogWarning(string item, Exception exception = null)
        {
            string output = (item?.Trim() + Environment.NewLine + exception)?.Trim();
            LogFile.Add(LogLevel.Warning, output);
        }




        /// <summary>
        /// Access the Global machine data.
        /// Replaces <see cref="PreferenceMgr.MachineData"/>
        /// </summary>
        public static IPreferenceNode MachineData
        {
            get { return PreferenceMgr.MachineData; }
        }

        /// <summary>
        /// Access the User data.
        /// Replaces <see cref="PreferenceMgr.UserData"/>
        /// </summary>
        public static IPreferenceNode UserData
        {
            get { return PreferenceMgr.UserData; }
        }

        /// <summary>
        /// Replaces <see cref="PreferenceMgr.UpdateStore"/>
        /// </summary>
        public static void SavePreferences()
        {
           PreferenceMgr.UpdateStore();
        }


        // Called from main app thread to handle unhandled thread exceptions.
        public static void LogException(Exception ex, bool unhandled)
        {
            // The splash is hidden, though kept, before any dialog appears.
            AppUtils.HideSplashFormImmediate();

            // Two texts are built. shortMsg holds the type line and the message. msg adds the
            // inner exception message, each loader exception message when the outer or inner
            // exception is a ReflectionTypeLoadException, and the stack trace.
            string exceptionType = string.Format("Unhandled exception: {0}", ex.GetType().ToString()) + Environment.NewLine + Environment.NewLine;
            string shortMsg = exceptionType;
            string msg = exceptionType;
            msg = msg + ex.Message + Environment.NewLine + Environment.NewLine;
            shortMsg = shortMsg + ex.Message + Environment.NewLine + Environment.NewLine;
            if (ex.InnerException != null)
            {
                msg = msg + ex.InnerException.Message + Environment.NewLine + Environment.NewLine;
                if (ex.InnerException is ReflectionTypeLoadException)
                {
                    var typeLoadException = ex.InnerException as ReflectionTypeLoadException;
                    foreach (Exception exSub in typeLoadException.LoaderExceptions)
                    {
                        msg = msg + exSub.Message + Environment.NewLine;
                    }
                }
            }
            if (ex is ReflectionTypeLoadException)
            {
                var typeLoadException = ex as ReflectionTypeLoadException;
                foreach (Exception exSub in typeLoadException.LoaderExceptions)
                {
                    msg = msg + exSub.Message + Environment.NewLine;
                }
            }
            msg += ex.StackTrace;
            // Both logs get the full text. With a ReportException callback, the user sees the
            // short text and the callback runs only if Execute returns true; without one, the full
            // text is shown. If logging or the dialog throws, a plain MessageBox shows the full
            // text instead.
            try
            {
                LogFile.Instance.Log(LogLevel.Exception, msg);
                LogSession(msg);

                // The worst case is an IDE exception, so lets guard against that.
                if (ReportException != null)
                {
                    //Check if the user gets the error report.
                    if (frmErrorReporting.Execute(MainForm, shortMsg, true, ErrorEmail, unhandled))
                    { 
                        ReportException(ex);
                    }
                }
                else
                {
                    frmErrorReporting.Execute(MainForm, msg, false, ErrorEmail, unhandled);
                }
            }
            catch
            {
                MessageBox.Show(msg, StrResources.strApplicationError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static bool HasCmdSwitch(string sw)
        {
            // Each argument is compared whole and without regard to case: with arguments
            // {"/Debug"}, "/debug" matches but "/deb" does not.
            if (CmdLineParams == null)
            {
                return false;
            }

            foreach (string arg in CmdLineParams)
            {
                if (arg.ToLower() == sw.ToLower())
                    return true;
            }
            return false;
        }

        public static string ExePath()
        {
            string exeFolder = Path.GetDirectoryName(Application.ExecutablePath);

            // Ensures a trailing separator: C:\Apps\Tool becomes C:\Apps\Tool\, while a root such
            // as C:\ already ends in one and is left alone.
            if (!exeFolder.EndsWith("" + Path.DirectorySeparatorChar))
            {
                exeFolder = exeFolder + "" + Path.DirectorySeparatorChar + "";
            }
            return exeFolder;
        }

        public static string ApplicationVersion
        {
            get { return Application.ProductVersion; }
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            AppUtils.LogException(e.Exception, false);
        }

        private static void Domain_Exception(object sender, UnhandledExceptionEventArgs args)
        {
            // The domain hands the exception over as an object; it is cast to Exception and
            // reported with unhandled true.
            AppUtils.LogException((Exception)args.ExceptionObject, true);
        }

        private static void CleanVirtualStore()
        {
            // Builds LOCAL_APPDATA\VirtualStore, then the Program Files path cut after its last
            // colon, then company, application name and, with UseAppVersion, the version. For
            // example, C:\Program Files gives ...\VirtualStore\Program Files\<company>\<app>. The
            // folder and everything in it are deleted if present.
            string tempVStore = CalnozaWinUtils.GetSpecialFolder(WindowsConstants.CSIDL.LOCAL_APPDATA) + "\\VirtualStore";

            string tempFolder = CalnozaWinUtils.GetSpecialFolder(WindowsConstants.CSIDL.PROGRAM_FILES);
            int idx = tempFolder.LastIndexOf(":");
            tempVStore = tempVStore + tempFolder.Substring(idx + 1) + "\\" + Application.CompanyName + "\\" + ApplicationName;
            if (UseAppVersion)
            {
                tempVStore = tempVStore + "\\" + CalnozaWinUtils.GetMajorMinorVersion();
            }
            if (System.IO.Directory.Exists(tempVStore))
            {
                System.IO.Directory.Delete(tempVStore, true);
            }
        }

        public static void CheckMachineAppDataFolder(string appName, bool useVersion)
        {
            CalnozaWinUtils.MakeMachineAppDataFolder(appName, useVersion);
        }

        public static void CheckMachineAppFolder(string folder)
        {
            CalnozaWinUtils.MakeMachineAppFolder(folder);
        }

        /// <summary>
        /// Without a registered callback the message is dropped; ShowConnectionStatus behaves the
        /// same way.
        /// </summary>
        public static void ShowStatusMessage(string message)
        {
            if (ShowStatusMessageProc != null)
            {
                ShowStatusMessageProc(message);
            }
        }
        public static void ShowConnectionStatus(ServerConnectionStatus status)
        {
            if (ShowConnectionStatusProc != null)
            {
                ShowConnectionStatusProc(status);
            }
        }
    }
}
