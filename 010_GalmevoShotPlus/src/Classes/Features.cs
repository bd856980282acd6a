using Calnoza.WinForms;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Features of the main program switched on or off in the user's settings ("Features/..."),
    /// off unless set.
    /// </summary>
    internal static class Features
    {
        /// <summary>Whether the products of a blast are matched to precast elements of the site's BMS.</summary>
        public static bool BMSPreCastElement
        {
            get { return AppUtils.UserData.asBool("Features/BMSPreCastElement", false); }
        }
    }
}
