using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace Cosmos.Authentication {
    public partial class MemoryProtection {
        /// <summary>
        /// The ID of this device: a SHA-256 hash (hex) of the Windows machine GUID and the machine
        /// name, so it stays the same on one machine and differs between machines.
        /// </summary>
        public static string GetDeviceID() {
            string machineGuid = "";
            try {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography")) {
                    machineGuid = key?.GetValue("MachineGuid") as string ?? "";
                }
            } catch (Exception) {
                // no registry access: the machine name alone identifies the device
            }

            using (SHA256 sha = SHA256.Create()) {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(machineGuid + "|" + Environment.MachineName));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash) {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
