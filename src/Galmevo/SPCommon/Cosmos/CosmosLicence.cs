/*
 * Holds a desktop installation licence that arrives as a base64 JSON payload with a base64
 * signature, and checks that licence. The constructor decodes the payload once and keeps both the
 * raw bytes and the parsed details. LicenceValid checks the parsed details against this machine,
 * the allowed application codes and the current UTC date. SignatureValid checks the raw bytes
 * against an RSA certificate chosen by the details' signing thumbprint. GetPublicKey looks first
 * at one built-in certificate, whose thumbprint GetThumbprint returns, and then at the keys held
 * by CosmosLicenceMgr.
 */
using Cosmos.Security.Contracts.Get;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

#nullable enable
namespace Galmevo.SPCommon.Cosmos
{
    public partial class CosmosLicence
    {
        /// <summary>
        /// These are the exact bytes decoded from the payload, and the signature is checked over
        /// them rather than over LicenseDetails, because re-serializing the parsed object would not
        /// reproduce the signed bytes. It stays null when the instance is built by the
        /// parameterless constructor or from JSON that has no matching key.
        /// </summary>
        public byte[]? LicenseDetailsOriginal
        {
            get;
            set;
        }

        /// <summary>
        /// This is the parsed view of the payload, read by LicenceValid and for the signing
        /// thumbprint; nothing keeps it in step with LicenseDetailsOriginal if either one is set
        /// later.
        /// </summary>
        public DesktopInstallationLicenseDetailsV2 LicenseDetails
        {
            get;
            set;
        }

        /// <summary>
        /// Base64 text of the signature, decoded only when SignatureValid runs.
        /// </summary>
        public string LicenseSignature
        {
            get;
            set;
        }


        public CosmosLicence() { }

        public CosmosLicence(DesktopInstallationLicenseV2 license)
        {
            // A payload that is not valid base64 throws FormatException here, before any property
            // is set.
            var licBytes = Convert.FromBase64String(license.LicenseDetails);

            LicenseDetailsOriginal = licBytes;

            var licDetStr = Encoding.UTF8.GetString(licBytes);
            LicenseDetails = JsonConvert.DeserializeObject<DesktopInstallationLicenseDetailsV2>(licDetStr);
            LicenseSignature = license.LicenseSignature;
        }

        /// <summary>
        /// It should only be sent from the Cosmos REST API directly in this form. It should not be stored by the app.
        /// </summary>
        public override string ToString()
        {
            // Gives back the payload JSON exactly as it was decoded; without the raw bytes it
            // falls back to object.ToString, which gives the type name.
            if (LicenseDetailsOriginal != null)
            {
                return Encoding.UTF8.GetString(LicenseDetailsOriginal);
            }

            return base.ToString();
        }

        /// <summary>
        /// Copies fifteen fields by name from the V2 details into the older
        /// DesktopInstallationLicenseDetails shape; it reads LicenseDetails, so it throws while
        /// that is null.
        /// </summary>
        private DesktopInstallationLicenseDetails GetOldLicenseDetails()
        {
            return new DesktopInstallationLicenseDetails() { Addons = LicenseDetails.Addons, ApplicationCode = LicenseDetails.ApplicationCode, ApplicationName = LicenseDetails.ApplicationName, ComputerHash = LicenseDetails.ComputerHash, ComputerName = LicenseDetails.ComputerName, DesktopInstallationId = LicenseDetails.DesktopInstallationId, ExpiryDate = LicenseDetails.ExpiryDate, GeneratedDate = LicenseDetails.GeneratedDate, IssuedTo = LicenseDetails.IssuedTo, LicenseId = LicenseDetails.LicenseId, LocalUsername = LicenseDetails.LocalUsername, SigningThumbprint = LicenseDetails.SigningThumbprint, SiteId = LicenseDetails.SiteId, SiteLicenseExpiryDate = LicenseDetails.SiteLicenseExpiryDate, SiteName = LicenseDetails.SiteName };
        }

       
        /// <summary>
        /// reason 1 - computer has changed
        /// reason 2 - license does not allow us to access this app (not covered)
        /// reason 3 - license expired
        /// </summary>
        public bool LicenceValid(out int reason, string[] appCodes)
        {
            // The checks run in a fixed order and the first failure sets the reason, so a licence
            // that is both for another machine and expired reports 1; reason stays 0 only when
            // true is returned.
            reason = 0;

            if (LicenseDetails.ComputerHash != GetDeviceID())
            {
                reason = 1;
                return false;
            }

            // Membership is an exact, case-sensitive string match on the application code, and a
            // null appCodes array throws ArgumentNullException from Contains.
            if (!appCodes.Contains(LicenseDetails.ApplicationCode))
            {
                reason =2;
                return false;
            }

            // Only the calendar dates are compared, so a licence that expires at any time on the
            // current UTC day still passes, and it fails from the next day on.
            if (LicenseDetails.ExpiryDate.Date.CompareTo(DateTime.UtcNow.Date) < 0)
            {
                reason = 3;
                return false;
            }
            return true;
        }

   

        /// <summary>
        /// Any InvalidOperationException from the key lookup or the verification becomes false.
        /// Other exceptions still reach the caller, such as FormatException from a malformed
        /// LicenseSignature or a NullReferenceException from a null LicenseDetails.
        /// </summary>
        public bool SignatureValid()
        {
            try
            {
                return SignatureValidInternal(LicenseDetailsOriginal!, GetPublicKey(LicenseDetails.SigningThumbprint));
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

       

        /// <summary>
        /// Returns false for a well-formed signature that does not match. It throws
        /// InvalidOperationException for empty details, an unknown key, an empty signature, or any
        /// failure while loading the certificate or verifying.
        /// </summary>
        private bool SignatureValidInternal(byte[] licenseDetailsBytes, byte[]? PublicKey)
        {
            if (licenseDetailsBytes == null || licenseDetailsBytes.Length == 0)
            {
                throw new InvalidOperationException("Licence details are invalid - empty details");
            }

            if (PublicKey == null)
            {
                throw new InvalidOperationException("Licence details are invalid - unrecognized signing certificate thumbnail");
            }

            // This line sits outside the try below, so a bad base64 signature throws
            // FormatException rather than InvalidOperationException.
            var signature = System.Convert.FromBase64String(LicenseSignature);

            if (signature == null || signature.Length == 0)
            {
                throw new InvalidOperationException("Licence details are invalid - missing signature");
            }

            try
            {
                var certificate = new X509Certificate2(PublicKey);
                var rsa = certificate.GetRSAPublicKey();
                // Uses RSA with SHA-256 and PKCS#1 v1.5 padding; the signer must use the same hash
                // and padding over the same bytes, or verification returns false.
                var verified = rsa!.VerifyData(licenseDetailsBytes, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                return verified;
            }
            catch
            {
                // Any error from building the certificate or from verifying, including a
                // certificate without an RSA key, is rethrown as InvalidOperationException so that
                // SignatureValid reports false.
                throw new InvalidOperationException("Licence details are invalid - unable to verify signature using public key");
            }
        }

        /// <summary>
        /// Get test data
        /// </summary>
        static public CosmosLicence GetTestLicence()
        {
            // The JSON holds licenseDetails as a nested object, so LicenseDetails is filled
            // directly while LicenseDetailsOriginal stays null; ToString then uses the base form,
            // and SignatureValid has no bytes to check and reports false.
            return JsonConvert.DeserializeObject<CosmosLicence>(TestLicenceText);
        }

        static readonly string TestLicenceText = @"{
  ""licenseDetails"": {
    ""desktopInstallationId"": ""ac3403f4-078a-44eb-4ab0-08d9f660357a"",
    ""licenseId"": ""972c7a84-9d68-4e24-97c9-0420b3ce745a"",
    ""siteId"": ""f0854acd-00e4-48d9-8932-ffc3d5be69ef"",
    ""applicationCode"": ""sp_permier"",
    ""addons"": [
      ""strata_timing"",
      ""24_intercepts""
    ],
    ""computerHash"": ""86YM7BCK0A8EEJBHW5JCNP2ZGWGKCFKQC2FR08CCY6TFAT3G60E0"",
    ""computerName"": ""TestDeskTop"",
    ""localUsername"": ""Admin"",
    ""issuedTo"": ""test.user@mail.example"",
    ""signingThumbprint"": ""F6098C1C9E0DD86092CF9A8B44A0BD2F541A823F"",
    ""generatedDate"": ""2022-02-23T00:29:54.159894Z"",
    ""expiryDate"": ""2022-03-25T00:29:54.1598961Z""
  },
  ""licenseSignature"": ""RM+oMjBv/K9+XFLjhKqc7OfJFg1CK5irV004VQxmHjlrvXhcexWBlSZ5mA/Sh33mKHSAwwP3HT70yczhKvU1v4iA4r4nIotf0cjPLdvg4+FveK6SxxHfcsfyn+BBIMdBX7lo/Qy1BbQ5ZblAIYg1j8cqGFwE/p5Hocqq96dTrNHPkxA1YJM7//42Hk/7C7dVU9pUGVLWFT0Si/Hbo6dtgLZFZkrkJJL7W6UdbI1yTTcM9wU/wLWX65bPcA5Q3+UNrsVil7DAJA2qadfqoensw3oXXIwIN/5qvOAOKmVxe7UhXWgbtIWUnTxsdIZx/KMcxunLwTmquEicVMJJRp8k/nmEWh1IHISKb8kJ2AdYW/AQyeDRwmSXscRSbeZQbaZpjebJjhbVngfbZQkh1i9FmBaLIHSkgYT25OUcqFu/HRnwl6xdAfJlZCQ45dB2rYCgt4xcVQE2ddHYBsKcuuS6YEPue+8cLuvaCzwCKUBesoMJgVUSo+bNZhauYrzScaPdQdWden5u7+D1rBmjBEJthlzRIVXSU7v4xhmKRAzKL1ajac5EA7gjwFAnF8gA+3Kksm+jtvlMVqA2IDwU7Om6+e9ZR5GHL6SYQUsIe9f0YirhK27a7xLBxvShrSvZ+l+neKyTunLuuSt0PTwBu6Qp9ikKmNXOlk4SfmQfMAB9koU="",
  ""Sitename"": ""Shotplus testing site""
}
";


        /// <summary>
        /// returns thumbprint for last valid certificate. 
        /// Provides a way to manage the static certificates provided in the
        /// GetPublicKey(string thumbprint)
        /// </summary>
        static public string GetThumbprint()
        {
            // The string returned here is the same thumbprint that GetPublicKey checks first.
            return "80E58DC4602C5AB10FBE1FFA2A2B97AD9A081E57";
        }

        /// <summary>
        /// A public key is a pem formatted certificate text. So this returns the DER formatted
        /// data as bytes
        /// </summary>
        static public byte[]? GetPublicKey(string thumbprint)
        {
            //  finish up with prod cert
            if (thumbprint == "80E58DC4602C5AB10FBE1FFA2A2B97AD9A081E57"/*aka PROD*/)
                return System.Text.Encoding.ASCII.GetBytes("MIIFnjCCA4agAwIBAgIQBpR576Z+RsyDcbbDiZXBwDANBgkqhkiG9w0BAQsFADBLMR4wHAYDVQQDExVjb3Ntb3MtcHJvZC1saWNlbnNpbmcxDjAMBgNVBAoTBU9yaWNhMQwwCgYDVQQIEwNOU1cxCzAJBgNVBAYTAkFVMCAXDTI2MDYxNzIyNDgwOVoYDzIxMjYwNjE3MjI1ODA5WjBLMR4wHAYDVQQDExVjb3Ntb3MtcHJvZC1saWNlbnNpbmcxDjAMBgNVBAoTBU9yaWNhMQwwCgYDVQQIEwNOU1cxCzAJBgNVBAYTAkFVMIICIjANBgkqhkiG9w0BAQEFAAOCAg8AMIICCgKCAgEAsn/bWDsGCAdPRTFE1j8SUVmy+tKl8t6FCn/u4fez6aR0J86b48XOKGIUvVTFoaCb/NCAc+FusiybaMbZ616odoHCh+QOg63es45rhdLZf1QiFOvALnnAI099Z+JmAJCoFP1SeB9sOkJq35hq6lUTr3rnw88ug3yNEr8OiFjcLeUWuRVSs9FbAA+PJ58PK6XnCKR5/PGw5Xm8ffvxCVHAAz4uBRbymgQoqePvzQ2QgtU59N1kwEc5gaoUAyR0YE0C0+iXsaGhP7wlQZF+OgZIPP20OGD+KMgg+sZPnJUjNaNpsTyoVrqyK6s+H04JbwW38Y63vxOPI+yyrFiZ8ualmuwQsuf00OEmav6o49iYBPEzdVAOwmfO5O6jgTHwvj4yn7LbK9jgBRCIlUkDkcpFXyVa5+c2sGR+afz6JoQR62yXowgFCCVR9rffyAPzwlCP4pUTbBPUw1UM3LhwuRiAsyNA03eXnsSA8Xu5y66hYwR5YYDBDdEH/Ilt8/WSvMDEnI34PRjWiVEWpBjIcDR6jnChOIK740z/V/epiFnkOPacWavZojFvAz36/tSRym42ZpYtc1S7GF5wBabb+QBIjnOutoiN7MHVDdDh/nwTwnhQ1aYJ+iaKuVrKN+xGH3MSL1h40TqAh41DHSn7xFAGM6ybL/irIEpc5Pffj5nYXfkCAwEAAaN8MHowDgYDVR0PAQH/BAQDAgWgMAkGA1UdEwQCMAAwHQYDVR0lBBYwFAYIKwYBBQUHAwEGCCsGAQUFBwMCMB8GA1UdIwQYMBaAFKoaXv/xKzuqQi0ccCTvY4dR8BQmMB0GA1UdDgQWBBSqGl7/8Ss7qkItHHAk72OHUfAUJjANBgkqhkiG9w0BAQsFAAOCAgEAfwgmyj9bJ3blUXLTDxu1F3NWVV6TsDEJ0HRiedbHu5kjH5Avs71o2RbiG3NytRtvfswW1yDU82Ud+e0V+iLo4fpCqwWK4I6781NDI/YQJBVB+8A0ONuZlU9aoeZxlG1lqk33P10+TAGGe7R1kqXUi6Drx4XVIt2uVNmBBHDtoqowQiijSWjyhxF+FpqXrCBydY+r4Wg0zLvOkcQAJvz/6KdpADXbf/KECBwwurvIIa3ytebRyJGR2VgrcI65u7Srf0lQuJavNyQLq35OCYqpkH/UOPBeU+qWmcP90mSwrxRdabOp6jRdKE0m+WovCzbkP1xaAFSGu7kc1CqkqFG2Vq1Ka96ABBi4ZxBHRehymfiwjT+b0YbuE8IxV/wZpLkoqa1TD3GfX2RJfaQVa8uOKrgYrZSqX96ie70E2bdsrUutLVIfHsCHvM1PlD9OlYjlhvHHSveSQU5LcF3z/HAmkAqnULHwqyU2N3n8PBl+Iz3t8yQ15szTqjw8jMX/EOYnJn5Mobg18ldaQfQbS2o0EiW9Xf+Ord1FktsnOMJYp4TboDRZbHBnuvI66aAZtpE4MlfgecCFHckHjSqFXSZLuOZapoxTnFk/nq4rO63MepqlDnsvW2OMR8NLxds8WbqztlfwJDar1FBtmwXVXI5W3sQGVThgSs5BId86R2YiIQM=");

            // The built-in thumbprint is checked before any entry in CosmosLicenceMgr with the
            // same key. The comparison is exact string equality, so the letter case of the
            // thumbprint must match. The returned bytes are the ASCII bytes of the stored text.
            if (CosmosLicenceMgr.Instance.PublicKeys.ContainsKey(thumbprint))
                return System.Text.Encoding.ASCII.GetBytes(CosmosLicenceMgr.Instance.PublicKeys[thumbprint]);

            // An unknown thumbprint gives null, which SignatureValidInternal turns into an
            // exception and SignatureValid turns into false.
            return null;
        }

    }
}
