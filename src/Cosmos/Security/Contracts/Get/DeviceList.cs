/*
 * Wraps DeviceListItem entries in a list that starts empty on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class DeviceList
    {
        public List<DeviceListItem> Devices { get; set; } = new List<DeviceListItem>();
    }
}
