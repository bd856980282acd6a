using System;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Cosmos.Authentication {
    public partial class ActiveLogin {
        /// <summary>
        /// True when there is no access token, or when the token's expiry time (the "exp" claim of
        /// the JSON web token, seconds since 1970 UTC) has passed; a token without one never expires.
        /// </summary>
        public bool HasExpired {
            get {
                if (string.IsNullOrEmpty(AccessToken)) return true;
                string[] parts = AccessToken.Split('.');
                if (parts.Length < 2) return false;
                string payload = parts[1].Replace('-', '+').Replace('_', '/');
                payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
                JObject claims;
                try {
                    claims = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload)));
                }
                catch (FormatException) {
                    return false;
                }
                catch (Newtonsoft.Json.JsonException) {
                    return false;
                }
                JToken exp = claims["exp"];
                if (exp == null) return false;
                return DateTimeOffset.FromUnixTimeSeconds((long)exp) <= DateTimeOffset.UtcNow;
            }
        }
    }
}
