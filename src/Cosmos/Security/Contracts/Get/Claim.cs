/*
 * Read model holding a single claim as a type and value pair.
 */
namespace Cosmos.Security.Contracts.Get
{
    public class Claim
    {
        public string Type { get; set; }
        public string Value { get; set; }
    }
}
