/*
 * Commercial standing codes, numbered 0 to 10, plus Unknown.
 */
namespace Cosmos.Security.Contracts
{
    public enum CommercialStatus
    {
        /// <summary>
        /// Unknown sits at -1, so an unset zero value reads as Commercial.
        /// </summary>
        Unknown = -1,
        Commercial = 0,
        Trial = 1,
        Onboarding = 2,
        Demo = 3,
        GalmevoInternal = 4,
        GalmevoDigital = 5,
        GalmevoJV = 6,
        GalmevoMA = 7,
        Educational = 8,
        Indirect = 9,
        CustomerSandpit = 10
    }
}
