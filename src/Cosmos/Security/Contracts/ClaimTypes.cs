namespace Cosmos.Security.Contracts
{
    /// <summary>
    /// Contains the constants for custom claim types. These are custom claims provided by Cosmos. While the app can use
    /// these claims for its own purposes it does not appear in the Cosmos identity environment as a known type, and
    /// hence is not exposed in Cosmos directly, and the app will need to derive the resolved value for an individual
    /// claim, based on the requesting users current context. This may include resolving site names, resolving nested
    /// site hierarchies and site groups, based on the users current context.
    /// </summary>
    public static class ClaimTypes
    {
        /// <summary>
        /// Indicated the Cosmos role (RBAC). There may be more than one occurrence, and apps can use this to a) display
        /// ALL known roles, (for any number of potential reasons), b) determine the users role in the active site
        /// context, and c) potentially determine the higher role if the user has more than one role.
        /// </summary>
        public const string role = "role";

        /// <summary>
        /// Indicates the apps available to the user. There may be more than one occurrence. In general apps will only
        /// be concerned about their available apps in which case there will be one occurrence.
        /// </summary>
        public const string application = "application";

        /// <summary>
        /// Like role and application, this claim may hold a value the app must resolve against the
        /// user's context.
        /// </summary>
        public const string site_group = "site_group";

        public const string site = "site";
    }
}
