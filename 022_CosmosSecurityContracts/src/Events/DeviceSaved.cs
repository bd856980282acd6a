/*
 * Full device state shared by the created, deleted, updated and undeleted device events. The class
 * is abstract, so every instance is one of its subclasses, and the concrete type names the change.
 */
using System;

namespace Cosmos.Security.Contracts.Events
{
    public abstract class DeviceSaved
    {
        public Guid Id { get; set; }
        public Guid SiteId { get; set; }
        /// <summary>
        /// DeviceType has StringEnumConverter on its declaration, so this value is written by name,
        /// such as "tadpole", not as a number.
        /// </summary>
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
