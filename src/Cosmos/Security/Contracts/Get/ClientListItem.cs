/*
 * Summary of one client: a string identifier, a name, a ClientType value and a deletion flag.
 */
namespace Cosmos.Security.Contracts.Get
{
    public class ClientListItem
    {
        public string ClientId { get; set; }
        public string Name { get; set; }
        public ClientType ClientType { get; set; }
        public bool IsDeleted { get; set; }
    }
}
