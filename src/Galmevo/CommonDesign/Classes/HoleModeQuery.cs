using QuateLio;
using Galmevo.CommonDesign;

namespace Galmevo.CommonDesign.Classes
{
    /// <summary>
    /// Used to define when data is queried from the hole objects
    /// </summary>
    public enum HoleModeQuery        // order is important (see HoleData for usage)
    {
        /// <summary>
        /// Members run from narrowest to widest query, and Any is last; comparisons rely on this
        /// numeric order, so do not reorder.
        /// </summary>
        Design, Updated, Loaded, Any
    }
}
