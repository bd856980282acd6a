/*
 * Domain record holding an IdpConfig object, the IdpEnabled, MfaEnabled, SystemManaged and
 * JobInProgress flags, and creation and modification times.
 */
using System;

namespace Cosmos.Security.Contracts.Get
{
    public class Domain
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public IdpConfig IdpConfig { get; set; }
        public bool IdpEnabled { get; set; }
        public bool MfaEnabled { get; set; }
        public bool SystemManaged { get; set; }
        public bool JobInProgress { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
    }
}
