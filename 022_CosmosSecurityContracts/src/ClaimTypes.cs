/*
 * String constants for the role, application, site_group and site claim types, each with its own
 * name as its value.
 */
namespace Cosmos.Security.Contracts {
  public static class ClaimTypes {
    public const string role = "role";
    public const string application = "application";
    public const string site_group = "site_group";
    public const string site = "site";
  }
}
