/*
 * Result of creating a support ticket: a ticket id and a status string.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.ExternalApi.Contracts.Post
{
    [ExcludeFromApiDocument("customer")]
    public class SupportTicketCreated
    {
        /// <summary>
        /// These are named status values, but Status is a plain string and accepts any other value
        /// too.
        /// </summary>
        public const string StatusSuccessful = "Successful";
        public const string StatusInfoMissing = "InfoMissing";

        public string TicketId { get; set; }
        public string Status { get; set; }
    }
}
