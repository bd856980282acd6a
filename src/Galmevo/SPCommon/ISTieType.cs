using Galmevo.RMLibrary;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Tie type codes of ISResource.TieType by product kind. Members that have no stored code yet
    /// take values above the ISResource codes, so they match no product.
    /// </summary>
    public enum ISTieType
    {
        INHOLE2 = ISResource.TTGOLDDET,
        WIRE = ISResource.TTWIRE,
        CORD = ISResource.TTCORD,
        eFuseSplice = 16,
        eTruTie,
        eHinared,
        eEZTrunklineDelay,
        eTiaFalkErgoTopMini,
        eTiaFalkErgoTopMaxi,
        eTruFree,
        eSurelock
    }
}
