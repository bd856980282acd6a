/*
 * Clients has no initializer, so a new instance holds null rather than an empty array.
 */
namespace Cosmos.Security.Contracts.Get
{
    public class ClientList
    {
        public ClientListItem[] Clients { get; set; }
    }
}
