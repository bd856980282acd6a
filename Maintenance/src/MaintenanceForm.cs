/*
 * Provides a maintenance dialog and static helpers that grant folder rights, clear cache files,
 * VirtualStore copies and pending-update folders, and open, copy or delete an application's logs
 * and config files. Every location starts from a root returned by GetSpecialFolder. For
 * per-application paths, GetCompanyAppFolders turns an application name into a company\app
 * subpath, and a file name is appended after that. PostInstall and Repair are static and run
 * without the form. The form's buttons call the same helpers using the arguments given to the
 * constructor, whose first element names the application. Every viewer process goes through
 * StartViewer, which shows a message instead of throwing when the program cannot be started.
 */
using System;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Maintenance
{
    public partial class MaintenanceForm : Form
    {
        // Specifies the root folder under the location
        private static int CSIDL_LOCAL_APPDATA = 0x001c;
        /// <summary>
        /// Used for the machine-wide paths (machine config, logs, updater log, resource cache),
        /// while CSIDL_LOCAL_APPDATA serves the per-user config and the VirtualStore.
        /// </summary>
        private static int CSIDL_COMMON_APPDATA = 0x0023;

        // Root folder name under which the specific Galmevo application folders are located
        private static string SAVE_PATH_ROOT = "Galmevo";
        /// <summary>
        /// Relative to the temp folder; ClearPendingUpdates appends the guid and promotion folders
        /// to it.
        /// </summary>
        private static string SAVE_PATH_UPDATER = "Galmevo\\Updater";
        /// <summary>
        /// Relative to the CSIDL_COMMON_APPDATA folder; callers join it to that root with a
        /// backslash.
        /// </summary>
        private static string UPDATER_LOG_FILE = "Calnoza\\UpdateAndRestart\\UpdateAndRestart00.log";

        // The machine's text and folder viewers: Notepad and Explorer on Windows, the desktop's opener elsewhere
        private static string TEXT_VIEWER = Calnoza.Utils.IO.TextViewer.Program;
        private static string FOLDER_VIEWER = Environment.OSVersion.Platform == PlatformID.Win32NT ? "explorer" : "xdg-open";

        /// <summary>
        /// Arguments in the same three-element layout AttemptSetArgs builds: application name
        /// (plain or company\app), a guid, and a promotion folder name.
        /// </summary>
        private string[] _Args;

        /// <summary>
        /// Writes the folder for nFolder into lpszPath; with fCreate true the shell also creates
        /// the folder if it does not exist yet.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetSpecialFolderPath", SetLastError = true)]
        internal static extern bool SHGetSpecialFolderPath(
            IntPtr hwndOwner,
            StringBuilder lpszPath,
            int nFolder,
            bool fCreate);

        public MaintenanceForm(string[] args)
        {
            // Must run before any control is touched, because the buttons are created in
            // InitializeComponent.
            InitializeComponent();
            _Args = args;
            // The log button is enabled only when an application name was passed, since ShowLog
            // builds its paths from _Args[0].
            btnShowLogs.Enabled = (_Args.Length > 0);
        }

        public static void PostInstall(string[] args)
        {
            // The steps run in order, and the first exception skips all later ones, so a rights
            // failure on the startup folder also leaves pending updates in place.
            try
            {
                // SetCom module security
                string dir = System.Windows.Forms.Application.StartupPath;
                SetFilePermisions(dir);

                // Clears VirtualStore copies only after the startup folder has its rights set.
                ClearVirtualStore(dir);
                

                // Set kSavePathRoot permissions
                dir = GetSpecialFolder(CSIDL_COMMON_APPDATA) + "\\" + SAVE_PATH_ROOT;
                bool exists = System.IO.Directory.Exists(dir);
                // Creates the root folder first, because SetFilePermisions reads and writes the
                // ACL of an existing directory.
                if (!exists) System.IO.Directory.CreateDirectory(dir);
                SetFilePermisions(dir);

                // Clear any pending updates
                if (args.Length > 2) ClearPendingUpdates(args[1], args[2]);
               
            }
            catch (System.UnauthorizedAccessException)
            {
                // A non-administrator gets a hint to rerun elevated, and the exception is
                // swallowed.
                bool userIsAdministrator = IsAnAdministrator();
                if (!userIsAdministrator)
                {
                    MessageBox.Show("Please run this application as an administrator", "Maintenance", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // For an administrator the failure has another cause, so it is rethrown with
                    // its stack intact.
                    throw;
                }
            }
            catch (System.IO.IOException)
            {
                // Same handling as above, because a missing right can also surface as an
                // IOException from directory or file calls.
                bool userIsAdministrator = IsAnAdministrator();
                if (!userIsAdministrator)
                {
                    MessageBox.Show("Please run this application as an administrator", "Maintenance", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Runs the same rights steps as PostInstall, then clears the VirtualStore and the resource
        /// cache. The order differs from PostInstall: here the cache is cleared last, after rights
        /// are granted, and pending updates are not touched.
        /// </summary>
        public static void Repair(string guid, string promot)
        {
            try
            {
                // SetCom module security
                string dir = System.Windows.Forms.Application.StartupPath;
                SetFilePermisions(dir);

                // Set kSavePathRoot permissions
                dir = GetSpecialFolder(CSIDL_COMMON_APPDATA) + "\\" + SAVE_PATH_ROOT;
                bool exists = System.IO.Directory.Exists(dir);
                if (!exists) System.IO.Directory.CreateDirectory(dir);
                SetFilePermisions(dir);

                // Here the common root is passed, while PostInstall passes the startup folder;
                // ClearVirtualStore computes its own folders either way.
                ClearVirtualStore(dir);
                // The cache is cleared after the rights step, so the files under the common root
                // can be deleted.
                ClearResourceCache();
            }
            catch (System.UnauthorizedAccessException)
            {
                bool userIsAdministrator = IsAnAdministrator();
                if (!userIsAdministrator)
                {
                    MessageBox.Show("Please run this application as an administrator", "Maintenance", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    throw;
                }
            }
            catch (System.IO.IOException)
            {
                bool userIsAdministrator = IsAnAdministrator();
                if (!userIsAdministrator)
                {
                    MessageBox.Show("Please run this application as an administrator", "Maintenance", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    throw;
                }
            }

        }

        public static void CheckInternet()
        {
        }

        /// <summary>
        /// Opens up to three logs from the application's folder under common app data, each in its
        /// own viewer process. A log that does not exist is skipped without any message, so a
        /// missing folder opens nothing.
        /// </summary>
        public static void ShowLog(string name)
        {
            // application.log
            string dir = GetSpecialFolder(CSIDL_COMMON_APPDATA) + GetCompanyAppFolders(name) + "\\application.log";
            if (File.Exists(dir))
            {
                Process file = new Process();
                file.EnableRaisingEvents = false;
                file.StartInfo.FileName = TEXT_VIEWER;
                // Backslashes become the platform separator so the viewer gets a valid path off
                // Windows. The quotes keep paths with spaces as one argument.
                file.StartInfo.Arguments = "\"" + dir.Replace('\\', Path.DirectorySeparatorChar) + "\"";
                StartViewer(file);
            }

            // Session.log
            dir = GetSpecialFolder(CSIDL_COMMON_APPDATA) + GetCompanyAppFolders(name) + "\\Session.log";
            if (File.Exists(dir))
            {
                Process file = new Process();
                file.EnableRaisingEvents = false;
                file.StartInfo.FileName = TEXT_VIEWER;
                file.StartInfo.Arguments = "\"" + dir.Replace('\\', Path.DirectorySeparatorChar) + "\"";
                StartViewer(file);
            }

            // Session.prev.log
            dir = GetSpecialFolder(CSIDL_COMMON_APPDATA) + GetCompanyAppFolders(name) + "\\Session.prev.log";
            if (File.Exists(dir))
            {
                Process file = new Process();
                file.EnableRaisingEvents = false;
                file.StartInfo.FileName = TEXT_VIEWER;
                file.StartInfo.Arguments = "\"" + dir.Replace('\\', Path.DirectorySeparatorChar) + "\"";
                StartViewer(file);
            }
        }

        public static void ShowUpdateLog()
        {
            // Unlike the application logs, this path does not depend on the application name, so
            // it works with no arguments.
            string dir = GetSpecialFolder(CSIDL_COMMON_APPDATA) + "\\" + UPDATER_LOG_FILE;
            if (File.Exists(dir))
            {
                Process file = new Process();
                file.EnableRaisingEvents = false;
                file.StartInfo.FileName = TEXT_VIEWER;
                file.StartInfo.Arguments = "\"" + dir.Replace('\\', Path.DirectorySeparatorChar) + "\"";
                StartViewer(file);
            }
        }

        /// <summary>
        /// Deletes only the files directly inside each Cache folder. Subfolders and the folders
        /// themselves stay. A file that cannot be deleted throws and stops the remaining deletions.
        /// </summary>
        public static void ClearResourceCache()
        {
            // Clear off the ProgramData\Galmevo folder
            string dir = GetSpecialFolder(CSIDL_COMMON_APPDATA) + "\\" + SAVE_PATH_ROOT + "\\Resources\\Cache";
            if (Directory.Exists(dir))
            {
                var files = Directory.GetFiles(dir);

                foreach (string file in files)
                {
                    File.Delete(file);
                }
            }

            // The second cache sits beside the running executable, for example
            // "<startup>\Resources\Cache".
            dir = System.Windows.Forms.Application.StartupPath + "\\Resources\\Cache";
            if (Directory.Exists(dir))
            {
                var files = Directory.GetFiles(dir);

                foreach (string file in files)
                {
                    File.Delete(file);
                }
            }


        }

        /// <summary>
        ///  Security calls
        /// </summary>

        private static bool IsAnAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal userPrincipal = new WindowsPrincipal(identity);
            
            // Reports membership of the built-in Administrators group for the account running this
            // process.
            return userPrincipal.IsInRole(WindowsBuiltInRole.Administrator); 
        }

        /// <summary>
        /// Returns true at the first Allow rule for nameSID whose rights equal FullControl exactly;
        /// a rule that grants only part of those rights does not count. Rules are read in NTAccount
        /// form, so nameSID must be an account name such as "DOMAIN\Name", not a SID string.
        /// </summary>
        public static bool CheckForFullControl(string folder, string nameSID)
        {
            DirectorySecurity security = Directory.GetAccessControl(folder);

            // Includes inherited rules as well as explicit ones, so full control granted on a
            // parent folder also counts.
            var accessControlList = security.GetAccessRules(true, true, typeof(NTAccount));
            foreach (FileSystemAccessRule rule in accessControlList)
            {
                if (rule.IdentityReference.Value != nameSID)
                {
                    continue;
                }

                if (rule.AccessControlType == AccessControlType.Allow && rule.FileSystemRights == FileSystemRights.FullControl)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Grants the Authenticated Users group full control of dir and everything created under
        /// it, unless CheckForFullControl already finds such a rule.
        /// </summary>
        private static void SetFilePermisions(string dir)
        {
            SecurityIdentifier refSid = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);
            // Translated to an account name because CheckForFullControl compares identities in
            // NTAccount form.
            NTAccount account = refSid.Translate(typeof(NTAccount)) as NTAccount;
            string nameSID = account.ToString();
            bool set;
            try
            {
                set = CheckForFullControl(dir, nameSID);
            }
            catch (PlatformNotSupportedException ex)
            {
                // Folder rights (ACLs) exist only on Windows; elsewhere the runtime can neither read nor set them
                MessageBox.Show("Folder rights of '" + dir + "' cannot be set on this machine: " + ex.Message, "Maintenance", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (set)
                return;

            DirectorySecurity ds = Directory.GetAccessControl(dir);
            // Only explicit rules are copied; inherited ones are left out because they come from
            // the parent folder, not from this ACL.
            var accessControlList = ds.GetAccessRules(true, false, typeof(SecurityIdentifier));

            // Starts from an empty security object so that the copied rules plus the two new ones
            // become the whole explicit rule set written back.
            DirectorySecurity newFileSecurity = new DirectorySecurity();
            foreach (AuthorizationRule rule in accessControlList)
            {
                newFileSecurity.AddAccessRule((FileSystemAccessRule)rule);
            }

            // Applies to the folder itself only.
            FileSystemAccessRule fullControlDir = new FileSystemAccessRule(nameSID, FileSystemRights.FullControl, InheritanceFlags.None, PropagationFlags.NoPropagateInherit, AccessControlType.Allow);
            newFileSecurity.AddAccessRule(fullControlDir);

            // Inherit-only, so it applies only to child folders and files, not to the folder
            // itself. Together with the rule above it covers the whole tree.
            FileSystemAccessRule fullControlObj = new FileSystemAccessRule(nameSID, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
            newFileSecurity.AddAccessRule(fullControlObj);

            // Writes the new rule set back to the folder and needs the right to change its
            // permissions, so without elevation this can throw UnauthorizedAccessException.
            Directory.SetAccessControl(dir, newFileSecurity);
        }

        private static void StartViewer(Process viewer)
        {
            try
            {
                // A missing program raises Win32Exception, which is turned into a message naming
                // both the file and the viewer.
                viewer.Start();
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                MessageBox.Show("Cannot open " + viewer.StartInfo.Arguments + ": no viewer '" + viewer.StartInfo.FileName + "' on this machine (" + ex.Message + ")", "Maintenance", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static string GetSpecialFolder(int csidl)
        {
            // Room for 255 characters. The returned path has no trailing separator, which is why
            // callers add "\\" before a subpath.
            StringBuilder path = new StringBuilder(255);
            try
            {
                SHGetSpecialFolderPath(IntPtr.Zero, path, csidl, true);
            }
            catch (DllNotFoundException)
            {
                // No shell32 outside Windows: the framework knows the same folders (CSIDL values are SpecialFolder values)
                return Environment.GetFolderPath((Environment.SpecialFolder)csidl, Environment.SpecialFolderOption.Create);
            }
            return path.ToString();
        }

        private static void ClearVirtualStore(string dir)
        {
            string folder = GetSpecialFolder(CSIDL_LOCAL_APPDATA) + "\\VirtualStore";
            // Clear of the program files directory
            string program = System.Windows.Forms.Application.StartupPath;
            // Cuts off the drive: "C:\Program Files\App" gives index 1 and the tail "\Program
            // Files\App". A path without a colon gives -1, so the whole path is kept.
            int index = program.LastIndexOf(":");
            folder += program.Substring(index + 1);
            if (Directory.Exists(folder))
            {
                // Deletes recursively, so every per-user redirected copy under the application
                // folder is removed.
                Directory.Delete(folder, true);
            }


            // Clear of the All Users folder
            string allDataDir = GetSpecialFolder(CSIDL_COMMON_APPDATA);
            index = allDataDir.LastIndexOf(":");
            allDataDir = allDataDir.Substring(index + 1);

            // For example "C:\ProgramData" becomes "<local app data>\VirtualStore\ProgramData\"
            // followed by the SAVE_PATH_ROOT folder name.
            folder = GetSpecialFolder(CSIDL_LOCAL_APPDATA) + "\\VirtualStore" + allDataDir + "\\" + SAVE_PATH_ROOT;
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Removes two update folders recursively: one under the temp path keyed by guid and
        /// promotion, and one named UpdateTemp beside the executable. A folder that is not there is
        /// skipped.
        /// </summary>
        private static void ClearPendingUpdates(string guid, string promotion)
        {
            string path = Path.GetTempPath();

            // Fixed product - delete dirs of form ...temp\Galmevo\Updater\guid\production
            path = Path.Combine(path, SAVE_PATH_UPDATER + "\\" + guid + Path.DirectorySeparatorChar + promotion);
            if (Directory.Exists(path))
                Directory.Delete(path, true);

            // Updateable product - delete dirs of form ...program_dir + \updatetemp
            path = System.Windows.Forms.Application.StartupPath + "\\UpdateTemp";
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        }

        /// <summary>
        /// Probes the executable's own folder for known program files and, on the first match,
        /// replaces args with a three-element array: application name, guid and promotion. The
        /// checks run in the listed order, so when several files are present the earliest one wins.
        /// When none match, the caller's array is left as it was.
        /// </summary>
        public static void AttemptSetArgs(ref string[] args)
        {
            // This is to convert the exe reference to args, hence the production and beta dependancies
            string cwd = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\";
            if (File.Exists(cwd + "Shotplus5.exe"))
            {
                args = new string[] { "Shotplus5", "{D974CB3F-952A-48A0-B93D-FC2478D0030A}", "Prodution" };
            }
            else if (File.Exists(cwd + "ShotPlus5Beta.exe"))
            {
                args = new string[] { "Shotplus5Beta", "{D974CB3F-952A-48A0-B93D-FC2478D0030A}", "Beta" };
            }
            else if (File.Exists(cwd + "BlastDesignAssistant.exe"))
            {
                args = new string[] { "BlastDesignAssistant", "{E7027990-D768-405A-B10D-C5A5552C14EE}", "Prodution" };
            }
            else if (File.Exists(cwd + "BlastDesignAssistantBeta.exe"))
            {
                args = new string[] { "BlastDesignAssistant", "{E7027990-D768-405A-B10D-C5A5552C14EE}", "Beta" };
            }
            else if (File.Exists(cwd + "ShotplusT2Beta.exe"))
            {
                args = new string[] { "ShotplusTBeta", "{D46BC990-97FA-4D95-AACC-EAEFFEEB3CAB}", "Beta" };
            }
            else if (File.Exists(cwd + "TrixiePlusBeta.exe"))
            {
                // The application name holds a backslash, so GetCompanyAppFolders uses its first
                // part as the company folder instead of SAVE_PATH_ROOT.
                args = new string[] { "Galmevo Pty Ltd\\TrixiePlus", "{CF4B7EA2-8240-48D0-8256-22BAE15E9FF5}", "Beta" };
            }
            else if (File.Exists(cwd + "TrixiePlus.exe"))
            {
                args = new string[] { "Galmevo Pty Ltd\\TrixiePlus", "{CF4B7EA2-8240-48D0-8256-22BAE15E9FF5}", "Prodution" };
            }
            else if (File.Exists(cwd + "Density.exe"))
            {
                args = new string[] { "Density", "{36FFC65C-AF00-4525-86CF-4C2BB714A6CE}", "Prodution" };
            }
            else if (File.Exists(cwd + "BlastersDesktop.exe"))
            {
                args = new string[] { "BlastersDesktop", "{A6C4AEBB-76E1-402F-9173-632F4BFB8FAC}", "Prodution" };
            }
            else if (File.Exists(cwd + "BlastersDesktopBeta.exe"))
            {
                args = new string[] { "BlastersDesktopBeta", "{A6C4AEBB-76E1-402F-9173-632F4BFB8FAC}", "Beta" };
            }
        }

        private void MaintenanceForm_Load(object sender, EventArgs e)
        {
            // Each tooltip shows the path its button acts on, built the same way as in that
            // button's handler, so users can see the resolved location on this machine.
            toolTip1.SetToolTip(btnMachineSettings, GetSpecialFolder(CSIDL_COMMON_APPDATA) + GetCompanyAppFolders(_Args[0]) + "\\config.xml");
            toolTip1.SetToolTip(btnUserSettings, GetSpecialFolder(CSIDL_LOCAL_APPDATA) + GetCompanyAppFolders(_Args[0]) + "\\config.xml");
            toolTip1.SetToolTip(btnFindMachineSettings, GetSpecialFolder(CSIDL_COMMON_APPDATA) + GetCompanyAppFolders(_Args[0]) + "\\config.xml");
            toolTip1.SetToolTip(btnFindUserSettings, GetSpecialFolder(CSIDL_LOCAL_APPDATA) + GetCompanyAppFolders(_Args[0]) + "\\config.xml");
            toolTip1.SetToolTip(btnClearMachineData, GetSpecialFolder(CSIDL_COMMON_APPDATA) + GetCompanyAppFolders(_Args[0]) + "\\config.xml");
            toolTip1.SetToolTip(btnClearUserData, GetSpecialFolder(CSIDL_LOCAL_APPDATA) + GetCompanyAppFolders(_Args[0]) + "\\config.xml");
            toolTip1.SetToolTip(btnClearCache, GetSpecialFolder(CSIDL_COMMON_APPDATA) + "\\" + SAVE_PATH_ROOT + "\\Resources\\Cache");
            toolTip1.SetToolTip(btnShowUpdate, GetSpecialFolder(CSIDL_COMMON_APPDATA) + "\\" + UPDATER_LOG_FILE);
            toolTip1.SetToolTip(btnShowLogs, GetSpecialFolder(CSIDL_COMMON_APPDATA) + GetCompanyAppFolders(_Args[0]));
        }

        private void btnRepair_Click(object sender, EventArgs e)
        {
            string guid = "";
            // Missing arguments become empty strings, so Repair always receives non-null values.
            if (_Args.Length > 1) guid = _Args[1];

            string promot = "";
            if (_Args.Length > 2) promot = _Args[2];

            Repair(guid, promot);
            // Shown once Repair returns, whether or not an exception was caught inside it.
            MessageBox.Show("Folder permissions set, resource cache cleared, virtual store cleared.", "Maintenance", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnShowLogs_Click(object sender, EventArgs e)
        {
            ShowLog(_Args[0]);
        }

        private void btnShowUpdate_Click(object sender, EventArgs e)
        {
            ShowUpdateLog();
        }

        private void btnClearCache_Click(object sender, EventArgs e)
        {
            // Deletion happens only after the user confirms with OK.
            if (MessageBox.Show("Are you sure?", "Clear resource cache", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                ClearResourceCache();
                MessageBox.Show("Resource cache cleared", "Maintenance", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Builds the subpath with a leading backslash. "Tool" gives
        /// "\&lt;SAVE_PATH_ROOT&gt;\Tool". "Acme\Tool" splits at the first backslash into
        /// "\Acme\Tool". "A\B\C" gives company "A" and app "B\C", so the result is "\A\B\C".
        /// </summary>
        private static string GetCompanyAppFolders(string name)
        {
            string company = SAVE_PATH_ROOT;
            string app = name;

            if (name.Contains("\\"))
            {
                int index = name.IndexOf('\\');
                company = name.Substring(0, index);
                app = name.Substring(index + 1);
            }

            return "\\" + company + "\\" + app;
        }
        /// <summary>
        /// Deletes only the per-user config.xml. The message shows the full path whether the file
        /// was deleted or not found.
        /// </summary>
        private void btnClearUserData_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure?", "Clear user configuration", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                return;

            string path = GetSpecialFolder(CSIDL_LOCAL_APPDATA) + GetCompanyAppFolders(_Args[0]) + "\\config.xml";
            if (File.Exists(path))
            {
                File.Delete(path);
                MessageBox.Show(path, "Maintenance - Deleted config file", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
                MessageBox.Show(path, "Maintenance - File not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Same flow as the user version, but targets the machine-wide config.xml under common app
        /// data.
        /// </summary>
        private void btnClearMachineData_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure?", "Clear machine configuration", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                return;

            string path = GetSpecialFolder(CSIDL_COMMON_APPDATA) + GetCompanyAppFolders(_Args[0]) + "\\config.xml";
            if (File.Exists(path))
            {
                File.Delete(path);
                MessageBox.Show(path, "Maintenance - Deleted config file", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
                MessageBox.Show(path, "Maintenance - File not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void btnFindMachineSettings_Click(object sender, EventArgs e)
        {
            string folder = GetSpecialFolder(CSIDL_COMMON_APPDATA) + GetCompanyAppFolders(_Args[0]);
            // Opens the folder viewer on the application folder; the folder's existence is not
            // checked first.
            StartViewer(new Process { StartInfo = { FileName = FOLDER_VIEWER, Arguments = "\"" + folder.Replace('\\', Path.DirectorySeparatorChar) + "\"" } });
        }

        private void btnFindUserSettings_Click(object sender, EventArgs e)
        {
            string folder = GetSpecialFolder(CSIDL_LOCAL_APPDATA) + GetCompanyAppFolders(_Args[0]);
            StartViewer(new Process { StartInfo = { FileName = FOLDER_VIEWER, Arguments = "\"" + folder.Replace('\\', Path.DirectorySeparatorChar) + "\"" } });
        }

        /// <summary>
        /// Copies the whole per-user config.xml to the clipboard before opening it, so the text can
        /// be pasted even if no viewer starts.
        /// </summary>
        private void btnUserSettings_Click(object sender, EventArgs e)
        {
            string file = GetSpecialFolder(CSIDL_LOCAL_APPDATA) + GetCompanyAppFolders(_Args[0]) + "\\config.xml";
            if (File.Exists(file))
            {
                string text = File.ReadAllText(file);
                Clipboard.SetText(text);
                MessageBox.Show(file, "Contents copied to clipboard", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Process fileL = new Process();
                fileL.EnableRaisingEvents = false;
                fileL.StartInfo.FileName = TEXT_VIEWER;
                fileL.StartInfo.Arguments = "\"" + file.Replace('\\', Path.DirectorySeparatorChar) + "\"";
                StartViewer(fileL);
            }
            else
                MessageBox.Show(file, "Maintenance - File not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Same flow as the user settings handler, but reads the machine-wide config.xml under
        /// common app data.
        /// </summary>
        private void btnMachineSettings_Click(object sender, EventArgs e)
        {
            string file = GetSpecialFolder(CSIDL_COMMON_APPDATA) + GetCompanyAppFolders(_Args[0]) + "\\config.xml";
            if (File.Exists(file))
            {
                string text = File.ReadAllText(file);
                Clipboard.SetText(text);
                MessageBox.Show(file, "Contents copied to clipboard", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Process fileL = new Process();
                fileL.EnableRaisingEvents = false;
                fileL.StartInfo.FileName = TEXT_VIEWER;
                fileL.StartInfo.Arguments = "\"" + file.Replace('\\', Path.DirectorySeparatorChar) + "\"";
                StartViewer(fileL);
            }
            else
                MessageBox.Show(file, "Maintenance - File not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
