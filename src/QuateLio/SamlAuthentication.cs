using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;

namespace QuateLio
{
    public class IdentityProviderInfo : IComparable
    {
        public string Name { get; set; }
        public string LoginUrl { get; set; }
        public string LogoutUrl { get; set; }
        public string ImageUrl { get; set; }
        public int CompareTo(object obj)
        {
            // Any object that is not an IdentityProviderInfo, null included, compares as equal, so
            // sorting mixed lists keeps no defined order for those items.
            var c = obj as IdentityProviderInfo;
            if (c == null)
                return 0;
            // Ordering follows string.Compare on Name with the current culture, and a null Name
            // sorts before any non-null name.
            return string.Compare(Name, c.Name);
        }
    }

    public class TokenInfo
    {
        /// <summary>
        /// Property names are lower case because DataContractJsonSerializer matches them to the
        /// JSON member names exactly.
        /// </summary>
        public string appliesTo { get; set; }
        public string context { get; set; }
        public string created { get; set; }
        public string expires { get; set; }
        public string securityToken { get; set; }
        public string tokenType { get; set; }
    }

    public class SamlAuthentication
    {
        /// <summary>
        ///     Returns a collection of identity providers from the JSON source string
        /// </summary>
        /// <param name="source">JSON string with an array of identity providers.</param>
        /// <returns>Collection of identity providers</returns>
        public static IEnumerable<IdentityProviderInfo> GetProviders(string source)
        {
            // Null or empty input gives null rather than an empty collection, so callers must
            // check for null before enumerating.
            if (string.IsNullOrEmpty(source))
                return null;
            IEnumerable<IdentityProviderInfo> result;
            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(source)))
            {
                // The JSON is expected to be a top-level array; a single object or malformed text
                // makes ReadObject throw, and this method does not catch it.
                var serializer = new DataContractJsonSerializer(typeof(IdentityProviderInfo[]));
                result = serializer.ReadObject(ms) as IEnumerable<IdentityProviderInfo>;
            }
            return result;
        }

        /// <summary>
        ///     returns a token from the tokens array in the JSON string from the end of the federation process that
        ///     has an appliesTo value that matches the name paramter
        /// </summary>
        public static string GetToken(string source, string name)
        {
            // The source is encoded as UTF-16 here, unlike GetProviders which uses UTF-8.
            using (var ms = new MemoryStream(Encoding.Unicode.GetBytes(source)))
            {
                var serializer = new DataContractJsonSerializer(typeof(TokenInfo[]));
                var pfRequestTokenContext = serializer.ReadObject(ms) as IEnumerable<TokenInfo>;
                // The first token whose appliesTo matches wins; later matches are ignored.
                foreach (var t in pfRequestTokenContext)
                    if (t.appliesTo == name)
                        return t.securityToken;
                // An empty string, not null, means no token applied to the given name.
                return "";
            }
        }

        /// <summary>
        ///     Returns the value of the identity/claims/name attribute in a SAML token
        /// </summary>
        public static string GetIdentityClaimsNameAttributeValue(string token)
        {
            return GetAttributeValue(token, "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name",
                "urn:oasis:names:tc:SAML:2.0:assertion");
        }

        /// <summary>
        ///     Returns the value of the specified attribute in a SAML token
        /// </summary>
        /// <param name="token">SAML token</param>
        /// <param name="attributeName">Attribute to be retrieved from the SAML token</param>
        /// <param name="defaultNamespace">Default namespace of the SAML token</param>
        public static string GetAttributeValue(string token, string attributeName, string defaultNamespace)
        {
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(token);
                var ns = new XmlNamespaceManager(doc.NameTable);
                ns.AddNamespace("dns", defaultNamespace);
                // Only Attribute elements directly under an AttributeStatement child of the
                // document element are searched, in the given namespace.
                var nodes = doc.DocumentElement.SelectNodes("dns:AttributeStatement/dns:Attribute", ns);
                foreach (XmlNode node in nodes)
                {
                    // Only the first child of a matching Attribute is read, and only when it is an
                    // AttributeValue element.
                    if (node.Attributes["Name"].Value == attributeName)
                        if (node.FirstChild != null && node.FirstChild.LocalName == "AttributeValue")
                            return node.FirstChild.InnerText;
                }
                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
