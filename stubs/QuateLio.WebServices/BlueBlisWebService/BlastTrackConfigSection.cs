// Stand-in: the configuration listing the maker's BLIS servers. No such server is configured in this
// build, so the list is empty and every look-up by name finds none; callers then skip the server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuateLio.BlueBlisWebService
{
    public class BlastTrackConfigSection
    {
        private static readonly BlastTrackConfigSection _Configuration = new BlastTrackConfigSection();

        public static BlastTrackConfigSection Configuration()
        {
            return _Configuration;
        }

        public List<ServerItem> Servers { get; } = new List<ServerItem>();

        public ServerItem ServerByName(string name)
        {
            return Servers.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
