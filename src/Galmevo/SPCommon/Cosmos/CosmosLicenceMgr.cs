/*
 * Manages the desktop licence file for the running application: it reads, migrates, saves,
 * verifies and renews a JSON licence kept in the user's roaming Protection folder. An application
 * first calls CreateLicenceMgr, which stores the single instance that every static method then
 * reads for the licence name, accepted application codes, warning window and addon lookup.
 * VerifyLicence checks the stored licence and sets SPFeatures.Variant and
 * SPFeatures.CosmosFeatures from it. The renew paths either show dialogs (RenewLicence,
 * CheckForRenewLicence) or call the licensing API with the active login's token
 * (SilentRenewActivation) and write any valid replacement back through SaveLicence.
 * VerifyLicenceWithServer asks the server whether the stored installation is still valid.
 */
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Cosmos.Authentication;
using Cosmos.Security.Contracts.Post;
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using Galmevo.SPCommon.Cosmos.XApi;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Client;
using QuateLio;
using SHOTPlus.Services;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Cosmos
{
    /// <summary>
    /// Most behaviour is static and depends on the static _Instance. GetCurrentLicence returns null
    /// until CreateLicenceMgr has run, while SaveLicence, VerifyLicence and DeleteLicenceFile
    /// dereference _Instance directly, so the manager must be created before any of them is called.
    /// </summary>
    public class CosmosLicenceMgr
    {
        /// <summary>
        /// These application codes are matched against LicenseDetails.ApplicationCode in
        /// VerifyLicence to pick the SPFeatures variant; any code other than SP6_ORI or SP6_PRM
        /// falls to the standard variant.
        /// </summary>
        public static string SP6_STD = "sp_standard";
        public static string SP6_PRM = "sp_premier";
        public static string SP6_ORI = "sp_galmevo";

        public static string[] SP6_APPLICATION_CODES = { SP6_PRM, SP6_STD, SP6_ORI };
        public static string SP6_LICENCE_NAME = "SPSurface";

        // number of days a notification of expiry will happen
        public static int WARNING_DAYS = 7;
        // number of days to start checking to renew a silent activation
        public static int SILENT_RENEW_DAYS = 15;

        // this build we are always in prod environment even for pre-release
        public static string LICENCE_ENVIRONMENT = "Prod";

        /// <summary>
        /// Set only by CreateLicenceMgr. A second call replaces the earlier manager for every
        /// static method.
        /// </summary>
        protected static CosmosLicenceMgr _Instance = null;

        private readonly string[] _AppCodes;
        private readonly string _LicenceName;
        private readonly int _WarningDays;
        /// <summary>
        /// Maps an addon code found in the licence to the feature code written into
        /// SPFeatures.CosmosFeatures; addons that are not keys here are ignored.
        /// </summary>
        private readonly Dictionary<string, string> _LookupExtensions;

        /// <summary>
        /// Read by CheckForRenewLicence to skip the renew prompt. Nothing in this class sets it, so
        /// callers decide when the user counts as warned.
        /// </summary>
        private bool _HasWarnedLicenceExpiry;

        //----------------------------------------------------------------------
        // for applications to call if they want to use Cosmos licencing
        //----------------------------------------------------------------------
        public static CosmosLicenceMgr CreateLicenceMgr(string licenceName,
                                string[] appcodes, int warningDays,
                                Dictionary<string, string> lookupExtensions)
        {
            // Builds a space-separated list only for the log line, so it ends with a trailing
            // space, for example "sp_premier sp_standard ".
            string codes = "";
            foreach (var app in appcodes)
            {
                codes += app + " ";
            }

            AppUtils.LogInfo($"CosmosLicence.CreateLicenceMgr licence={licenceName} appcodes={codes} warning days={warningDays}");
            foreach (var kvp in lookupExtensions)
            {
                AppUtils.LogInfo("      Addon " + kvp.Key + " => " + kvp.Value);
            }

            // The manager is created before it is published, so a constructor failure, such as a
            // duplicate retained thumbprint, leaves the previous _Instance in place.
            _Instance = new CosmosLicenceMgr(licenceName, appcodes, warningDays, lookupExtensions);
            return _Instance;
        }

        public static CosmosLicenceMgr Instance => _Instance;

        // true when the user chose the older product key licencing over the Cosmos licence; kept
        // with the machine's preferences like the retained certificates
        public static bool UsingLegacyProductKey
        {
            // Stored in machine data rather than user data, so the choice applies to every user on
            // the machine; the setter writes the preference store straight away.
            get => PreferenceMgr.MachineData.asBool("UsingLegacyProductKey", false);
            set
            {
                PreferenceMgr.MachineData.SetValue("UsingLegacyProductKey", value);
                PreferenceMgr.UpdateStore();
            }
        }


        //========================================================================
        // static static methods
        //========================================================================
        public static string LicenceSiteName => GetCurrentLicence()?.LicenseDetails?.SiteName;

        public static bool IsOutOfDate()
        {
            return IsOutOfDate(new Version(Application.ProductVersion));
        }

        /// <summary>
        /// Returns true when the licence was issued for an older version than the one running. For
        /// example, a licence for 6.2.0 checked against 6.3.1 compares as -1, so the result is
        /// true. A missing licence also counts as out of date, and with a debugger attached the
        /// check always passes.
        /// </summary>
        public static bool IsOutOfDate(Version ver)
        {
            if (Debugger.IsAttached) return false;

            if ((GetCurrentLicence()?.LicenseDetails) == null) return true;

            return CompareVersionsMajorMinorBuild(
                new Version(GetCurrentLicence()?.LicenseDetails?.ApplicationVersion), ver) < 0;
        }

        public static int CompareVersionsMajorMinorBuild(Version a, Version b)
        {
            var newA = new Version(a.Major, a.Minor, a.Build);
            var newB = new Version(b.Major, b.Minor, b.Build);
            return newA.CompareTo(newB);
        }

        //------------------------------------------------------------------------
        public static CosmosLicence GetCurrentLicence()
        {
            // The file name comes from the environment and the licence name given to
            // CreateLicenceMgr; with SP6_LICENCE_NAME it is Cosmos-Prod-SPSurface.lic.
            if (_Instance == null) return null;

            // the licence used to be kept in the shared application data folder,
            // it is now kept in the users roaming folder
            var oldFileName = Path.Combine(CalnozaWinUtils.AppDataFolder("Protection", false),
                "Cosmos-" + LICENCE_ENVIRONMENT + "-" + _Instance._LicenceName + ".lic");
            var newFileName = Path.Combine(CalnozaWinUtils.UserAppDataFolder("Protection", false),
                   "Cosmos-" + LICENCE_ENVIRONMENT + "-" + _Instance._LicenceName + ".lic");

            // we move the Roaming folder
            if (!File.Exists(newFileName) && File.Exists(oldFileName))
            {
                var protectionFolder = CalnozaWinUtils.UserAppDataFolder("Protection", false);
                if (!Directory.Exists(protectionFolder))
                {
                    Directory.CreateDirectory(protectionFolder);
                }
                File.Move(oldFileName, newFileName); // Move the roaming licence to new location
                AppUtils.LogInfo("CosmosLicence.GetCurrentLicence moved " + oldFileName + " to " + newFileName);
            }

            // Any read or JSON failure is logged and turned into null, so callers cannot tell a
            // corrupt file from a missing one; both lead to NoLicence in VerifyLicence.
            if (File.Exists(newFileName))
            {
                try
                {
                    AppUtils.LogInfo("CosmosLicence.GetCurrentLicence finds licence file " + newFileName);
                    var licenceData = File.ReadAllText(newFileName);
                    AppUtils.LogDebug(licenceData);
                    return JsonConvert.DeserializeObject<CosmosLicence>(licenceData);
                }
                catch (Exception e)
                {
                    AppUtils.LogException(e, false);
                    return null;
                }
            }

            AppUtils.LogInfo("CosmosLicence.GetCurrentLicence does not find licence file " + newFileName);
            return null;
        }

        //--------------------------------- -----------------------
        public static void SaveLicence(CosmosLicence licence)
        {
            // Writes to the same roaming path that GetCurrentLicence reads and replaces any
            // existing file, so the next read returns this licence.
            var folder = CalnozaWinUtils.UserAppDataFolder("Protection", false);
            var licenceFileName = Path.Combine(folder,
                                    "Cosmos-" + LICENCE_ENVIRONMENT + "-" + _Instance._LicenceName + ".lic");

            AppUtils.LogInfo("CosmosLicence.SaveLicence saves licence file " + licenceFileName);

            var serializedLicence = JsonConvert.SerializeObject(licence);
            AppUtils.LogInfo(serializedLicence);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            File.WriteAllText(licenceFileName, serializedLicence);

            AppUtils.LogInfo("CosmosLicence.SaveLicence Saved licence");
        }

        //=============================================================================
        // public static methods
        //=============================================================================

        public static CosmosLicenceResult VerifyLicence()
        {
            // first, find the licence file
            AppUtils.LogInfo("CosmosLicenceMgr.VerifyLicence");

            // The checks run in a fixed order: the file must exist, the signature must hold, and
            // LicenceValid must pass for the accepted codes. Only then are the variant and feature
            // codes applied. The expiry warning comes last so that more serious failures are
            // reported first.
            var cosLicence = GetCurrentLicence();

            if (cosLicence == null)
            {
                AppUtils.LogInfo("Result: Licence file not found");
                return new CosmosLicenceResult(CosmosLicenceResult.CosmosLicenceVerifyResult.NoLicence, StrResources.stLicError1);
            }

            AppUtils.LogInfo("Licence file found: version " + cosLicence.LicenseDetails.ApplicationVersion);

            try
            {
                // SignatureValid may throw InvalidOperationException; that case is also reported
                // as InvalidLicence but with its own message, so the user can tell it apart from a
                // plain bad signature.
                if (!cosLicence.SignatureValid())
                {
                    AppUtils.LogInfo("Result: Invalid signature");
                    return new CosmosLicenceResult(CosmosLicenceResult.CosmosLicenceVerifyResult.InvalidLicence, StrResources.stLicError2);
                }
            }
            catch (InvalidOperationException ex)
            {
                AppUtils.LogException(ex, true);
                return new CosmosLicenceResult(CosmosLicenceResult.CosmosLicenceVerifyResult.InvalidLicence, StrResources.stLicError3);
            }

            // LicenceValid reports why it failed through res: 1 is a machine id mismatch, 2 an
            // application code mismatch and 3 an expiry. Only expiry maps to ExpiredLicence.
            if (!cosLicence.LicenceValid(out int res, _Instance._AppCodes))
            {
                switch (res)
                {
                    case 1:
                        AppUtils.LogInfo("Result: Licence invalid machine ids dont match");
                        return new CosmosLicenceResult(CosmosLicenceResult.CosmosLicenceVerifyResult.InvalidLicence, StrResources.stLicError4);
                    case 2:
                        AppUtils.LogInfo("Result: Licence invalid app id dont match");
                        return new CosmosLicenceResult(CosmosLicenceResult.CosmosLicenceVerifyResult.InvalidLicence, StrResources.stLicError5);
                    case 3:
                        AppUtils.LogInfo("Result: Licence has expired");
                        return new CosmosLicenceResult(CosmosLicenceResult.CosmosLicenceVerifyResult.ExpiredLicence, StrResources.stLicError6);
                }
            }

            // The previous variant is kept so that NotificationLicenceChanged is posted only when
            // the licence actually changes the variant, not on every verification.
            var oldSpVariant = SPFeatures.Variant;

            // get the LE variant then get the extra licences
            if (cosLicence.LicenseDetails.ApplicationCode == SP6_ORI)
            {
                SPFeatures.Variant = SPFeatures.SPVariant.ShotplusGalmevo;
            }
            else
                if (cosLicence.LicenseDetails.ApplicationCode == SP6_PRM)
            {
                SPFeatures.Variant = SPFeatures.SPVariant.ShotplusPrem;
            }
            else
            {
                SPFeatures.Variant = SPFeatures.SPVariant.Shotplus;
            }

            if (oldSpVariant != SPFeatures.Variant)
            {
                NotificationMgr.PostNotification(new NotificationLicenceChanged());
            }

            // set the extension codes
            var sCodes = "";
            // Produces a pipe-terminated list of mapped feature codes. For example, addons
            // ["a","b"] with a lookup holding only a→X give "X|".
            foreach (var addon in cosLicence.LicenseDetails.Addons)
            {
                if (_Instance._LookupExtensions.ContainsKey(addon))
                {
                    sCodes += _Instance._LookupExtensions[addon] + "|";
                }
            }
            SPFeatures.CosmosFeatures = sCodes;

            // Check expiry last as other messages are more urgent
            var expiryDays = (cosLicence.LicenseDetails.ExpiryDate.Date - DateTime.UtcNow.Date).Days;

            if (expiryDays <= _Instance._WarningDays)
            {
                AppUtils.LogInfo($"Result: Licence will expire soon variant={SPFeatures.Variant} extensions {SPFeatures.CosmosFeatures}");
                return new CosmosLicenceResult(CosmosLicenceResult.CosmosLicenceVerifyResult.WarnExpiry, string.Format(StrResources.stLicExpirySoon, expiryDays));
            }

            AppUtils.LogInfo($"Result: Success variant={SPFeatures.Variant} extensions {SPFeatures.CosmosFeatures}");
            return new CosmosLicenceResult(CosmosLicenceResult.CosmosLicenceVerifyResult.Licensed, string.Format(StrResources.stLicExpiry, cosLicence.LicenseDetails.ExpiryDate));
        }

        /// <summary>
        /// Shows the request dialog and then re-verifies from disk. WarnExpiry counts as success,
        /// because the licence still works while it is close to expiry.
        /// </summary>
        public static bool RequestLicence()
        {
            AppUtils.LogInfo("CosmosLicenceMgr.RequestLicence");
            if (!XApi.frmRequestLicence.Execute(AppUtils.MainForm))
            {
                AppUtils.LogInfo("CosmosLicenceMgr.RequestLicence failed");
                return false;
            }
            var result = CosmosLicenceMgr.VerifyLicence();
            AppUtils.LogInfo($"CosmosLicenceMgr.RequestLicence verify {result.VerificationResult}");
            return result.VerificationResult == CosmosLicenceResult.CosmosLicenceVerifyResult.Licensed ||
                    result.VerificationResult == CosmosLicenceResult.CosmosLicenceVerifyResult.WarnExpiry;
        }

        /// <summary>
        /// terminate tells the caller to close or restart the application. It is false when there
        /// was no licence to renew, true when renewal was cancelled or failed, and on success true
        /// only if the renewed licence has a different application code. The variant is chosen only
        /// during verification, so a changed code needs a restart to take effect.
        /// </summary>
        public static bool RenewLicence(IWin32Window parent, bool withRetry, out bool terminate, bool silent = false)
        {
            AppUtils.LogInfo("CosmosLicenceMgr.RenewLicence");
            var savedAppCode = "";
            var license = GetCurrentLicence();

            if (license == null)
            {
                terminate = false;
                return false;
            }
            savedAppCode = license.LicenseDetails.ApplicationCode;

            frmRenewLicence.Execute(parent ?? AppUtils.MainForm, license, withRetry, out var renewed);
            // The licence is read from disk again after the dialog, so the result and the
            // application-code comparison reflect whatever file is there once the dialog closes.
            license = GetCurrentLicence();

            if (license == null || !renewed)
            {
                // cancelled or failed.
                terminate = true;
                return false;
            }

            // Check to see if we need to restart the applicaton.
            terminate = savedAppCode != license.LicenseDetails.ApplicationCode;

            return true;
        }

        // this method is intended to run on a background thread and silently renew a machine activation if its
        // close to expiry
        public static void SilentRenewActivation(bool ignoreDaysLeft = false)
        {
            AppUtils.LogInfo("Attempt to silently renew cosmos activation");
            if (CosmosAuthenticator.Instance.ActiveLogin == null)
            {
                AppUtils.LogInfo("SilentRenewActivation: no active login");
                return;
            }

            // check we are logged into the same server
            var instanceUri = new Uri(CosmosAuthenticator.Instance.ActiveLogin.Authority);
            var odsUri = CosmosConfiguration.OdsplatformApiUri();
            // Compares the login's authority with the API base URI using
            // CosmosLicenceAuthorityComparer, so an access token issued by a different server is
            // never sent to this API.
            if (!CosmosLicenceAuthorityComparer.Instance.Equals(odsUri, instanceUri))
            {
                AppUtils.LogInfo("SilentRenewActivation: inconsistent server instance");
                return;
            }

            var cosLicence = GetCurrentLicence();
            if (cosLicence == null) return;

            // check we need to renew
            var daysLeft = (cosLicence.LicenseDetails.ExpiryDate.Date - DateTime.UtcNow.Date).Days;
            AppUtils.LogDebug($"Cosmos activation has {daysLeft} days left");
            if (daysLeft > SILENT_RENEW_DAYS && !ignoreDaysLeft)
            {
                AppUtils.LogInfo($"SilentRenewActivation: ignored since more than {SILENT_RENEW_DAYS} days left of activation");
                return;
            }
            // Calls the async void overload. This method returns as soon as that overload reaches
            // its first await, so callers get no completion signal and no result.
            SilentRenewActivation(cosLicence);
        }

        // in turn we call the asynchronous version. We return once we have confirmed we have all the data we can submit
        private static async void SilentRenewActivation(CosmosLicence licence)
        {
            AppUtils.LogInfo("Silently renewing cosmos activation");
            if (licence == null)
                throw new ArgumentException("Licence must be set before calling");

            if (CosmosAuthenticator.Instance.ActiveLogin == null)
                throw new ArgumentException("ActiveLogin must be set before calling");

            var licenseId = licence.LicenseDetails.LicenseId;
            var siteId = licence.LicenseDetails.SiteId;

            try
            {
                var client = new DesktopLicensingApi(CosmosConfiguration.OdsplatformApiUri().AbsoluteUri);
                client.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

                var result = await client.ActivateDesktopInstallationWithHttpInfoAsync(siteId, GetLicenseActivation(licenseId));
                AppUtils.LogInfo($"Silent renew activation request result {result.StatusCode}");
                if (result.StatusCode == 200)
                {
                    CosmosLicence newLicence = new CosmosLicence(result.Data);
                    // The new licence is saved only if it passes both the application-code and
                    // signature checks, so a rejected response can never replace a working licence
                    // file.
                    if (newLicence.LicenceValid(out var res, CosmosLicenceMgr.Instance.AppCodes) && newLicence.SignatureValid())
                    {
                        CosmosLicenceMgr.SaveLicence(newLicence);
                        AppUtils.LogInfo("Silent renew activation successful");
                    }
                    else
                    {
                        AppUtils.LogInfo($"Silent renew activation validation failed result {res}");
                    }
                }
            }
            catch (Exception ex)
            {
                AppUtils.LogException(ex, false);
            }
        }

        //-------------------------------------------------------------------------------------
        public static void CheckForRenewLicence(IWin32Window parent, int days)
        {
            AppUtils.LogInfo("CosmosLicenceMgr.CheckForRenewLicence");
            var cosLicence = GetCurrentLicence();

            if (cosLicence == null) return;

            var expiryDays = (cosLicence.LicenseDetails.ExpiryDate.Date - DateTime.UtcNow.Date).Days;

            if (expiryDays > days) return;

            if (expiryDays > 0)
            {
                if (!_Instance.HasWarnedLicenceExpiry)
                {
                    // Ask to renew.
                    if (MessageBoxEnh.Show(parent, string.Format(StrResources.stAppLicWillExpire, expiryDays),
                        StrResources.stLicenseExpiry, true, null, MessageBoxIcon.Asterisk, new[] { new MessageBoxEnhButton(StrResources.stRenew, (int)DialogResult.OK, "", true, false) }) == -1)
                        return;
                    // The result and terminate flag are discarded here because the licence has not
                    // expired yet; the current session keeps running whatever the outcome.
                    RenewLicence(parent, true, out _);
                }
            }
            else
            {
                // this is a serious condition. We've tried to silently renew the activation
                // and for some reason it has not been renewed. 

                // the best thing we can do is show a message to the user and exit the application

                XtraMessageBox.Show(parent, StrResources.stActivationExpired,
                    StrResources.stLicenseExpiry, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // The application exits when renewal fails or is cancelled, and also when it
                // succeeds with a different application code, since the variant applied at
                // start-up would no longer match the licence.
                if (RenewLicence(parent, true, out var terminate) == false || terminate == true)
                {
                    // Terminate application
                    Application.Exit();
                    return;
                }
            }
        }

        //---------------------------
        public static void DeleteLicenceFile(out bool terminate)
        {
            // first, find the licence file
            terminate = false;
            var licenceFileName = Path.Combine(CalnozaWinUtils.UserAppDataFolder("Protection", false),
                    "Cosmos-" + LICENCE_ENVIRONMENT + "-" + _Instance._LicenceName + ".lic");
            if (File.Exists(licenceFileName))
            {
                File.Delete(licenceFileName);
                terminate = true;
            }
        }

        //============================================================================
        // instance variables and methods
        //============================================================================
        public string[] AppCodes => _AppCodes;

        public bool HasWarnedLicenceExpiry
        {
            get => _HasWarnedLicenceExpiry;
            set => _HasWarnedLicenceExpiry = value;

        }

        /// <summary>
        /// Maps a certificate thumbprint to a base64 certificate. The map is persisted in machine
        /// preferences as two parallel arrays, OldPublicThumbprints and OldPublicCerts.
        /// </summary>
        public Dictionary<string, string> PublicKeys { get; set; }

        //------------------------------------------------------------------------
        public CosmosLicenceMgr(string licenceName,
                                string[] appCodes, int warningDays,
                                Dictionary<string, string> lookupExtensions)
        {
            _LicenceName = licenceName;
            _AppCodes = appCodes;
            _WarningDays = warningDays;
            _LookupExtensions = lookupExtensions;

            PublicKeys = new Dictionary<string, string>();
            // load retained certificates.
            var sThumbprints = PreferenceMgr.MachineData.asStringArray("OldPublicThumbprints");
            var sPublicKeys = PreferenceMgr.MachineData.asStringArray("OldPublicCerts");
            // The two arrays are paired by index. If their lengths differ, none of them are
            // loaded, and the later write-back then stores only what is in the map. A repeated
            // thumbprint would make Add throw.
            if (sThumbprints.Length == sPublicKeys.Length)
            {
                for (int i = 0; i < sThumbprints.Length; i++)
                {
                    PublicKeys.Add(sThumbprints[i], sPublicKeys[i]);
                }
            }

            // for pre-release we changed the way we operate and messed up the old public certificate
            // use the one from pre-release
            if (!PublicKeys.ContainsKey("80E58DC4602C5AB10FBE1FFA2A2B97AD9A081E57"))
            {
                PublicKeys.Add("80E58DC4602C5AB10FBE1FFA2A2B97AD9A081E57",
                    "MIIFnjCCA4agAwIBAgIQBpR576Z+RsyDcbbDiZXBwDANBgkqhkiG9w0BAQsFADBLMR4wHAYDVQQDExVjb3" +
                    "Ntb3MtcHJvZC1saWNlbnNpbmcxDjAMBgNVBAoTBU9yaWNhMQwwCgYDVQQIEwNOU1cxCzAJBgNVBAYTAkFVMC" +
                    "AXDTI2MDYxNzIyNDgwOVoYDzIxMjYwNjE3MjI1ODA5WjBLMR4wHAYDVQQDExVjb3Ntb3MtcHJvZC1saWNlbn" +
                    "NpbmcxDjAMBgNVBAoTBU9yaWNhMQwwCgYDVQQIEwNOU1cxCzAJBgNVBAYTAkFVMIICIjANBgkqhkiG9w0" +
                    "BAQEFAAOCAg8AMIICCgKCAgEAsn/bWDsGCAdPRTFE1j8SUVmy+tKl8t6FCn/u4fez6aR0J86b48XOKGIUvVTFo" +
                    "aCb/NCAc+FusiybaMbZ616odoHCh+QOg63es45rhdLZf1QiFOvALnnAI099Z+JmAJCoFP1SeB9sOkJq35hq" +
                    "6lUTr3rnw88ug3yNEr8OiFjcLeUWuRVSs9FbAA+PJ58PK6XnCKR5/PGw5Xm8ffvxCVHAAz4uBRbymgQoqePvzQ2Q" +
                    "gtU59N1kwEc5gaoUAyR0YE0C0+iXsaGhP7wlQZF+OgZIPP20OGD+KMgg+sZPnJUjNaNpsTyoVrqyK6s+H04Jbw" +
                    "W38Y63vxOPI+yyrFiZ8ualmuwQsuf00OEmav6o49iYBPEzdVAOwmfO5O6jgTHwvj4yn7LbK9jgBRCIlUkDkcpFX" +
                    "yVa5+c2sGR+afz6JoQR62yXowgFCCVR9rffyAPzwlCP4pUTbBPUw1UM3LhwuRiAsyNA03eXnsSA8Xu5y66h" +
                    "YwR5YYDBDdEH/Ilt8/WSvMDEnI34PRjWiVEWpBjIcDR6jnChOIK740z/V/epiFnkOPacWavZojFvAz36/tSR" +
                    "ym42ZpYtc1S7GF5wBabb+QBIjnOutoiN7MHVDdDh/nwTwnhQ1aYJ+iaKuVrKN+xGH3MSL1h40TqAh41DHSn7xF" +
                    "AGM6ybL/irIEpc5Pffj5nYXfkCAwEAAaN8MHowDgYDVR0PAQH/BAQDAgWgMAkGA1UdEwQCMAAwHQYDVR0l" +
                    "BBYwFAYIKwYBBQUHAwEGCCsGAQUFBwMCMB8GA1UdIwQYMBaAFKoaXv/xKzuqQi0ccCTvY4dR8BQmMB0GA1UdD" +
                    "gQWBBSqGl7/8Ss7qkItHHAk72OHUfAUJjANBgkqhkiG9w0BAQsFAAOCAgEAfwgmyj9bJ3blUXLTDxu1F3N" +
                    "WVV6TsDEJ0HRiedbHu5kjH5Avs71o2RbiG3NytRtvfswW1yDU82Ud+e0V+iLo4fpCqwWK4I6781NDI/YQJB" +
                    "VB+8A0ONuZlU9aoeZxlG1lqk33P10+TAGGe7R1kqXUi6Drx4XVIt2uVNmBBHDtoqowQiijSWjyhxF+FpqXr" +
                    "CBydY+r4Wg0zLvOkcQAJvz/6KdpADXbf/KECBwwurvIIa3ytebRyJGR2VgrcI65u7Srf0lQuJavNyQ" +
                    "Lq35OCYqpkH/UOPBeU+qWmcP90mSwrxRdabOp6jRdKE0m+WovCzbkP1xaAFSGu7kc1CqkqFG2Vq1Ka9" +
                    "6ABBi4ZxBHRehymfiwjT+b0YbuE8IxV/wZpLkoqa1TD3GfX2RJfaQVa8uOKrgYrZSqX96ie70E2bdsrU" +
                    "utLVIfHsCHvM1PlD9OlYjlhvHHSveSQU5LcF3z/HAmkAqnULHwqyU2N3n8PBl+Iz3t8yQ15szTqjw8jMX/EOYnJn5" +
                    "Mobg18ldaQfQbS2o0EiW9Xf+Ord1FktsnOMJYp4TboDRZbHBnuvI66aAZtpE4MlfgecCFHckHjS" +
                    "qFXSZLuOZapoxTnFk/nq4rO63MepqlDnsvW2OMR8NLxds8WbqztlfwJDar1FBtmwXVXI5W" +
                    "3sQGVThgSs5BId86R2YiIQM=");
                // Keys and Values of the same unchanged Dictionary enumerate in matching order,
                // which keeps the two stored arrays paired by index for the next load.
                PreferenceMgr.MachineData.SetValue("OldPublicThumbprints", PublicKeys.Keys.ToArray());
                PreferenceMgr.MachineData.SetValue("OldPublicCerts", PublicKeys.Values.ToArray());
                PreferenceMgr.UpdateStore();
            }
        }

        // called when a stored license exists to confirm there has not been a manual revoke in the cloud
        public bool VerifyLicenceWithServer()
        {
            var currentLicense = GetCurrentLicence();
            if (currentLicense == null) return true;

            AppUtils.LogInfo("CosmosLicenceMgr.VerifyLicenceWithServer");
            
            var savedEnvironment = CosmosConfiguration.Environment;
            try
            {
                // force the production API url                
                CosmosConfiguration.Environment = CosmosEnvironment.Production;

                var client = new DesktopLicensingApi(CosmosConfiguration.OdsplatformApiUri().AbsoluteUri);
                var result = client.CheckDesktopInstallationIsValidWithHttpInfo(currentLicense.LicenseDetails.DesktopInstallationId);
                if (result.StatusCode == 200)
                {
                    return true;
                }
                return false;
            }
            catch (ApiException tex)
            {
                if (tex.ErrorCode == 402)
                {
                    // we return on activation failure - current licence not valid
                    return false;
                }
                // if we can't verify with server we must assume valid licence
                return true;
            }
            catch
            {
                return true;
            }
            finally
            {
                CosmosConfiguration.Environment = savedEnvironment;
            }
        }

        //-------------------------------
        public void TrackRequestLicense(string message)
        {
            // An empty username is sent when there is no active login, so the event is still
            // tracked.
            Dictionary<string, string> properties = new Dictionary<string, string>
            {
                { "Username", CosmosAuthenticator.Instance?.ActiveLogin?.Username ?? string.Empty }
            };
            AnalyticsService.Instance.TrackEvent(message, properties, null);
        }
        //-------------------------------
        public static string GetStage()
        {
            return "prod";
        }

        public static string GetVersion()
        {
            var apiVersion = new Version(Application.ProductVersion);
            return apiVersion.ToString(3);
        }

        /// <summary>
        /// Builds the activation request from the device id, machine name, local user name, licence
        /// id, version, stage and signing thumbprint. These are the details the silent renewal
        /// sends for the current machine.
        /// </summary>
        public static DesktopInstallationLicenseActivation GetLicenseActivation(Guid licenceId)
        {
            var computerHash = CosmosLicence.GetDeviceID();
            var computerName = Environment.MachineName;
            var computerUser = Environment.UserName;
            AppUtils.LogInfo("Requesting licence machine hash " + computerHash + ", Name " + computerName + ", User " + computerUser + ", Thumprint " + CosmosLicence.GetThumbprint());
            return new DesktopInstallationLicenseActivation
            {
                ComputerHash = computerHash,
                ComputerName = computerName,
                LocalUsername = computerUser,
                LicenseId = licenceId,
                ApplicationVersion = CosmosLicenceMgr.GetVersion(),
                ApplicationStage = CosmosLicenceMgr.GetStage(),
                SigningThumbprint = CosmosLicence.GetThumbprint()
            };
        }

        /// <summary>
        /// Applies the same addon-to-feature mapping as VerifyLicence, producing a pipe-terminated
        /// string, but reads the lookup from _Instance rather than this object and does not change
        /// SPFeatures.
        /// </summary>
        internal string GetExtensions(CosmosLicence cosLicence)
        {
            var sCodes = "";
            foreach (var addon in cosLicence.LicenseDetails.Addons)
            {
                if (_Instance._LookupExtensions.ContainsKey(addon))
                {
                    sCodes += _Instance._LookupExtensions[addon] + "|";
                }
            }
            return sCodes;
        }
    }

    /// <summary>
    /// Carries a verification outcome together with a message that is already localised and
    /// formatted for display to the user.
    /// </summary>
    public class CosmosLicenceResult
    {
        /// <summary>
        /// RequestLicence treats both WarnExpiry and Licensed as a usable licence.
        /// </summary>
        public enum CosmosLicenceVerifyResult
        {
            NoLicence,
            InvalidLicence,
            ExpiredLicence,
            WarnExpiry,
            Licensed
        }
        public CosmosLicenceVerifyResult VerificationResult { get; set; }

        public string Message { get; set; }

        public CosmosLicenceResult(CosmosLicenceVerifyResult result, string message)
        {
            VerificationResult = result; Message = message;
        }
    }
}
