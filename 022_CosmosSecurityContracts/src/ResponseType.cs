/*
 * String constants matching the OpenID Connect response_type values code and id_token.
 */
namespace Cosmos.Security.Contracts {
  public static class ResponseType {
    public const string code = "code";
    public const string id_token = "id_token";
  }
}
