using Galmevo.Common.Utilities;
using System.Deployment.Application;
using System.IO;

namespace Galmevo.Common.Net
{
    /// <summary>
    /// Helpers for apps installed by ClickOnce. Outside a network deployment they return null or do
    /// nothing.
    /// </summary>
    public static class ClickOnceHelper
    {
        public static bool IsClickOnce()
        {
            return ApplicationDeployment.IsNetworkDeployed;
        }

        public static string GetDownloadURL()
        {
            if(IsClickOnce())
            {
                // CurrentDeployment is read only when the app is network deployed, because
                // otherwise there is no current deployment.
                return ApplicationDeployment.CurrentDeployment.UpdateLocation.ToString();
            }
            return null;
        }

        public static void SetUninstallIcon(string iconPath)
        {
            if(!File.Exists(iconPath))
            {
                return;
            }

            var url = GetDownloadURL();
            // A null URL short-circuits, so CurrentDeployment is never touched outside a
            // deployment. The icon is written only on the first run of an installed or updated
            // version.
            if(string.IsNullOrWhiteSpace(url) || !ApplicationDeployment.CurrentDeployment.IsFirstRun)
            {
                // if we're running in debug mode, there is no download url...
                return;
            }

            // loop through the registry key to find which entry in the registry the download url is located
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall"))
            {
                if (key == null)
                {
                    return;
                }

                // The entry is found by an exact, case-sensitive match of UrlUpdateInfo against
                // the update location. Only the first match is changed.
                foreach (var subKeyName in key.GetSubKeyNames())
                {
                    using (var subkey = key.OpenSubKey(subKeyName, true))
                    {
                        var value = subkey.GetValue("UrlUpdateInfo");
                        if (value == null || value.ToString() != url)
                        {
                            continue;
                        }

                        // match was found, set the icon location
                        subkey.SetValue("DisplayIcon", iconPath);
                        break;
                    }
                }
            } // using
        }

    } // class
} // namespace
