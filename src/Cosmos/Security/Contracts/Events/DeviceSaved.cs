/*
 * Payload inherited unchanged by DeviceCreated, DeviceDeleted, DeviceUndeleted and DeviceUpdated.
 * Because it is abstract, it can only be sent as one of its subtypes. An unset DateCreated or
 * DateModified reads DateTime.MinValue.
 */
using System;

namespace Cosmos.Security.Contracts.Events
{
    public abstract class DeviceSaved
    {
        public Guid Id { get; set; }

        public Guid SiteId { get; set; }

        public DeviceType Type { get; set; }
        
        public string Name { get; set; }

        public string ComputerName { get; set; }

        public string ServiceUserUsername { get; set; }

        public bool NonBillable { get; set; }

        public string ApplicationVersion { get; set; }

        public bool IsDeleted { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateModified { get; set; }
    }
}
