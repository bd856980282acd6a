/*
 * Takes a snapshot of the unicast addresses on every network interface that is up and not
 * loopback. Each address is wrapped, together with its interface name, in a NetworkAddress and
 * exposed through an enumerable list. The constructor and Refresh both rebuild the list from
 * scratch, reading IncludeIPv6 at that moment to decide whether IPv6 addresses are added alongside
 * the IPv4 ones. A static helper checks subnet membership for two given addresses without scanning
 * any interfaces.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;


namespace Galmevo.Common.Net
{
    public class NetworkAddresses : IEnumerable<NetworkAddress>
    {
        #region Fields

        /// <summary>
        /// Replaced by a new list on every scan, so an enumerator taken before Refresh keeps
        /// walking the old list.
        /// </summary>
        private List<NetworkAddress> _addresses;

        #endregion

        #region Properties

        public int Count
        {
            get { return _addresses.Count; }
        }

        /// <summary>
        /// Changing this value has no effect until the next Refresh.
        /// </summary>
        public bool IncludeIPv6 { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Defaults to IPv4 addresses only.
        /// </summary>
        public NetworkAddresses()
            : this(false)
        {
            
        }

        public NetworkAddresses(bool includeIPv6)
        {
            IncludeIPv6 = includeIPv6; 
            GetAddresses();
        }

        #endregion

        #region Methods


        /// <summary>
        /// Refreshes the collection of addresses basically rescanning the network device.
        /// </summary>
        public void Refresh()
        {
            GetAddresses();
        }

        /// <summary>
        /// Checks to see if the two addresses are in the same subnet
        /// </summary>
        /// <param name="addr1"></param>
        /// <param name="addr2"></param>
        /// <param name="subnetMask"></param>
        /// <returns></returns>
        public static bool AreInSameSubnet(System.Net.IPAddress addr1, System.Net.IPAddress addr2, System.Net.IPAddress subnetMask)
        {
            // Only addr1 and the mask define the network; addr2 is the address tested against it.
            var na = new NetworkAddress(addr1, subnetMask);
            
            return na.IsInSameSubnet(addr2);
        }
        
        /// <summary>
        /// gets all network addresses from live network interfaces, fills the list
        /// </summary>
        private void GetAddresses()
        {
            _addresses = new List<NetworkAddress>();

            // Find IP address information
            foreach (var ni in NetworkInterface.GetAllNetworkInterfaces()
                .Where(ni => ni.NetworkInterfaceType != NetworkInterfaceType.Loopback && ni.OperationalStatus == OperationalStatus.Up))
            {
                // Each interface's IPv4 addresses are added before its IPv6 ones, so the list is
                // ordered by interface first and address family second.
                GetAddresses(ni, AddressFamily.InterNetwork);
                if (IncludeIPv6)
                {
                    GetAddresses(ni, AddressFamily.InterNetworkV6);
                }
            }          

        }

        /// <summary>
        /// Keeps only the unicast addresses of the requested family; a call with InterNetwork, for
        /// example, skips the interface's IPv6 link-local address.
        /// </summary>
        private void GetAddresses(NetworkInterface ni, AddressFamily addrFamily)
        {
            foreach (var ip in ni.GetIPProperties().UnicastAddresses.Where(ip => ip.Address.AddressFamily == addrFamily))
            {
                _addresses.Add(new NetworkAddress(ip, ni.Name));
            }
        }

        #endregion

        #region IEnumerator<NetworkAddress> Members

        public IEnumerator<NetworkAddress> GetEnumerator()
        {
            return _addresses.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion


    }
}
