/*
 * Two enums select proxy and credential handling; their values are implicit from zero, so
 * reordering members changes their numbers.
 */
namespace QuateLio
{
    public enum ProxyCredentialType
    {
        AutoRemoteProxy,
        RemoteProxyNetworkCredentials,
        RemoteProxyNewCredentials,
        NoRemoteProxy
    }

    public enum ProxyCredentialType2
    {
        NetworkCredentials,
        ManualCredentials,
        NoCredentials
    }
}
