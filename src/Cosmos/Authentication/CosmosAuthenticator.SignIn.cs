// Stand-in for the cloud service's sign-in: no sign-in service can be reached, so signing in
// answers from this machine (the local user, a token made here), and reachability asks whether the
// configured external API (the local cloud service stand-in) answers at all.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Cosmos.Authentication {
    public partial class CosmosAuthenticator {
        public async Task<LoginResult> AuthenticateWithUserLogin(IWin32Window parent, bool checkConnected = false, bool skipCache = false, bool startLocalServer = false, bool tryDeviceCode = false) {
            if (checkConnected && !await CosmosReachable()) {
                return new LoginResult { Status = LoginResultStatus.Error, Error = "Cosmos could not be reached." };
            }
            if (ActiveLogin == null || skipCache) {
                ActiveLogin = new ActiveLogin { Username = Environment.UserName, AccessToken = Guid.NewGuid().ToString("N"), Authority = CosmosConfiguration.AuthorityUri().AbsoluteUri };
            }
            return new LoginResult { Status = LoginResultStatus.Success, ActiveLogin = ActiveLogin };
        }

        /// <summary>
        /// True when the configured external API gives any HTTP answer within the probe timeout.
        /// </summary>
        public async Task<bool> CosmosReachable() {
            try {
                using (var client = new HttpClient { Timeout = CosmosConfiguration.ProbeTimeout() }) {
                    await client.GetAsync(CosmosConfiguration.ExternalApiUri());
                    return true;
                }
            }
            catch (Exception) {
                return false;
            }
        }

        public Task Logout() {
            ActiveLogin = null;
            return Task.CompletedTask;
        }
    }
}
