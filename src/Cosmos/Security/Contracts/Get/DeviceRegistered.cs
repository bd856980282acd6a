/*
 * Groups a device Guid with username and password strings and a SiteType value.
 */
using System;

namespace Cosmos.Security.Contracts.Get
{
    public class DeviceRegistered
    {
        public Guid DeviceId { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public SiteType SiteType { get; set; }
    }
}
