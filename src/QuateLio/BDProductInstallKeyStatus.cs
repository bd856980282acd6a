namespace QuateLio
{
	/// <summary>
	/// State of an installed product key (see BDProductInstallKey.CheckLicence).
	/// </summary>
	public enum BDProductInstallKeyStatus
	{
		Inactive,       // Product key valid but no activation key
		Activated,      // We have a valid signed activation key
		Revoked,        // Blacklisted
		Expired         // No longer valid, but the product key is valid
	}
}
