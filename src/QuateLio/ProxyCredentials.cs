/*
 * Holds the program's proxy choice and turns it into an IWebProxy for web requests.
 * LoadFromPreferences maps a stored integer code onto ProxyCredentialType, reads host, port and
 * user, and decrypts the password through the nested Actions class. SaveToPreferences writes the
 * same fields back, with the password encrypted. In automatic mode, CheckAgainstDefaultProxy tests
 * a connection to the web service, and if that fails it tries the fallback proxy and keeps it only
 * when a second test succeeds. GetIEProxySettings reads host, port and enabled flag from the
 * Windows Internet Settings registry key.
 */
using System;
using System.Linq;
using System.Text;
using Calnoza.WinForms;
using System.IO;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using QuateLio.Properties;
using System.Net;

namespace QuateLio
{
    public partial class ProxyCredentials
    {
        /// <summary>
        /// Two-level choice: ProxyCredentialType picks automatic, none or an explicit proxy, and
        /// ProxyCredentialType2 picks how an explicit proxy authenticates.
        /// </summary>
        private ProxyCredentialType2 _ProxyCredentialType2 = ProxyCredentialType2.NoCredentials;
        private ProxyCredentialType _ProxyCredentialType;
        private string _ProxyHost = "";
        private string _ProxyUser = "";
        private string _ProxyPassword = "";
        private int _ProxyPort = 80;
        private string _ProxyOldHost = "";
        private int _ProxyOldPort = 80;
        /// <summary>
        /// Held in "host:port" form and split in CheckAgainstDefaultProxy. LoadFromPreferences
        /// replaces it with the FallBackProxy application setting when that setting exists.
        /// </summary>
        private string _FallBackProxy = "proxy:8080";
        private bool _ProxyOldUseProxy;

        /// <summary>
        /// Keys under which each field is stored in a preference node. Load, save and
        /// SetPreferenceDefaults all use these same keys.
        /// </summary>
        public static string PREF_PROXY_ADDRESS = "ProxyAddress";
        public static string PREF_PROXYUSER = "ProxyUser";
        public static string PREF_PROXYPASS = "ProxyPass";
        public static string PREF_PROXYTYPE = "ProxyType";
        public static string PREF_PROXYTYPE2 = "ProxyType2";
        public static string PREF_PROXY_PORT = "ProxyPort";
        public static string PREF_OLD_ADDRESS = "ProxyOldAddress";
        public static string PREF_OLD_PORT = "ProxyOldPort";
        public static string PREF_OLD_USEPROXY = "ProxyOldUseProxy";
        public static string OLD_ADDRESS_FLAG = "<new>";

        public string ProxyHost
        {
            get { return _ProxyHost; }
            set { _ProxyHost = value; }
        }

        public string ProxyUser
        {
            get { return _ProxyUser; }
            set { _ProxyUser = value; }
        }

        public string ProxyPassword
        {
            get { return _ProxyPassword; }
            set { _ProxyPassword = value; }
        }

        public string FallBackProxy
        {
            get { return _FallBackProxy; }
            set { _FallBackProxy = value; }
        }

        public int ProxyPort
        {
            get { return _ProxyPort; }
            set { _ProxyPort = value; }
        }

        public ProxyCredentialType ProxyAccessType
        {
            get { return _ProxyCredentialType; }
            set { _ProxyCredentialType = value; }
        }

        public ProxyCredentialType2 ProxyAccessType2
        {
            get { return _ProxyCredentialType2; }
            set { _ProxyCredentialType2 = value; }
        }

        /// <summary>
        /// Automatic mode returns the system proxy. No proxy returns null, which as
        /// HttpWebRequest.Proxy means a direct connection. Both explicit types need a host and
        /// throw without one, and any other type value returns null.
        /// </summary>
        public IWebProxy GetProxyCredentials()
        {
            switch (_ProxyCredentialType)
            {
                case ProxyCredentialType.AutoRemoteProxy:
                    return System.Net.WebRequest.GetSystemWebProxy();
                case ProxyCredentialType.NoRemoteProxy:
                    return null;
                case ProxyCredentialType.RemoteProxyNetworkCredentials:
                case ProxyCredentialType.RemoteProxyNewCredentials:
                    if (string.IsNullOrEmpty(_ProxyHost))
                        throw new Exception("Proxy credentials have not been set");

                    WebProxy myProxy = new WebProxy(_ProxyHost, _ProxyPort);
                    // NoCredentials, or any unlisted second type, leaves the proxy without
                    // credentials.
                    switch (_ProxyCredentialType2)
                    {
                        case ProxyCredentialType2.NetworkCredentials:
                            myProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                            break;
                        case ProxyCredentialType2.ManualCredentials:
                           
                            // Manual credentials also need a user name. An empty password is
                            // accepted and passed as it is.
                            if (string.IsNullOrEmpty(_ProxyHost) || string.IsNullOrEmpty(_ProxyUser))
                                    throw new Exception("Proxy credentials have not been set");

                            myProxy = new WebProxy(_ProxyHost, _ProxyPort);
                            NetworkCredential myNetworkCredentials = new NetworkCredential(_ProxyUser, _ProxyPassword);
                            myProxy.Credentials = myNetworkCredentials;
                            break;
                    }

                    return myProxy;
                default:
                    return null;
            }
        }

        #region Private internal classes
        /// <summary>
        /// Both directions derive the same 32-byte key from the pass key and salt with
        /// PasswordDeriveBytes (SHA1, two iterations) and use Rijndael in CBC mode with the fixed
        /// IV. Decrypt therefore reverses Encrypt only while those strings stay the same. The IV
        /// string must give exactly 16 ASCII bytes to match the default block size.
        /// </summary>
        class Actions
        {
            /// <summary>
            ///     Text encryption method.
            /// </summary>
            /// <param name="plainText">
            ///     Plain text to be encrypted.
            ///     Ex: hello, world
            /// </param>
            /// <returns>
            ///     Encrypted text, Base64 encoded.
            /// </returns>
            public static string Encrypt(string plainText)
            {
                // The static wrappers create an instance to reach the per-instance strings and
                // always use Pref_key as the pass key.
                Actions p = new Actions();
                return p.Encrypt(plainText, p.Pref_key);
            }

            /// <summary>
            ///     Text decryption method.
            /// </summary>
            /// <param name="text">
            ///     Encrypted text, Base64 encoded.
            /// </param>
            /// <returns>
            ///     Plain text.
            ///     Ex: hello, world
            /// </returns>
            public static string Decrypt(string text)
            {
                Actions p = new Actions();
                return p.Decrypt(text, p.Pref_key);
            }

            #region Private members and methods
            private string SALT = "SALT_PLACEHOLDER";
            private string IV = "IV_PLACEHOLDER00";
            internal string Pref_key = "KEY_PLACEHOLDER";
            internal string Encrypt(string plainText, string passkey)
            {
                // Empty text maps to empty without any encryption, and Decrypt mirrors this, so an
                // unset password is saved as an empty string. Null is not caught here and throws
                // when it is encoded.
                if (plainText == "")
                    return "";
                byte[] initVectorBytes = Encoding.ASCII.GetBytes(this.IV);
                byte[] saltValueBytes = Encoding.ASCII.GetBytes(this.SALT);
                byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
                var password = new System.Security.Cryptography.PasswordDeriveBytes(passkey, saltValueBytes, "SHA1", 2);
                // 256 / 8 = 32 bytes, which selects a 256-bit key.
                byte[] keyBytes = password.GetBytes(256 / 8);
                var symmetricKey = new System.Security.Cryptography.RijndaelManaged();
                symmetricKey.Mode = System.Security.Cryptography.CipherMode.CBC;
                System.Security.Cryptography.ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);
                var memStream = new System.IO.MemoryStream();
                var cryptoStream = new System.Security.Cryptography.CryptoStream(memStream, encryptor, System.Security.Cryptography.CryptoStreamMode.Write);
                cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                // FlushFinalBlock adds the default PKCS7 padding, so the output is whole 16-byte
                // blocks. For example, 12 UTF-8 bytes become 16 and 16 bytes become 32.
                cryptoStream.FlushFinalBlock();
                byte[] cipherTextBytes = memStream.ToArray();
                memStream.Close();
                cryptoStream.Close();
                return Convert.ToBase64String(cipherTextBytes);
            }
            internal string Decrypt(string codeText, string passkey)
            {
                if (codeText == "")
                    return "";
                byte[] initVectorBytes = Encoding.ASCII.GetBytes(this.IV);
                byte[] saltValueBytes = Encoding.ASCII.GetBytes(this.SALT);
                // Text that is not valid Base64 throws FormatException here, and
                // LoadFromPreferences catches it and falls back to an empty password.
                byte[] cipherTextBytes = Convert.FromBase64String(codeText);
                var password = new System.Security.Cryptography.PasswordDeriveBytes(passkey, saltValueBytes, "SHA1", 2);
                byte[] keyBytes = password.GetBytes(256 / 8);
                var symmetricKey = new System.Security.Cryptography.RijndaelManaged();
                symmetricKey.Mode = System.Security.Cryptography.CipherMode.CBC;
                System.Security.Cryptography.ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
                var memStream = new System.IO.MemoryStream(cipherTextBytes);
                var cryptoStream = new System.Security.Cryptography.CryptoStream(memStream, decryptor, System.Security.Cryptography.CryptoStreamMode.Read);
                // Padding only adds bytes, so the ciphertext length bounds the plaintext. Only the
                // count that Read reports is decoded.
                byte[] plainTextBytes = new byte[cipherTextBytes.Length];
                int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
                memStream.Close();
                cryptoStream.Close();
                return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Hands this instance to the dialog and waits for it to close. Persisting any change is a
        /// separate call to SaveToPreferences.
        /// </summary>
        public void EditProxyCredentials()
        {
            using (QuateLio.Forms.ProxyCredentialsDialog frm = new QuateLio.Forms.ProxyCredentialsDialog())
            {
                frm.Credentials = this;
                frm.ShowDialog();
            }
        }

        public void LoadFromPreferences(IPreferenceNode node)
        {
            // Stored codes: 0 loads as automatic and 3 as no proxy. Every other value, including
            // the 1 that SaveToPreferences writes, loads as RemoteProxyNewCredentials, so
            // RemoteProxyNetworkCredentials never comes back from a load.
            int proxytype = node.asInteger(PREF_PROXYTYPE);

            if (proxytype == 3)
                _ProxyCredentialType = ProxyCredentialType.NoRemoteProxy;
            else if (proxytype == 0)
                _ProxyCredentialType = ProxyCredentialType.AutoRemoteProxy;
            else
                _ProxyCredentialType = ProxyCredentialType.RemoteProxyNewCredentials;

            // The cast has no range check. An unknown stored value gives a proxy without
            // credentials in GetProxyCredentials, but the manual-credentials text in both
            // descriptions.
            _ProxyCredentialType2 = (ProxyCredentialType2)node.asInteger(PREF_PROXYTYPE2);

            _ProxyHost = node.asString(PREF_PROXY_ADDRESS);
            _ProxyPort = node.asInteger(PREF_PROXY_PORT);
            _ProxyUser = node.asString(PREF_PROXYUSER);
            // A password that cannot be decrypted, for example one that is not Base64 or was
            // written with other key strings, is reset to empty instead of stopping the load.
            try
            {
                _ProxyPassword = Actions.Decrypt(node.asString(PREF_PROXYPASS));
            }
            catch
            {
                _ProxyPassword = "";
            }


            _ProxyOldHost = node.asString(PREF_OLD_ADDRESS);
            _ProxyOldPort = node.asInteger(PREF_OLD_PORT);
            _ProxyOldUseProxy = node.asBool(PREF_OLD_USEPROXY);

            // When present, an application configuration entry FallBackProxy overrides the
            // built-in fallback on every load.
            if (System.Configuration.ConfigurationManager.AppSettings["FallBackProxy"] != null)
                _FallBackProxy = System.Configuration.ConfigurationManager.AppSettings["FallBackProxy"];
        }

        public void SaveToPreferences(IPreferenceNode node)
        {
            int proxytype;
            // Inverse of the load mapping. Both explicit types are written as 1, which the next
            // load turns into RemoteProxyNewCredentials.
            if (_ProxyCredentialType == ProxyCredentialType.AutoRemoteProxy)
                proxytype = 0;
            else if (_ProxyCredentialType == ProxyCredentialType.NoRemoteProxy)
                proxytype = 3;
            else
                proxytype = 1;

            node.SetValue(PREF_PROXYTYPE, proxytype);
            node.SetValue(PREF_PROXYTYPE2, (int)_ProxyCredentialType2);
            node.SetValue(PREF_PROXY_ADDRESS, _ProxyHost);
            node.SetValue(PREF_PROXYUSER, _ProxyUser);
            // The password is stored only in encrypted Base64 form, and an empty password stays
            // empty.
            node.SetValue(PREF_PROXYPASS, Actions.Encrypt(_ProxyPassword));
            node.SetValue(PREF_PROXY_PORT, _ProxyPort);
            node.SetValue(PREF_OLD_ADDRESS, _ProxyOldHost);
            node.SetValue(PREF_OLD_PORT, _ProxyOldPort);
            node.SetValue(PREF_OLD_USEPROXY, _ProxyOldUseProxy);
        }

        public string ProxyShortDescription()
        {
            switch (_ProxyCredentialType)
            {
                case ProxyCredentialType.AutoRemoteProxy:
                    return StrResources.stAutoProxy;
                case ProxyCredentialType.NoRemoteProxy:
                    return StrResources.stNoProxy;
                // Here RemoteProxyNetworkCredentials always uses the host-and-port text, while
                // RemoteProxyNewCredentials picks a format by the second type. With manual
                // credentials the password shows as eight asterisks, or as nothing when it is
                // empty.
                case ProxyCredentialType.RemoteProxyNetworkCredentials:
                    return string.Format(StrResources.stProxySetting2, _ProxyHost, _ProxyPort.ToString());
                case ProxyCredentialType.RemoteProxyNewCredentials:
                    if (_ProxyCredentialType2 == ProxyCredentialType2.NetworkCredentials)
                        return string.Format(StrResources.stProxySetting2, _ProxyHost, _ProxyPort.ToString());
                    else if (_ProxyCredentialType2 == ProxyCredentialType2.NoCredentials)
                        return string.Format(StrResources.stProxySetting3, _ProxyHost, _ProxyPort.ToString());
                    else
                        return string.Format(StrResources.stProxySetting, _ProxyHost, _ProxyPort.ToString(), _ProxyUser, string.IsNullOrEmpty(_ProxyPassword) ? "" : "********");
                default:
                    return "";
            }
        }

        public string ProxyLongDescription()
        {
            switch (_ProxyCredentialType)
            {
                case ProxyCredentialType.AutoRemoteProxy:
                    return StrResources.stAutoProxy;
                case ProxyCredentialType.NoRemoteProxy:
                    return StrResources.stNoProxy;
                // Unlike the short form, both explicit types choose the long text by the second
                // type.
                case ProxyCredentialType.RemoteProxyNetworkCredentials:
                case ProxyCredentialType.RemoteProxyNewCredentials:
                    if (_ProxyCredentialType2 == ProxyCredentialType2.NetworkCredentials)
                        return string.Format(StrResources.stProxySettingLong2, _ProxyHost, _ProxyPort.ToString());
                    else if (_ProxyCredentialType2 == ProxyCredentialType2.NoCredentials)
                        return string.Format(StrResources.stProxySettingLong3, _ProxyHost, _ProxyPort.ToString());
                    else
                        return string.Format(StrResources.stProxySettingLong, _ProxyHost, _ProxyPort.ToString(), _ProxyUser, string.IsNullOrEmpty(_ProxyPassword) ? "" : "********");
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns false only when the registry key cannot be opened. If reading the values fails,
        /// it still returns true after resetting the outputs to no host, port 80 and proxy off.
        /// </summary>
        public static bool GetIEProxySettings(ref string ProxyHost, ref int ProxyPort, ref bool UseProxy)
        {
            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings");
            if (regKey == null)
            {
                AppUtils.LogError("Failed to find IE proxy settings");
                return false;
            }

            ProxyPort = 80;
            ProxyHost = "";
            try
            {
                var ps = (string)regKey.GetValue("ProxyServer", "");
                if (ps != "") 
                {
                    // A value containing '=' lists per-protocol entries such as
                    // "http=host:8080;https=host:8443". Only the first HTTP entry is taken,
                    // matched case-insensitively, and without one ProxyHost stays empty.
                    if (ps.IndexOf('=') > -1)
                    {
                        string[] pStrSplit = ps.Split(';');
                        foreach (string pStr in pStrSplit)
                            if (pStr.ToUpper().StartsWith("HTTP="))
                            {
                                ProxyHost = pStr.Substring(5, pStr.Length - 5);
                                break;
                            }
                    }
                    else
                        ProxyHost = ps;

                    // Splits at the first colon, so "host:8080" gives host "host" and port 8080.
                    // If the port does not parse, the port stays 80 but the host is still cut.
                    if (ProxyHost.Contains(":"))
                    {
                        var pIndex = ProxyHost.IndexOf(':');
                        try
                        {
                            ProxyPort = Convert.ToInt32(ProxyHost.Substring(pIndex + 1, ProxyHost.Length - pIndex - 1));
                        }
                        catch (Exception)
                        {
                            ;
                        }
                        ProxyHost = ProxyHost.Substring(0, pIndex);
                    }
                }
                // ProxyEnable is read as a DWORD. If it is stored as another type the cast throws,
                // and the catch resets all three outputs.
                UseProxy = (int)regKey.GetValue("ProxyEnable", 0) == 1;
            }
            catch (Exception)
            {
                ProxyHost = "";
                ProxyPort = 80;
                UseProxy = false;
            }
            return true;
        }

        /// <summary>
        /// The second type is set to manual even when UseProxy is false, where NoRemoteProxy makes
        /// GetProxyCredentials ignore it.
        /// </summary>
        private void SetProxyCredentials(string ProxyHost, int ProxyPort, bool UseProxy)
        {
            if (UseProxy)
                _ProxyCredentialType = ProxyCredentialType.RemoteProxyNetworkCredentials;
            else
                _ProxyCredentialType = ProxyCredentialType.NoRemoteProxy;

            _ProxyCredentialType2 = ProxyCredentialType2.ManualCredentials;

            _ProxyHost = ProxyHost;
            _ProxyPort = ProxyPort;
        }

        
        /// <summary>
        /// Sends one request to the web service's full address through GetProxyCredentials. It
        /// returns true only when GetResponse returns without throwing, which excludes HTTP error
        /// statuses. Any exception, including a proxy setup error, is logged and gives false.
        /// </summary>
        private bool CheckConnect()
        {
            try
            {
                string url = WebServiceConnector.Instance.FullServerAddress;

                AppUtils.LogSession(url);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Proxy = GetProxyCredentials();
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    AppUtils.LogSession("Response status " + response.StatusCode.ToString());
                    return true;
                }
            }
            catch (Exception ex)
            {
                AppUtils.LogSession("Exception raised " + ex.Message);
            }
            return false;
        }        

        public void CheckAgainstDefaultProxy()
        {
            if (_ProxyCredentialType != ProxyCredentialType.AutoRemoteProxy)
                return; //Can only be done in this mode

            AppUtils.LogSession("Checking proxy in auto proxy mode - attempt connect");

            // On failure the current types, host and port are saved, and the fallback is applied
            // as an explicit proxy without credentials and tested again. It is kept only if that
            // second test succeeds, and this method never writes the result to preferences.
            if (!CheckConnect())
            {
                //We are in auto proxy mode but cannot connect
                //Temporarily use the fallback setting
                ProxyCredentialType _pCredType = _ProxyCredentialType;
                ProxyCredentialType2 _pCredType2 = _ProxyCredentialType2;
                string proxyHostStore = _ProxyHost;
                int proxyPortStore = _ProxyPort;
                _ProxyCredentialType = ProxyCredentialType.RemoteProxyNewCredentials;
                _ProxyCredentialType2 = ProxyCredentialType2.NoCredentials;
                if (_FallBackProxy.Contains(":"))
                {
                    // "proxy:8080" splits into host "proxy" and port 8080. A non-numeric part
                    // after the first colon makes TryParse set the port to 0, and text after a
                    // second colon is ignored.
                    var split = _FallBackProxy.Split(':');
                    _ProxyHost = split[0];
                    int.TryParse(split[1], out _ProxyPort);
                }
                else
                {
                    // Without a colon the whole string is the host, and port 80 is assumed.
                    _ProxyHost = _FallBackProxy;
                    _ProxyPort = 80;
                }

                AppUtils.LogSession(string.Format("Fail connect fall back to {0}:{1}", _ProxyHost, _ProxyPort));

                if (!CheckConnect())
                {
                    AppUtils.LogSession("Fail again");
                    //Fallback did not work, restore original settings
                    _ProxyCredentialType = _pCredType;
                    _ProxyCredentialType2 = _pCredType2;
                    _ProxyHost = proxyHostStore;
                    _ProxyPort = proxyPortStore;
                    //And let it continue as normal
                }
            }
            else
            {
                AppUtils.LogSession("Successful connect with auto proxy");
            }
            
        }

                
        /// <summary>
        /// Type code 0 loads as automatic proxy and the port defaults to 80. The empty stored
        /// password decrypts to an empty password.
        /// </summary>
        public static void SetPreferenceDefaults(IPreferenceNode node)
        {
            node.SetDefault(PREF_PROXY_ADDRESS, "");
            node.SetDefault(PREF_PROXYUSER, "");
            node.SetDefault(PREF_PROXYPASS, "");
            node.SetDefault(PREF_PROXYTYPE, 0);
            node.SetDefault(PREF_PROXYTYPE2, 0);
            node.SetDefault(PREF_PROXY_PORT, 80);
            node.SetDefault(PREF_OLD_ADDRESS, OLD_ADDRESS_FLAG);
            node.SetDefault(PREF_OLD_PORT, 80);
            node.SetDefault(PREF_OLD_USEPROXY, false);
        }
    }

}
