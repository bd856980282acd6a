using Galmevo.RMLibrary;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Tie type codes of ISResource.TieType as the blast exports and resource lists name them.
    /// Members that have no stored code yet take values above the ISResource codes, so they match
    /// no product.
    /// </summary>
    public static class TieType
    {
        public const int Ezidet = ISResource.TTGOLDDET;
        public const int Electronic = ISResource.TTEBS;
        public const int TT_SURFCORD = ISResource.TTCORD;
        public const int Exploder = 16;
        public const int Trilite = 17;
        public const int TriliteRoll = 18;
        public const int TT_PROCORDTrunkDis = 19;
        public const int TT_QUIKTIEPTS = 20;
        public const int TT_TRUNKCONNECT = 21;
        public const int TT_PROCORDConnect = 22;
        public const int TT_TRUNKLNKBLU = 23;
        public const int TT_DLAY1stDelay = 24;
        public const int TT_ZEROMSDly = 25;
        public const int TT_DLAYCustom = 26;
        public const int TT_MainDly = 27;
        public const int TT_ADDONsDelay = 28;
    }
}
