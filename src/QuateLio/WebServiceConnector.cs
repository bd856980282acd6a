/*
 * A singleton that holds the update server address and hands out SOAP service proxies configured
 * for it. WebService returns a progress-reporting proxy when the app config registers
 * ProgressExtension as a SOAP extension, and the plain proxy otherwise. Each access points the
 * proxy at the current server, with a fixed local URL for any address containing "localhost".
 * Initialize registers the settings page and the default server, and SaveSettings stores the
 * address. The test methods report connectivity, and CheckProxy retries a failed connection
 * through the fallback proxy when proxy mode is automatic.
 */
using System;
using System.Configuration;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;

using Calnoza.WinForms;

using QuateLio.Forms;
using QuateLio.Properties;
using QuateLio.WebServices;
using QuateLio.GalmevoServices;

namespace QuateLio
{
    public class WebServiceConnector : IModuleAppSettings
    {
        /// <summary>
        /// The proxies are static and shared, so each access rewrites their Url, and any earlier
        /// reference to the same proxy object sees the new address.
        /// </summary>
        public static Service1 WebService
        {
            get
            {
                var section = (System.Web.Services.Configuration.WebServicesSection)ConfigurationManager.GetSection("system.web/webServices");
                if (section != null)
                {

                    foreach (System.Web.Services.Configuration.SoapExtensionTypeElement ext in section.SoapExtensionTypes)
                    {
                        // When ProgressExtension is listed under soapExtensionTypes in the
                        // system.web/webServices config section, calls go through
                        // _ProgressWebService.
                        if (ext.Type == typeof(ProgressExtension))
                        {
                            CheckServiceParameters(_ProgressWebService);
                            return _ProgressWebService;
                        }
                    }
                }
                CheckServiceParameters(_WebServiceNew);
                return _WebServiceNew;
            }
        }

        public static Service1 BetaWebService
        {
            get 
            {
                // Only an exact "localhost" uses the local URL here. Any other address goes
                // through SetConnection, even one that merely contains localhost.
                if (Instance._ServerAddress == "localhost")
                {
                    CheckServiceParameters(_WebServiceNew);
                    return _WebServiceNew;
                }
                CheckBetaServiceParameters(_WebServiceNew);
                return _WebServiceNew;
            }
        }

        private static Service1 _WebServiceNew = new Service1();
        private static ProgressWebService _ProgressWebService = new ProgressWebService();


        public const string OPTION_PAGE_WSC = "WebServiceConnector";
        public const string PREF_SERVER = "UpdateServer";
        public const string DEF_SERVER = "update.server.example";

        private bool _UseHttps = true;
        private string _ServerAddress = DEF_SERVER;

        //singleton instance
        public static WebServiceConnector Instance
        {
            get { return Nested.WebServiceConnector; }
        }
        /// <summary>
        /// The constructor is not public, so the shared object comes from Instance.
        /// </summary>
        protected WebServiceConnector() { }

        /// <summary>
        /// Initilaize the Web Service Connector
        /// </summary>
        public static void Initialize(bool ConsoleApp)
        {
            if (!ConsoleApp)
                AppSettingsMgr.RegisterModule(Instance);

            // Sets the default for the stored server value. The instance field keeps DEF_SERVER
            // until ServerAddress is assigned.
            InternetConnection.Instance.InternetSettings.SetDefault(PREF_SERVER, DEF_SERVER);
        }

        /// <summary>
        /// Save settings to registry
        /// </summary>
        public static void SaveSettings()
        {
            // Copies the in-memory address into the internet settings before they are saved, so a
            // ServerAddress change is not stored unless this runs.
            InternetConnection.Instance.InternetSettings.SetValue(PREF_SERVER, Instance._ServerAddress);
            InternetConnection.SaveSettings();
        }



        public bool UseHttps
        {
            get { return _UseHttps; }
            set {} // not presently used
        }

        public string ServerAddress
        {
            get { return _ServerAddress; }
            set { _ServerAddress = value; }
        }

        public string FullServerAddress
        {
            // Always uses https whatever _UseHttps holds. TestConnectionEx uses it to fetch
            // Probe.html.
            get { return "https://" + _ServerAddress; }
        }

        #region IModuleAppSettings

        public IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            // Returns a page only for the name that GetSettingPageNames advertises, and null for
            // any other name.
            if (name == OPTION_PAGE_WSC) return new ucWebServiceConnector();

            return null;
        }

        /// <summary>
        /// "Tags" for Report Settings Tree View Nodes for us to check later.
        /// </summary>
        public ModuleAppSettingsItem[] GetSettingPageNames()
        {
            return new[]{new ModuleAppSettingsItem{
                                 PageName = OPTION_PAGE_WSC,
                                 DataContainer= null}};
        }

        #endregion

        /// <summary>
        /// Throws when no address is set. Any address containing "localhost" gets a fixed local URL
        /// over plain http. Otherwise SetConnection builds the URL from the address, the service
        /// path and the https flag.
        /// </summary>
        static void CheckServiceParameters(Service1 service)
        {
            if (string.IsNullOrEmpty(Instance._ServerAddress))
                throw new Exception("Service parameters have not been set");
            if (Instance._ServerAddress.Contains("localhost"))
            {
                service.Url = "http://localhost:62027/autoupdate_net.asmx";
            }
            else
            {
                InternetConnection.SetConnection(service, Instance._ServerAddress, "GalmevoNetService/autoupdate_net.asmx", Instance._UseHttps);
            }
        }

        /// <summary>
        /// Works like CheckServiceParameters without the localhost case, so the address is always
        /// passed to SetConnection.
        /// </summary>
        static void CheckBetaServiceParameters(Service1 service)
        {
            if (string.IsNullOrEmpty(Instance._ServerAddress))
                throw new Exception("Service parameters have not been set");

            InternetConnection.SetConnection(service, Instance._ServerAddress, "GalmevoNetService/autoupdate_net.asmx", Instance._UseHttps);
        }



        /// <summary>
        /// Any exception, such as a network failure, gives false with the localized failure text
        /// followed by the message. On success, result holds whatever the service returned.
        /// </summary>
        public static bool TestConnection(out string result)
        {
            try
            {
                WebService.TestConnection(Environment.MachineName, Environment.UserName, out result);
                return true;
            }
            catch (Exception e)
            {
                result = StrResources.stFailConnTest + ": " + e.Message;
                return false;
            }
        }

        /// <summary>
        /// Runs a plain HTTP probe and a web-service test at the same time on two thread-pool
        /// tasks, then combines their results. The outer catch logs anything unexpected and maps it
        /// to Error.
        /// </summary>
        public WebServiceConnectorTestResult TestConnectionEx()
        {
            try
            {
                // Ping web server
                bool TestPingPong()
                {
                    try
                    {
                        var webRequest = System.Net.WebRequest.Create(FullServerAddress + "/Probe.html");
                        using (var webResponse = webRequest.GetResponse())
                        {
                            // The server counts as reachable only when the probe page reports a
                            // positive length. An unknown length reports -1 and so fails.
                            return webResponse.ContentLength > 0;
                        }
                    }
                    catch
                    {
                        return false;
                    }
                }

                // Try connect to web service
                WebServiceConnectorTestResult TestWebServiceConnect()
                {
                    try
                    {
                        var response = WebService.TestResourceConnection(Environment.MachineName, Environment.UserName,
                            out _);
                        var DataDoc = Utilities.CreateXMLDocument(Utilities.MakeXMLCompliant(response));

                        // Get response codes from Xml
                        if (Utilities.GetStandardResponseCodes(DataDoc, out var intResponse,
                                out var strResponse))
                        {
                            // Code 0 means Successful. Any other parsed code means the server
                            // answered but refused.
                            return intResponse == 0
                                ? WebServiceConnectorTestResult.Successful
                                : WebServiceConnectorTestResult.CouldConnectButReject;
                        }

                        return WebServiceConnectorTestResult.CouldConnectButResponseMalformed;
                    }
                    catch
                    {
                        return WebServiceConnectorTestResult.CouldNotConnectOrPing;
                    }
                }

                var t1 = Task.Run<bool>(TestPingPong);
                var t2 = Task.Run<WebServiceConnectorTestResult>(TestWebServiceConnect);

                Task.WaitAll(t1, t2);

                // The ping result only matters when the service call failed outright. A successful
                // ping together with CouldNotConnectOrPing becomes CouldPingButNotConnect, and
                // every other pair returns the service result. Example: ping false with service
                // Successful gives Successful.
                return t1.Result
                    ? t2.Result == WebServiceConnectorTestResult.CouldNotConnectOrPing
                        ? WebServiceConnectorTestResult.CouldPingButNotConnect
                        : t2.Result
                    : t2.Result;
            }
            catch (Exception e)
            {
                AppUtils.LogError($"An error occurred whilst testing server connection.{Environment.NewLine}{e}");
                return WebServiceConnectorTestResult.Error;
            }
        }
        /// <summary>
        /// Test a connection to the server, if the proxy is in auto mode
        /// and we cannot connect switch to the fallback credentials
        /// </summary>
        public static void CheckProxy()
        {
            // Acts only in automatic remote proxy mode, and returns without testing in any other
            // mode.
            if (InternetConnection.Instance.ProxyCredentials.ProxyAccessType != ProxyCredentialType.AutoRemoteProxy)
                return;

            AppUtils.LogSession("Checking proxy in auto proxy mode - attempt connect");
            if (!TestConnection(out string strResult))  
            {
                // the automatic proxy didn't work
                // try again using fall back proxy info
                // store old proxy settings and replace with fall back info if we can connect then clear
                // good or not store new values
                ProxyCredentialType pctOld = InternetConnection.Instance.ProxyCredentials.ProxyAccessType;
                // Saves all four proxy values so they can be restored if the fallback also fails.
                ProxyCredentialType2 pctOld2 = InternetConnection.Instance.ProxyCredentials.ProxyAccessType2;
                string strOldHost = InternetConnection.Instance.ProxyCredentials.ProxyHost;
                int intOldPort = InternetConnection.Instance.ProxyCredentials.ProxyPort;

                InternetConnection.Instance.ProxyCredentials.ProxyAccessType = ProxyCredentialType.RemoteProxyNewCredentials;
                InternetConnection.Instance.ProxyCredentials.ProxyAccessType2 = ProxyCredentialType2.NoCredentials;

                // A "host:port" fallback is split on ':', and an unparsable port keeps the old
                // port. Example: "proxy.local:8080" gives host proxy.local and port 8080. Without
                // a colon, the whole value is the host and port 80 is used.
                if (InternetConnection.Instance.ProxyCredentials.FallBackProxy.Contains(":"))
                {
                    string[] strProxyInfo = InternetConnection.Instance.ProxyCredentials.FallBackProxy.Split(':');
                    InternetConnection.Instance.ProxyCredentials.ProxyHost = strProxyInfo[0];
                    if (int.TryParse(strProxyInfo[1], out int intPort))
                        InternetConnection.Instance.ProxyCredentials.ProxyPort = intPort;
                }
                else
                {
                    InternetConnection.Instance.ProxyCredentials.ProxyHost = InternetConnection.Instance.ProxyCredentials.FallBackProxy;
                    InternetConnection.Instance.ProxyCredentials.ProxyPort = 80;
                }
                AppUtils.LogSession($"Fail connect fall back to {InternetConnection.Instance.ProxyCredentials.ProxyHost}:{InternetConnection.Instance.ProxyCredentials.ProxyPort}");
                // On a second failure every saved value is restored. On success the fallback
                // values stay in place.
                if (!TestConnection(out strResult))
                {
                    AppUtils.LogSession("Fail again");
                    // still not worked so restore original values
                    // and hope for adapter or regular refresh
                    InternetConnection.Instance.ProxyCredentials.ProxyAccessType = pctOld;
                    InternetConnection.Instance.ProxyCredentials.ProxyAccessType2 = pctOld2;
                    InternetConnection.Instance.ProxyCredentials.ProxyHost = strOldHost;
                    InternetConnection.Instance.ProxyCredentials.ProxyPort = intOldPort;
                }
            }
            else
            {
                AppUtils.LogSession("Successful connect with auto proxy");
            }
        }



        /// <summary>
        /// The runtime creates the single instance thread-safely on first use of Instance.
        /// </summary>
        private class Nested
        {
            // Explicit static constructor to tell C# compiler
            // not to mark type as beforefieldinit
            static Nested() { }
            internal static readonly WebServiceConnector WebServiceConnector = new WebServiceConnector();
        }
    }

    /// <summary>
    /// Results of TestConnectionEx. CouldPingButNotConnect comes only from combining the two tests,
    /// never from the web-service test alone.
    /// </summary>
    public enum WebServiceConnectorTestResult
    {
        Successful,
        CouldNotConnectOrPing,
        Error,
        CouldPingButNotConnect,
        CouldConnectButReject,
        CouldConnectButResponseMalformed
    }
}
