using Cosmos.Authentication;

namespace Galmevo.SPCommon.Cosmos
{
    public partial class CosmosLicence
    {
        /// <summary>
        /// The ID of this machine that a licence is bound to (its computer hash).
        /// </summary>
        public static string GetDeviceID()
        {
            return MemoryProtection.GetDeviceID();
        }
    }
}
