using System;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;


namespace Galmevo.Common.Net
{
    public static class PingHelper
    {
        private const int DefaultTimeout = 5000;

        /// <summary>
        /// Pings an IP address with a default timeout of 5000ms and one send attempt
        /// </summary>
        /// <param name="address">IP address to ping</param>
        /// <returns>True, if the address is 'alive', false otherwise</returns>
        public static bool Send(IPAddress address)
        {
            // IPAddress.Any is not a pingable host, so it is reported as not alive instead of
            // being sent.
            if (address == null) throw new ArgumentNullException("address");
            if (address.Equals(IPAddress.Any)) return false;

            return Send(address.ToString(), DefaultTimeout, 1);
        }

        /// <summary>
        /// Pings an IP address or host name with a default timeout of 5000ms and one send attempt
        /// </summary>
        /// <param name="hostNameOrAddress">IP address or host name to ping. It must resolve to an IP address</param>
        /// <returns>True, if the address is 'alive', false otherwise</returns>
        public static bool Send(string hostNameOrAddress)
        {
            return Send(hostNameOrAddress, DefaultTimeout, 1);
        }

        /// <summary>
        /// Pings an IP address with one send attempt
        /// </summary>
        /// <param name="address">IP address to ping</param>
        /// <param name="timeout">The maximum number of milliseconds to wait for each send attempt</param>
        /// <returns>True, if the address is 'alive', false otherwise</returns>
        public static bool Send(IPAddress address, int timeout)
        {
            if (address == null) throw new ArgumentNullException("address");
            if (address.Equals(IPAddress.Any)) return false;

            return Send(address.ToString(), timeout, 1);
        }

        /// <summary>
        /// Pings an IP address or host name with one send attempt
        /// </summary>
        /// <param name="hostNameOrAddress">IP address or host name to ping. It must resolve to an IP address</param>
        /// <param name="timeout">The maximum number of milliseconds to wait for each send attempt</param>
        /// <returns>True, if the address is 'alive', false otherwise</returns>
        public static bool Send(string hostNameOrAddress, int timeout)
        {
            return Send(hostNameOrAddress, timeout, 1);
        }

        /// <summary>
        /// Pings an IP address with multiple send attempts
        /// </summary>
        /// <param name="address">IP address to ping</param>
        /// <param name="timeout">The maximum number of milliseconds to wait for each send attempt</param>
        /// <param name="numberOfPings">The number of times to ping address. Must be between 1 and Int32.MaxValue</param>
        /// <returns>True, if the address is 'alive' in any of the send attempts, false otherwise</returns>
        public static bool Send(IPAddress address, int timeout, int numberOfPings)
        {
            if (address == null) throw new ArgumentNullException("address");
            if (address.Equals(IPAddress.Any)) return false;

            return Send(address.ToString(), timeout, numberOfPings);
        }

        /// <summary>
        /// Pings an IP address or host name with multiple send attempts
        /// </summary>
        /// <param name="hostNameOrAddress">IP address or host name to ping. It must resolve to an IP address</param>
        /// <param name="timeout">The maximum number of milliseconds to wait for each send attempt</param>
        /// <param name="numberOfPings">The number of times to ping address. Must be between 1 and Int32.MaxValue</param>
        /// <returns>True, if the address is 'alive' in any of the send attempts, false otherwise</returns>
        public static bool Send(string hostNameOrAddress, int timeout, int numberOfPings)
        {
            // Argument checks run before the Ping object is created, so invalid input throws
            // rather than returning false.
            if (hostNameOrAddress == null) throw new ArgumentNullException("hostNameOrAddress");
            if (hostNameOrAddress.Length == 0) throw new ArgumentException();
            // A timeout of zero passes this check; it is handed to Ping.Send unchanged.
            if (timeout < 0) throw new ArgumentOutOfRangeException("timeout");
            if (numberOfPings <= 0) throw new ArgumentOutOfRangeException("numberOfPings");

            // One Ping instance is reused for every attempt and disposed when the loop returns or
            // finishes.
            using (var ping = new System.Net.NetworkInformation.Ping())
            {
                var sw = new Stopwatch();

                for (int i = 0; i < numberOfPings; i++)
                {
                    // The stopwatch times each attempt separately so the pause below can pad an
                    // attempt up to the full timeout.
                    sw.Reset();
                    sw.Start();

                    PingReply reply = null;
                    try
                    {
                        // Any exception from Send, including failed name resolution, is swallowed
                        // and treated as a failed attempt, so this method returns false rather
                        // than throwing for an unreachable or unknown host.
                        reply = ping.Send(hostNameOrAddress, timeout);
                    }
                    catch (Exception)
                    {
                    }

                    if (reply != null && reply.Status == IPStatus.Success)
                    {
                        return true;
                    }

                    // No wait after the last attempt. Earlier failures that returned quickly are
                    // padded so attempts are spaced roughly one timeout apart, e.g. 3 pings at
                    // 5000ms take about 15s if all fail.
                    if (numberOfPings > 1 && i < numberOfPings - 1)
                    {
                        while (sw.ElapsedMilliseconds < timeout)
                        {
                            // Sleep(0) only yields the time slice, so this wait keeps the thread
                            // busy until the timeout elapses.
                            Thread.Sleep(0);
                        }
                    }
                }
            }

            return false;
        }
    }
}
