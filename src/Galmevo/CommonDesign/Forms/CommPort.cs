using System.Collections.Generic;
using System.IO.Ports;

namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// The serial port lists the EBS preferences offer: the fixed list of all port numbers, or
    /// the ports found on this computer.
    /// </summary>
    public static class CommPort
    {
        public const int MAX_FIXED_PORT = 16;

        /// <summary>
        /// COM1 to COM16, whether or not they are present.
        /// </summary>
        public static List<CommPortItem> FixedComPortList()
        {
            var ports = new List<CommPortItem>();
            for (int port = 1; port <= MAX_FIXED_PORT; port++)
            {
                ports.Add(new CommPortItem(port));
            }
            return ports;
        }

        /// <summary>
        /// The COMn ports the system reports, in port number order; names of another form are
        /// left out.
        /// </summary>
        public static List<CommPortItem> FindCommPorts()
        {
            var numbers = new SortedSet<int>();
            foreach (string name in SerialPort.GetPortNames())
            {
                int port;
                if (name.StartsWith("COM") && int.TryParse(name.Substring(3), out port))
                {
                    numbers.Add(port);
                }
            }
            var ports = new List<CommPortItem>();
            foreach (int port in numbers)
            {
                ports.Add(new CommPortItem(port));
            }
            return ports;
        }
    }
}
