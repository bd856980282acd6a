/*
 * Names the error domain Files, whose value equals its identifier.
 */
namespace Cosmos.Files.Contracts
{
    public class ErrorDomain
    {
        public const string Files = nameof(Files);
    }
}
