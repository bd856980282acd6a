/*
 * Holds two compile-time string constants for licensing: a certificate thumbprint and the
 * certificate itself as base64 text.
 */
namespace Galmevo.SPCommon.Cosmos
{
    /// <summary>
    /// A static class with no access modifier is internal, so only this assembly can read these
    /// constants, and no instance can be created.
    /// </summary>
    static class Licensing
    {
        /// <summary>
        /// Forty uppercase hex characters, the same form X509Certificate2.Thumbprint returns, so an
        /// ordinal comparison with that property needs no case folding.
        /// </summary>
        public const string Thumbprint = "80E58DC4602C5AB10FBE1FFA2A2B97AD9A081E57";
        /// <summary>
        /// The verbatim literal keeps the base64 text on one line with no escapes;
        /// Convert.FromBase64String turns it into certificate bytes, and as a const it is copied
        /// into each use site at compile time.
        /// </summary>
        public const string Certificate =
@"MIIFnjCCA4agAwIBAgIQBpR576Z+RsyDcbbDiZXBwDANBgkqhkiG9w0BAQsFADBLMR4wHAYDVQQDExVjb3Ntb3MtcHJvZC1saWNlbnNpbmcxDjAMBgNVBAoTBU9yaWNhMQwwCgYDVQQIEwNOU1cxCzAJBgNVBAYTAkFVMCAXDTI2MDYxNzIyNDgwOVoYDzIxMjYwNjE3MjI1ODA5WjBLMR4wHAYDVQQDExVjb3Ntb3MtcHJvZC1saWNlbnNpbmcxDjAMBgNVBAoTBU9yaWNhMQwwCgYDVQQIEwNOU1cxCzAJBgNVBAYTAkFVMIICIjANBgkqhkiG9w0BAQEFAAOCAg8AMIICCgKCAgEAsn/bWDsGCAdPRTFE1j8SUVmy+tKl8t6FCn/u4fez6aR0J86b48XOKGIUvVTFoaCb/NCAc+FusiybaMbZ616odoHCh+QOg63es45rhdLZf1QiFOvALnnAI099Z+JmAJCoFP1SeB9sOkJq35hq6lUTr3rnw88ug3yNEr8OiFjcLeUWuRVSs9FbAA+PJ58PK6XnCKR5/PGw5Xm8ffvxCVHAAz4uBRbymgQoqePvzQ2QgtU59N1kwEc5gaoUAyR0YE0C0+iXsaGhP7wlQZF+OgZIPP20OGD+KMgg+sZPnJUjNaNpsTyoVrqyK6s+H04JbwW38Y63vxOPI+yyrFiZ8ualmuwQsuf00OEmav6o49iYBPEzdVAOwmfO5O6jgTHwvj4yn7LbK9jgBRCIlUkDkcpFXyVa5+c2sGR+afz6JoQR62yXowgFCCVR9rffyAPzwlCP4pUTbBPUw1UM3LhwuRiAsyNA03eXnsSA8Xu5y66hYwR5YYDBDdEH/Ilt8/WSvMDEnI34PRjWiVEWpBjIcDR6jnChOIK740z/V/epiFnkOPacWavZojFvAz36/tSRym42ZpYtc1S7GF5wBabb+QBIjnOutoiN7MHVDdDh/nwTwnhQ1aYJ+iaKuVrKN+xGH3MSL1h40TqAh41DHSn7xFAGM6ybL/irIEpc5Pffj5nYXfkCAwEAAaN8MHowDgYDVR0PAQH/BAQDAgWgMAkGA1UdEwQCMAAwHQYDVR0lBBYwFAYIKwYBBQUHAwEGCCsGAQUFBwMCMB8GA1UdIwQYMBaAFKoaXv/xKzuqQi0ccCTvY4dR8BQmMB0GA1UdDgQWBBSqGl7/8Ss7qkItHHAk72OHUfAUJjANBgkqhkiG9w0BAQsFAAOCAgEAfwgmyj9bJ3blUXLTDxu1F3NWVV6TsDEJ0HRiedbHu5kjH5Avs71o2RbiG3NytRtvfswW1yDU82Ud+e0V+iLo4fpCqwWK4I6781NDI/YQJBVB+8A0ONuZlU9aoeZxlG1lqk33P10+TAGGe7R1kqXUi6Drx4XVIt2uVNmBBHDtoqowQiijSWjyhxF+FpqXrCBydY+r4Wg0zLvOkcQAJvz/6KdpADXbf/KECBwwurvIIa3ytebRyJGR2VgrcI65u7Srf0lQuJavNyQLq35OCYqpkH/UOPBeU+qWmcP90mSwrxRdabOp6jRdKE0m+WovCzbkP1xaAFSGu7kc1CqkqFG2Vq1Ka96ABBi4ZxBHRehymfiwjT+b0YbuE8IxV/wZpLkoqa1TD3GfX2RJfaQVa8uOKrgYrZSqX96ie70E2bdsrUutLVIfHsCHvM1PlD9OlYjlhvHHSveSQU5LcF3z/HAmkAqnULHwqyU2N3n8PBl+Iz3t8yQ15szTqjw8jMX/EOYnJn5Mobg18ldaQfQbS2o0EiW9Xf+Ord1FktsnOMJYp4TboDRZbHBnuvI66aAZtpE4MlfgecCFHckHjSqFXSZLuOZapoxTnFk/nq4rO63MepqlDnsvW2OMR8NLxds8WbqztlfwJDar1FBtmwXVXI5W3sQGVThgSs5BId86R2YiIQM=";
    }
}
