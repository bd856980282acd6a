using Galmevo.RMLibrary;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Tie type codes of the resources a selector holds, as ISResource.TieType stores them.
    /// </summary>
    public enum ResTieType
    {
        TIE_SEL_CORD_INIT = ISResource.TTCORD
    }
}
