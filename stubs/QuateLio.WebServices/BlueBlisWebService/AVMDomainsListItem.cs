// Stand-in: an AVM domain as the maker's BLIS web service lists it (its SOAP data type), with the fields the
// domain pick list reads.
using System;

namespace QuateLio.BlueBlisWebService
{
    [Serializable]
    public class AVMDomainsListItem
    {
        public string _GlobalID { get; set; }
        public string _Name { get; set; }
        public string _Description { get; set; }
        public string _SiteId { get; set; }
        public string _SiteName { get; set; }
    }
}
