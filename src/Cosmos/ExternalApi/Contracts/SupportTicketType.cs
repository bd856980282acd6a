/*
 * Unknown is -1, so a default type is Question (0), and Improvement is 2.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.ExternalApi.Contracts
{
    [ExcludeFromApiDocument("customer")]
    public enum SupportTicketType
    {
        Unknown = -1,
        Question = 0,
        Bug,
        Improvement
    }
}
