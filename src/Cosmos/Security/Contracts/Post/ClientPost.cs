/*
 * Carries a new client's settings: name and type, allowed grant types, PKCE and consent flags,
 * redirect URIs, CORS origins, scopes, offline access, excluded claims, two int token lifetimes
 * and refresh-token usage.
 */
using System;

namespace Cosmos.Security.Contracts.Post
{
	public class ClientPost
	{
		public string ClientName { get; set; }
		public ClientType Type { get; set; }
		public string[] AllowedGrantTypes { get; set; }
		public bool RequirePkce { get; set; }
		public string[] RedirectUris { get; set; }
		public string[] AllowedCorsOrigins { get; set; }
		public string[] AllowedScopes { get; set; }
		public bool AllowOfflineAccess { get; set; }
		public bool RequireConsent { get; set; }
		public int AccessTokenLifetime { get; set; }
		public int AbsoluteRefreshTokenLifetime { get; set; }
		public TokenUsage RefreshTokenUsage { get; set; }
		public string[] ExcludeClaims { get; set; }
	}
}
