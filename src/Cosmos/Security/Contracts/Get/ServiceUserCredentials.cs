/*
 * Pairs a username string with a password string.
 */
namespace Cosmos.Security.Contracts.Get
{
    public class ServiceUserCredentials {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
