/*
 * nameof yields the literal strings "code" and "id_token".
 */
namespace Cosmos.Security.Contracts
{
    public static class ResponseType
    {
        public const string code = nameof(code);
        public const string id_token = nameof(id_token);
    }
}
