using Galmevo.RMLibrary;

namespace Galmevo.SPCommon.Reporting
{
    /// <summary>
    /// Tie type codes of initiating-system products as the quantity reports name them. Each member
    /// carries the ISResource.TieType code it is compared with; members that have no stored code
    /// yet take values above the ISResource codes, so they match no product.
    /// </summary>
    public static class SPDefaults
    {
        public enum DETONATOR
        {
            SURFACE_DELAY = ISResource.TTSURFDET,
            SHOCK_TUBE = ISResource.TTGOLDDET,
            EXTRAN = ISResource.TTSIGDET,
            NEL_ENERGY = ISResource.TTELECT,
            DETA = ISResource.TTCORD,
            DETZEROTUBE = ISResource.TTCORDTIE,
            SIGNALTUBE = ISResource.TTTUBING,
            DETAPRIMECORD = ISResource.TTCORDEND,
            ELECTRONIC_DETONATOR = ISResource.TTEBS,
            WIRELESS = ISResource.TTWIRELESS,
            CONNECTORTUBE = 16,
            ALLDIRECTION3000MS,
            DETALINE
        }
    }
}
