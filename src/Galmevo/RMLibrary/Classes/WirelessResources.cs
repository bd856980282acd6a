using System;
using System.Linq;

namespace Galmevo.RMLibrary.Classes
{
    /// <summary>
    /// Compares resources to known names to determine what type of wireless it is
    /// </summary>
    public class WirelessResources
    {
        private static readonly string[] wireless100Initiators = new string[] { "i-kon Plugin" };
        private static readonly string[] wireless200Initiators = new string[] { "i-kon W" };

        private static readonly string[] wireless100Boosters =  new string[] { "Pentex W 8 - 227", "Pentex W 16 - 454" };
        private static readonly string[] wireless200Boosters = new string[] { "Pentex W medium", "Pentex W large", "Pentex W Surface", "Pentex W Surface XL" };

        private static readonly string[] wireless100Drx = new string[] { "DRX 100" };
        private static readonly string[] wireless200Drx = new string[] { "DRX 200 small", "DRX 200 large", "DRX 200 premium", "DRX Surface", "DRX Surface Pro" };


        /// <summary>
        /// Each access builds a new array from both generations.
        /// </summary>
        private static string[] allWirelessInitiators { get { return wireless100Initiators.Concat(wireless200Initiators).ToArray(); } }
        private static string[] allWirelessBoosters { get { return wireless100Boosters.Concat(wireless200Boosters).ToArray(); } }
        private static string[] allWirelessDrx { get { return wireless100Drx.Concat(wireless200Drx).ToArray(); } }

        static string TrimName(string name)
        {
            // Drops a trailing " [...]" suffix, e.g. "DRX 100 [A]" becomes "DRX 100".
            if (name.IndexOf(" [") > -1)
                return name.Substring(0, name.IndexOf(" [")).Trim();
            return name;
        }


        /// <summary>
        /// Returns true if the name matches a Booster (not an initiator)
        /// </summary>
        public static bool IsWirelessBooster(string name)
        {
            // Matching for the any-generation checks ignores case; the per-generation checks below
            // are case-sensitive.
            return allWirelessBoosters.Contains(TrimName(name), StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns true if the name matches an initiator
        /// </summary>
        public static bool IsWirelessInitiator(string name)
        {
            return allWirelessInitiators.Contains(TrimName(name), StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// returns true if the given initiator is a 100 version
        /// </summary>
        static public bool WirelessInitiatorIs100(string name)
        {
            return wireless100Initiators.Contains(TrimName(name));
        }

        /// <summary>
        /// returns true if the given initiator is a 200 version
        /// </summary>
        static public bool WirelessInitiatorIs200(string name)
        {
            return wireless200Initiators.Contains(TrimName(name));
        }

        /// <summary>
        /// returns true if the given drx is a 100 version
        /// </summary>
        static public bool WirelessDrxIs100(string name)
        {
            return wireless100Drx.Contains(TrimName(name));
        }

        /// <summary>
        /// returns true if the given drx is a 200 version
        /// </summary>
        static public bool WirelessDrxIs200(string name)
        {
            return wireless200Drx.Contains(TrimName(name));
        }

        /// <summary>
        /// returns true if the given booster is a 100 version
        /// </summary>
        static public bool WirelessBoosterIs100(string name)
        {
            return wireless100Boosters.Contains(TrimName(name));
        }
        /// <summary>
        /// returns true if the given booster is a 200 version
        /// </summary>
        static public bool WirelessBoosterIs200(string name)
        {
            return wireless200Boosters.Contains(TrimName(name));
        }
        
        /// <summary>
        /// Returns true if the resource is wireless
        /// </summary>
        public static bool ResourceIsWireless(BaseResource res)
        {
            if (res is ISResource)
                return allWirelessDrx.Concat(allWirelessInitiators).Contains((res as ISResource).PackName);
            if (res is ExplResource)
                return allWirelessBoosters.Contains((res as ExplResource).PackName.Trim());
            return false;
        }
    }
}
