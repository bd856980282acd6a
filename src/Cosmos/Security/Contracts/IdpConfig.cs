namespace Cosmos.Security.Contracts
{
	/// <summary>
	/// Identity provider settings for a domain. ResponseType defaults to "id_token" when it is not
	/// supplied.
	/// </summary>
	public class IdpConfig
	{
		public string Authority { get; set; }
		public string ClientId { get; set; }
		public string ResponseType { get; set; } = "id_token";
		public bool UsePkce { get; set; }
		//We do this because Keycloak does not return the custom claims in identity token.
		public bool GetClaimsFromUserInfoEndpoint { get; set; }
	}
}
