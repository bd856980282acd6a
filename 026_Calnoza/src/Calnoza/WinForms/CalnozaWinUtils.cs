/*
 * Builds per-machine, per-user and document folder paths from shell special folders, the company
 * name and the product's major.minor version. It creates those folders and, for machine-wide ones,
 * rewrites their access rules so the account named by GetSIDName gets full control of the folder
 * and everything beneath it. Each securing method composes a path, creates it if missing and tests
 * it with CheckForFullControl. Only when that test fails does it copy the explicit rules into a
 * new DirectorySecurity, add two grant rules and write the result back. For a non-administrator,
 * access or I/O failures are logged and shown in a message box and the method returns false; for
 * an administrator the exception is rethrown. The remaining helpers test whether a folder is
 * writable and keep forms and floating dock panels on a screen.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Calnoza.Utils;
using System.Drawing;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;
using System.IO;
using Calnoza.WinForms.Properties;
using DevExpress.XtraBars.Docking;
using System.Runtime.InteropServices;

namespace Calnoza.WinForms {

  public static class CalnozaWinUtils {
    /// <summary>
    /// Character capacity of the buffer handed to SHGetSpecialFolderPath, which writes the path
    /// into the caller's buffer and expects room for at least this many characters.
    /// </summary>
    public const int MAX_PATH = 260;

    /// <summary>
    /// Shell interop used by GetSpecialFolder; SetLastError makes the Win32 error code readable
    /// through Marshal.GetLastWin32Error after a failed call.
    /// </summary>
    [DllImport("shell32.dll", EntryPoint = "SHGetSpecialFolderPath", SetLastError = true)]
    internal static extern bool SHGetSpecialFolderPath(
      IntPtr hwndOwner,
      StringBuilder lpszPath,
      int nFolder,
      bool fCreate);

    /// <summary>
    /// Checks the current process token for the built-in Administrators role. Every failure handler
    /// below uses the answer to choose between reporting and returning false, or rethrowing.
    /// </summary>
    public static bool IsAnAdministrator() {
      WindowsIdentity secId = WindowsIdentity.GetCurrent();
      WindowsPrincipal secPrinciple = new WindowsPrincipal(secId);
      return secPrinciple.IsInRole(WindowsBuiltInRole.Administrator);
    }

    public static string AppFolder() {
      return Application.StartupPath;
    }

    public static string AppDataFolder(string appName, bool inclVersion) {
      if(inclVersion) {
        return GetSpecialFolder(WindowsConstants.CSIDL.CSIDL_WINDOWS_DATA) + "\\" + Application.CompanyName + "\\" + appName + "\\" + GetMajorMinorVersion();
      } else {
        return GetSpecialFolder(WindowsConstants.CSIDL.CSIDL_WINDOWS_DATA) + "\\" + Application.CompanyName + "\\" + appName;
      }
    }

    /// <summary>
    /// Company-level folder, which MakeMachineAppDataFolder secures before the per-application
    /// folder beneath it.
    /// </summary>
    public static string AppParentDataFolder() {
      return GetSpecialFolder(WindowsConstants.CSIDL.CSIDL_WINDOWS_DATA) + "\\" + Application.CompanyName;
    }

    /// <summary>
    /// Same layout as AppDataFolder but rooted at the per-user special folder; no method here
    /// changes access rules under it.
    /// </summary>
    public static string UserAppDataFolder(string appName, bool inclVersion) {
      if(inclVersion) {
        return GetSpecialFolder(WindowsConstants.CSIDL.CSIDL_USER_APP_DATA) + "\\" + Application.CompanyName + "\\" + appName + "\\" + GetMajorMinorVersion();
      } else {
        return GetSpecialFolder(WindowsConstants.CSIDL.CSIDL_USER_APP_DATA) + "\\" + Application.CompanyName + "\\" + appName;
      }
    }

    public static string UserDocumentFolder(string appName) {
      return GetSpecialFolder(WindowsConstants.CSIDL.CSIDL_USER_DOC_DATA) + "\\" + appName;
    }

    /// <summary>
    /// formatStr is a composite format string with appName as argument {0}; for example, "{0}
    /// Files" with appName "Calnoza" yields the subfolder "Calnoza Files".
    /// </summary>
    public static string UserDocumentFolder(string appName, string formatStr) {
      return GetSpecialFolder(WindowsConstants.CSIDL.CSIDL_USER_DOC_DATA) + "\\" + String.Format(formatStr, appName);
    }

    /// <summary>
    /// Proves write access by creating, writing, flushing and deleting a file named by a fresh
    /// GUID, so it cannot collide with an existing file. Only SecurityException and
    /// UnauthorizedAccessException become false; other I/O errors, such as a missing folder,
    /// propagate to the caller.
    /// </summary>
    public static bool TestFileWrite(string folder) {
      TextWriter tw = null;
      string testFileName = folder + "\\" + Guid.NewGuid().ToString();
      try {
        tw = new StreamWriter(testFileName, false, Encoding.Default);
        tw.WriteLine("Hello");
        tw.Flush();
        tw.Close();
        File.Delete(testFileName);
      } catch(System.Security.SecurityException) {
        return false;
      } catch(System.UnauthorizedAccessException) {
        return false;
      } finally {
        if(tw != null) {
          tw.Dispose();
        }
      }
      return true;
    }

    /// <summary>
    /// Returns true only when a single Allow rule, explicit or inherited, names the account exactly
    /// and carries exactly FullControl; a rule granting a subset yields false. Rules are read as
    /// NTAccount so they compare against the account-name string that GetSIDName produces.
    /// </summary>
    public static bool CheckForFullControl(string folder, string nameSID) {
      DirectorySecurity rightsSecurity = Directory.GetAccessControl(folder);
      AuthorizationRuleCollection rules = rightsSecurity.GetAccessRules(true,
                       true, typeof(NTAccount));
      foreach(FileSystemAccessRule rule in rules) {
        if((rule.IdentityReference.Value == nameSID) &&
                  (rule.AccessControlType == AccessControlType.Allow) &&
            (rule.FileSystemRights == FileSystemRights.FullControl)){
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Secures three levels in order: the company folder, the unversioned application folder, then
    /// the versioned folder under it when inclVersion is true. Each level is created if missing and
    /// gets new rules only when CheckForFullControl fails. Because that check counts inherited
    /// rules, a level created after its parent got the inheritable rule can pass and is left as it
    /// is.
    /// </summary>
    public static bool MakeMachineAppDataFolder(string application, bool inclVersion) {

      string globalFolder = AppParentDataFolder();
      string machineFolder = AppDataFolder(application, false);
      // Holds the account name, not a raw SID string, of the authenticated-users group; this is
      // the identity granted full control at every level.
      string usersWithoutDomainSID = GetSIDName(WellKnownSidType.AuthenticatedUserSid);

      try {
        if(!Directory.Exists(globalFolder)) {
          //folder not found so create folder
          Directory.CreateDirectory(globalFolder);
        }

        if(!CheckForFullControl(globalFolder, usersWithoutDomainSID)) {
          // Only explicit rules are read (includeInherited false), as SecurityIdentifier, and
          // copied into a fresh DirectorySecurity, so the existing explicit grants are written
          // back together with the two new ones.
          DirectorySecurity appParentFolderSecurity = Directory.GetAccessControl(globalFolder);
          AuthorizationRuleCollection appParentAccessRules = appParentFolderSecurity.GetAccessRules(true, false, typeof(SecurityIdentifier));
          DirectorySecurity secForAppParentFolder = new DirectorySecurity();
          foreach(FileSystemAccessRule rule in appParentAccessRules) {
            secForAppParentFolder.AddAccessRule(rule);
          }
          //Special Folders - Common Applications ProgramData\CompanyName

          FileSystemAccessRule globSecRule1 =
            new FileSystemAccessRule(usersWithoutDomainSID, FileSystemRights.FullControl,
            InheritanceFlags.None, PropagationFlags.NoPropagateInherit, AccessControlType.Allow);
          // The first rule grants full control on the folder itself only. The second is
          // inherit-only with container and object inheritance: it grants nothing on this folder
          // but is passed down to every subfolder and file created beneath it.
          secForAppParentFolder.AddAccessRule(globSecRule1);
          FileSystemAccessRule globSecRule2 =
             new FileSystemAccessRule(usersWithoutDomainSID, FileSystemRights.FullControl,
      InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
          secForAppParentFolder.AddAccessRule(globSecRule2);
          // Fails with UnauthorizedAccessException when the caller may not change the folder's
          // permissions; that exception is handled in the catch block below.
          Directory.SetAccessControl(globalFolder, secForAppParentFolder);
        }

        if(!Directory.Exists(machineFolder)) {
          //folder not found so create folder
          Directory.CreateDirectory(machineFolder);
        }

        if(!CheckForFullControl(machineFolder, usersWithoutDomainSID)) {
          DirectorySecurity appFolderSecurity = Directory.GetAccessControl(machineFolder);
          AuthorizationRuleCollection appAccessRules = appFolderSecurity.GetAccessRules(true, false, typeof(SecurityIdentifier));
          DirectorySecurity secForAppFolder = new DirectorySecurity();
          foreach(FileSystemAccessRule rule in appAccessRules) {
            secForAppFolder.AddAccessRule(rule);
          }
          //Special Folders - Common Applications ProgramData\CompanyName
          FileSystemAccessRule machSecRule0 =
            new FileSystemAccessRule(usersWithoutDomainSID, FileSystemRights.FullControl,
            InheritanceFlags.None, PropagationFlags.NoPropagateInherit, AccessControlType.Allow);
          secForAppFolder.AddAccessRule(machSecRule0);
          FileSystemAccessRule machSecRule1 =
            new FileSystemAccessRule(usersWithoutDomainSID, FileSystemRights.FullControl,
            InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
          secForAppFolder.AddAccessRule(machSecRule1);
          Directory.SetAccessControl(machineFolder, secForAppFolder);
        }

        if(inclVersion) {
          // machineFolder is reassigned here, so a failure from this point on is logged with the
          // versioned path.
          machineFolder = AppDataFolder(application, inclVersion);

          if(!Directory.Exists(machineFolder)) {
            //folder not found so create folder
            Directory.CreateDirectory(machineFolder);
          }

          if(!CheckForFullControl(machineFolder, usersWithoutDomainSID)) {
            DirectorySecurity appFolderSecurity = Directory.GetAccessControl(machineFolder);
            AuthorizationRuleCollection appAccessRules = appFolderSecurity.GetAccessRules(true, false, typeof(SecurityIdentifier));
            DirectorySecurity secForAppFolder = new DirectorySecurity();
            foreach(FileSystemAccessRule rule in appAccessRules) {
              secForAppFolder.AddAccessRule(rule);
            }
            //Special Folders - Common Applications ProgramData\CompanyName
            FileSystemAccessRule machSecRule0 =
              new FileSystemAccessRule(usersWithoutDomainSID, FileSystemRights.FullControl,
              InheritanceFlags.None, PropagationFlags.NoPropagateInherit, AccessControlType.Allow);
            secForAppFolder.AddAccessRule(machSecRule0);
            FileSystemAccessRule machSecRule1 =
              new FileSystemAccessRule(usersWithoutDomainSID, FileSystemRights.FullControl,
              InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
            secForAppFolder.AddAccessRule(machSecRule1);
            Directory.SetAccessControl(machineFolder, secForAppFolder);
          }
        }
      } catch(UnauthorizedAccessException ex) {
        if(!IsAnAdministrator()) {
          AppUtils.LogError("Call to MakeMachineAppDataFolder failed for folder \"" + machineFolder + "\". User does not have admin rights.");
          AppUtils.LogError(
              String.Format("Exception: \n{0}", ex));
          AppUtils.LogError("Stack Trace: \n" + Environment.StackTrace);
          MessageBoxEnh.Show(StrResources.stReRunAsAdmin);
          return false;
        } else {
          throw;
        }
      } catch(IOException ex) {
        if(!IsAnAdministrator()) {
          AppUtils.LogError("Call to MakeMachineAppDataFolder failed for folder \"" + machineFolder + "\". User does not have admin rights.");
          AppUtils.LogError(
              String.Format("Exception: \n{0}", ex));
          AppUtils.LogError("Stack Trace: \n" + Environment.StackTrace);
          MessageBoxEnh.Show(StrResources.stReRunAsAdmin);
          return false;
        } else {
          throw;
        }
      }

      return true;
    }

    /// <summary>
    /// Creates and secures each named subfolder directly under the application folder, versioned or
    /// not, with the same two-rule grant as MakeMachineAppDataFolder. The application folder itself
    /// gets no rules here and need not exist first, since CreateDirectory creates missing parents.
    /// Only UnauthorizedAccessException is caught; an IOException propagates.
    /// </summary>
    public static bool MakeMachineAppDataSubFolder(string appName, bool inclVersion, string[] subFolders) {
      string appFolder = AppDataFolder(appName, inclVersion);
      string usersWithoutDomainSID = GetSIDName(WellKnownSidType.AuthenticatedUserSid);
      try {
        // Subfolders are handled in array order, and the first access failure stops the loop,
        // leaving later entries unprocessed; an empty array returns true with nothing done.
        foreach(string subFolder in subFolders) {

          string machineFolder = appFolder + "\\" + subFolder;
          if(!Directory.Exists(machineFolder)) {
            //folder not found so create folder
            Directory.CreateDirectory(machineFolder);
          }
          if(!CheckForFullControl(machineFolder, usersWithoutDomainSID)) {
            DirectorySecurity appFolderSecurity = Directory.GetAccessControl(machineFolder);
            AuthorizationRuleCollection appAccessRules = appFolderSecurity.GetAccessRules(true, false, typeof(SecurityIdentifier));
            DirectorySecurity secForAppFolder = new DirectorySecurity();
            foreach(FileSystemAccessRule rule in appAccessRules) {
              secForAppFolder.AddAccessRule(rule);
            }
            //Special Folders - Common Applications ProgramData\Company Name
            FileSystemAccessRule machSecRule0 =
              new FileSystemAccessRule(usersWithoutDomainSID, FileSystemRights.FullControl,
              InheritanceFlags.None, PropagationFlags.NoPropagateInherit, AccessControlType.Allow);
            secForAppFolder.AddAccessRule(machSecRule0);
            FileSystemAccessRule machSecRule1 =
              new FileSystemAccessRule(usersWithoutDomainSID, FileSystemRights.FullControl,
              InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
            secForAppFolder.AddAccessRule(machSecRule1);
            Directory.SetAccessControl(machineFolder, secForAppFolder);
          }
        }
      } catch(UnauthorizedAccessException ex) {
        if(!IsAnAdministrator()) {
          // The log names the application folder rather than the subfolder whose step threw.
          AppUtils.LogError("Call to MakeMachineAppDataSubFolder failed for folder \"" + appFolder + "\". User does not have admin rights.");
          AppUtils.LogError(
              String.Format("Exception: \n{0}", ex));
          AppUtils.LogError("Stack Trace: \n" + Environment.StackTrace);
          MessageBoxEnh.Show(StrResources.stReRunAsAdmin);
          return false;
        } else {
          throw;
        }
      }
      return true;
    }

    /// <summary>
    /// Single-subfolder wrapper that returns the full path of the secured subfolder, or an empty
    /// string when the array overload reports false; exceptions from that overload still propagate.
    /// </summary>
    public static string MakeMachineAppDataSubFolder(string appName, bool inclVersion, string subfolder) {
      string[] subFolders = { subfolder };
      if(MakeMachineAppDataSubFolder(appName, inclVersion, subFolders)) {
        return (AppDataFolder(appName, inclVersion) + "\\" + subfolder);
      } else {
        return "";
      }
    }

    /// <summary>
    /// Per-user folder: it is only created, never given access rules, and its path is returned
    /// whether it was new or already present.
    /// </summary>
    public static string MakeUserAppDataFolder(string appName, bool inclVersion) {
      string machineFolder = UserAppDataFolder(appName, inclVersion);
      if(!Directory.Exists(machineFolder)) {
        //folder not found so create folder
        Directory.CreateDirectory(machineFolder);
      }
      return machineFolder;
    }

    /// <summary>
    /// Creates the per-user application folder, then each subfolder beneath it in array order;
    /// folders that already exist are left untouched.
    /// </summary>
    public static void MakeUserAppDataFolder(string appName, bool inclVersion, string[] subFolders) {
      string appFolder = UserAppDataFolder(appName, inclVersion);

      if(!Directory.Exists(appFolder)) {
        //folder not found so create folder
        Directory.CreateDirectory(appFolder);
      }
      foreach(string subFolder in subFolders) {

        string machineFolder = appFolder + "\\" + subFolder;
        if(!Directory.Exists(machineFolder)) {
          //folder not found so create folder
          Directory.CreateDirectory(machineFolder);
        }
      }
    }

    /// <summary>
    /// Creates the document folder named by formatStr; nothing is returned, so callers rebuild the
    /// path with UserDocumentFolder.
    /// </summary>
    public static void MakeUserDocFolder(string appName, string formatStr) {
      string machineFolder = UserDocumentFolder(appName, formatStr);
      if(!Directory.Exists(machineFolder)) {
        //folder not found so create folder
        Directory.CreateDirectory(machineFolder);
      }
    }

    public static void MakeUserDocFolder(string appName, string formatStr, string[] subFolders) {

      string appFolder = UserDocumentFolder(appName, formatStr);

      if(!Directory.Exists(appFolder)) {
        //folder not found so create folder
        Directory.CreateDirectory(appFolder);
      }
      foreach(string subFolder in subFolders) {

        string machineFolder = appFolder + "\\" + subFolder;
        if(!Directory.Exists(machineFolder)) {
          //folder not found so create folder
          Directory.CreateDirectory(machineFolder);
        }
      }
    }

    /// <summary>
    /// Unlike the securing methods above, this always rewrites the rules without a
    /// CheckForFullControl test. It grants read, write, execute and delete rights instead of full
    /// control, to whichever well-known account requestedSID names, in the same two-rule shape: one
    /// rule for the folder itself, one inherit-only rule for its contents.
    /// </summary>
    public static bool MakeFolderWritable(string folderName, WellKnownSidType requestedSID) {
      string usersWithoutDomainSID = GetSIDName(requestedSID);
      try {
        DirectorySecurity appFolderSecurity = Directory.GetAccessControl(folderName);
        AuthorizationRuleCollection rules = appFolderSecurity.GetAccessRules(true, false, typeof(SecurityIdentifier));
        DirectorySecurity sec = new DirectorySecurity();
        foreach(FileSystemAccessRule rule in rules) {
          sec.AddAccessRule(rule);
        }
        FileSystemAccessRule secRule0 =
          new FileSystemAccessRule(usersWithoutDomainSID, FileSystemRights.Read | FileSystemRights.Write | FileSystemRights.ExecuteFile | FileSystemRights.DeleteSubdirectoriesAndFiles | FileSystemRights.Delete,
          InheritanceFlags.None, PropagationFlags.NoPropagateInherit, AccessControlType.Allow);
        sec.AddAccessRule(secRule0);
        // for containers/folders
        FileSystemAccessRule secRule1 =
          new FileSystemAccessRule(usersWithoutDomainSID, FileSystemRights.Read | FileSystemRights.Write | FileSystemRights.ExecuteFile | FileSystemRights.DeleteSubdirectoriesAndFiles | FileSystemRights.Delete,
            InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
        sec.AddAccessRule(secRule1);

        Directory.SetAccessControl(folderName, sec);
      } catch(UnauthorizedAccessException ex) {
        if(!IsAnAdministrator()) {
          AppUtils.LogError("Call to MakeFolderWritable failed for folder \"" + folderName + "\". User does not have admin rights.");
          AppUtils.LogError(
              String.Format("Exception: \n{0}", ex));
          AppUtils.LogError("Stack Trace: \n" + Environment.StackTrace);
          MessageBoxEnh.Show(StrResources.stReRunAsAdmin);
          return false;
        } else {
          throw;
        }
      } catch(IOException ex) {
        if(!IsAnAdministrator()) {
          AppUtils.LogError("Call to MakeFolderWritable failed for folder \"" + folderName + "\". User does not have admin rights.");
          AppUtils.LogError(
              String.Format("Exception: \n{0}", ex));
          AppUtils.LogError("Stack Trace: \n" + Environment.StackTrace);
          MessageBoxEnh.Show(StrResources.stReRunAsAdmin);
          return false;
        } else {
          throw;
        }
      }

      return true;
    }

    /// <summary>
    /// Maps a well-known SID type to its account name in domain\name form. The null domain argument
    /// suits only SID types that need no domain, and Translate throws when the SID has no account
    /// mapping.
    /// </summary>
    public static string GetSIDName(WellKnownSidType requestedSID) {
      SecurityIdentifier sid = new SecurityIdentifier(requestedSID, null);
      NTAccount ac = sid.Translate(typeof(NTAccount)) as NTAccount;
      return ac.ToString();
    }

    /// <summary>
    /// Asks the shell for the folder's path with fCreate true, so the folder is created if absent;
    /// the result is whatever the shell wrote into the MAX_PATH buffer.
    /// </summary>
    public static string GetSpecialFolder(WindowsConstants.CSIDL csidl) {
      var sb = new StringBuilder(MAX_PATH);
      SHGetSpecialFolderPath(IntPtr.Zero, sb, (int)csidl, true);
      return sb.ToString();
    }

    public static string GetMajorMinorVersion() {
      string[] versions = Application.ProductVersion.Split('.');
      return versions[0] + "." + versions[1];
    }

    /// <summary>
    /// Returns a rectangle and does not move the form. A maximized form's location and size come
    /// back unchanged; otherwise the size is capped to a screen and the rectangle is shifted back
    /// inside it. Example with that screen at 0,0 sized 1920x1080 and a form at 1500,100 sized
    /// 600x400: Right 2100 exceeds 1920, so the offset is -180 and the result starts at 1320,100.
    /// </summary>
    public static Rectangle FormBoundsOnScreen(Form aform) {
      Rectangle bounds = new Rectangle(aform.Location, aform.Size);
      if(aform.WindowState == FormWindowState.Maximized) {
        return bounds;
      }
      // Only the first entry of Screen.AllScreens is used, whichever monitor the form is on.
      Rectangle screenBounds = Screen.AllScreens[0].Bounds;
      Rectangle formBounds = aform.Bounds;
      if(formBounds.Width > screenBounds.Width) {
        bounds.Size = new Size(screenBounds.Width, bounds.Height);
      }
      if(formBounds.Height > screenBounds.Height) {
        bounds.Size = new Size(bounds.Width, screenBounds.Height);
      }
      // Offsets are measured from the form's original edges, not from the rectangle after the size
      // caps above.
      if(formBounds.Left < screenBounds.Left) {
        bounds.Offset(screenBounds.Left - formBounds.Left, 0);
      }
      if(formBounds.Top < screenBounds.Top) {
        bounds.Offset(0, screenBounds.Top - formBounds.Top);
      }
      if(formBounds.Right > screenBounds.Right) {
        bounds.Offset(screenBounds.Right - formBounds.Right, 0);
      }
      if(formBounds.Bottom > screenBounds.Bottom) {
        bounds.Offset(0, screenBounds.Bottom - formBounds.Bottom);
      }
      return bounds;
    }

    public static bool MakeMachineAppFolder(string folder) {

      string machineFolder = AppFolder() + "\\" + folder;
      string usersWithoutDomainSID = GetSIDName(WellKnownSidType.AuthenticatedUserSid);

      try {
        if(!Directory.Exists(machineFolder)) {
          //folder not found so create folder
          Directory.CreateDirectory(machineFolder);
        }

        if(!CheckForFullControl(machineFolder, usersWithoutDomainSID)) {
          DirectorySecurity appFolderSecurity = Directory.GetAccessControl(machineFolder);

          AuthorizationRuleCollection appAccessRules = appFolderSecurity.GetAccessRules(true, false, typeof(SecurityIdentifier));
          DirectorySecurity secForAppFolder = new DirectorySecurity();
          foreach(FileSystemAccessRule rule in appAccessRules) {
            secForAppFolder.AddAccessRule(rule);
          }
          FileSystemAccessRule machSecRule0 =
            new FileSystemAccessRule(usersWithoutDomainSID, FileSystemRights.FullControl,
            InheritanceFlags.None, PropagationFlags.NoPropagateInherit, AccessControlType.Allow);
          secForAppFolder.AddAccessRule(machSecRule0);
          FileSystemAccessRule machSecRule1 =
            new FileSystemAccessRule(usersWithoutDomainSID, FileSystemRights.FullControl,
            InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
          secForAppFolder.AddAccessRule(machSecRule1);
          Directory.SetAccessControl(machineFolder, secForAppFolder);
        }
      } catch(UnauthorizedAccessException ex) {
        if(!IsAnAdministrator()) {
          AppUtils.LogError("Call to MakeMachineAppFolder failed for folder \"" + machineFolder + "\". User does not have admin rights.");
          AppUtils.LogError(
              String.Format("Exception: \n{0}", ex));
          AppUtils.LogError("Stack Trace: \n" + Environment.StackTrace);
          MessageBoxEnh.Show(StrResources.stReRunAsAdmin);
          return false;
        } else {
          throw;
        }
      } catch(IOException ex) {
        if(!IsAnAdministrator()) {
          AppUtils.LogError("Call to MakeMachineAppFolder failed for folder \"" + machineFolder + "\". User does not have admin rights.");
          AppUtils.LogError(
              String.Format("Exception: \n{0}", ex));
          AppUtils.LogError("Stack Trace: \n" + Environment.StackTrace);
          MessageBoxEnh.Show(StrResources.stReRunAsAdmin);
          return false;
        } else {
          throw;
        }
      }

      return true;
    }
    /// <summary>
    /// Tests the point against every screen with strict comparisons, so a point exactly on a screen
    /// edge, such as 0,0 on a screen starting at the origin, counts as not visible.
    /// </summary>
    public static bool isPointVisibleOnAScreen(Point p) {
      foreach(Screen s in Screen.AllScreens) {
        if(p.X < s.Bounds.Right) {
          if(p.X > s.Bounds.Left) {
            if(p.Y > s.Bounds.Top) {
              if(p.Y < s.Bounds.Bottom) {
                return true;
              }
            }
          }
        }
      }
      return false;
    }

    public static bool isFormFullyVisible(Control f) {
      return isFormFullyVisible(f.Location, f.Size);
    }

    /// <summary>
    /// Fully visible means each of the four corners lies inside some screen; corners may fall on
    /// different monitors, so a form spanning two adjacent screens still passes.
    /// </summary>
    public static bool isFormFullyVisible(Point location, Size size) {
      return
          isPointVisibleOnAScreen(new Point(location.X, location.Y)) &&
          isPointVisibleOnAScreen(new Point(location.X + size.Width, location.Y)) &&
          isPointVisibleOnAScreen(new Point(location.X + size.Width, location.Y + size.Height)) &&
          isPointVisibleOnAScreen(new Point(location.X, location.Y + size.Height));
    }

    /// <summary>
    /// Moves the control onto the primary screen only. The right and bottom checks run after the
    /// left and top ones, so a control wider or taller than the screen ends aligned to the right or
    /// bottom edge. Example with a 1920-wide primary screen: Left 1800 and Width 400 give Right
    /// 2200, so X becomes 1520.
    /// </summary>
    public static void MakeFullyVisible(Control control) {
      // Returns early when all four corners already lie on some screen, even if that screen is not
      // the primary one.
      if(isFormFullyVisible(control)) return;
      var newLocation = control.Location;

      if(control.Left < Screen.PrimaryScreen.Bounds.Left) {
        newLocation.X = Screen.PrimaryScreen.Bounds.Left;
      }
      if(control.Top < Screen.PrimaryScreen.Bounds.Top) {
        newLocation.Y = Screen.PrimaryScreen.Bounds.Top;
      }
      if(control.Right > Screen.PrimaryScreen.Bounds.Right) {
        newLocation.X = Screen.PrimaryScreen.Bounds.Right - control.Width;
      }
      if(control.Bottom > Screen.PrimaryScreen.Bounds.Bottom) {
        newLocation.Y = Screen.PrimaryScreen.Bounds.Bottom - control.Height;
      }
      control.Location = newLocation;
    }

    /// <summary>
    /// Same correction for a dock panel's floating position: docked panels are left alone, and only
    /// FloatLocation changes, never FloatSize.
    /// </summary>
    public static void MakeFloatFullyVisible(DockPanel panel) {
      if(panel.Dock != DockingStyle.Float || isFormFullyVisible(panel.FloatLocation, panel.FloatSize)) return;
      var newLocation = panel.FloatLocation;
      if(panel.FloatLocation.X < Screen.PrimaryScreen.Bounds.Left) {
        newLocation.X = Screen.PrimaryScreen.Bounds.Left;
      }
      if(panel.FloatLocation.Y < Screen.PrimaryScreen.Bounds.Top) {
        newLocation.Y = Screen.PrimaryScreen.Bounds.Top;
      }
      if(panel.FloatLocation.X + panel.FloatSize.Width > Screen.PrimaryScreen.Bounds.Right) {
        newLocation.X = Screen.PrimaryScreen.Bounds.Right - panel.FloatSize.Width;
      }
      if(panel.FloatLocation.Y + panel.FloatSize.Height > Screen.PrimaryScreen.Bounds.Bottom) {
        newLocation.Y = Screen.PrimaryScreen.Bounds.Bottom - panel.FloatSize.Height;
      }
      panel.FloatLocation = newLocation;
    }
  }
}
