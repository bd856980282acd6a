namespace Cosmos.Security.Contracts
{
    /// <summary>
    /// Unknown is -1, so a default zero value means Internal.
    /// </summary>
    public enum ClientType
    {
        /// <summary>
        /// Client type has not been determine.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// A client which is internal to Cosmos. Will typically use one of the existing Identity Server APIs (for
        /// example UserService.Api), rather than any of the Oauth2 / open ID (Authorise, Token, Userinfo).
        /// </summary>
        Internal = 0,

        /// <summary>
        /// An external client who should only access the public consent screen,
        /// </summary>
        External = 1,

        /// <summary>
        /// A service user that is limited to acquiring access tokens.
        /// </summary>
        ServiceUser = 2
    }
}
