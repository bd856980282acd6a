using Cosmos.Security.Contracts.Get;

namespace Cosmos.Authentication {
    /// <summary>
    /// The tokens and identity of the signed-in Cosmos user.
    /// </summary>
    public partial class ActiveLogin {
        public string Username { get; set; }

        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public Claim[] BaseClaims { get; set; }
    }
}
