/*
 * Keeps the user's name, email, organisation and region code in one XML profile file under the
 * machine-wide application data folder. UserProfileData does the actual work. Load first reads the
 * file; if all of name, email and organisation are still empty it falls back to pre-filled user
 * data and then to a registry key, and it writes the file back when a fallback supplies a first
 * name. Load and Save run under a named system mutex with a five-second wait, so other processes
 * using the same name do not read or write the file at the same time. UserProfile is a lazily
 * created static facade: its first use loads the data, and Validate opens an edit dialog whenever
 * a field fails the checks in IsValid.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using System.Xml;
using Microsoft.Win32;

using Calnoza.WinForms;

using QuateLio.Forms;

namespace QuateLio
{
    // class which looks after user profile for protection purposes
    public class UserProfileData
    {
        /// <summary>
        /// The "Global\\" prefix places the mutex in the global namespace, so it is shared across
        /// sessions. Load and Save both wait on this same name.
        /// </summary>
        public const string MUTEX_USERPROFILE = "Global\\{232744AB-BE43-4981-B4AF-8B6CB271EDBC}";
        /// <summary>
        /// The remaining PREF_ names serve two purposes: they are the XML element names in the
        /// profile file, and they are the keys under this node when reading pre-filled user data.
        /// </summary>
        public const string PREF_NODENAME = "Protection";
        public const string PREF_FIRSTNAME = "UserFirstName";
        public const string PREF_LASTNAME = "UserLastName";
        public const string PREF_ORGANISATION = "UserOrganisation";
        public const string PREF_REGION = "UserRegion";
        public const string PREF_EMAIL = "UserEmail";

        private const int MAX_PATH = 260;
        /// <summary>
        /// The shell folder identifier for the common (all users) application data folder, passed
        /// to SHGetSpecialFolderPath.
        /// </summary>
        private const int CSIDL_COMMON_APPDATA = 0x23;

        string _FirstName;
        string _LastName;
        string _Email;
        string _Organisation;
        string _RegionCode;

        [DllImport("shell32.dll", EntryPoint = "SHGetSpecialFolderPath", SetLastError=true)]
        internal static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, StringBuilder lpszPath, int nFolder, bool fCreate);

        #region Properties

        public string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }

        public string LastName
        {
            get { return _LastName; }
            set { _LastName = value; }
        }

        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }

        public string Organisation
        {
            get { return _Organisation; }
            set { _Organisation = value; }
        }

        public string RegionCode
        {
            get { return _RegionCode; }
            set { _RegionCode = value; }
        }

        #endregion

        /// <summary>
        /// Starts every field as an empty string rather than null, because the fallback checks in
        /// Load and the length checks in IsValid compare against "" and read Length.
        /// </summary>
        public UserProfileData()
        {
            _FirstName = "";
            _LastName = "";
            _Email = "";
            _Organisation = "";
            _RegionCode = "";
        }

        // copy assignment
        public void Assign(UserProfileData data)
        {
            // Copies the field values into this object instead of replacing it, so anyone holding
            // a reference to this object sees the new values.
            _FirstName = data._FirstName;
            _LastName = data._LastName;
            _Email = data._Email;
            _Organisation = data._Organisation;
            _RegionCode = data._RegionCode;
    }

        // returns the user profile filename
        private string GetConfigFilename()
        {
            // The buffer is sized to MAX_PATH for the native call. Passing true for fCreate lets
            // the shell create the folder if it is missing. A fixed relative path ending in
            // profile.xml is then appended.
            int capacity = MAX_PATH;
            var builder = new StringBuilder(capacity);

            SHGetSpecialFolderPath(IntPtr.Zero, builder, CSIDL_COMMON_APPDATA, true);

            return builder.ToString() + @"\Galmevo\Protection\profile.xml";
        }

        // returns string contents from xml node
        //
        private string GetXmlString(XmlNode node, string name, string defaultValue)
        {
            // The indexer returns the first child element with that name, so a missing element
            // gives defaultValue while an empty element gives "".
            if (node[name] == null)
            {
                return defaultValue;
            }
            else
            {
                return node[name].InnerText;
            }
        }

        // loads user profile data from file
        //
        internal void Load()
        {
            using (var mutex = new Mutex(false, MUTEX_USERPROFILE))
            {
                bool mutexOk = false;

                try
                {
                    try
                    {
                        // Waits up to five seconds. An abandoned mutex is still owned by this
                        // thread once the exception is thrown, which is why that case counts as
                        // acquired.
                        mutexOk = mutex.WaitOne(TimeSpan.FromSeconds(5), false);
                    }
                    catch (AbandonedMutexException)
                    {
                        AppUtils.LogError("UserProfile mutex abandoned");

                        mutexOk = true;
                    }

                    if (!mutexOk)
                    {
                        AppUtils.LogError("UserProfile access denied by access by another app");
                        // On timeout the fields keep their current values, which are all empty
                        // when Load is called from the UserProfile constructor.
                        return;
                    }

                    string filename = GetConfigFilename();

                    if (File.Exists(filename))
                    {
                        var doc = new XmlDocument();
                        // With no resolver, the parser fetches no external DTDs or entities while
                        // loading the file.
                        doc.XmlResolver = null;

                        using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            try
                            {
                                doc.Load(fs);
                            }
                            catch (XmlException)
                            {
                                AppUtils.LogError("UserProfile file could not be read");
                                // A file that cannot be parsed is replaced by an empty document.
                                // The root lookup below then yields null and the fields stay
                                // unchanged.
                                doc = new XmlDocument();
                            }
                            finally
                            {
                                fs.Close();
                            }

                            // Reads values only when the root element is named UserProfile. A file
                            // with any other root contributes nothing.
                            var node = doc["UserProfile"];

                            if (node != null)
                            {
                                _FirstName = GetXmlString(node, PREF_FIRSTNAME, "");
                                _LastName = GetXmlString(node, PREF_LASTNAME, "");
                                _Email = GetXmlString(node, PREF_EMAIL, "");
                                _Organisation = GetXmlString(node, PREF_ORGANISATION, "");
                                _RegionCode = GetXmlString(node, PREF_REGION, "");
                            }
                        }
                    }

                    // read "pre-filled" data - belongs in galmevo_adv2.cfg
                    if (_FirstName == "" && _LastName == "" && _Email == "" && _Organisation == "")
                    {
                        // This fallback runs only when first name, last name, email and
                        // organisation are all empty; the region code is not considered. It reads
                        // values only when a pre-filled first name exists, and the region code is
                        // not taken from this source.
                        if (AppUtils.UserData.asString(PREF_NODENAME + "/" + PREF_FIRSTNAME, "") != "") 
                        {
                            _FirstName = AppUtils.UserData.asString(PREF_NODENAME + "/" + PREF_FIRSTNAME, "");
                            _LastName = AppUtils.UserData.asString(PREF_NODENAME + "/" + PREF_LASTNAME, "");
                            _Email = AppUtils.UserData.asString(PREF_NODENAME + "/" + PREF_EMAIL, "");
                            _Organisation = AppUtils.UserData.asString(PREF_NODENAME + "/" + PREF_ORGANISATION, "");

                            // InternalSave is used rather than Save because this method already
                            // holds the mutex. Saving here means the next Load finds the file and
                            // skips both fallbacks.
                            if (_FirstName != "")
                                InternalSave();
                        }
                    }

                    // read from registry
                    if (_FirstName == "" && _LastName == "" && _Email == "" && _Organisation == "")
                    {
                        try
                        {
                            var reg = Registry.CurrentUser;
                            // Reads the per-user registry key only when both earlier sources left
                            // the four fields empty. Any exception from opening or reading the key
                            // is swallowed, so Load still completes.
                            var key = reg.OpenSubKey(@"Software\Galmevo\Protection");

                            if (key != null)
                            {
                                _FirstName = (string)(key.GetValue("FirstName", ""));
                                _LastName = (string)(key.GetValue("LastName", ""));
                                _Email = (string)(key.GetValue("Email", ""));
                                _Organisation = (string)(key.GetValue("Organisation", ""));

                                if (_FirstName != "")
                                    InternalSave();
                            }
                        }
                        catch
                        { }
                    }
                }
                finally
                {
                    // Releases only a mutex that was acquired, because calling ReleaseMutex
                    // without owning it throws.
                    if (mutexOk)
                    {
                        mutex.ReleaseMutex();
                    }
                }
            }
        }

        void WriteNode(XmlTextWriter writer, string name, string value)
        {
            writer.WriteStartElement(name);
            writer.WriteString(value);
            writer.WriteEndElement();
        }

        // save user profile data to file (without mutex/lock/read-only/file system access handling)
        //
        internal void InternalSave()
        {
            // Creates or overwrites the profile file in UTF-8 with a UserProfile root and five
            // child elements named after the PREF_ constants, matching what Load reads back. I/O
            // exceptions are not caught here.
            using (var xml = new XmlTextWriter(GetConfigFilename(), Encoding.UTF8))
            {
                xml.WriteStartDocument();

                xml.WriteStartElement("UserProfile");

                WriteNode(xml, PREF_FIRSTNAME, _FirstName);
                WriteNode(xml, PREF_LASTNAME, _LastName);
                WriteNode(xml, PREF_EMAIL, _Email);
                WriteNode(xml, PREF_ORGANISATION, _Organisation);
                WriteNode(xml, PREF_REGION, _RegionCode);

                xml.WriteEndDocument();
                xml.Close();
            }
        }

        // saves user profile data to file
        //
        public bool Save()
        {
            // Returns false only when the mutex cannot be acquired within five seconds. Exceptions
            // from InternalSave propagate to the caller after the finally block has released the
            // mutex.
            using (var mutex = new Mutex(false, MUTEX_USERPROFILE))
            {
                bool mutexOk = false;

                try
                {
                    try
                    {
                        mutexOk = mutex.WaitOne(TimeSpan.FromSeconds(5), false);
                    }
                    catch (AbandonedMutexException)
                    {
                        AppUtils.LogError("UserProfile mutex abandoned");

                        mutexOk = true;
                    }

                    if (!mutexOk)
                    {
                        AppUtils.LogError("UserProfile access denied by access by another app");
                        return false;
                    }

                    InternalSave();
                }
                finally
                {
                    if (mutexOk)
                    {
                        mutex.ReleaseMutex();
                    }
                }
            }

            return true;
        }

        // returns code of the first invalid field, 0 if all fields are valid
        //
        public int IsValid()
        {
            // length checks
            if (_FirstName.Length < 2)
            {
                // Returns the first failing check in a fixed order: 1 first name, 2 last name, 4
                // organisation, 5 region, then 3 email. For example, FirstName "Al" with LastName
                // "B" returns 2.
                return 1;
            }

            if (_LastName.Length < 2)
            {
                return 2;
            }

            if (_Organisation.Length < 2)
            {
                return 4;
            }

            if (_RegionCode.Length < 2)
            {
                return 5;
            }

            if (_Email.Length < 6)
            {
                return 3;
            }

            string pattern = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                  @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                  @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";

            var regex = new System.Text.RegularExpressions.Regex(pattern);

            if (!regex.IsMatch(_Email))
            {
                return 3;
            }

            return 0;
        }
    }

    public class UserProfile
    {
        /// <summary>
        /// Created and loaded once by the private constructor. The static properties read and write
        /// its fields directly without saving, so changes reach the file only through Save.
        /// </summary>
        UserProfileData _Data;

        public static string FirstName
        {
            get { return Instance._Data.FirstName; }
            set { Instance._Data.FirstName = value; }
        }

        public static string LastName
        {
            get { return Instance._Data.LastName; }
            set { Instance._Data.LastName = value; }
        }

        public static string Email
        {
            get { return Instance._Data.Email; }
            set { Instance._Data.Email = value; }
        }

        public static string Organisation
        {
            get { return Instance._Data.Organisation; }
            set { Instance._Data.Organisation = value; }
        }

        public static string RegionCode
        {
            get { return Instance._Data.RegionCode; }
            set { Instance._Data.RegionCode = value; }
        }

        public static UserProfileData Data
        {
            get { return Instance._Data; }
            // Copies the values through Assign, so the instance returned by the getter keeps its
            // identity.
            set { Instance._Data.Assign(value); }
        }

        private class Nested
        {
            internal static readonly UserProfile UserProfile;
            static Nested()
            {
                UserProfile = new UserProfile();
            }
        }

        public static UserProfile Instance
        {
            get
            {
                return Nested.UserProfile;
            }
        }

        /// <summary>
        /// Runs the first time any static member reaches Instance, so the profile file, and
        /// possibly the registry, is read at that moment under the mutex.
        /// </summary>
        private UserProfile()
        {
            _Data = new UserProfileData();
            _Data.Load();
        }

        public static void Save()
        {
            // Discards the result, so a mutex timeout here goes unreported to the caller apart
            // from the log entry.
            Instance._Data.Save();
        }

        public static bool IsValid()
        {
            return Instance._Data.IsValid() == 0;
        }

        // ensures profile is valid, promts user if it isn't
        //
        public static bool Validate()
        {
            // SFM-932 Splash form blocks dialog box when major change to license screen.
            if (!IsValid())
            {
                AppUtils.HideSplashFormImmediate();

                // Passes the shared data object to the dialog. A true result saves the data and
                // reports success; any other result falls through to return false.
                if (frmUserProfileDlg.Execute(null, Instance._Data, true))
                {
                    Save();
                    return true;
                }
            }
            else
            {
                return true;
            }

            return false;
        }
    }
}
