/*
 * Holds one process-wide set of internet settings (whether to go online, request timeout, web view
 * control type and proxy credentials) and pushes them onto SOAP clients, WebClient and WebRequest
 * objects before they are used. The first touch of Instance builds the object through the nested
 * holder. Its constructor loads settings from a separate Internet config store, falls back to a
 * copy of the application's own preference node when that store is empty, and then lets a
 * /NOINTERNET command line switch turn internet use off. Changes made through the properties stay
 * in memory until SaveSettings writes them back. CheckServiceException and LogProxy turn network
 * failures and proxies into text for messages and logs.
 */
using System;
using System.Net;
using System.Web.Services.Protocols;
using System.ServiceModel;
using QuateLio.Properties;
using Calnoza.WinForms;
using Calnoza.Utils.IO;

namespace QuateLio
{
    /// <summary>
    /// This class manages the internet access settings ( use internet, timeout,
    /// proxy credentials ) used by the web service clients
    /// 
    ///  inits from and save to prefs
    /// </summary>

    public class InternetConnection
    {
        /// <summary>
        /// Reading this property is what triggers loading the settings, because the nested holder
        /// creates the single instance on first access.
        /// </summary>
        public static InternetConnection Instance
        {
            get
            {
                return Nested.WebServiceBaseConnector;
            }
        }

        /// <summary>
        /// Name of the child node, under the shared application preference node, that holds every
        /// value below; the keys that follow are leaf names within it.
        /// </summary>
        public const string PREF_ROOT = "WebServices";
        public const string PREF_USE_INTERNET = "UseInternet";              // bool 
        public const string PREF_TIMEOUT = "Timeoutms";                    // int
        /// <summary>
        /// Passed as the file name to the preference manager, so these settings live in their own
        /// store apart from the main user configuration.
        /// </summary>
        public const string PREF_CONFIG_FILE = "Internet";
        public const string PREF_WEBCONTROLTYPE = "WebViewType";              // int

        /// <summary>
        /// Also registered as the preference default, so a fresh store yields a 100000 ms request
        /// timeout.
        /// </summary>
        public const int DEF_TIMEOUT = 100000;                          // default timeout, 100 secs

        // Service settings
        private bool _UseInternet;
        /// <summary>
        /// Store that backs _InternetSettings; _SaveSettings commits through it, so both must refer
        /// to the same store.
        /// </summary>
        private XmlUserPreferenceMgr _InternetConfig;
        private IPreferenceNode _InternetSettings;
        private int _TimeoutMilliSecs;
        private int _WebControlType;
        /// <summary>
        /// Loaded from and saved to _InternetSettings alongside the plain values.
        /// </summary>
        private ProxyCredentials _Proxy = new ProxyCredentials();

        public bool UseInternet
        {
            get
            {
                return _UseInternet;
            }
            set
            {
                _UseInternet = value;
            }
        }

        /// <summary>
        /// thread this * Legacy API *, may still be useful in options dialog to set the UI controls
        /// </summary>
        public ProxyCredentials ProxyCredentials
        {
            get
            {
                return _Proxy;
            }
        }

        /// <summary>
        /// underlying preference node for serialising settings 
        /// proxy credentials etc. out and back in
        /// </summary>
        public IPreferenceNode InternetSettings
        {
            get
            {
                return _InternetSettings;
            }
        }

        public int TimeoutMilliSecs
        {
            get
            {
                return _TimeoutMilliSecs;
            }
            set
            {
                _TimeoutMilliSecs = value;
            }
        }

        public int WebControlType
        {
            get
            {
                return _WebControlType;
            }
            set
            {
                _WebControlType = value;
            }
        }

        /// <summary>
        /// Protected, so callers go through Instance; the constructor reads preferences at once, so
        /// creating the object has side effects.
        /// </summary>
        protected InternetConnection()
        {
            _Initialize();
        }

        // as well as allowing the customised control interface on the user controls this method
        // sets the ProxyCredentials ( IProxyCredentialsClient )
        public static void SetProxy(SoapHttpClientProtocol service)
        {
            // Timeout and proxy are copied at call time, so a service set up before the settings
            // change keeps the old values until this runs again.
            service.Timeout = Instance._TimeoutMilliSecs;

            if (Instance.ProxyCredentials != null)
            {
                service.Proxy = Instance.ProxyCredentials.GetProxyCredentials();
            }
        }

        public static void SetConnection(SoapHttpClientProtocol service, string serverAddress, string serviceLocation, bool https)
        {
            // Starts as plain http; only a non-local address can be switched to https.
            string sURL = "http://";

            // Any address containing localhost, in any letter case, takes this branch and stays on
            // http even when https is true.
            if (serverAddress.ToLower().Contains("localhost"))
            {
                sURL += serverAddress + "/" + serviceLocation.Substring(serviceLocation.IndexOf('/') + 1);

            }
            else
            {
                if (https)
                {
                    sURL = "https://";
                }

                sURL += serverAddress + "/" + serviceLocation;
            }
            service.Url = sURL;

            service.Timeout = Instance._TimeoutMilliSecs;

            if (Instance.ProxyCredentials != null)
            {
                service.Proxy = Instance.ProxyCredentials.GetProxyCredentials();
            }

        }

        /// <summary>
        /// WebClient has no timeout property, so only the proxy is applied here.
        /// </summary>
        public static void SetProxy(WebClient client)
        {
            if (Instance.ProxyCredentials != null)
            {
                client.Proxy = Instance.ProxyCredentials.GetProxyCredentials();
            }
        }

        public static void SetProxy(System.Net.WebRequest request)
        {
            request.Timeout = Instance._TimeoutMilliSecs;

            if (Instance.ProxyCredentials != null)
            {
                request.Proxy = Instance.ProxyCredentials.GetProxyCredentials();
            }
        }

        /// <summary>
        /// Persists the current in-memory values, including a UseInternet of false that came only
        /// from the /NOINTERNET switch.
        /// </summary>
        public static void SaveSettings()
        {
            Instance._SaveSettings();
        }

        /// <summary>
        /// Returns true when the exception is one of the known communication failures, with message
        /// holding user-facing text from the string resources; otherwise returns false with the raw
        /// exception message, leaving the caller to decide what to do.
        /// </summary>
        public static bool CheckServiceException(Exception ex, out string message)
        {
            // WebException derives from InvalidOperationException, so this test must stay ahead of
            // the InvalidOperationException branch or web failures would lose their status text
            // and logging.
            if (ex is WebException)
            {
                WebException webex = ex as WebException;

                string status = webex.Status.ToString();
                // A protocol error status alone says little; when an HTTP response is attached,
                // its status code, such as NotFound, is shown instead.
                if (webex.Status == WebExceptionStatus.ProtocolError &&
                    webex.Response is HttpWebResponse)
                {
                    // more informative url requested not found errors etc.
                    status = (webex.Response as HttpWebResponse).StatusCode.ToString();
                }

                message = string.Format(StrResources.stWebCommError, status);
                AppUtils.LogError(webex.Message);
                return true;
            }
            else if (ex is SoapException)
            {
                SoapException sex = ex as SoapException;

                message = string.Format(StrResources.stWebCommError, sex.Code);
                AppUtils.LogError(sex.Message);
                return true;
            }
            else if (ex is UriFormatException)
            {
                UriFormatException urifex = ex as UriFormatException;

                AppUtils.LogError(ex.Message);
                message = StrResources.stBadUri;
                return true;
            }
            else if (ex is System.InvalidOperationException)
            {
                // These are reported with their own text and are not logged.
                message = ex.Message;
                return true;
            }
            else if (ex is ActionNotSupportedException)
            {
                ActionNotSupportedException anse = ex as ActionNotSupportedException;

                message = string.Format(StrResources.stActionNotSupported, anse.Message);
                AppUtils.LogError(anse.Message);
                return true;
            }

            message = ex.Message;
            return false;
        }

        /// <summary>
        /// Only a WebProxy reveals its address; any other IWebProxy implementation is reported
        /// generically.
        /// </summary>
        public static string LogProxy(IWebProxy proxy)
        {
            if (proxy == null)
            {
                return "null proxy";
            }
            else if (proxy is WebProxy)
            {
                return (proxy as WebProxy).Address.AbsoluteUri;
            }
            else
            {
                return "unknown proxy";
            }
        }

        /// <summary>
        /// Order matters: the store is read, an empty settings node is seeded from the application
        /// node, defaults fill missing keys, values are read into fields, and only then can the
        /// command line override them.
        /// </summary>
        private void _Initialize()
        {
            //
            // Create Internet.config settings in appData folder to override
            // default user.config settings saved for the app.
            // Default install will not have this file so don't factor
            //
            _InternetConfig = new XmlUserPreferenceMgr(PreferenceMgr.Instance.Company, PREF_CONFIG_FILE, "");
            _InternetConfig.InternalReadStore();
            // Navigates to the application node and then its WebServices child inside the separate
            // store's machine data.
            _InternetSettings = (_InternetConfig as PreferenceMgr).MachineDataRoot.NavigatePath(Utilities.PREF_NODENAME + "/" + PREF_ROOT);

            // overlay the user.config settings into the Internet.config space
            // if Internet.config not found
            if (_InternetSettings.Count == 0)
            {
                // if user.config settings exist
                if (PreferenceMgr.MachineData.DoesPathExist(Utilities.PREF_NODENAME))
                {
                    if (PreferenceMgr.MachineData[Utilities.PREF_NODENAME].Count > 0)
                    {
                        // Copies the whole application node only when it has content, so an empty
                        // source leaves the defaults below to supply every value.
                        _InternetSettings.CopyFrom(PreferenceMgr.MachineData[Utilities.PREF_NODENAME]);
                    }
                }
            }

            // set up defaults
            _InternetSettings.SetDefault(PREF_USE_INTERNET, "true" );
            // Defaults are registered before the reads below so asBool and asInteger have a value
            // on a fresh store.
            _InternetSettings.SetDefault(PREF_TIMEOUT, DEF_TIMEOUT);
            // New settings default to the Geckofx web control type.
            _InternetSettings.SetDefault(PREF_WEBCONTROLTYPE, (int)ProxyCredentials.WebControlType.Geckofx);
            // add proxy defaults
            ProxyCredentials.SetPreferenceDefaults(_InternetSettings);


            // apply from settings
            _UseInternet = _InternetSettings.asBool(PREF_USE_INTERNET);
            _TimeoutMilliSecs = _InternetSettings.asInteger(PREF_TIMEOUT);
            _WebControlType = _InternetSettings.asInteger(PREF_WEBCONTROLTYPE);
            _Proxy.LoadFromPreferences( _InternetSettings);

            // command line parameters /NOINTERNET - flag used when testing locally
            string[] sArgs = Environment.GetCommandLineArgs();
            // Compared in upper case, so /nointernet also matches; the switch changes only the
            // field and not the stored preference.
            for (int i = 0; i < sArgs.Length; i++)
            {
                if (sArgs[i].ToUpper().Equals("/NOINTERNET"))
                {
                    _UseInternet = false;
                }
            }
        }

        /// <summary>
        /// attempt to start with what we think is the correct settings
        /// so reset to IE settings if given the option
        /// </summary>
        private void CheckDefaultProxySettings()
        {
            // Lets the proxy credentials compare themselves with the system default proxy, then
            // writes the outcome straight to the store.
            _Proxy.CheckAgainstDefaultProxy();
            _SaveSettings();
        }

        private void _SaveSettings()
        {
            try
            {
                _InternetSettings.SetValue(PREF_USE_INTERNET, _UseInternet);
                _InternetSettings.SetValue(PREF_TIMEOUT, _TimeoutMilliSecs);
                _InternetSettings.SetValue(PREF_WEBCONTROLTYPE, _WebControlType);
                _Proxy.SaveToPreferences(_InternetSettings);
                // Nothing reaches the file until this update; any exception here or in the lines
                // above is swallowed, so SaveSettings returns normally whether or not the store
                // was written.
                _InternetConfig.InternalUpdateStore();
            }
            catch (Exception)
            {
            }
        }

        private class Nested
        {
            // Explicit static constructor to tell C# compiler not to mark type as beforefieldinit
            static Nested()
            {
            }

            /// <summary>
            /// Created once on first access; its constructor runs _Initialize, so the preference
            /// manager must be usable by then.
            /// </summary>
            internal static readonly InternetConnection WebServiceBaseConnector = new InternetConnection();
        }

        public override string ToString()
        {
            if (!_UseInternet)
            {
                return StrResources.stWebNoNotUseInternet;
            }

            // When internet use is on, the text comes from the proxy's short description.
            return string.Format(_Proxy.ProxyShortDescription());
        }

    }
}
