/*
 * Result of registering a device: its id, two credential strings and the site type.
 */
using System;

namespace Cosmos.ExternalApi.Contracts.Get
{
    public class DeviceRegistered
    {
        public Guid DeviceId { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public SiteType SiteType { get; set; }
    }
}
