/*
 * Registration input for a device, with its kind, names, version and two flags.
 */
using System;

namespace Cosmos.ExternalApi.Contracts.Post
{
    public class DeviceRegistrationPost
    {
        /// <summary>
        /// If Type is not set, it stays tadpole (0), not unknown (-1).
        /// </summary>
        public DeviceType Type { get; set; }
        public string Name { get; set; }
        public string ComputerName { get; set; }
        public bool NonBillable { get; set; }
        public string ApplicationVersion { get; set; }
        public bool UseClient { get; set; }
    }
}
