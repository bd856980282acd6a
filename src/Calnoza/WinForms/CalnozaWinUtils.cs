using Calnoza.Utils;
using System;
using System.Drawing;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using Calnoza.WinForms.Properties;
using System.Runtime.InteropServices;
using static Calnoza.Utils.WindowsConstants;

namespace Calnoza.WinForms
{
	/// <summary>Defines a collection of static utility methods for working with WinForms and the Windows OS.</summary>
	public static class CalnozaWinUtils
	{
		/// <summary>
		/// The maximum number of characters in a path.
		/// </summary>
		public const int MAX_PATH = 260;

		#region Dll Imports
		/// <summary>
		/// Takes a CSIDL value as nFolder and appends the folder's path to lpszPath.
		/// </summary>
		// CSIDL values are the values of Environment.SpecialFolder, so the folder is found where
		// shell32 is absent too.
		internal static bool SHGetSpecialFolderPath(IntPtr hwndOwner,
			StringBuilder lpszPath, int nFolder, bool fCreate)
		{
			lpszPath.Append(Environment.GetFolderPath((Environment.SpecialFolder)nFolder,
				fCreate ? Environment.SpecialFolderOption.Create : Environment.SpecialFolderOption.None));
			return lpszPath.Length > 0;
		}
		#endregion Dll Imports

		#region Public Methods
		/// <summary>
		/// Tests the current user to see if they have the administrator role.  
		/// <para>Under Vista, this will only return true if the app is "Run As Administrator".</para>
		/// </summary>
		/// <returns>True if "Run As Administrator", otherwise false.</returns>
		public static bool IsAnAdministrator()
		{
			WindowsIdentity identity = WindowsIdentity.GetCurrent();
			WindowsPrincipal principal = new WindowsPrincipal(identity);
			return principal.IsInRole(WindowsBuiltInRole.Administrator);
		}

		/// <summary>
		/// Returns the folder name of the current executable
		/// </summary>
		/// <returns></returns>
		public static string AppFolder()
		{
			return Application.StartupPath;
		}

		/// <summary>
		/// Returns a common appdata folder path.
		/// Returns something like "c:\ProgramData\{Company}\{app}\{Version}".
		/// </summary>
		/// <param name="appName"></param>
		/// <param name="inclVersion">Should the version be included in the folder path.</param>
		/// <returns></returns>
		public static string AppDataFolder(string appName, bool inclVersion)
		{
			if (inclVersion)
				return GetSpecialFolder(CSIDL.CSIDL_COMMON_APPDATA) + "\\" +
					   Application.CompanyName + "\\" +
					   appName + "\\" +
					   GetMajorMinorVersion();
			else
				return GetSpecialFolder(CSIDL.CSIDL_COMMON_APPDATA) + "\\" +
					   Application.CompanyName + "\\" +
					   appName;
		}

		/// <summary>
		/// Returns the company folder below the Common AppData folder.
		/// Returns something like "c:\ProgramData\{Company}".
		/// </summary>
		/// <returns></returns>
		public static string AppParentDataFolder()
		{
			return GetSpecialFolder(CSIDL.CSIDL_COMMON_APPDATA) + "\\" +
				   Application.CompanyName;
		}

		/// <summary>
		/// Returns the folder three levels below Windows XP's Local Application data folder.
		/// Returns something like "C:\Users\{User}\AppData\Local\{Company}\{Application}\{Version}"
		/// </summary>
		/// <param name="appName">The name of application.</param>
		/// <param name="inclVersion">if true, the version is included in the path otherwise not</param>
		/// <returns>Folder path.</returns>
		public static string UserAppDataFolder(string appName, bool inclVersion)
		{
			if (inclVersion)
				return GetSpecialFolder(CSIDL.CSIDL_LOCAL_APPDATA) + "\\" +
					   Application.CompanyName + "\\" +
					   appName + "\\" +
					   GetMajorMinorVersion();
			else
				return GetSpecialFolder(CSIDL.CSIDL_LOCAL_APPDATA) + "\\" +
					   Application.CompanyName + "\\" +
					   appName;
		}
		
		/// <summary>
		/// Returns the user's document folder + app folder
		/// </summary>
		/// <param name="appName"></param>
		/// <returns></returns>
		public static string UserDocumentFolder(string appName)
		{
			return GetSpecialFolder(CSIDL.CSIDL_PERSONAL) + "\\" + appName;
		}

		/// <summary>
		/// Returns the user's document folder + config folder
		/// </summary>
		/// <param name="appName"></param>
		/// <param name="formatStr">{0} will be replaced by the app name</param>
		/// <returns></returns>
		public static string UserDocumentFolder(string appName, string formatStr)
		{
			// formatStr goes through string.Format with the app name as {0}, e.g. "{0} Files" with
			// App gives ...\Documents\App Files; a stray brace makes Format throw.
			return GetSpecialFolder(CSIDL.CSIDL_PERSONAL) + "\\" + string.Format(formatStr, appName);
		}


		/// <summary>
		/// Test to see if a folder is mine.
		/// </summary>
		/// <param name="folder">the folder to check.</param>
		/// <returns>If true, we can write to the folder.</returns>
		public static bool TestFileWrite(string folder)
		{
			TextWriter textWriter = null;
			// A fresh GUID name keeps the probe from overwriting or deleting an existing file in
			// the folder.
			string tempPath = folder + "\\" + Guid.NewGuid().ToString();
			try
			{
				// The encoding and the text do not matter; only whether create, write and delete
				// succeed.
				textWriter = new StreamWriter(tempPath, false, Encoding.Default);
				textWriter.WriteLine("Hello");
				textWriter.Flush();
				textWriter.Close();
				File.Delete(tempPath);
			}
			catch (System.Security.SecurityException)
			{
				// Only permission failures mean not writable; other IOExceptions, such as a
				// missing folder, reach the caller.
				return false;
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}
			finally
			{
				// Covers a throw between opening and closing; disposing after Close on the success
				// path does nothing more.
				if (textWriter != null)
				{
					textWriter.Dispose();
				}
			}

			return true;
		}

		/// <summary>
		/// Does the folder have full control for the specified SID's name.
		/// </summary>
		/// <param name="folder">Full path of the folder to search.</param>
		/// <param name="nameSID">A SID name from the method <see cref="GetSIDName(WellKnownSidType)"/></param>
		/// <returns></returns>
		public static bool CheckForFullControl(string folder, string nameSID)
		{
			// Where the platform keeps no Windows access lists, the file system's own permissions
			// apply and there is nothing to grant.
			if (Environment.OSVersion.Platform == PlatformID.Unix) return true;
			// GetAccessControl throws when the folder does not exist, so callers create the folder
			// before checking it.
			DirectorySecurity ds = Directory.GetAccessControl(folder);
			// Both explicit and inherited rules count, resolved to account names so they can be
			// compared with GetSIDName output.
			AuthorizationRuleCollection rights = ds.GetAccessRules(true, true, typeof(NTAccount));
			foreach (System.Security.AccessControl.FileSystemAccessRule rule in rights)
			{
				// The name match is an exact, case-sensitive string compare, and only an Allow
				// rule whose mask is exactly FullControl qualifies; Modify or any other mask does
				// not.
				if (rule.IdentityReference.Value != nameSID ||
					rule.AccessControlType != AccessControlType.Allow ||
					rule.FileSystemRights != FileSystemRights.FullControl)
					continue;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Makes folder for the specified application and version.
		/// Also makes a parent folder and base folder with proper access control for the application
		/// folder so that it can be written as a non-administrator
		/// ex: C:\ProgramData\{Company}\{Application}\{Version}
		/// </summary>
		/// <param name="application">the app name</param>
		/// <param name="inclVersion">if true, the version folder is made as well.  If false the version is omitted</param>
		/// <returns>true if successful; false if a non-admin user could not make the folder.</returns>
		public static bool MakeMachineAppDataFolder(string application, bool inclVersion)
		{
			// Levels are handled parent before child, company, then app, then version, each
			// created and then granted.
			string myCompanyFolder = AppParentDataFolder();
			string myAppFolder = AppDataFolder(application, false);

			// Account name of Authenticated Users, localized by Windows; the same string feeds
			// both the check and the new rules, so they match.
			string nameSID = GetSIDName(WellKnownSidType.AuthenticatedUserSid);

			try
			{
				{
					if (!Directory.Exists(myCompanyFolder))
					{
						Directory.CreateDirectory(myCompanyFolder);
					}

					// Either rule added below makes this check pass later, so a folder's ACL is
					// rebuilt only the first time.
					if (!CheckForFullControl(myCompanyFolder, nameSID))
					{
						// Get a DirectorySecurity object that represents the 
						// current security settings.
						DirectorySecurity dSecurity = Directory.GetAccessControl(myCompanyFolder);
						// Only explicit rules are copied, keyed by SID; inherited rules are not
						// added to the new object.
						AuthorizationRuleCollection rules = dSecurity.GetAccessRules(true, false, typeof(System.Security.Principal.SecurityIdentifier));
						DirectorySecurity newdSecurity = new DirectorySecurity();
						foreach (AuthorizationRule r in rules)
						{
							// A DirectorySecurity only returns FileSystemAccessRule objects, so
							// this cast holds.
							newdSecurity.AddAccessRule((FileSystemAccessRule)r);
						}

						// Add the FileSystemAccessRule to allow the authenticated user full control over this folder only
						FileSystemAccessRule accessRule = new FileSystemAccessRule(nameSID,
							FileSystemRights.FullControl,
							InheritanceFlags.None, PropagationFlags.NoPropagateInherit,
							AccessControlType.Allow);
						// This rule covers the folder itself and the inherit-only rule below
						// covers its files and subfolders; together they act like one FullControl
						// rule with container and object inheritance.
						newdSecurity.AddAccessRule(accessRule);

						//Add rule for sub-folders and files
						FileSystemAccessRule accessRuleInherit = new FileSystemAccessRule(nameSID,
							FileSystemRights.FullControl,
							InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly,
							AccessControlType.Allow);
						newdSecurity.AddAccessRule(accessRuleInherit);

						// Set the access control
						Directory.SetAccessControl(myCompanyFolder, newdSecurity);
					}

					if (!Directory.Exists(myAppFolder))
					{
						Directory.CreateDirectory(myAppFolder);
					}

					if (!CheckForFullControl(myAppFolder, nameSID))
					{
						// Get a DirectorySecurity object that represents the 
						// current security settings.
						DirectorySecurity dSecurity = Directory.GetAccessControl(myAppFolder);
						AuthorizationRuleCollection rules = dSecurity.GetAccessRules(true, false, typeof(System.Security.Principal.SecurityIdentifier));
						DirectorySecurity newdSecurity = new DirectorySecurity();
						foreach (AuthorizationRule r in rules)
						{
							newdSecurity.AddAccessRule((FileSystemAccessRule)r);
						}

						// Add the FileSystemAccessRule to allow the authenticated user full control with the default inheritance.
						FileSystemAccessRule accessRule = new FileSystemAccessRule(nameSID,
							FileSystemRights.FullControl,
							InheritanceFlags.None, PropagationFlags.NoPropagateInherit,
							AccessControlType.Allow);
						newdSecurity.AddAccessRule(accessRule);

						//Add rule for sub-folders and files
						FileSystemAccessRule accessRuleInherit = new FileSystemAccessRule(nameSID,
							FileSystemRights.FullControl,
							InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly,
							AccessControlType.Allow);
						newdSecurity.AddAccessRule(accessRuleInherit);

						// Set the access control
						Directory.SetAccessControl(myAppFolder, newdSecurity);
					}

					if (inclVersion)
					{
						// From here on myAppFolder holds the versioned path, so an error log names
						// that folder.
						myAppFolder = AppDataFolder(application, inclVersion);

						if (!Directory.Exists(myAppFolder))
						{
							Directory.CreateDirectory(myAppFolder);
						}

						// Same check-and-grant as for the app folder, applied to the versioned
						// folder.
						if (!CheckForFullControl(myAppFolder, nameSID))
						{
							// Get a DirectorySecurity object that represents the 
							// current security settings.
							DirectorySecurity dSecurity = Directory.GetAccessControl(myAppFolder);
							AuthorizationRuleCollection rules = dSecurity.GetAccessRules(true, false, typeof(System.Security.Principal.SecurityIdentifier));
							DirectorySecurity newdSecurity = new DirectorySecurity();
							foreach (AuthorizationRule r in rules)
							{
								newdSecurity.AddAccessRule((FileSystemAccessRule)r);
							}

							// Add the FileSystemAccessRule to allow the authenticated user full control with the default inheritance.
							FileSystemAccessRule accessRule = new FileSystemAccessRule(nameSID,
								FileSystemRights.FullControl,
								InheritanceFlags.None, PropagationFlags.NoPropagateInherit,
								AccessControlType.Allow);
							newdSecurity.AddAccessRule(accessRule);

							//Add rule for sub-folders and files
							FileSystemAccessRule accessRuleInherit = new FileSystemAccessRule(nameSID,
								FileSystemRights.FullControl,
								InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly,
								AccessControlType.Allow);
							newdSecurity.AddAccessRule(accessRuleInherit);

							// Set the access control
							Directory.SetAccessControl(myAppFolder, newdSecurity);
						}
					}
				}
			}
			catch (UnauthorizedAccessException e)
			{
				// A non-admin is logged, told to rerun elevated and gets false; for an
				// administrator the exception is rethrown.
				if (!IsAnAdministrator())
				{
					// Names the app folder even when the failure hit the company folder.
					AppUtils.LogError("Call to MakeMachineAppDataFolder failed for folder \"" +
						myAppFolder + "\". User does not have admin rights.");
					AppUtils.LogError(string.Format("Exception: \n{0}", e));
					AppUtils.LogError("Stack Trace: \n" + Environment.StackTrace);
					MessageBoxEnh.Show(StrResources.stReRunAsAdmin);
					return false;
				}
				throw;
			}
			catch (IOException e)
			{
				if (!IsAnAdministrator())
				{
					AppUtils.LogError("Call to MakeMachineAppDataFolder failed for folder \"" +
						myAppFolder + "\". User does not have admin rights.");
					AppUtils.LogError(string.Format("Exception: \n{0}", e));
					AppUtils.LogError("Stack Trace: \n" + Environment.StackTrace);
					MessageBoxEnh.Show(StrResources.stReRunAsAdmin);
					return false;
				}
				throw;
			}

			return true;
		}

		/// <summary>
		/// Makes the specified subfolder under the app data folder for the specified application and version.
		/// Also makes a parent/base folder with proper access control for the subfolder so that
		/// the subfolder can be written as a non-admin.
		/// ex: C:\ProgramData\{Company}\{Application}\{Version}\{subfolder}
		/// </summary>
		/// <param name="appName"></param>
		/// <param name="inclVersion"></param>
		/// <param name="subFolders"></param>
		/// <returns>true if successful; false if a non-admin user could not make the subfolders.</returns>
		public static bool MakeMachineAppDataSubFolder(string appName, bool inclVersion, string[] subFolders)
		{
			// The base path gets no grant here. CreateDirectory below also makes any missing
			// parent folders, but only each listed subfolder gets the Authenticated Users rules.
			string AppDataFolderName = AppDataFolder(appName, inclVersion);

			string nameSID = GetSIDName(WellKnownSidType.AuthenticatedUserSid);

			try
			{
				// An empty array creates nothing and returns true. Subfolders done before a
				// failure keep their grants.
				foreach (string subFolderName in subFolders)
				{

					string fullSubFolderName = AppDataFolderName + "\\" + subFolderName;
					{
						if (!Directory.Exists(fullSubFolderName))
						{
							Directory.CreateDirectory(fullSubFolderName);
						}

						if (!CheckForFullControl(fullSubFolderName, nameSID))
						{
							// Get a DirectorySecurity object that represents the 
							// current security settings.
							DirectorySecurity dSecurity = Directory.GetAccessControl(fullSubFolderName);
							AuthorizationRuleCollection rules = dSecurity.GetAccessRules(true, false, typeof(System.Security.Principal.SecurityIdentifier));
							DirectorySecurity newdSecurity = new DirectorySecurity();
							foreach (AuthorizationRule r in rules)
							{
								newdSecurity.AddAccessRule((FileSystemAccessRule)r);
							}

							// Add the FileSystemAccessRule to allow the authenticated user full control with the default inheritance.
							FileSystemAccessRule accessRule = new FileSystemAccessRule(nameSID,
								FileSystemRights.FullControl,
								InheritanceFlags.None, PropagationFlags.NoPropagateInherit,
								AccessControlType.Allow);
							newdSecurity.AddAccessRule(accessRule);

							//Add rule for sub-folders and files
							FileSystemAccessRule accessRuleInherit = new FileSystemAccessRule(nameSID,
								FileSystemRights.FullControl,
								InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly,
								AccessControlType.Allow);
							newdSecurity.AddAccessRule(accessRuleInherit);

							// Set the access control
							Directory.SetAccessControl(fullSubFolderName, newdSecurity);
						}
					}
				}
			}
			catch (UnauthorizedAccessException e)
			{
				if (!IsAnAdministrator())
				{
					// The log names the base folder, not the subfolder that failed.
					AppUtils.LogError("Call to MakeMachineAppDataSubFolder failed for folder \"" +
						AppDataFolderName + "\". User does not have admin rights.");
					AppUtils.LogError(string.Format("Exception: \n{0}", e));
					AppUtils.LogError("Stack Trace: \n" + Environment.StackTrace);
					MessageBoxEnh.Show(StrResources.stReRunAsAdmin);
					return false;
				}
				throw;
			}

			return true;
		}

		/// <summary>
		/// Makes folder for the specified application and version
		/// ex: C:\ProgramData\{Company}\{Application}\{Version}\{subfolder}
		/// </summary>
		/// <param name="appName"></param>
		/// <param name="inclVersion"></param>
		/// <param name="subfolder"></param>
		/// <returns>the appdata folder path with the subfolder appended or a blank string on an error.</returns>
		public static string MakeMachineAppDataSubFolder(string appName, bool inclVersion, string subfolder)
		{
			if (MakeMachineAppDataSubFolder(appName, inclVersion, new string[] { subfolder }))
				return AppDataFolder(appName, inclVersion) + "\\" + subfolder;
			else
				return "";
		}
		/// <summary>
		/// Makes folder for the specified application and version.
		/// ex: C:\Users\{User}\AppData\Local\{Company}\{Application}\{Version}
		/// </summary>
		/// <param name="appName">the app name.</param>
		/// <param name="inclVersion">if true, the version is included in the path otherwise not</param>
		/// <returns>the path to the folder</returns>
		public static string MakeUserAppDataFolder(string appName, bool inclVersion)
		{
			string myAppFolder = UserAppDataFolder(appName, inclVersion);

			if (!Directory.Exists(myAppFolder))
			{
				Directory.CreateDirectory(myAppFolder);
			}

			return myAppFolder;
		}

		/// <summary>
		/// Makes folder for the specified application and version.
		/// ex: C:\Users\{User}\AppData\Local\{Company}\{Application}\{Version}
		/// </summary>
		/// <param name="appName">the app name.</param>
		/// <param name="inclVersion">if true, the version is included in the path otherwise not</param>
		public static void MakeUserAppDataFolder(string appName, bool inclVersion, string[] subFolders)
		{
			string myAppFolder = UserAppDataFolder(appName, inclVersion);

			if (!Directory.Exists(myAppFolder))
			{
				Directory.CreateDirectory(myAppFolder);
			}

			// Names are joined with a backslash, so one entry may hold nested levels like a\b;
			// CreateDirectory makes each level.
			foreach (string subFolderName in subFolders)
			{
				string fullSubFolderName = myAppFolder + "\\" + subFolderName;
				if (!Directory.Exists(fullSubFolderName)) Directory.CreateDirectory(fullSubFolderName);
			}

		}

		public static void MakeUserDocFolder(string appName, string formatStr)
		{
			string myAppFolder = UserDocumentFolder(appName, formatStr);

			if (!Directory.Exists(myAppFolder))
			{
				Directory.CreateDirectory(myAppFolder);
			}
		}

		public static void MakeUserDocFolder(string appName, string formatStr, string[] subFolders)
		{
			string myAppFolder = UserDocumentFolder(appName, formatStr);

			if (!Directory.Exists(myAppFolder))
			{
				Directory.CreateDirectory(myAppFolder);
			}

			foreach (string subFolderName in subFolders)
			{
				string fullSubFolderName = myAppFolder + "\\" + subFolderName;
				if (!Directory.Exists(fullSubFolderName)) Directory.CreateDirectory(fullSubFolderName);
			}
		}

		/// <summary>
		/// Make the specified folder read/write for any user
		/// </summary>
		/// <param name="folderName">the name of the folder you would like to change</param>
		/// <param name="requestedSID">Usually Wellknownsid.worldsid</param>
		public static bool MakeFolderWritable(string folderName, WellKnownSidType requestedSID)
		{
			string nameSID = GetSIDName(requestedSID);

			try
			{
				// Get a DirectorySecurity object that represents the 
				// current security settings.
				DirectorySecurity dSecurity = Directory.GetAccessControl(folderName);
				// With no CheckForFullControl guard here, every call rebuilds and rewrites the
				// folder's ACL.
				AuthorizationRuleCollection rules = dSecurity.GetAccessRules(true, false, typeof(System.Security.Principal.SecurityIdentifier));
				DirectorySecurity newdSecurity = new DirectorySecurity();
				foreach (AuthorizationRule r in rules)
				{
					newdSecurity.AddAccessRule((FileSystemAccessRule)r);
				}

				// Add the FileSystemAccessRule to the security settings. 
				FileSystemAccessRule accessRule = new FileSystemAccessRule(nameSID,
					FileSystemRights.ReadData |
					FileSystemRights.WriteData |
					FileSystemRights.AppendData |
					FileSystemRights.ReadExtendedAttributes |
					FileSystemRights.WriteExtendedAttributes |
					FileSystemRights.ExecuteFile |
					FileSystemRights.DeleteSubdirectoriesAndFiles |
					FileSystemRights.ReadAttributes |
					FileSystemRights.WriteAttributes |
					FileSystemRights.Delete |
					FileSystemRights.ReadPermissions,
					InheritanceFlags.None, PropagationFlags.NoPropagateInherit,
					AccessControlType.Allow);
				// The mask allows read, write, execute and delete but leaves out ChangePermissions
				// and TakeOwnership, so the grantee can change contents but not the folder's
				// permissions.
				newdSecurity.AddAccessRule(accessRule);

				//Add rule for sub-folders and files
				FileSystemAccessRule accessRuleInherit = new FileSystemAccessRule(nameSID,
					FileSystemRights.ReadData |
					FileSystemRights.WriteData |
					FileSystemRights.AppendData |
					FileSystemRights.ReadExtendedAttributes |
					FileSystemRights.WriteExtendedAttributes |
					FileSystemRights.ExecuteFile |
					FileSystemRights.DeleteSubdirectoriesAndFiles |
					FileSystemRights.ReadAttributes |
					FileSystemRights.WriteAttributes |
					FileSystemRights.Delete |
					FileSystemRights.ReadPermissions,
					InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly,
					AccessControlType.Allow);
				newdSecurity.AddAccessRule(accessRuleInherit);

				// Set the new access settings.
				Directory.SetAccessControl(folderName, newdSecurity);
			}
			catch (UnauthorizedAccessException e)
			{
				if (!IsAnAdministrator())
				{
					AppUtils.LogError("Call to MakeFolderWritable failed for folder \"" +
						folderName + "\". User does not have admin rights.");
					AppUtils.LogError(string.Format("Exception: \n{0}", e));
					AppUtils.LogError("Stack Trace: \n" + Environment.StackTrace);
					MessageBoxEnh.Show(StrResources.stReRunAsAdmin);
					return false;
				}
				throw;
			}
			catch (IOException e)
			{
				if (!IsAnAdministrator())
				{
					AppUtils.LogError("Call to MakeFolderWritable failed for folder \"" +
						folderName + "\". User does not have admin rights.");
					AppUtils.LogError(string.Format("Exception: \n{0}", e));
					AppUtils.LogError("Stack Trace: \n" + Environment.StackTrace);
					MessageBoxEnh.Show(StrResources.stReRunAsAdmin);
					return false;
				}
				throw;
			}

			return true;
		}

		/// <summary>
		/// returns the name of a SID to use with SetAccessControl
		/// </summary>
		/// <param name="requestedSID"></param>
		/// <returns></returns>
		public static string GetSIDName(WellKnownSidType requestedSID)
		{
			// With a null domain SID only machine-independent types such as WorldSid or
			// AuthenticatedUserSid work; domain-relative types throw.
			var sid = new SecurityIdentifier(requestedSID, null);
			// Gives a localized name, such as NT AUTHORITY\Authenticated Users on English Windows.
			var nameSID = sid.Translate(typeof(NTAccount)) as NTAccount;
			return nameSID.ToString();
		}

		/// <summary>
		/// Returns the path of a Windows XP special folder
		/// </summary>
		/// <returns>the path retrieved</returns>
		public static string GetSpecialFolder(WindowsConstants.CSIDL csidl)
		{
			// The API writes into this buffer, which must hold at least MAX_PATH characters.
			// Passing true creates the folder when it is missing.
			StringBuilder path = new StringBuilder(MAX_PATH);
			SHGetSpecialFolderPath(IntPtr.Zero, path, (int)csidl, true);
			return path.ToString();
		}

		public static string GetMajorMinorVersion()
		{
			string[] vers = Application.ProductVersion.Split(new char[] { '.' });
			return vers[0] + "." + vers[1];
		}

		/// <summary>Returns a rectangle whose size and location fit onto the screens.</summary>
		public static Rectangle FormBoundsOnScreen(Form aform)
		{
			// Only location and size are adjusted; a maximized form comes back unchanged.
			Rectangle formBounds = new Rectangle(aform.Location, aform.Size);
			if (aform.WindowState == FormWindowState.Maximized)
				return formBounds;  //nothing to do here

			Rectangle screen = Screen.AllScreens[0].Bounds;	//treat the primary monitor as the only monitor
			Rectangle therect = aform.Bounds;

			// Size is clamped first, but the shifts below are measured from the original bounds in
			// therect. E.g. screen 0..1920, Left 1800, Width 400: Right is 2200, so the rectangle
			// moves left by 280 to 1520.
			if (therect.Width > screen.Width) formBounds.Size = new Size(screen.Width, formBounds.Height);
			if (therect.Height > screen.Height) formBounds.Size = new Size(formBounds.Width, screen.Height);
			if (therect.Left < screen.Left) formBounds.Offset(screen.Left - therect.Left, 0);
			if (therect.Top < screen.Top) formBounds.Offset(0, screen.Top - therect.Top);
			if (therect.Right > screen.Right) formBounds.Offset(screen.Right - therect.Right, 0);
			if (therect.Bottom > screen.Bottom) formBounds.Offset(0, screen.Bottom - therect.Bottom);

			return formBounds;
		}

		/// <summary>
		/// Make the specified folder (for all users of the current machine) in the app folder.
		/// </summary>
		/// <param name="folder">the name of the folder you would like to change</param>
		public static bool MakeMachineAppFolder(string folder)
		{
			// The folder sits under the executable's folder; Authenticated Users get full control
			// on it and, through inheritance, on its contents.
			string folderName = AppFolder() + "\\" + folder;
			string nameSID = GetSIDName(WellKnownSidType.AuthenticatedUserSid);

			try
			{
				{
					if (!Directory.Exists(folderName))
					{
						Directory.CreateDirectory(folderName);
					}

					if (!CheckForFullControl(folderName, nameSID))
					{
						// Get a DirectorySecurity object that represents the 
						// current security settings.
						DirectorySecurity dSecurity = Directory.GetAccessControl(folderName);
						AuthorizationRuleCollection rules = dSecurity.GetAccessRules(true, false, typeof(System.Security.Principal.SecurityIdentifier));
						DirectorySecurity newdSecurity = new DirectorySecurity();
						foreach (AuthorizationRule r in rules)
						{
							newdSecurity.AddAccessRule((FileSystemAccessRule)r);
						}

						// Add the FileSystemAccessRule to the security settings. 
						FileSystemAccessRule accessRule = new FileSystemAccessRule(nameSID,
							FileSystemRights.FullControl,
							InheritanceFlags.None, PropagationFlags.NoPropagateInherit,
							AccessControlType.Allow);
						newdSecurity.AddAccessRule(accessRule);

						// Add rule for sub-folders and files
						FileSystemAccessRule accessRuleInherit = new FileSystemAccessRule(nameSID,
							FileSystemRights.FullControl,
							InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly,
							AccessControlType.Allow);
						newdSecurity.AddAccessRule(accessRuleInherit);

						// Set the new access settings.
						Directory.SetAccessControl(folderName, newdSecurity);
					}
				}
			}
			catch (UnauthorizedAccessException e)
			{
				if (!IsAnAdministrator())
				{
					AppUtils.LogError("Call to MakeMachineAppFolder failed for folder \"" +
						folderName + "\". User does not have admin rights.");
					AppUtils.LogError(string.Format("Exception: \n{0}", e));
					AppUtils.LogError("Stack Trace: \n" + Environment.StackTrace);
					MessageBoxEnh.Show(StrResources.stReRunAsAdmin);
					return false;
				}
				throw;
			}
			catch (IOException e)
			{
				if (!IsAnAdministrator())
				{
					AppUtils.LogError("Call to MakeMachineAppFolder failed for folder \"" +
						folderName + "\". User does not have admin rights.");
					AppUtils.LogError(string.Format("Exception: \n{0}", e));
					AppUtils.LogError("Stack Trace: \n" + Environment.StackTrace);
					MessageBoxEnh.Show(StrResources.stReRunAsAdmin);
					return false;
				}
				throw;
			}

			return true;
		}

		/// <summary>
		/// Will return if this Point is visible on any screen.
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		public static bool isPointVisibleOnAScreen(Point p)
		{
			// Comparisons are strict: a point on a screen's left or top edge counts as off-screen,
			// and Right and Bottom are already one past the last pixel.
			foreach (Screen s in Screen.AllScreens)
			{
				if (p.X < s.Bounds.Right && p.X > s.Bounds.Left &&
					p.Y > s.Bounds.Top && p.Y < s.Bounds.Bottom)
					return true;
			}

			return false;
		}

		public static bool isFormFullyVisible(Control f)
		{
			return isFormFullyVisible(f.Location, f.Size);
		}

		public static bool isFormFullyVisible(Point location, Size size)
		{
			// All four corners must be on some screen; the right and bottom corners sit at
			// location plus size, one past the last pixel.
			return isPointVisibleOnAScreen(new Point(location.X, location.Y))
				&& isPointVisibleOnAScreen(new Point(location.X + size.Width, location.Y))
				&& isPointVisibleOnAScreen(new Point(location.X + size.Width, location.Y + size.Height))
				&& isPointVisibleOnAScreen(new Point(location.X, location.Y + size.Height));
		}

		public static void MakeFullyVisible(Control control)
		{
			// Visibility is tested against all screens, but moves use only the primary screen, so
			// a control partly off a secondary monitor is pulled onto the primary one.
			if (isFormFullyVisible(control))
				return;

			Point point = control.Location;
			if (control.Left < Screen.PrimaryScreen.Bounds.Left)
				point.X = Screen.PrimaryScreen.Bounds.Left;
			if (control.Top < Screen.PrimaryScreen.Bounds.Top)
				point.Y = Screen.PrimaryScreen.Bounds.Top;
			// Right and bottom run after left and top, so a control wider or taller than the
			// primary screen keeps its right or bottom edge on screen; e.g. width 2000 on 0..1920
			// gives X of -80.
			if (control.Right > Screen.PrimaryScreen.Bounds.Right)
				point.X = Screen.PrimaryScreen.Bounds.Right - control.Width;
			if (control.Bottom > Screen.PrimaryScreen.Bounds.Bottom)
				point.Y = Screen.PrimaryScreen.Bounds.Bottom - control.Height;
			control.Location = point;
		}

		/// <summary>
		/// Works on FloatLocation and FloatSize, not the control bounds, and moves the panel with
		/// the same primary-screen rules as MakeFullyVisible.
		/// </summary>
		public static void MakeFloatFullyVisible(DockPanel panel)
		{
			//only executes when docking style is floating
			if (panel.Dock != DockingStyle.Float)
				return;

			if (isFormFullyVisible(panel.FloatLocation, panel.FloatSize))
				return;

			Point point = panel.FloatLocation;
			if (panel.FloatLocation.X < Screen.PrimaryScreen.Bounds.Left)
				point.X = Screen.PrimaryScreen.Bounds.Left;
			if (panel.FloatLocation.Y < Screen.PrimaryScreen.Bounds.Top)
				point.Y = Screen.PrimaryScreen.Bounds.Top;
			if (panel.FloatLocation.X + panel.FloatSize.Width > Screen.PrimaryScreen.Bounds.Right)
				point.X = Screen.PrimaryScreen.Bounds.Right - panel.FloatSize.Width;
			if (panel.FloatLocation.Y + panel.FloatSize.Height > Screen.PrimaryScreen.Bounds.Bottom)
				point.Y = Screen.PrimaryScreen.Bounds.Bottom - panel.FloatSize.Height;
			panel.FloatLocation = point;
		}


		#endregion Public Methods
	}
}
