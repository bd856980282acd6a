/*
 * Sets up a shared Galmevo folder under the machine-wide application data directory, opens it to
 * all authenticated users, adds a Protection subfolder and grants the same access on an Internet
 * config file if that file is present. Each helper builds its absolute path the same way, and each
 * catches and prints its own errors, so a failed step never stops the ones after it.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Galmevo.ProjectTools.CreateCommonApplicationDataDirectory
{
    internal class Program
    {
        /// <summary>
        /// Relative to the common application data folder; the backslash separators assume Windows
        /// paths.
        /// </summary>
        private const string GalmevoPath = "Galmevo";
        private const string ProtectionPath = GalmevoPath + @"\Protection";
        private const string InternetConfigFilePath = GalmevoPath + @"\Internet\config.xml";

        private static void Main(string[] args)
        {
            // Create Galmevo folder
            CreateCommonApplicationDataDirectory(GalmevoPath);

            // Grant rights to the folder to all authenticated users.
            GrandFullControlPermissions(GalmevoPath);

            // Protection sits under the folder given inheritable rules in the step above.
            CreateCommonApplicationDataDirectory(ProtectionPath);

            // Galmevo\Internet\config.xml should be writable for all authenticated users
            GrantFullControlPermissionsToFile(InternetConfigFilePath);
        }

        private static void CreateCommonApplicationDataDirectory(string relativePath)
        {
            // For example, with C:\ProgramData as the common folder, "Galmevo\Protection" becomes
            // C:\ProgramData\Galmevo\Protection.
            string commonApplicationDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), relativePath);

            try
            {
                // The check only picks the message, as CreateDirectory also succeeds on an
                // existing folder and creates any missing parents.
                if (!Directory.Exists(commonApplicationDataPath))
                {
                    Directory.CreateDirectory(commonApplicationDataPath);
                    Console.WriteLine("Directory '{0}' created.", commonApplicationDataPath);
                }
                else
                {
                    Console.WriteLine("Directory '{0}' already existed.", commonApplicationDataPath);
                }
            }
            catch (Exception ex)
            {
                // Swallowed after printing, so Main continues with the next step.
                Console.WriteLine("Directory '{0}' creation failed: '{1}'.", commonApplicationDataPath, ex.Message);
            }
        }

        private static void GrandFullControlPermissions(string relativePath)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), relativePath);

            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(path);
                DirectorySecurity dSecurity = directoryInfo.GetAccessControl();

                // The authenticated-users SID is not domain-relative, so no domain SID is passed.
                SecurityIdentifier authenticatedUserSid = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);

                // Two allow rules, one inherited by subfolders and one by files; with
                // PropagationFlags.None each also covers this folder itself.
                dSecurity.AddAccessRule(new FileSystemAccessRule(
                        authenticatedUserSid,
                        FileSystemRights.FullControl,
                        InheritanceFlags.ContainerInherit,
                        PropagationFlags.None,
                        AccessControlType.Allow));

                dSecurity.AddAccessRule(new FileSystemAccessRule(
                        authenticatedUserSid,
                        FileSystemRights.FullControl,
                        InheritanceFlags.ObjectInherit,
                        PropagationFlags.None,
                        AccessControlType.Allow));

                // Rules added above only change the in-memory copy; nothing reaches the folder
                // until this call.
                directoryInfo.SetAccessControl(dSecurity);
                Console.WriteLine("Full control on '{0}' granted.", path);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Full control on '{0}' failed: '{1}'.", path, ex.Message);
            }
        }

        private static void GrantFullControlPermissionsToFile(string relativePath)
        {
            string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), relativePath);

            try
            {
                FileInfo fileInfo = new FileInfo(filePath);

                // A missing file is reported and skipped, never created, so this step changes
                // nothing until config.xml exists.
                if (!fileInfo.Exists)
                {
                    Console.WriteLine("File doesn't exist to grant permissions on: " + filePath);
                    return;
                }

                FileSecurity fSecurity = fileInfo.GetAccessControl();

                SecurityIdentifier authenticatedUserSid = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);
                // InheritanceFlags.None because a file has no children to pass rules to.
                fSecurity.AddAccessRule(new FileSystemAccessRule(
                        authenticatedUserSid,
                        FileSystemRights.FullControl,
                        InheritanceFlags.None,
                        PropagationFlags.None,
                        AccessControlType.Allow));

                fileInfo.SetAccessControl(fSecurity);
                Console.WriteLine("Full control on '{0}' granted.", filePath);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Full control on '{0}' failed: '{1}'.", filePath, ex.Message);
            }
        }
    }
}
