// ReSharper disable InconsistentNaming

using System;

namespace Cosmos.Security.Contracts
{
    public enum AccountType
    {
        /// <summary>
        /// Unknown is -1, so a default zero value reads as Galmevo, not Unknown.
        /// </summary>
        Unknown = -1,

        Galmevo = 0,

        /// <summary>
        /// Account internal to Cosmos, used typically for Service SSO.
        /// </summary>
        ServiceUser = 1,

        /// <summary>
        /// Value 2 stays reserved so stored or serialised numbers keep their meaning.
        /// </summary>
        [Obsolete("This type is obsolete and no longer supported")]
        GalmevoExternalAD = 2,
        Customer = 3,
        CustomerSso = 4,
        ServicePrincipal = 5
    }
}
