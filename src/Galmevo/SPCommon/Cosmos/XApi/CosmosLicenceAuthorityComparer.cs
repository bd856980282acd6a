using System;
using System.Collections.Generic;
using Cosmos.Authentication;

namespace Galmevo.SPCommon.Cosmos.XApi
{
    /// <summary>
    /// Defines rules for comparing licence authorities. Two URIs are treated as the same authority when their hosts
    /// belong to the same known Cosmos environment.
    /// </summary>
    internal class CosmosLicenceAuthorityComparer : IEqualityComparer<Uri>
    {
        /// <summary>
        /// Single shared instance, so the host map is built only once.
        /// </summary>
        internal static CosmosLicenceAuthorityComparer Instance { get; } = new CosmosLicenceAuthorityComparer();

        /// <summary>
        /// Host lookup ignores case, so hosts differing only in letter case map to the same
        /// environment.
        /// </summary>
        private Dictionary<String, CosmosEnvironment> _environments = new Dictionary<String, CosmosEnvironment>(StringComparer.OrdinalIgnoreCase);

        private CosmosLicenceAuthorityComparer()
        {
            // Find all known and defined cosmos URIs and map their hosts to the corresponding environment. In this way
            // we can detect if authorities are the same regardless of their protocol, port or path.
            CosmosEnvironment[] environments = { CosmosEnvironment.Production, CosmosEnvironment.Test, CosmosEnvironment.Development };
            // A host listed under more than one environment keeps the environment assigned last in
            // this loop.
            foreach (CosmosEnvironment environment in environments)
            {
                // Only the host is stored, so protocol, port and path never take part in the
                // comparison.
                _environments[CosmosConfiguration.ExternalApiUri(environment).Host] = environment;
                _environments[CosmosConfiguration.AuthorityUri(environment).Host] = environment;
                _environments[CosmosConfiguration.AuthorityUri(environment).Host] = environment;
                _environments[CosmosConfiguration.OdsplatformApiUri(environment).Host] = environment;
            }
        }

        public bool Equals(Uri x, Uri y)
        {
            // A host missing from the map never matches anything, not even an identical URI.
            if (!(_environments.TryGetValue(x.Host, out CosmosEnvironment environment1) && _environments.TryGetValue(y.Host, out CosmosEnvironment environment2)))
            {
                return false;
            }

            return environment1 == environment2;
        }

        public int GetHashCode(Uri obj)
        {
            return obj.GetHashCode();
        }
    }
}
