using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Galmevo.Common.Net
{
    /// <summary>
    /// Query this computers network addresses.
    /// </summary>
    public class NetworkAddress
    {
        /// <summary>
        /// gets the name of the network adapter associated with the address.
        /// </summary>
        /// <returns>Gets the name of the adapter that is associated with the IP address.</returns>
        public string AdapterName { get; private set; }

        /// <summary>
        /// The address as supplied. It can be IPv6, even though the derived values are IPv4 only.
        /// </summary>
        public IPAddress IPAddress { get; private set; }

        /// <summary>
        /// Returns the network mask of this address.
        /// </summary>
        /// <returns>The network mask of this address.</returns>
        public IPAddress IPv4Mask { get; private set; }

        /// <summary>
        /// Returns the broadcast address of this computer.
        /// </summary>
        /// <returns>The IP broadcasting address of this computer.</returns>
        public IPAddress IPv4BroadcastAddress { get; private set; }

        /// <summary>
        /// Gets the network segment IPV4 address.
        /// </summary>
        /// <returns>The network segment IPv4 address.</returns>
        public IPAddress IPv4NetworkSegment { get; private set; }

        internal NetworkAddress(UnicastIPAddressInformation addressInfo, string adapterName)
            : this(addressInfo.Address, addressInfo.IPv4Mask, adapterName)
        { }

        /// <summary>
        /// Create unicast IPv4 IP Address information from the
        /// supplied supplied IPAddress and mask, not associated to any
        /// physical adapter.
        /// </summary>
        /// <param name="address">IP Address</param>
        /// <param name="ipv4Mask">Mask</param>
        public NetworkAddress(IPAddress address, IPAddress ipv4Mask)
            : this(address, ipv4Mask, null)
        { }

        /// <summary>
        /// Create unicast IPv4 IP Address information from the
        /// supplied supplied IPAddress; mask, not
        /// associated to any physical adapter.
        /// </summary>
        /// <param name="address">IP Address</param>
        /// <param name="ipv4Mask">Network mask</param>
        /// <param name="adapterName">Name of network adapter which has this IP address.</param>
        public NetworkAddress(IPAddress address, IPAddress ipv4Mask, string adapterName)
        {
            // don't support IPv6 currently.
            if (address.AddressFamily != AddressFamily.InterNetwork)
            {
                ipv4Mask = IPAddress.Any;
            }

            IPAddress = address;
            IPv4Mask = ipv4Mask;
            AdapterName = adapterName;

            uint intaddress = System.BitConverter.ToUInt32(address.GetAddressBytes(), 0);
            uint intmask = System.BitConverter.ToUInt32(ipv4Mask.GetAddressBytes(), 0);
            // The cast from uint to long zero-extends, so the value stays within 0 to 2^32-1 as
            // IPAddress(long) needs.
            IPv4BroadcastAddress = new IPAddress((long)(intaddress | ~intmask));
            IPv4NetworkSegment = new IPAddress((long)(intaddress & intmask));
        }

        /// <summary>
        /// Checks whether the supplied IP address is within the same
        /// subnet as this adapter's address.
        /// </summary>
        /// <param name="otherAddress">The other address to check is within
        /// the same subnet as this subnets</param>
        /// <returns>whether the supplied IP address is within the same
        /// subnet as this adapter's address.</returns>
        public bool IsInSameSubnet(NetworkAddress otherAddress)
        {
            return IPv4NetworkSegment.Equals(otherAddress.IPv4NetworkSegment);
        }

        /// <summary>
        /// Checks whether the supplied IP address is within the same
        /// subnet as this adapter's address.
        /// </summary>
        /// <param name="otherAddress">The other address to check is within
        /// the same subnet as this subnets</param>
        /// <returns>whether the supplied IP address is within the same
        /// subnet as this adapter's address.</returns>
        public bool IsInSameSubnet(IPAddress otherAddress)
        {
            // The other address is masked with this address's mask, not its own.
            NetworkAddress otherNA = new NetworkAddress(otherAddress, IPv4Mask);
            return this.IPv4NetworkSegment.Equals(otherNA.IPv4NetworkSegment);
        }
    }
}
