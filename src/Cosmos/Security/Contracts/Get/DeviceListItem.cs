/*
 * Subset of Device that drops ServiceUser, the timestamps other than LastLogin, and the
 * CanSetNonBillable and CanDelete flags.
 */
using System;

namespace Cosmos.Security.Contracts.Get
{
    public class DeviceListItem
    {
        public Guid Id { get; set; }
        public DeviceType Type { get; set; }
        public string Name { get; set; }
        public string ComputerName { get; set; }
        /// <summary>
        /// Nullable, like Device.LastLogin.
        /// </summary>
        public DateTime? LastLogin { get; set; }
        public bool NonBillable { get; set; }
        public string ApplicationVersion { get; set; }
        public bool IsDeleted { get; set; }
    }
}
