/*
 * Holds the single domain string Holes, spelled the same as its constant name.
 */
namespace Cosmos.Holes.Contracts
{
    public class ErrorDomain
    {
        public const string Holes = "Holes";
    }
}
