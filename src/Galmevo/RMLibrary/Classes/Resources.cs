using System;
using System.Linq;

namespace Galmevo.RMLibrary.Classes {
    /// <summary>
    /// Define the substitution resources.
    /// </summary>
    public enum RMSubstitutionResource {
        SurfaceSelector,
        InholeSelector,
        Airbag,
        CombinationDet,
        Bulk,
        Packaged,
        Msc,
        Cord,
        Ebs,
        Primer,
        Harness,
        DRX,
        Webgen,
        Air,
        Stemming
    }

    /// <summary>
    /// Helper class to give utility methods around detonator resources
    /// </summary>
    public class WirelessResources
    {
        /// <summary>
        /// Array of pack names that should be forbidden from being used
        /// with RM0641's Caliber Fragmentation API.
        /// </summary>
        public static readonly string[] FORBIDDEN_HOLE_NAMES = { "MAESTRO BOX" };

        /// <summary>
        /// Product names are grouped by the 100 and 200 detonator families; matching ignores case.
        /// </summary>
        private static readonly string[] wireless100Initiators = new[] { "i-kon Plugin" };
        private static readonly string[] wireless200Initiators = new[] { "i-kon W" };

        /// <summary>
        /// These combined lists are rebuilt on every call.
        /// </summary>
        private static string[] allWirelessInitiators => wireless100Initiators.Concat(wireless200Initiators).ToArray();

        private static readonly string[] wireless100Boosters = new [] { "Pentex W 8 - 227", "Pentex W 16 - 454" };
        private static readonly string[] wireless200Boosters = new [] { 
            "Pentex W medium", "Pentex W large", "Pentex W Surface", "Pentex W Surface XL" };
		
        private static string[] allWirelessBoosters => wireless100Boosters.Concat(wireless200Boosters).ToArray();

        private static readonly string[] wireless100Drx = new[] { "DRX 100" };
        private static readonly string[] wireless200Drx = new[] { "DRX 200 small", "DRX 200 large", 
            "DRX 200 premium", "DRX Surface", "DRX Surface Pro" };

        private static string[] allWirelessDrx => wireless100Drx.Concat(wireless200Drx).ToArray();

        /// <summary>
        /// Removes a trailing " [..." suffix, so "i-kon W [x]" matches "i-kon W". A name without "
        /// [" is returned untrimmed, and a null name throws.
        /// </summary>
        private static string TrimName (string name) => name.IndexOf(" [") > -1 ?
            name.Substring(0, name.IndexOf(" [")).Trim() : name;

        /// <summary>
        /// Determine if the specified pack name is a wireless booster.
        /// </summary>
        /// <param name="name">The booster pack name</param>
        /// <returns>True if the name matches a wireless booster name</returns>
        public static bool IsWirelessBooster (string name) => allWirelessBoosters.Contains(TrimName(name), StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Determine if the specified initiator name is a wireless initiator.
        /// </summary>
        /// <param name="name">The initiator pack name</param>
        /// <returns>True if the name matches a wireless initiator name</returns>
        public static bool IsWirelessInitiator (string name) => allWirelessInitiators.Contains(TrimName(name), StringComparer.OrdinalIgnoreCase);

        public static bool WirelessInitiatorIs100(string name) => wireless100Initiators.Contains(TrimName(name), StringComparer.OrdinalIgnoreCase);
        public static bool WirelessInitiatorIs200(string name) => wireless200Initiators.Contains(TrimName(name), StringComparer.OrdinalIgnoreCase);
        public static bool WirelessDrxIs100(string name) => wireless100Drx.Contains(TrimName(name), StringComparer.OrdinalIgnoreCase);
        public static bool WirelessDrxIs200(string name) => wireless200Drx.Contains(TrimName(name), StringComparer.OrdinalIgnoreCase);
        public static bool WirelessBoosterIs100(string name) => wireless100Boosters.Contains(TrimName(name), StringComparer.OrdinalIgnoreCase);
        public static bool WirelessBoosterIs200(string name) => wireless200Boosters.Contains(TrimName(name), StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Unlike the Is... methods, this check does not strip the " [" suffix. Selector names must
        /// match exactly, ignoring case; booster names only have surrounding spaces trimmed.
        /// </summary>
        public static bool ResourceIsWireless (BaseResource res)
        {
            if (res is ISResource ires)
				return allWirelessDrx.Concat(allWirelessInitiators).Contains(ires.PackName, StringComparer.OrdinalIgnoreCase);

            if (res is ExplResource eres)
                return allWirelessBoosters.Contains(eres.PackName.Trim(), StringComparer.OrdinalIgnoreCase);

            // Any other resource type is never treated as wireless.
            return false;
        }
    }
}
