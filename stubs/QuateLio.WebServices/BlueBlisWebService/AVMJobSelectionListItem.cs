// Stand-in: one result selection of an AVM prediction job as the maker's BLIS web service lists it (its SOAP
// data type).
using System;

namespace QuateLio.BlueBlisWebService
{
    [Serializable]
    public class AVMJobSelectionListItem
    {
        public string _GlobalID { get; set; }
        public string _Description { get; set; }
        public bool _AirCalc { get; set; }
        public bool _VibCalc { get; set; }
    }
}
