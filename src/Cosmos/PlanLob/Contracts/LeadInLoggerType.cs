/*
 * Spare, ExpHl and EvoHlp implicitly take the values 3, 4 and 5.
 */
namespace Cosmos.PlanLob.Contracts
{
    public enum LeadInLoggerType
    {
        Unknown = -1,

        IKonI = 0,
        IKonII = 1,
        Unitronic = 2,
        Spare,
        ExpHl,
        EvoHlp
    }
}
