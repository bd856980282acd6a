// STAND-IN: the NCVIB vibration web service (the maker's server) is not part of this build.
// This connector keeps the server choice and answers every call as the service being
// unreachable (FAIL), so the tunnel NCVIB upload/download commands report the failure and go on.
using System.Collections.Generic;
using Calnoza.WinForms;
using Galmevo.Shotplus.SPT_NCVIB_Data.Classes;
using QuateLio;

namespace Galmevo.SPTunnels.Ncvib
{
    public class NcvibWebServiceConnector
    {
        public const int OK = 0;
        public const int FAIL = 1;
        public static string PREF_SERVER = "NcvibServer";

        private static NcvibWebServiceConnector _Instance;
        private string _ServerAddress;

        private NcvibWebServiceConnector()
        {
            _ServerAddress = InternetConnection.Instance.InternetSettings.asString(PREF_SERVER, "");
        }

        public static NcvibWebServiceConnector Instance => _Instance ?? (_Instance = new NcvibWebServiceConnector());

        public static string ServerAddress
        {
            get => Instance._ServerAddress;
            set => Instance._ServerAddress = value;
        }

        public static void SaveSettings()
        {
            InternetConnection.Instance.InternetSettings.SetValue(PREF_SERVER, Instance._ServerAddress);
            InternetConnection.SaveSettings();
        }

        /// <summary>No session is ever opened.</summary>
        public static bool LoggedIn => false;

        public static string Username => "";

        public bool Login() => false;

        public bool Logout() => true;

        public static int GetProjects(List<ProjectData> projects, out string errorMessage)
        {
            errorMessage = Unreachable();
            return FAIL;
        }

        public int UploadBlast(int projectId, SptNcvibData data, out string newBlastId, out string errorMessage)
        {
            newBlastId = "";
            errorMessage = Unreachable();
            return FAIL;
        }

        public int UploadProject(int projectId, SptNcvibProjectData data, out string errorMessage)
        {
            errorMessage = Unreachable();
            return FAIL;
        }

        public int DownloadProject(int projectId, out SptNcvibProjectData data, out string errorMessage)
        {
            data = null;
            errorMessage = Unreachable();
            return FAIL;
        }

        /// <summary>The text shown for a result code: the message of the call, else a generic one.</summary>
        public static string ErrorMessage(int result, string message)
        {
            if (result == OK)
                return "";
            return string.IsNullOrEmpty(message) ? Unreachable() : message;
        }

        private static string Unreachable()
        {
            return string.Format("The NCVIB web service ({0}) cannot be reached.", ServerAddress);
        }
    }
}
