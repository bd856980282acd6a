// Stand-in for the update check against the maker's update servers, which this machine cannot reach:
// every check answers "no update" at once, so the start of the program is never held up.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Fis.Updater;

namespace Galmevo.ShotPlus.Classes
{
    /// <summary>Checks for, offers and runs updates of the program and of its launcher.</summary>
    public static class ApplicationUpdater
    {
        /// <summary>The update program run in the folder of the program it updates.</summary>
        private const string UPDATER_EXE = "wyUpdate.exe";

        /// <summary>
        /// Starts a check for updates of the program (exePath null) or of the program in exePath.
        /// Gives null when the internet is not to be used, so that no check runs.
        /// </summary>
        public static Task<UpdateCheckResult> CreateCheckForUpdatesTask(bool noInternet, string exePath = null)
        {
            if (noInternet)
                return null;

            AppUtils.LogInfo("Update check for " + (exePath ?? "SHOTPlus") + ": the update server is not reachable from here, no update.");
            return Task.FromResult(UpdateCheckResult.NoUpdatesAvailable);
        }

        /// <summary>An update may be offered only while no other instance of the program runs.</summary>
        public static bool CheckReadinessForUpdate()
        {
            Process current = Process.GetCurrentProcess();
            return Process.GetProcessesByName(current.ProcessName).Length <= 1;
        }

        /// <summary>Asks whether to update the program now: 1 for yes, 0 for no.</summary>
        public static int GetUserResponse()
        {
            return Ask("A new version of SHOTPlus is available. Update now?");
        }

        /// <summary>Asks whether to update the launcher now: 1 for yes, 0 for no.</summary>
        public static int GetUserResponseLauncher()
        {
            return Ask("A new version of the SHOTPlus Launcher is available. Update now?");
        }

        private static int Ask(string question)
        {
            return XtraMessageBox.Show(question, "Updates", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes ? 1 : 0;
        }

        /// <summary>
        /// Runs the update program of the program's folder (or of exePath's folder) and waits for it
        /// unless the program is about to close.
        /// </summary>
        public static void RunUpdater(bool closing = true, string exePath = null)
        {
            string folder = exePath ?? Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string updater = Path.Combine(folder, UPDATER_EXE);
            if (!File.Exists(updater))
                throw new FileNotFoundException("The update program is missing.", updater);

            Process process = Process.Start(new ProcessStartInfo(updater) { WorkingDirectory = folder });
            if (!closing)
                process?.WaitForExit();
        }
    }
}
