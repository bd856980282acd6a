/*
 * Enums shared by the security contracts. Each one puts Unknown at -1 and a real member at 0.
 * Because a field that is never set holds 0, it reads as that first real member, such as Galmevo
 * or Commercial, and not as Unknown. Enums marked with StringEnumConverter are written by name.
 * The others are written as integers under default settings, so renumbering them changes what is
 * written and read.
 */
using Cosmos.Security.Contracts.Get;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Cosmos.Security.Contracts
{
    public enum AccountType
    {
        Unknown = -1,
        Galmevo = 0,
        // ReSharper disable once InconsistentNaming
        ServiceUser = 1,

        /// <summary>
        /// Still declared at 2, so an incoming value of 2 maps to a member and the values of later
        /// members stay the same; any use of it gives a compiler warning.
        /// </summary>
        [System.Obsolete("This type is obsolete and no longer supported")]
        GalmevoExternalAD = 2,
        Customer = 3,
        CustomerSso = 4,
        ServicePrincipal = 5
    }

    public enum ApplicationType
    {
        unknown = -1,
        cloud = 0,
        desktop = 1,
        device = 2
    }

    /// <summary>
    /// Written by name, such as "ServiceUser", through the converter on the declaration.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ClientType
    {
        Unknown = -1,
        Internal = 0,
        External = 1,
        // ReSharper disable once InconsistentNaming
        ServiceUser = 2
    }

    /// <summary>
    /// This enum has no converter, so it is written as a number. Values 0 to 10 are contiguous.
    /// </summary>
    public enum CommercialStatus
    {
        Unknown = -1,
        Commercial = 0,
        Trial = 1,
        Onboarding = 2,
        Demo = 3,
        GalmevoInternal = 4,
        GalmevoDigital = 5,
        GalmevoJV = 6,
        GalmevoMA = 7,
        Educational = 8,
        Indirect = 9,
        CustomerSandpit = 10
    }

    /// <summary>
    /// Written by name, such as "sunflower", through the converter on the declaration.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum DeviceType {
        unknown = -1,
        tadpole = 0,
        sunflower = 1
    }

    /// <summary>
    /// This enum has no converter, so it is written as a number. It has no members for the
    /// tadpole_sync or provision_tadpole strings in Roles.
    /// </summary>
    public enum Role {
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
        /// <summary>
        /// Its value is 10 and 9 is unused, so Role values are not contiguous.
        /// </summary>
        notification_admin = 10
    }

    /// <summary>
    /// Written by name, such as "Quarry", through the converter on the declaration.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum SiteType
    {
        Unknown = -1,
        OpenCut = 0,
        Underground = 1,
        SmallOpenCut = 2,
        Quarry = 3,
        Plant = 4
    }

    /// <summary>
    /// Written by name, such as "imperial", through the converter on the declaration.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum SystemOfMeasurement
    {
        unknown = -1,
        metric = 0,
        imperial = 1
    }

    public enum TokenUsage
    {
        Unknown = -1,
        ReUse = 0,
        OneTimeOnly = 1
    }
}
