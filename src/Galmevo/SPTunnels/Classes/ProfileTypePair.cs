#region Using directives

using System;
using System.Windows.Forms;
using Galmevo.SPTunnels.Properties;

#endregion

namespace Galmevo.SPTunnels.Classes
{
    /// <summary>
    /// Class to hold a pair of profile types (usually left and right side of tunnel)
    /// </summary>
    internal class ProfileTypePair
    {
        /// <summary>
        /// Both fields are public and mutable. Changing one while the pair is used as a dictionary
        /// key breaks the lookup.
        /// </summary>
        public SPTTunnelScanProfileType _Left;
        public SPTTunnelScanProfileType _Right;

        public ProfileTypePair()
        {
        }

        public ProfileTypePair(SPTTunnelScanProfileType left, SPTTunnelScanProfileType right)
        {
            _Left = left;
            _Right = right;
        }

        /// <summary>
        ///  See base.Equals
        /// </summary>
        /// <param name="obj"></param>
        public override bool Equals(Object obj)
        {
            var pair = obj as ProfileTypePair;
            if (pair == null) return false;

            // Two pairs are equal when both sides match in order, so (A, B) does not equal (B, A).
            return
                _Left == pair._Left && _Right == pair._Right;
        }

        /// <summary>
        /// See base.GetHashCode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Assumes enum values are below 256, so each pair gets a distinct hash. For example,
            // Left = 1 and Right = 2 give 258.
            return (int)_Left * 256 + (int)_Right;
        }

        /// <summary>
        /// Friendly name for profile type
        /// </summary>
        /// <param name="profile"></param>
        /// <returns></returns>
        public static String SPTTunnelScanProfileTypeToString(SPTTunnelScanProfileType profile)
        {
            switch (profile)
            {
                case SPTTunnelScanProfileType.Extruded: return strResources.stScanTypeProfile;
                case SPTTunnelScanProfileType.Designed: return strResources.stScanTypeDesigned;
                case SPTTunnelScanProfileType.AsDrilled: return strResources.stScanTypeAsDrilled;
                case SPTTunnelScanProfileType.Blasted: return strResources.stScanTypeBlasted;
                case SPTTunnelScanProfileType.Shotcrete: return strResources.stScanTypeShotcrete;
            }
            // Any profile type without a case returns an empty string instead of throwing.
            return "";
        }
    }
}
