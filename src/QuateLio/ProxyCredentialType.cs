/*
 * Proxy credential choices whose explicit numbers don't follow their declaration order.
 */
namespace QuateLio
{
	public enum ProxyCredentialType
	{
		AutoRemoteProxy = 0,
		/// <summary>
		/// NoRemoteProxy is 3 though listed second, so code using the numbers must follow the
		/// values, not the order.
		/// </summary>
		NoRemoteProxy = 3,
		RemoteProxyNetworkCredentials = 1,
		RemoteProxyNewCredentials = 2
	}
}
