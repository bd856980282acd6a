/*
 * Unknown is -1, so a default priority is Low (0), and High is 2.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.ExternalApi.Contracts
{
    [ExcludeFromApiDocument("customer")]
    public enum SupportTicketPriority
    {
        Unknown = -1,
        Low = 0,
        Medium,
        High
    }
}
