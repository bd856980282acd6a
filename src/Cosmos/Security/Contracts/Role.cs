// ReSharper disable CheckNamespace
// ReSharper disable InconsistentNaming

namespace Cosmos.Security.Contracts
{
    /// <summary>
    /// Value 9 is not used here; notification_admin is fixed at 10, so numbers must not be
    /// renumbered.
    /// </summary>
    public enum Role
    {
        unknown = -1,
        operations = 0,
        support = 1,
        read_all_sites = 2,
        cosmos_service = 3,
        symbiote_sync = 4,
        provision_symbiote = 5,
        fragtrack_admin = 6,
        phoenix_beta = 7,
        license_admin = 8,
        notification_admin = 10
    }

    /// <summary>
    /// Some of these strings, such as tadpole_sync and provision_tadpole, have no matching Role
    /// enum member.
    /// </summary>
    public static class Roles
    {
        /// <summary>
        /// Users in this role have Sandpit  admin-like access.
        /// </summary>
        public const string operations = "operations";
        /// <summary>
        /// Users in this role may perform a "support" function. Typically used for cosmos admin users.
        /// </summary>
        public const string support = "support";
        /// <summary>
        /// Users in this role with read all sites (regardless of what sites they have been individually assigned).
        /// </summary>
        public const string read_all_sites = "read_all_sites";
        /// <summary>
        /// Same as cosmos_service, hardcore constant coded in Cosmos quickstart.
        /// </summary>
        public const string tadpole_sync = "tadpole_sync";
        /// <summary>
        /// Users in this role may call internal back-end (aka trusted service to service endpoints such as Data API.
        /// </summary>
        public const string cosmos_service = "cosmos_service";
        /// <summary>
        /// No summary is given; this matches the symbiote_sync enum member.
        /// </summary>
        public const string symbiote_sync = "symbiote_sync";
        public const string provision_tadpole = "provision_tadpole";
        /// <summary>
        /// Users in this role may provision new sites  or groups in non production environments.
        /// </summary>
        public const string provision_symbiote = "provision_symbiote";
        /// <summary>
        /// Users in this role have access to FragTrack admin console.
        /// </summary>
        public const string fragtrack_admin = "fragtrack_admin";
        /// <summary>
        /// Users in this role have access to phoenix.
        /// </summary>
        public const string phoenix_beta = "phoenix_beta";
        /// <summary>
        /// Users in this role can work with licenses.  This includes assigning and unassigning license to an Application.
        /// </summary>
        public const string license_admin = "license_admin";
        /// <summary>
        /// Users in this role can manage notifications in Phoenix, which include active incidents and map display configuration.
        /// </summary>
        public const string notification_admin = "notification_admin";
    }
}
