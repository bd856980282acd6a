/*
 * Site configs with an optional latest modification date; Configs is a field starting empty.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Get
{
    public class SiteConfigArray
    {
        public DateTime? LatestDateModified { get; set; }

        public List<SiteConfig> Configs = new List<SiteConfig>();
    }
}
