/*
 * Starts the desktop application and keeps it running until its main window closes. Main sets the
 * skin and hands off to Launch, and any exception that escapes Launch ends up in a message box.
 * Launch runs a fixed sequence: it prepares folders and logging and loads preferences, then starts
 * localization, analytics and the other managers, checks the licence, and handles launcher and
 * application updates. Only then does it open the main form. Some steps depend on earlier ones:
 * preferences come before analytics, units and reporting, and the update-check tasks are created
 * before the licence work but awaited only afterwards. Several branches return early, and then the
 * main form never opens.
 */
using Calnoza.Utils;
using Calnoza.Utils.IO;
using DevExpress.LookAndFeel;
using DevExpress.UserSkins;
using DevExpress.XtraEditors;
using Fis.Updater;
using Galmevo.RMLibrary.Classes;
using Galmevo.ShotPlus.Forms;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Cosmos;
using Galmevo.SPCommon.Cosmos.XApi;
using Galmevo.SPReporting;
using QuateLio;
using Galmevo.ShotPlus.Classes;
using Galmevo.ShotPlus.Properties;
using SHOTPlus.Services;
using SHOTPlus.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Calnoza.WinForms;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Static entry point plus two helpers: one forwards unhandled exceptions to analytics, and one
    /// supplies the persistent analytics user id.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms and the DevExpress controls need a single-threaded apartment on the UI
        /// thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Seting skins
            BonusSkins.Register();
            // The skin is registered and chosen before any form, including the splash screen, is
            // created, so every window uses it.
            UserLookAndFeel.Default.Style = LookAndFeelStyle.Skin;
            UserLookAndFeel.Default.SkinName = "Office 2016 Colorful";

            // This is the last-chance handler: any exception Launch does not catch is shown with
            // its full text, and then the process exits.
            try
            {
                Launch(args);
            }

            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), Calnoza.WinForms.Properties.StrResources.stUnhandledException);
            }
        }

        /// <summary>
        /// Runs the whole startup sequence on the UI thread. A return from here ends Main, and the
        /// application closes without showing the main form. That happens when the licence is
        /// invalid with no retry, and when the main application updater has been started.
        /// </summary>
        private static void Launch(string[] args)
        {
            const string ApplicationName = "SHOTPlus6";

            // These two values shape where AppUtils puts per-user folders; they must be set before
            // Start reads them.
            AppUtils.UseAppVersion = false;
            AppUtils.UserDocFolderFormat = "{0}";


            AppUtils.CompileConfiguration compile = AppUtils.CompileConfiguration.Release;
            AppUtils.TestConfiguration test = AppUtils.TestConfiguration.Production;

            // Everything below logs through AppUtils, so Start has to run before any LogSession
            // call.
            AppUtils.Start(args, ApplicationName, compile, test, true);
            AppUtils.LogSession("AppUtils start complete");
            AppUtils.ShowSplashScreen(new frmSPSplash());

            // Under a debugger no handler is attached, so exceptions are not forwarded to
            // analytics.
            AppUtils.LogSession("Splash screen displayed");
            // If we are debugging, use exception information as breakpoint and do not set error handler.
            if (!Debugger.IsAttached)
                AppUtils.ReportException += ReportException;

            // Log the system info

            string nl = Environment.NewLine;
            AppUtils.LogSession(nl + "System Info" + nl + "-----------" + nl + SystemInfo.Get());


            // Make sure that the appdata directories for the documents are set up
            AppUtils.LogSession("Checking AppData subfolders...");
            // These calls make sure the per-user and machine-wide data folders exist before the
            // rock-class migration and the product caches use them.
            AppUtils.GetAppDataSubfolder(@"Templates");
            AppUtils.GetAppDataSubfolder(@"Reports");
            AppUtils.CheckMachineAppDataFolder(RMRockClassMgr.ROCKS_FOLDER, false);
            AppUtils.CheckMachineAppDataFolder(@"Protection", false);

            // Setup Protection and completion file

            string sRockFolder = CalnozaWinUtils.UserAppDataFolder(@"Protection", false);
            // The folder was already checked once at machine level above; this call also creates
            // the per-user copy if it is missing.
            if (!Directory.Exists(sRockFolder))
            {
                Directory.CreateDirectory(sRockFolder);
            }

            AppUtils.CheckMachineAppDataFolder(@"Products" + Path.DirectorySeparatorChar + "Prod", false);
            AppUtils.CheckMachineAppDataFolder(@"Products" + Path.DirectorySeparatorChar + "Beta", false);
            AppUtils.CheckMachineAppDataFolder(@"Products" + Path.DirectorySeparatorChar + "Alpha", false);
            AppUtils.CheckMachineAppDataFolder(CosmosProductMgr.ALPHA_PRODUCTS_CACHE, false);
            AppUtils.CheckMachineAppDataFolder(CosmosProductMgr.BETA_PRODUCTS_CACHE, false);
            AppUtils.CheckMachineAppDataFolder(CosmosProductMgr.PRODUCTION_PRODUCTS_CACHE, false);
            AppUtils.LogSession(" Check completed");


            // Setting system variables

            // migrate rock class & derivitives

            RMRockClassMgr.MigrateToCommonAppFolder();
            // The migration runs after the folder checks, so its target folders are in place.
            AppUtils.LogSession("Migrated Rock manager");


            // Setup for license check - could be Beta but never BlastIQ
            SPFeatures.Variant = SPFeatures.SPVariant.Shotplus;

            //Register Icons to XtraMessageBox
            XtraMessageBox.Icons[MessageBoxIcon.Hand] = Resources.BlastIQ_Error;
            // These replace the default DevExpress message box icons for the whole process, so
            // later dialogs pick them up.
            XtraMessageBox.Icons[MessageBoxIcon.Warning] = Resources.BlastIQ_Warning;
            XtraMessageBox.Icons[MessageBoxIcon.Question] = Resources.BlastIQ_Confirmation;
            XtraMessageBox.Icons[MessageBoxIcon.Asterisk] = Resources.BlastIQ_Information;

            // Read stored variables
            PreferenceMgr.ReadStore();
            // Later steps read this preference store, among them localization, the analytics user
            // id, units, general options and reporting.
            AppUtils.LogSession("Read in preferences");

            // Turn on localization
            LocalizationMgr.Initialize(ApplicationName);
            LocalizationMgr.SetLanguage();
            AppUtils.LogSession("Localization manager started");

            // Start analytical service - must be after the preferences have been loaded
            AnalyticsService.Instance.UserID = GetApplicationInsightsUserId();

            // The handler flushes any queued analytics events when the process exits, including
            // after an early return from Launch.
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                AnalyticsService.Instance.FlushAndSleep();
            };

            AppUtils.LogSession("Analytical services started");

            // Initialise the units manager
            // - requires the preference store to have been initialise first
            UnitsMgr.Initialize();

            // Initialise general options manager
            GeneralOptions.Initialize();


            // Initialise the reporting sub-system
            // - requires the preference store to have been initialise first
            Reporting.Initialize();

            // This address is set only after localization has started, so the resource lookup can
            // use the chosen language.
            AppUtils.ErrorEmail = StrResources.stErrorEmail;

            AppUtils.ReShowSplashForm();
            AppUtils.LogSession("Various static classes initialized");

            // If the user document folder cannot be created or the example files cannot be copied,
            // the failure is only logged and startup goes on.
            try
            {
                // This replaces the placeholder format set at the start, now that resources are
                // available.
                AppUtils.UserDocFolderFormat = StrResources.stUserDocFormatStr;
                AppUtils.MakeUserDocFolder();
                AppUtils.CopyExampleFiles();
                AppUtils.LogSession("User doc folder created");
            }

            catch
            {
                AppUtils.LogSession("User doc folder creation failed");
            }

            // Launch the internet requests
            bool bNoInternet = InternetConnection.Instance.UseInternet == false || (args?.Any(s => string.Equals(s, "/NOINTERNET", StringComparison.OrdinalIgnoreCase)) ?? false) ;

#pragma warning disable CS0162 // Unreachable code detected

            // Example for the next line: with UseInternet true and args { "/nointernet" }, the
            // case-insensitive match makes bNoInternet true; if args is null, the ?? turns the
            // check into false.
            LogFile.Instance.Log(LogLevel.Information, "Running web service initialise...");
            AppUtils.LogSession("Start WebServiceConnector inialize");
            WebServiceConnector.Initialize(false);


            // asynchronous calls
            if (bNoInternet == false && Debugger.IsAttached == false)
            {
                // The proxy check is started and not awaited. The "Proxy checked" log line is
                // written as soon as the task starts, not when the check ends, and the empty
                // continuation ignores the result.
                AppUtils.LogSession("Checking proxy..");
                AppUtils.SplashStatus = StrResources.stCheckProxySettings;
                Task.Run(() => WebServiceConnector
                    .CheckProxy())
                    .ContinueWith(t => { });
                AppUtils.LogSession(" Proxy checked");
            }

            // The two update-check tasks are created here, before the licence steps, and are
            // waited on only after CheckReadinessForUpdate. Either task may be null, and nulls are
            // filtered out before the wait.
            AppUtils.LogInfo("Begin application update check...");

            // Check Application Update on Background
            Task<UpdateCheckResult> UpdateCheckTaskApp = ApplicationUpdater.CreateCheckForUpdatesTask(bNoInternet);


            // Check Updater Update On Background
            var updaterExePath = Path.Combine(
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "..", "SHOTPlus Launcher");
            // The launcher is looked for in a folder next to the application's install folder, one
            // directory level up from the executing assembly.
            Task<UpdateCheckResult> UpdateCheckTaskLauncher = ApplicationUpdater.CreateCheckForUpdatesTask(bNoInternet, updaterExePath);


            bool restartUpdateApp= false; // The return value if need to restart application
            bool isUpdateSuccessful;//To check if we already updated previously

            // Check the license
            AppUtils.LogSession("Creating licence manager");
            // The licence manager must exist before UserProfile.Load, because an empty profile is
            // filled from the current licence.
            CosmosLicenceMgr.CreateLicenceMgr(CosmosLicenceMgr.SP6_LICENCE_NAME, CosmosLicenceMgr.SP6_APPLICATION_CODES, 7, SPFeatures.GetCosmosExtensionLookup());
            AppUtils.LogSession("Loading user profile");
            UserProfile.Load();
            // On first run the profile is filled from the licence details. If there is no licence
            // or no details, the null-conditional chain stores null name and email, and the
            // profile is still saved.
            if (UserProfile.IsEmpty())
            {
                AppUtils.LogSession("  create new profile");
                CosmosLicence lic = CosmosLicenceMgr.GetCurrentLicence();
                UserProfile.FullName = lic?.LicenseDetails?.LocalUsername;
                UserProfile.Email = lic?.LicenseDetails?.IssuedTo;
                UserProfile.Save();
            }
#pragma warning restore CS0162 // Unreachable code detected


            // The loop runs again only while the key is invalid and a retry is possible. Invalid
            // with no retry returns from Launch; a valid result leaves the loop.
            if (SPFeatures.UseProtection)
            {
                AppUtils.LogSession("Checking licence..");

                bool bValid = false;
                bool bRetry = false;

                // If a Hardware key is not valid, give an opporunity to retry.
                do
                {
                    bValid = LicenseValidCheck.CheckProtectionIsValid(out bRetry);

                    // If the licence is invalid and retry isn't possible, close the application
                    if (bValid == false && bRetry == false)
                        return;
                }
                while (bValid == false & bRetry == true);
            }
            // The debug override comes after the protection check, so it replaces whatever variant
            // is in use when the licence has passed.
            if (Debugger.IsAttached)
            {
                // When debugging, force full version - do not use beta 
                SPFeatures.Variant = SPFeatures.SPVariant.ShotplusGalmevo;
                Cosmos.Authentication.CosmosConfiguration.SetEnvironmentFromSettings();
            }



            // Make sure the title bar of the application has the correct title
            AppUtils.LogInfo("Product key confirmed version as " + SPFeatures.AppDisplayName + " variant " + SPFeatures.Variant.ToString() + " swap to blast IQ " + restartUpdateApp.ToString());
            // The splash form is shown again here because earlier steps, such as the licence
            // dialogs, may have hidden it.
            AppUtils.ReShowSplashForm();

            // These properties are sent with later analytics events, including exceptions from
            // ReportException.
            AnalyticsService.Instance.Properties["Application"] = SPFeatures.AppDisplayName;
            AnalyticsService.Instance.Properties["Environment"] = ApplicationInfo.GetEnvironment();

            // If this is SHOTPlus then remove external reporting features
            if (SPFeatures.Variant == SPFeatures.SPVariant.Shotplus)
            {
                // Remove external reporting features
                AppSettingsMgr.DeRegisterModule(Galmevo.SPReporting.Reporting.Instance);
            }

            // Pending window messages are processed so the splash screen repaints before the
            // blocking waits below.
            Application.DoEvents();

            // Handle updates, config checking and configuration loading
            AppUtils.LogSession("Checking readiness for update..");
            // If the updater is not ready, neither update-check task is awaited and startup goes
            // straight to the update-flag handling.
            var readyforupdate = ApplicationUpdater.CheckReadinessForUpdate();

            if (readyforupdate)
            {
                AppUtils.LogSession("  Ready");
                var tasksToWaitFor = new[] { UpdateCheckTaskApp, UpdateCheckTaskLauncher }
                    .Where(x => x != null)
                    .ToArray();

                if (tasksToWaitFor.Any())
                {
                    AppUtils.SplashStatus = StrResources.stCheckAppUpdates;
                    AppUtils.LogInfo("Waiting for application update check...");
                    // This blocks the UI thread until every non-null check finishes. Each Result
                    // read below has already completed.
                    Task.WaitAll(tasksToWaitFor);


                    // Check for Launcher Update first if is Connected
                    if (UpdateCheckTaskLauncher != null && UpdateCheckTaskLauncher.Result == UpdateCheckResult.UpdatesAvailable)
                    {
                        
                        // The launcher is offered its update before the application. Whatever the
                        // user answers, or if the updater throws, startup continues and the splash
                        // screen comes back.
                        AppUtils.HideSplashFormImmediate();

                        var response = ApplicationUpdater.GetUserResponseLauncher();
                        
                        // Any response other than 1 counts as declining.
                        if (response == 1) // Yes
                        {

                            AppUtils.LogInfo("Running wyUpdate update system for SHOTPlus Launcher...");

                            try
                            {
                                // calling updater excutable
                                ApplicationUpdater.RunUpdater(false, updaterExePath);
                            }
                            catch { }

                            // This line is logged whether RunUpdater succeeded, failed or threw.
                            AppUtils.LogInfo("wyUpdate process for SHOTPlus Launcher completed (but could have errored or been aborted).");
                        }
                        else
                        {
                            AppUtils.LogError("User ignored updates available for SHOTPlus Launcher.");
                        }

                        AppUtils.ReShowSplashForm();
                       }
                    else if (UpdateCheckTaskLauncher != null &&
                             (UpdateCheckTaskLauncher.Result == UpdateCheckResult.CheckFailed ||
                              UpdateCheckTaskLauncher.Result == UpdateCheckResult.Cancelled))
                    {
                       
                        AppUtils.LogInfo("Update check for SHOTPlus Launcher failed or timed out.");                        
                    }
                    else
                    {                        
                        AppUtils.LogInfo("No updates found for SHOTPlus Launcher.");
                    }




                    // Check for Main App Update second if is Connected
                    if (UpdateCheckTaskApp != null && UpdateCheckTaskApp.Result == UpdateCheckResult.UpdatesAvailable)
                    {
                        // The splash screen is hidden so the update prompt is not covered.
                        AppUtils.HideSplashFormImmediate();

                        var response = ApplicationUpdater.GetUserResponse();

                        if (response == 1) // Yes
                        {

                            AppUtils.LogDebug("Running wyUpdate update system for SHOTPlus...");

                            try
                            {
                                // When the updater starts without throwing, the flag is saved and
                                // Launch returns, so this process never opens the main form. If
                                // RunUpdater throws, the catch falls through to the cancelled path
                                // below.
                                ApplicationUpdater.RunUpdater();

                                AppUtils.UserData.SetValue("UpdateSuccessful", true); AppUtils.SavePreferences();
                                AppUtils.LogInfo("Updater!!! Updater run UpdateSuccessful set to true");
                                return;
                            }
                            catch { }
                        }

                        // Declining and a failed updater call both lead here, and startup goes on
                        // with the current version.
                        AppUtils.SplashStatus = StrResources.stAppUpdateCancelled;
                        AppUtils.LogError("User ignored updates available for SHOTPlus.");
                        AppUtils.ReShowSplashForm();
                    }
                    else if (UpdateCheckTaskApp != null && (UpdateCheckTaskApp.Result == UpdateCheckResult.CheckFailed || UpdateCheckTaskApp.Result == UpdateCheckResult.Cancelled))
                    {
                        // A failed or timed-out check does not stop startup; only the splash
                        // status changes.
                        AppUtils.SplashStatus = StrResources.stApplicationUpdateCheckFailedOrTimedOut;
                        AppUtils.LogInfo("Update check for SHOTPlus failed or timed out.");
                    }
                    else
                    {
                        // This branch also covers a null task and any other result.
                        AppUtils.SplashStatus = StrResources.stNoAppUpdatesFound;
                        AppUtils.LogInfo("No updates found for SHOTPlus.");
                    }
                }
            }


            // Check if we have successfully updated prior to this app boot
            isUpdateSuccessful = AppUtils.UserData.asBool("UpdateSuccessful", false);
            // The flag is copied to WasUpdateSuccessful and then cleared, so it reports the update
            // once. Example: the previous run sets UpdateSuccessful true, this run sets
            // WasUpdateSuccessful true and UpdateSuccessful false, and the next run reads false.
            AppUtils.LogDebug("Updater!!! Check for UpdateSuccessful = " + isUpdateSuccessful);
            AppUtils.UserData.SetValue("WasUpdateSuccessful", isUpdateSuccessful);
            AppUtils.LogDebug("Updater!!! Set WasUpdateSuccessful to " + isUpdateSuccessful);
            AppUtils.UserData.SetValue("UpdateSuccessful", false);
            AppUtils.LogDebug("Updater!!! Set UpdateSuccessful cleared to false");

            AppUtils.LogInfo("Opening main application window...");

            // Make sure the main form is created and run it.
            try
            {
                AppUtils.LogSession("Creating main form..");
                // The main form is kept in AppUtils.MainForm before Run, so other code can reach
                // it while the message loop runs.
                AppUtils.MainForm = new SPMainForm();
                AppUtils.LogSession("Running main form..");
                Application.Run(AppUtils.MainForm);
            }

            catch (Exception ex)
            {
                // Exceptions from building or running the main form are logged here and do not
                // reach the message box in Main.
                AppUtils.LogException(ex, true);
            }
        }

        /// <summary>
        /// Attached to AppUtils.ReportException only when no debugger is present. It sends the
        /// exception to analytics, tagged with the profile's full name and email, which may be null
        /// on a profile filled from an empty licence.
        /// </summary>
        public static void ReportException(Exception ex)
        {
            var additionalProperties = new Dictionary<string, string>()
            {
                // { Property Name, Property Value }
                { "FullName", UserProfile.FullName},
                { "Email", UserProfile.Email },
            };
            // If sending the report fails, the failure is logged and not rethrown, so reporting
            // one error cannot raise a second one.
            try
            {
                AnalyticsService.Instance.TrackException(ex, additionalProperties);
            }
            catch (Exception ex2)
            {
                AppUtils.LogError($"Failed to send error report to Application Insights: {ex2}");
            }
        }

        /// <summary>
        /// Returns the stored analytics user id. If reading it throws, a new GUID is created,
        /// stored under the same key, and returned, and later reads return that GUID. Call it only
        /// after PreferenceMgr.ReadStore, as Launch does.
        /// </summary>
        internal static string GetApplicationInsightsUserId()
        {
            try
            {
                return AppUtils.UserData.asString("AcceptedCEIPUniqueId");
            }
            // If there is no sesstions , create a new UniqueId
            catch
            {
                var uniqueId = Guid.NewGuid().ToString();

                AppUtils.UserData.SetValue("AcceptedCEIPUniqueId", uniqueId);
                return uniqueId;
            }
        }
    }
}
