using Galmevo.RMLibrary;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// Tie type codes of ISResource.TieType as the tunnel product lists name them. Members that
    /// have no stored code yet take values above the ISResource codes, so they match no product.
    /// </summary>
    public static class TIE_TYPE
    {
        public const int TRUNKLINE = ISResource.TTSURFDET;
        public const int BI_DIRECTIONAL = ISResource.TTGOLDDET;
        public const int NONEL_ELEMENT = ISResource.TTSIGDET;
        public const int ELECTRONIC = ISResource.TTEBS;
        public const int SPECIAL_DELAY = ISResource.TTSPECIAL;
        public const int PYROTECHNIC = 16;
        public const int QDX = 17;
        public const int QDX_PYROTECHNIC = 18;
        public const int CORD_DOWN_LOGGER = 19;
    }
}
