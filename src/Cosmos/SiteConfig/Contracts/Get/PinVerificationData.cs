/*
 * A single iteration count plus a salt-and-hash entry per string key; starts empty.
 */
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Get
{
    public class PinVerificationData
    {
        public int Iterations { get; set; }

        public Dictionary<string, HashData> Hashes { get; set; } = new Dictionary<string, HashData>();
    }
}
