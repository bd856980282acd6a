/*
 * Holds application-wide static state and the start-up sequence for a Windows Forms program. Start
 * records the arguments and build configuration, optionally routes unhandled exceptions to
 * LogException, and prepares folders. Unless the first argument is /postinstall, it then
 * initialises the log file and the XML preference store, in that order, and writes a session
 * banner. The remaining helpers resolve and create application, machine and user-document folders,
 * and keep a splash form up for a minimum time. Thin wrappers forward log calls to LogFile and
 * status updates to the optional delegates.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.Diagnostics;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms.Properties;

namespace Calnoza.WinForms
{
  public static class AppUtils
  {
    /// <summary>
    /// Set only from Start. Debug selects debug-level logging until user preferences are read.
    /// </summary>
    public enum CompileConfiguration {Debug, Release};
    public enum TestConfiguration { Alpha, Beta, Production };

    public static CompileConfiguration AppCompileConfiguration;
    public static TestConfiguration AppTestConfiguration;
    public static string[] CmdLineParams = new string[0];
    /// <summary>
    /// The minimum time, in seconds, between ShowSplashScreen and the actual hide in
    /// HideSplashForm; 0 means no wait.
    /// </summary>
    public static int MinSplashDisplaySecs = 0;
    /// <summary>
    /// The earliest moment HideSplashForm may hide the splash, set by ShowSplashScreen.
    /// </summary>
    private static DateTime _SplashShowTime;
    public static SplashForm SplashForm = null;
    public static Form MainForm = null;
    private static Form _ActiveForm = null;
    public static HelpProvider Help_Provider = null;
    public static bool UseAppVersion = false;
    /// <summary>
    /// When set, LogException shows the short error text and calls this delegate only if the error
    /// dialog returns true.
    /// </summary>
    public static ReportExceptionDelegate ReportException = null;
    public static ShowStatusMessageDelegate ShowStatusMessageProc = null;
    public static ShowConnectionStatusDelegate ShowConnectionStatusProc = null;
    /// <summary>
    /// Passed to the error-reporting dialog on every LogException call.
    /// </summary>
    public static string ErrorEmail = "support@vendor.example";
    /// <summary>
    /// {0} is replaced by ApplicationName. With the defaults here the folder name becomes "My
    /// MyApplication projects".
    /// </summary>
    public static string UserDocFolderFormat = "My {0} projects";
    public static string ApplicationName = "MyApplication";
    public static bool ReverseMouseWheelZoom = false;
    public static bool Full3DRotate = true;


    //--------------------------------------------------------------------
    public static Form ActiveForm {
      set { _ActiveForm = value; }
      // Falls back to MainForm when no form has been set explicitly or it was reset to null.
      get { return (_ActiveForm ?? MainForm); }
    }
    //--------------------------------------------------------------------
    public static string ApplicationVersion { get {return Application.ProductVersion;} }
    //--------------------------------------------------------------------
    public static string ExePath() {
      string path = Path.GetDirectoryName(Application.ExecutablePath);
      // Adds a trailing separator only when needed. A folder like C:\App becomes C:\App\, while a
      // drive root that already ends in a separator is left alone.
      if (!path.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) {
        path = path + System.IO.Path.DirectorySeparatorChar;
      }
      return path;
    }
    //--------------------------------------------------------------------
    public static bool HasCmdSwitch(string sw) {
      if (CmdLineParams == null) return false;
      // Compares whole arguments without regard to case, so "/Debug" matches "/debug" but not
      // "/debug=1".
      foreach(string v in CmdLineParams) if (v.ToLower() == sw.ToLower()) return true;
      return false;
    }
    //--------------------------------------------------------------------
    public static void Start(string[] args,
                             string applicationName,
                             CompileConfiguration compileConfiguration,
                             TestConfiguration testConfiguration,
                             bool defaultExceptionHandling = true) {
      CmdLineParams = args;
      ApplicationName = applicationName; 
      AppCompileConfiguration = compileConfiguration;
      AppTestConfiguration = testConfiguration;

      // The handlers and CatchException mode have to be in place before any window is created.
      // Windows Forms rejects SetUnhandledExceptionMode once a control exists.
      if (defaultExceptionHandling) {
        // Add the event handler for handling UI thread exceptions to the event.
        Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

        // Add the event handler for handling non-UI thread exceptions to the event. 
        AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Domain_Exception);

        // Set the unhandled exception mode to force all Windows Forms errors to go through the handler.
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
      }

      // Both calls belong before the first form is created; SetCompatibleTextRenderingDefault
      // throws if a window already exists.
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);

      // Check paths
      CheckMachineAppDataFolder(ApplicationName, UseAppVersion);

      // Clean up Virtual Store
      CleanVirtualStore();
      
      // After an install, none of the logging, preference or folder set-up below runs, so later
      // log and preference calls see an uninitialised store.
      if (args.Length > 0 && args[0].ToLower() == "/postinstall") {
      } else {
        // Initialise logfile paths
        string appver = ""; if (UseAppVersion) appver = CalnozaWinUtils.GetMajorMinorVersion();
        // The log lives under the machine-wide common application data folder, in a path built
        // from company, application and, when UseAppVersion is set, the major.minor version.
        LogFile.Initialize("Application.log", WindowsConstants.CSIDL.CSIDL_COMMON_APPDATA,
                           Application.CompanyName, applicationName, appver);
        // This level holds only until the preference read below, which replaces it with the stored
        // Logs/DiagnosticLevel value or Information. A Debug build therefore logs at Information
        // unless the user preference says otherwise.
        if (AppUtils.AppCompileConfiguration == CompileConfiguration.Debug) LogFile.Instance.DiagnosticLevel = LogLevel.Debug;
        else LogFile.Instance.DiagnosticLevel = LogLevel.Information;

        LogInfo(string.Format("Application [{0}] v {1} starting...", Path.GetFileName(Application.ExecutablePath), Application.ProductVersion));
        LogSession(".");
        LogSession(string.Format("Application [{0}] v {1} starting...", Path.GetFileName(Application.ExecutablePath), Application.ProductVersion));
        LogSession(".");
        LogSession("Loaded assemblies");
        // Lists the assemblies loaded at this point in start-up, not ones loaded later on demand.
        Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
        foreach (Assembly ass in assemblies) 
				{
          LogSession(ass.FullName);
        }
        LogSession(".");
        LogSession(string.Format("Logging initialised. Log file [{0}]", LogFile.Instance.FullName()));
        LogSession(string.Format("Logging initialised. Session file [{0}]", LogFile.Instance.SessionName()));
        string userFolder = CalnozaWinUtils.MakeUserAppDataFolder(ApplicationName, UseAppVersion);
        LogSession(string.Format("Application folder [{0}]", ExePath()));
        LogSession(string.Format("Application data folder [{0}]", CalnozaWinUtils.AppDataFolder(ApplicationName,UseAppVersion)));
        LogSession(string.Format("User data folder [{0}]", userFolder));

        // The preference store must be initialised before UserData is read on the next line.
        if (UseAppVersion) XmlUserPreferenceMgr.Initialize(Application.CompanyName, ApplicationName, CalnozaWinUtils.GetMajorMinorVersion());
        else XmlUserPreferenceMgr.Initialize(Application.CompanyName, ApplicationName, "");

        LogFile.Instance.DiagnosticLevel = (LogLevel)UserData.NavigatePath("Logs").asEnum("DiagnosticLevel", typeof(LogLevel), LogLevel.Information);
        LogSession(string.Format("Preferences initialised [{0}]", (PreferenceMgr.Instance).GetType()));

        // Log user document folder
        LogSession(string.Format("User document folder [{0}]", GetUserDocFolder(false)));
      }
    }

    //--------------------------------------------------------------------
    public static void MakeUserDocFolder() {

      CalnozaWinUtils.MakeUserDocFolder(ApplicationName, UserDocFolderFormat);

    }
    //--------------------------------------------------------------------
    public static string GetAppDataSubfolder(string folder) {
      // Delegates to the helper that also creates the subfolder, using the same name and version
      // rule as the machine data folder.
      return CalnozaWinUtils.MakeMachineAppDataSubFolder(ApplicationName, UseAppVersion, folder);
    }
    //--------------------------------------------------------------------
    public static string GetAppSubfolder(string folder, bool create) {
      // The folder is created only when create is true, so the returned path may not exist.
      string path = CalnozaWinUtils.AppFolder() + "\\" + folder;
      if (!Directory.Exists(path) && create) {
        LogInfo("GetAppSubfolder() making " + path);
        Directory.CreateDirectory(path);
      }
      return path;
    }
    //--------------------------------------------------------------------
    public static string GetUserDocFolder(bool create) {

      string path = CalnozaWinUtils.UserDocumentFolder(string.Format(UserDocFolderFormat, ApplicationName));
      if (!Directory.Exists(path) && create)
        Directory.CreateDirectory(path);
      return path;
    }
    //--------------------------------------------------------------------
    public static string GetUserDocSubFolder(string subFolder) {
      // Unlike GetUserDocFolder, this always creates the subfolder, together with any missing
      // parent folders.
      string path = CalnozaWinUtils.UserDocumentFolder(string.Format(UserDocFolderFormat, ApplicationName)) + @"\" + subFolder;
      if (!Directory.Exists(path))
        Directory.CreateDirectory(path);
      return path;
    }
    //--------------------------------------------------------------------
    public static void CopyExampleFiles() {
      // Two possible sources are checked in turn, the machine data folder first and then the
      // program folder. Both are merged into the same user Examples folder, and UpdateFolder
      // reports how many files it copied through the ref count.
      string exampleFolder = CalnozaWinUtils.AppDataFolder(ApplicationName, UseAppVersion) + @"\Examples";
      if (Directory.Exists(exampleFolder)) {
        string userExampleFolder = GetUserDocSubFolder(StrResources.strExamples);
        int copied = 0;
        CalnozaUtils.UpdateFolder(exampleFolder, userExampleFolder, ref copied);
        LogSession("Checked examples folder and copied " + copied + " example files.");
        if (copied != 0) LogInfo(string.Format("Copied {0} example files to {1}", copied, userExampleFolder));
      }
      exampleFolder = CalnozaWinUtils.AppFolder() + @"\Examples";
      if (Directory.Exists(exampleFolder)) {
        string userExampleFolder = GetUserDocSubFolder(StrResources.strExamples);
        int copied = 0;
        CalnozaUtils.UpdateFolder(exampleFolder, userExampleFolder, ref copied);
        LogSession("Checked examples folder and copied " + copied + " example files.");
        if (copied != 0) LogInfo(string.Format("Copied {0} example files to {1}", copied, userExampleFolder));
      }
    }
    //--------------------------------------------------------------------
    public static void ShowSplashScreen(SplashForm splashForm) {
      SplashForm = splashForm;
      SplashForm.Show();
      // The deadline is fixed when the splash appears. With MinSplashDisplaySecs at 3, a hide
      // requested after 1 second waits about 2 more seconds.
      _SplashShowTime = DateTime.Now.AddSeconds(MinSplashDisplaySecs);
      // Lets the new form paint before start-up work continues on the UI thread.
      Application.DoEvents();
    }
    //--------------------------------------------------------------------
    public static void HideSplashForm() {
      if (SplashForm == null || SplashForm.IsDisposed) return;
      // The wait pumps messages every 10 ms so the splash keeps repainting and status updates
      // still show.
      while (DateTime.Now < _SplashShowTime) { 
        Application.DoEvents();
        Thread.Sleep(10); 
      }
      HideSplashFormImmediate();
      // Clearing the reference makes later SplashStatus, HideSplashForm and ReShowSplashForm calls
      // do nothing.
      SplashForm = null;
    }
    //--------------------------------------------------------------------
    public static string SplashStatus {
      set {
        // Status text is dropped silently when no live splash form is present.
        if (SplashForm == null || SplashForm.IsDisposed) return;
        SplashForm.SetStatus(value);
      }
    }
    //--------------------------------------------------------------------
    public static void HideSplashFormImmediate() {
      // Only hides the form and keeps the reference, which lets ReShowSplashForm bring the same
      // form back.
      if (SplashForm != null && !SplashForm.IsDisposed && SplashForm.Visible) {
        SplashForm.Hide();
      }
    }
    //--------------------------------------------------------------------
    public static void ReShowSplashForm() {
      if (SplashForm != null && !SplashForm.IsDisposed && !SplashForm.Visible) {
        SplashForm.Show();
      }
    }
    //--------------------------------------------------------------------
    public static void LogSession(string item) {
      LogFile.AddSession(item);
    }
    //--------------------------------------------------------------------
    public static void LogInfo(string item) {
      LogFile.Add(LogLevel.Information, item);
    }
    //--------------------------------------------------------------------
    public static void LogDebug(string item) {
      LogFile.Add(LogLevel.Debug, item);
    }
    //--------------------------------------------------------------------
    public static void LogConsole(string item) {
      // Writes to standard output only, not to the log file.
      Console.WriteLine(DateTime.Now.ToString("yyyy MM dd hh mm ss.fff") + "\t" + item);
    }
    //--------------------------------------------------------------------
    public static void LogError(string item) {
      LogError(item, null);
    }
    //--------------------------------------------------------------------
    public static void LogError(string item, Exception exception) {
      // When exception is null it adds nothing, and the final Trim removes the trailing newline,
      // so a plain message is logged as is.
      string txt = (item?.Trim() + Environment.NewLine + exception)?.Trim();
      LogFile.Add(LogLevel.Error, txt);
    }
    //--------------------------------------------------------------------
    public static void LogWarning(string item, Exception exception = null) {
      string txt = (item?.Trim() + Environment.NewLine + exception)?.Trim();
      LogFile.Add(LogLevel.Warning, txt);
    }
    //--------------------------------------------------------------------
    public static IPreferenceNode MachineData { get { return PreferenceMgr.MachineData; } }
    //--------------------------------------------------------------------
    public static IPreferenceNode UserData { get { return PreferenceMgr.UserData; } }
    //--------------------------------------------------------------------
		public static void SavePreferences() {
			PreferenceMgr.UpdateStore();
		}
    //--------------------------------------------------------------------
    public static void LogException(Exception ex, bool unhandled) {

			HideSplashFormImmediate();
		  // The heading says "Unhandled" for both handlers; only the unhandled argument tells the
		  // UI-thread case from the AppDomain case.
		  string error = string.Format("Unhandled exception: {0}", ex.GetType().ToString()) + Environment.NewLine + Environment.NewLine;

			error += ex.Message + Environment.NewLine + Environment.NewLine;
      // The copy taken here holds only the type and message. The inner exception details, loader
      // errors and stack trace are added to error afterwards.
      string displayError = error;

			if (ex.InnerException != null) 
      {
				error += ex.InnerException.Message + Environment.NewLine + Environment.NewLine;
				// Loader exceptions are listed whether the type-load failure is the exception
				// itself or its direct inner exception.
				if (ex.InnerException is System.Reflection.ReflectionTypeLoadException)
					foreach(Exception e in (ex.InnerException as System.Reflection.ReflectionTypeLoadException).LoaderExceptions) error += e.Message + Environment.NewLine;
      }
			if (ex is System.Reflection.ReflectionTypeLoadException)
				foreach(Exception e in (ex as System.Reflection.ReflectionTypeLoadException).LoaderExceptions) error += e.Message + Environment.NewLine;
			error += ex.StackTrace;
			try 
      {
        LogFile.Instance.Log(LogLevel.Critical, error);
        LogSession(error);
        if (ReportException != null) 
        {
          // With a reporter delegate, the user sees the short text and the delegate runs only when
          // the dialog returns true. Without one, the full text including the stack trace is
          // shown.
          if (frmErrorReporting.Execute(MainForm, displayError, true, ErrorEmail, unhandled)) ReportException(ex);
        }
        else frmErrorReporting.Execute(MainForm, error, false, ErrorEmail, unhandled);
			}
			catch 
			{
				// If logging or the reporting dialog itself throws, a plain message box still
				// shows the full error text.
				System.Windows.Forms.MessageBox.Show(error, StrResources.strApplicationError, 
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}

		}

    //--------------------------------------------------------------------
    /// <summary>
    /// Ensures the machine data folder for the application exists.
    /// </summary>
    public static void CheckMachineAppDataFolder(string appName, bool useVersion) {
      if (!CalnozaWinUtils.MakeMachineAppDataFolder(appName, useVersion)) {
      }
    }
    //--------------------------------------------------------------------
    /// <summary>
    /// Ensures the given machine application folder exists.
    /// </summary>
    public static void CheckMachineAppFolder(string folder) {
      if (!CalnozaWinUtils.MakeMachineAppFolder(folder)) {
      }
    }
    //--------------------------------------------------------------------
    public static void ShowStatusMessage(string message) {
      if (ShowStatusMessageProc != null) ShowStatusMessageProc(message);
    }
    //--------------------------------------------------------------------
    public static void ShowConnectionStatus(ServerConnectionStatus status) {
      if (ShowConnectionStatusProc != null) ShowConnectionStatusProc(status);
    }
    //--------------------------------------------------------------------
    private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e) {
      // UI-thread exceptions are passed with unhandled set to false.
      LogException(e.Exception, false);
    }
    //--------------------------------------------------------------------
    private static void Domain_Exception(object sender, UnhandledExceptionEventArgs args) {
      // ExceptionObject is cast directly, so a thrown object that is not an Exception would fail
      // this cast.
      LogException((Exception) args.ExceptionObject, true);
    }
    //--------------------------------------------------------------------
    private static void CleanVirtualStore() {
      // The path copies the Program Files layout under the per-user VirtualStore folder with the
      // drive prefix cut off. For example, C:\Program Files gives
      // <LocalAppData>\VirtualStore\Program Files\<Company>\<App>, plus \major.minor when
      // UseAppVersion is set.
      string path = CalnozaWinUtils.GetSpecialFolder(WindowsConstants.CSIDL.CSIDL_LOCAL_APPDATA) + @"\VirtualStore";
      string appdata = CalnozaWinUtils.GetSpecialFolder(WindowsConstants.CSIDL.CSIDL_PROGRAM_FILES);
      int cp = appdata.LastIndexOf(":");
      path += appdata.Substring(cp + 1) + "\\" + Application.CompanyName + "\\" + ApplicationName;
      if (UseAppVersion) path += "\\" + CalnozaWinUtils.GetMajorMinorVersion();
      if (Directory.Exists(path)) {
        // Deletes the folder and everything in it recursively.
        Directory.Delete(path, true);
      }
    }
    //--------------------------------------------------------------------
  }
}
