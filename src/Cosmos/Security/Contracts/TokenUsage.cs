namespace Cosmos.Security.Contracts
{
    public enum TokenUsage
    {
        /// <summary>
        /// A default zero value means ReUse.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Reusable until it expires.
        /// </summary>
        ReUse = 0, 

        /// <summary>
        /// Think authorization code or refresh token.
        /// </summary>
        OneTimeOnly = 1
    }
}
