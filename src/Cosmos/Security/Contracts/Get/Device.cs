/*
 * Detailed device record: type, names, an optional service user, login and change timestamps,
 * billing and version data, plus CanSetNonBillable and CanDelete flags.
 */
using System;

namespace Cosmos.Security.Contracts.Get
{
    public class Device
    {
        public Guid Id { get; set; }
        public DeviceType Type { get; set; }
        public string Name { get; set; }
        public string ComputerName { get; set; }
        public string ServiceUser { get; set; }
        /// <summary>
        /// Nullable, so null is a valid value here, unlike the non-nullable DateModified and
        /// DateCreated.
        /// </summary>
        public DateTime? LastLogin { get; set; }
        public DateTime DateModified { get; set; }
        public DateTime DateCreated { get; set; }
        public bool NonBillable { get; set; }
        public string ApplicationVersion { get; set; }
        public bool IsDeleted { get; set; }
        public bool CanSetNonBillable { get; set; }
        public bool CanDelete { get; set; }
    }
}
