/*
 * Proxy credential choices; NoCredentials is 2 and ManualCredentials 1, so listed order differs.
 */
namespace QuateLio
{
	public enum ProxyCredentialType2
	{
		NetworkCredentials = 0,
		NoCredentials = 2,
		ManualCredentials = 1
	}
}
