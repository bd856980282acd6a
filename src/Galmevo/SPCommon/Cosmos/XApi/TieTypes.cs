using Galmevo.RMLibrary;

namespace Galmevo.SPCommon.Cosmos.XApi
{
    /// <summary>
    /// Tie type codes of ISResource.TieType that plan-level accessories count per item. Members
    /// that have no stored code yet take values above the ISResource codes, so they match no
    /// product.
    /// </summary>
    public static class TieTypes
    {
        public const int InitiatingSystem = ISResource.TTSIGDET;
        public const int InitiatingSystemElectronic = ISResource.TTEBS;
        public const int InitiatedHeader = 16;
    }
}
