// Stand-in: a site the signed-in user may reach, as the maker's BLIS web service lists it (its SOAP data type),
// with the fields the site lists read.
using System;

namespace QuateLio.BlueBlisWebService
{
    [Serializable]
    public class SiteAccessListItem
    {
        public string SiteName { get; set; }
        public string GlobalID { get; set; }
        public string Description { get; set; }
        public string OrganisationName { get; set; }
        public int Access { get; set; }
    }
}
