// Stand-in: a submitted AVM prediction job as the maker's BLIS web service lists it (its SOAP data type).
using System;

namespace QuateLio.BlueBlisWebService
{
    [Serializable]
    public class AVMJobsListItem
    {
        public string _GlobalID { get; set; }
        public DateTime _DateSubmitted { get; set; }
        public string _Description { get; set; }
        public string _ResultMsg { get; set; }
        public int _Status { get; set; }
    }
}
