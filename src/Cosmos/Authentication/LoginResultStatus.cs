namespace Cosmos.Authentication {
    /// <summary>
    /// How a sign-in ended.
    /// </summary>
    public enum LoginResultStatus {
        Success,
        Cancelled,
        Error
    }
}
