/*
 * Connects to a SOAP service over WCF and handles the login, logout and proxy setup that calls to
 * it depend on. One shared instance, held in a nested class, stores the server address, the last
 * username, the downloaded identity provider list and the chosen provider. Call Initialize before
 * other members so the server address and last username are loaded. Each service call builds a
 * client with GetClient or GetClientWithAuth, which open an OperationContextScope and set the
 * process-wide proxy. The caller then makes its calls, disposes the scope and closes the client,
 * either within one method or through the StartAction and EndAction pair. CheckProxy uses
 * TestConnection to pick between the system proxy and a fallback proxy.
 */
using Utils = QuateLio;
using System;
using System.Windows.Forms;
using System.ServiceModel;
using System.Net;
using System.IO;
using System.Linq;
using System.Web;
using QuateLio;
using Calnoza.WinForms;
using QuateLio.BlueBlisWebService;
using QuateLio.WebServices;
using System.Threading.Tasks;

namespace Galmevo.SPCommon.Blis
{
  /// <summary>
  /// Contains all the fundamental communication with the blis web service
  /// </summary>
  public class BlueBlisWebServiceConnector
  {
    /// <summary>
    /// Name of the file inside the "IdProviders" app data subfolder; IdProvidersCacheFile joins the
    /// two into a full path.
    /// </summary>
    private readonly string ID_FILE_CACHE = "IdProviders.json";
    /// <summary>
    /// Format template filled by internalGetIdProviders: {0} is the server's service namespace, {1}
    /// its ACS host and {2} the URL-encoded realm.
    /// </summary>
    private readonly string metadataIdentityProviders = "https://{0}.{1}/v2/metadata/IdentityProviders.js?protocol=javascriptnotify&realm={2}&version=1.0";
    public static string PREF_SERVER = "BlueBlisServer";
    public static string OPTION_PAGE_WSC = "BlueBlisWebServiceConnector";
    public static string PREF_LAST_USERNAME = "BlueBlisWebService/LastUsername";
    public static string DEF_SERVER = "classic.example";
    private static readonly string SERVICE_TAG = "Services/SP5Interface.svc";
    /// <summary>
    /// Raw, URL-decoded provider list from the metadata endpoint; an empty string means none has
    /// been fetched, which HasIdentityProviders and GetIdentityProvider both test for.
    /// </summary>
    private string _IdentityProviders = "";
    private string _LastUsername = "";



    /// <summary>
    /// Set to the current time after each successful LoginAsync.
    /// </summary>
    private DateTime _LastConnect = DateTime.MinValue;
    private const int CONNECT_TIMEOUT = 5;  // 5 mins - step to renew cosmos login

    /// <summary>
    /// Provider the user picked in GetIdentityProvider; kept so Logout asks only once, and reset to
    /// null after a successful logout.
    /// </summary>
    private IdentityProviderInfo _IdentityProvider;

    protected string _ServerAddress;

    /// <summary>
    /// Private so that the Nested class holds the only instance.
    /// </summary>
    private BlueBlisWebServiceConnector()
    {
    }

    /// <summary>
    /// The default is registered before the read, so asString yields DEF_SERVER when no server
    /// preference is stored; the last username falls back to its current value, empty at startup.
    /// </summary>
    public static void Initialize()
    {
      InternetConnection.Instance.InternetSettings.SetDefault(PREF_SERVER, DEF_SERVER);
      ProxyCredentials.SetPreferenceDefaults(InternetConnection.Instance.InternetSettings);
      Instance._ServerAddress = InternetConnection.Instance.InternetSettings.asString(PREF_SERVER);
      Instance._LastUsername = AppUtils.UserData.asString(PREF_LAST_USERNAME, Instance._LastUsername);
    }

    /// <summary>
    /// The setter changes only memory; SaveSettings writes the value to the stored preferences.
    /// </summary>
    public static string ServerAddress
    {
      get
      {
        return Instance._ServerAddress;
      }
      set
      {
        Instance._ServerAddress = value;
      }
    }

    public static bool LoggedIn
    {
      // With no active login the null-conditional gives null, and null == false is false, so only
      // an existing login whose HasExpired is false counts as logged in.
      get => global::Cosmos.Authentication.CosmosAuthenticator.Instance.ActiveLogin?.HasExpired == false;
    }
    public static bool HasIdentityProviders
    {
      get => Instance._IdentityProviders != "";
    }

    public static string IdentityProviders
    {
      get => Instance._IdentityProviders;
    }

    /// <summary>
    /// SetProxy runs first because the WebClient in internalGetIdProviders takes
    /// WebRequest.DefaultWebProxy by default.
    /// </summary>
    public void GetIdentityProviders()
    {
      using (new Hourglass())
      {
        SetProxy();
        internalGetIdProviders();
      }
    }

    public static void SaveSettings()
    {
      InternetConnection.Instance.InternetSettings.SetValue(PREF_SERVER, Instance._ServerAddress);
      InternetConnection.SaveSettings();
    }

    public static string WebRoot()
    {
      return "https://" + ClassicServerName + "/";
    }

    public static string ClassicServerName => global::Cosmos.Authentication.CosmosConfiguration.Environment switch
    {
      global::Cosmos.Authentication.CosmosEnvironment.Development => "classic-dev.example",
      global::Cosmos.Authentication.CosmosEnvironment.Test => "classic-test.example",
      _ => "classic.example",
    };

    /// <summary>
    /// Throws when _ServerAddress is null or empty; the client argument is not read.
    /// </summary>
    private void CheckServiceParameters(SP5InterfaceClient service)
    {
      if (string.IsNullOrEmpty(_ServerAddress))
        throw new Exception("Service parameters have not been set");
    }

    public override string ToString()
    {
      return $"Server: {_ServerAddress}";
    }


    /// <summary>
    /// Transport mode requires an https endpoint. Sends time out after 600 seconds (10 minutes),
    /// replies may be up to 50,000,000 bytes and are streamed, and UseDefaultWebProxy makes the
    /// binding use whatever SetProxy put in WebRequest.DefaultWebProxy.
    /// </summary>
    private static BasicHttpBinding GetBinding()
    {
      BasicHttpBinding binding = new BasicHttpBinding();
      binding.Security.Mode = BasicHttpSecurityMode.Transport;

      binding.SendTimeout = new TimeSpan(0, 0, 600);
      binding.MaxReceivedMessageSize = 50000000;
      binding.TransferMode = TransferMode.Streamed;
      binding.UseDefaultWebProxy = true;
      return binding;
    }

    /// <summary>
    /// Changes the process-wide WebRequest.DefaultWebProxy, so it affects every later web request,
    /// not just this service. Proxy types not listed leave the current proxy as it is.
    /// </summary>
    private static void SetProxy()
    {
      switch (InternetConnection.Instance.ProxyCredentials.ProxyAccessType)
      {
        case ProxyCredentialType.NoRemoteProxy:
          {
            // default web proxy is used - get rid of wrapper if it exists
            WebRequest.DefaultWebProxy = null;
            break;
          }
        case ProxyCredentialType.AutoRemoteProxy:
          // use system settings 
          WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
          break;
        case ProxyCredentialType.RemoteProxyNetworkCredentials:
        // Both remote proxy types use the configured host and port; credentials are added only for
        // manual or network credential modes, and any other ProxyAccessType2 value leaves the
        // proxy without credentials.
        case ProxyCredentialType.RemoteProxyNewCredentials:
          {
            var proxy = new WebProxy(InternetConnection.Instance.ProxyCredentials.ProxyHost, InternetConnection.Instance.ProxyCredentials.ProxyPort);
            if (InternetConnection.Instance.ProxyCredentials.ProxyAccessType2 == ProxyCredentialType2.ManualCredentials)
            {
              proxy.Credentials = new NetworkCredential(InternetConnection.Instance.ProxyCredentials.ProxyUser,
                InternetConnection.Instance.ProxyCredentials.ProxyPassword);
            }
            else if (InternetConnection.Instance.ProxyCredentials.ProxyAccessType2 == ProxyCredentialType2.NetworkCredentials)
            {
              proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
            }
            WebRequest.DefaultWebProxy = proxy;
          }
          break;
      }
    }

    /// <summary>
    /// Adds no auth header; TestConnection uses it to check that the service can be reached without
    /// a login. The caller owns the returned scope and must dispose it before closing the client.
    /// </summary>
    private static SP5InterfaceClient GetClient(out OperationContextScope scope)
    {
      //set up the needed default binding

      var endpoint = new EndpointAddress(WebRoot() + SERVICE_TAG);
      var binding = GetBinding();
      var client = new SP5InterfaceClient(binding, endpoint);
      // Creating the scope makes it the current OperationContext for this thread, which
      // GetClientWithAuth needs before it can add outgoing headers.
      scope = new OperationContextScope(client.InnerChannel);
      //also: set proxy host/port and user/password
      SetProxy();
      return client;
    }

    private SP5InterfaceClient GetClientWithAuth(out OperationContextScope scope)
    {
      //set up the needed default binding

      var endpoint = new EndpointAddress(WebRoot() + SERVICE_TAG);
      var binding = GetBinding();
      var client = new SP5InterfaceClient(binding, endpoint);
      scope = new OperationContextScope(client.InnerChannel);
      SetProxy();

      // With no active login the token is null and the header is still added with that null value.
      var accessToken = global::Cosmos.Authentication.CosmosAuthenticator.Instance.ActiveLogin?.AccessToken;
      MessageHeader<string> head = new MessageHeader<string>(accessToken);
      // The header is named "web-auth" in namespace "ns"; it sits on the current scope, so every
      // call made on this client while the scope is open carries it.
      OperationContext.Current.OutgoingMessageHeaders.Add(head.GetUntypedHeader("web-auth", "ns"));
      return client;
    }

    /// <summary>
    /// Parses the cached provider list and asks the user to choose a provider; an empty list, no
    /// parsed providers or a cancelled dialog all leave _IdentityProvider null.
    /// </summary>
    private void GetIdentityProvider()
    {
      _IdentityProvider = null;
      if (_IdentityProviders == "")
      {
        AppUtils.LogInfo("No identity providers found for BlastIQ");
        return;
      }

      // Fetch identity providers
      var idProviders = SamlAuthentication.GetProviders(_IdentityProviders);
      if (idProviders == null || idProviders.Count() == 0) return;

      // User selection of identity provider
      if (!frmSelectAzureLoginProvider.Execute(AppUtils.MainForm, idProviders, out IdentityProviderInfo identityProvider)) return;
      _IdentityProvider = identityProvider;
    }

    public enum ProjectAccess
    {
      /// <summary>
      /// Numeric values are fixed from 1, so casts to and from int keep their meaning.
      /// </summary>
      Viewer = 1,
      Depositor = 2,
      Editor = 3,
      Admin = 4
    }

    public static Blis.BlueBlisWebServiceConnector Instance
    {
      get => Nested.BlueBlisWebServiceConnector;
    }

    /// <summary>
    /// Errors from authentication or from the silent licence renewal are logged and rethrown. On
    /// success the time and username are recorded, and the username is written to user data so
    /// Initialize reloads it.
    /// </summary>
    public async Task<bool> LoginAsync(IWin32Window parent)
    {
      global::Cosmos.Authentication.LoginResult result;
      try
      {
        result = await global::Cosmos.Authentication.CosmosAuthenticator.Instance.AuthenticateWithUserLogin(parent);
        Cosmos.CosmosLicenceMgr.SilentRenewActivation();
      }
      catch (Exception ex)
      {
        AppUtils.LogError("Failed to login to BlastIQ Classic.", ex);
        throw;
      }

      var loggedIn = result.Status == global::Cosmos.Authentication.LoginResultStatus.Success;

      if (loggedIn)
      {
        _LastConnect = DateTime.Now;
        _LastUsername = result.ActiveLogin.Username;
        AppUtils.UserData.SetValue(PREF_LAST_USERNAME, _LastUsername);
      }
      return loggedIn;
    }

    /// <summary>
    /// A provider is needed for its logout URL, so the user is asked for one if none is cached.
    /// Returns false when there is no list, the user cancels, or the logout dialog reports failure;
    /// local state is cleared only after a successful logout.
    /// </summary>
    public bool Logout()
    {
      if (_IdentityProvider == null) GetIdentityProvider();
      if (_IdentityProvider == null) return false;

      var providerLogout = _IdentityProvider.LogoutUrl;
      if (!frmAzureLogin.ExecuteLogout(AppUtils.MainForm, providerLogout))
      {
        return false;
      }
      _IdentityProviders = "";
      _IdentityProvider = null;
      _LastUsername = "";
      return true;
    }

    /// <summary>
    /// The action makes its calls on the given client and returns whether they succeeded; that
    /// value becomes DoAction's result.
    /// </summary>
    public delegate bool BlueBlisWebServiceAction(SP5InterfaceClient client);

    /// <summary>
    /// Returns false with an empty message when not logged in. Any exception from building the
    /// client, running the action or closing is logged, its text copied to message, and false
    /// returned.
    /// </summary>
    public bool DoAction(BlueBlisWebServiceAction action, out string message)
    {
      message = "";
      if (!LoggedIn) return false;
      try
      {
        bool res;
        using (SP5InterfaceClient client = GetClientWithAuth(out OperationContextScope COSCOPE))
        {
          res = action(client);
          // The scope is disposed before the client is closed, the same order EndAction uses.
          COSCOPE.Dispose();
          client.Close();
        }
        return res;
      }
      catch (Exception ex)
      {
        AppUtils.LogInfo("BlastIQ web service call exception: " + ex.Message);
        message = ex.Message;
        return false;
      }
    }

    /// <summary>
    /// First half of a manual call sequence: on true the caller makes its calls on client and then
    /// passes client and scope to EndAction; on false both are null.
    /// </summary>
    public bool StartAction(out SP5InterfaceClient client, out OperationContextScope scope, out string message)
    {
      client = null;
      scope = null;
      message = "";
      if (!LoggedIn) return false;
      try
      {
        client = GetClientWithAuth(out scope);
        return true;
      }
      catch (Exception ex)
      {
        AppUtils.LogInfo("BlastIQ web service call exception: " + ex.Message);
        message = ex.Message;
        return false;
      }
    }

    /// <summary>
    /// Disposes the scope, then closes the client; a failure in either step is reported through
    /// message rather than thrown.
    /// </summary>
    public bool EndAction(SP5InterfaceClient client, OperationContextScope scope, out string message)
    {
      message = "";
      try
      {
        scope.Dispose();
        client.Close();
        return true;
      }
      catch (Exception ex)
      {
        AppUtils.LogInfo("BlastIQ web service call exception: " + ex.Message);
        message = ex.Message;
        return false;
      }
    }

    /// <summary>
    /// Unauthenticated ServiceStatus call; the status and version strings are discarded, and the
    /// service's own return value or false on any exception is the result.
    /// </summary>
    public static bool TestConnection()
    {
      try
      {
        bool res;
        using (SP5InterfaceClient client = GetClient(out OperationContextScope COSCOPE))
        {
          res = client.ServiceStatus(out string status, out string serverversion);
          COSCOPE.Dispose();
          client.Close();
        }
        return res;
      }
      catch (Exception ex)
      {
        AppUtils.LogInfo("BlastIQ web service call exception: " + ex.Message);
        return false;
      }
    }

    /// <summary>
    /// Unlike DoAction this does not check LoggedIn first; blasts is set to null when an exception
    /// is caught.
    /// </summary>
    public bool GetBlasts(out DisplayBlastItem[] blasts, bool editor)
    {
      try
      {
        bool res;
        using (SP5InterfaceClient client = GetClientWithAuth(out OperationContextScope COSCOPE))
        {
          res = client.GetBlasts(out blasts, editor);
          COSCOPE.Dispose();
          client.Close();
        }
        return res;
      }
      catch (Exception ex)
      {
        AppUtils.LogInfo("BlastIQ web service call exception: " + ex.Message);
        blasts = null;
        return false;
      }
    }

    /// <summary>
    /// Holds the single instance in a static readonly field, created when the Nested type is first
    /// initialized.
    /// </summary>
    private class Nested
    {
      static internal readonly BlueBlisWebServiceConnector BlueBlisWebServiceConnector = new BlueBlisWebServiceConnector();
    }

    /// <summary>
    /// Values from AvmSiteNotFound onward have no explicit value and continue after 10, giving 11
    /// to 15, which ErrorMessage maps case by case.
    /// </summary>
    public enum UploadSP5FileResult
    {
      /// <summary>
      /// OK = No Error.
      /// </summary>
      OK = 0,
      NewGuidForFile = 1,
      ErrorNoBlisDataFound = 2,
      FileAlreadyPresent = 3,
      BlastNotFound = 4,
      AuthenticationError = 5,
      DuplicateName = 6,
      UnspecifiedError = 7,
      DuplicateGlobalId = 8,
      MasterIDGeneratorDown = 9,
      AuthorizationError = 10, // user's access level does not permit upload
      AvmSiteNotFound,
      AvmDomainNotFound,
      AvmJobFailedSubmit,
      AvmPoiNotFound,
      AvmJobNotFound
    }


    /// <summary>
    /// Without a configured server matching ServerAddress nothing is fetched. The response is
    /// URL-decoded and stored as one string; on failure the error and any inner error are logged
    /// and the previous list is kept.
    /// </summary>
    private void internalGetIdProviders()
    {
      ServerItem serverItem = BlastTrackConfigSection.Configuration().ServerByName(ServerAddress);
      if (serverItem == null) return;

      Uri metadataEndpoint = new Uri(string.Format(metadataIdentityProviders, serverItem.ServiceNamespace, serverItem.AcsHostUrl, HttpUtility.UrlEncode(serverItem.Realm)), UriKind.Absolute);
      try
      {
        WebClient wc = new WebClient();
        wc.Encoding = System.Text.Encoding.UTF8;
        _IdentityProviders = HttpUtility.UrlDecode(wc.DownloadString(metadataEndpoint));
      }
      catch (Exception ex)
      {
        string message = $"Error fetching identity provider list: {ex.Message}";
        if (ex.InnerException != null) message += Environment.NewLine + ex.InnerException.Message;
        AppUtils.LogError(message);
        return;
      }
    }

    private string IdProvidersCacheFile => Path.Combine(AppUtils.GetAppDataSubfolder("IdProviders"), ID_FILE_CACHE);

    /// <summary>
    /// Maps an upload result code to a localized message, e.g. 12 (AvmDomainNotFound) returns
    /// stBlisAvmDomainNotFound; 0 gives an empty string and any code outside 0 to 15 gives a fixed
    /// English text.
    /// </summary>
    public static string ErrorMessage(int message)
    {
      switch (message)
      {
        case 0:
          return "";
        case 1:
          return Properties.StrResources.stBlisNewGuidForFile;
        case 2:
          return Properties.StrResources.stBlisNoDataFound;
        case 3:
          return Properties.StrResources.stBlisFileAlreadyPresent;
        case 4:
          return Properties.StrResources.stBlisBlastNotFound;
        case 5:
          return Properties.StrResources.stBlisAuthenticationError;
        case 6:
          return Properties.StrResources.stBlisDuplicateName;
        case 7:
          return Properties.StrResources.stBlisUnspecifiedError;
        case 8:
          return Properties.StrResources.stBlisDuplicateGlobalId;
        case 9:
          return Properties.StrResources.stBlisMasterIDGenDown;
        case 10:
          return Properties.StrResources.stBlisAuithorizationError;
        case 11:
          return Properties.StrResources.stBlisAvmSiteNotFound;
        case 12:
          return Properties.StrResources.stBlisAvmDomainNotFound;
        case 13:
          return Properties.StrResources.stBlisAvmJobFailedSubmit;
        case 14:
          return Properties.StrResources.stBlisAvmPoiNotFound;
        case 15:
          return Properties.StrResources.stBlisAvmJobNotFound;
        default:
          return "Invalid error code";
      }
    }

    /// <summary>
    /// Only acts in auto proxy mode. If the system proxy cannot reach the service, the fallback
    /// proxy is tried; the four proxy settings are restored if that fails too. Nothing here saves
    /// the settings.
    /// </summary>
    public static void CheckProxy()
    {
      if (InternetConnection.Instance.ProxyCredentials.ProxyAccessType != ProxyCredentialType.AutoRemoteProxy)
        return;
      AppUtils.LogSession("Checking proxy in auto proxy mode - attempt connect");
      if (!TestConnection())
      {
        // auto mode failed - try the fall back proxy without proxy auth
        ProxyCredentialType typecurrent = InternetConnection.Instance.ProxyCredentials.ProxyAccessType;
        ProxyCredentialType2 type2current = InternetConnection.Instance.ProxyCredentials.ProxyAccessType2;
        string hostcurrent = InternetConnection.Instance.ProxyCredentials.ProxyHost;
        int portcurrent = InternetConnection.Instance.ProxyCredentials.ProxyPort;

        // The fallback host and port are used as a set proxy with no credentials, so it is tried
        // without proxy authentication. If the second test succeeds, these fallback values stay in
        // the in-memory settings.
        InternetConnection.Instance.ProxyCredentials.ProxyAccessType = ProxyCredentialType.RemoteProxyNewCredentials;
        InternetConnection.Instance.ProxyCredentials.ProxyAccessType2 = ProxyCredentialType2.NoCredentials;
        // "host:8080" sets host and port 8080; if the part after the colon is not a number the
        // previous port stays, and any colon after the second part is ignored. With no colon, port
        // 80 is used.
        if (InternetConnection.Instance.ProxyCredentials.FallBackProxy.Contains(":"))
        {
          string[] pts = InternetConnection.Instance.ProxyCredentials.FallBackProxy.Split(':');
          InternetConnection.Instance.ProxyCredentials.ProxyHost = pts[0];
          if (int.TryParse(pts[1], out int port))
            InternetConnection.Instance.ProxyCredentials.ProxyPort = port;
        }
        else
        {
          InternetConnection.Instance.ProxyCredentials.ProxyHost = InternetConnection.Instance.ProxyCredentials.FallBackProxy;
          InternetConnection.Instance.ProxyCredentials.ProxyPort = 80;
        }
        AppUtils.LogSession($"Fail connect fall back to {InternetConnection.Instance.ProxyCredentials.ProxyHost}:{InternetConnection.Instance.ProxyCredentials.ProxyPort}");

        if (!TestConnection())
        {
          // restore the previous settings
          AppUtils.LogSession($"Fail again");
          InternetConnection.Instance.ProxyCredentials.ProxyAccessType = typecurrent;
          InternetConnection.Instance.ProxyCredentials.ProxyAccessType2 = type2current;
          InternetConnection.Instance.ProxyCredentials.ProxyHost = hostcurrent;
          InternetConnection.Instance.ProxyCredentials.ProxyPort = portcurrent;
        }
        return;
      }
      AppUtils.LogSession($"Successful connect with auto proxy");
      return;
    }
  }
}
