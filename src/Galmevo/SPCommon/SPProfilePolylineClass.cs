using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// The editable burden line of a hole profile in the profile workbox: a polyline that knows the
    /// profile it was drawn from and whether that is the deviation (Boretrak) profile.
    /// </summary>
    public class SPProfilePolylineClass : PolylineClass
    {
        /// <summary>The profile whose edited burden points the line shows.</summary>
        public SPProfile Profile { get; set; }

        /// <summary>True when the profile is the hole's deviation profile rather than its design profile.</summary>
        public bool IsDevProfile { get; set; }
    }
}
