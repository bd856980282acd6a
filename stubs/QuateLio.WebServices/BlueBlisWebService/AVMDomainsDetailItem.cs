// Stand-in: an AVM domain as the maker's BLIS web service sends and receives it (its SOAP data type),
// with the fields the vibration templates and AVM domains read and write.
using System;

namespace QuateLio.BlueBlisWebService
{
    [Serializable]
    public class AVMDomainsDetailItem
    {
        public string _GlobalID { get; set; }
        public string _Name { get; set; }
        public string _Description { get; set; }
        public string _SiteId { get; set; }
        public string _SiteName { get; set; }
        public double _ElevLimitMin { get; set; }
        public double _ElevLimitMax { get; set; }
        public BlisCoordinates[] _Polygon { get; set; }
        public AVMPOIDataDetailItem[] _POIData { get; set; }
    }
}
