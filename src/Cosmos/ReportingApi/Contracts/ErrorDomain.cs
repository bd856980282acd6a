/*
 * Names the error domain as a single constant, ReportingApi.
 */
namespace Cosmos.ReportingApi.Contracts
{
    public class ErrorDomain
    {
        public const string Name = "ReportingApi";
    }
}
