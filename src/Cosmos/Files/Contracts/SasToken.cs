/*
 * A token string plus flags for write and delete rights.
 */
namespace Cosmos.Files.Contracts
{
    public class SasToken
    {
        public string Token { get; set; }
        public bool CanWrite { get; set; }
        public bool CanDelete { get; set; }
    }
}
