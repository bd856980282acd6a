/*
 * Holds one cached site's name and GUID, exposing them as the strings Text and Value; ToString
 * puts a resource prefix before the name.
 */
using Galmevo.SPCommon.Properties;
using System;

namespace Galmevo.SPCommon.Cosmos.XApi
{
    public class CachedSite
    {
        public string SiteName { get; set; }

        public Guid SiteId { get; set; }

        public string Text => SiteName;

        public string Value => SiteId.ToString();

        public string BlastIQEnvironment { get; set; }

        public string CountryCode { get; set; }

        public override string ToString() => StrResources.stSiteProducts + this.SiteName;
    }
}
