/*
 * Domain name paired with the ErrorDetailReason codes, as the constant "PlanLob".
 */
namespace Cosmos.PlanLob.Contracts
{
    public class ErrorDomain
    {
        public const string Name = "PlanLob";
    }
}
