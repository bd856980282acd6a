// Stand-in: a point of interest of an AVM domain as the maker's BLIS web service sends it (its SOAP
// data type), with the fields the vibration points of interest read.
using System;

namespace QuateLio.BlueBlisWebService
{
    [Serializable]
    public class AVMPOIDataDetailItem
    {
        public string _GlobalID { get; set; }
        public string _POIName { get; set; }
        public string _Description { get; set; }
        public double _Easting { get; set; }
        public double _Northing { get; set; }
        public double _Elevation { get; set; }
        public bool _VIB_SCATTER { get; set; }
        public bool _VIB_SCREENING { get; set; }
        public bool _VIB_FLUCTUATIONS { get; set; }
        public int _VIB_JSCREENING { get; set; }
        public int _VIB_SIMULATIONS { get; set; }
        public double _VIB_DAMPAR { get; set; }
        public double _VIB_CS { get; set; }
        public double _VIB_ES { get; set; }
        public double _VIB_SCALEA { get; set; }
        public double _VIB_SCALEB { get; set; }
        public double _VIB_P_WAVE { get; set; }
        public double _VIB_COV { get; set; }
        public double _VIB_DESIGNSP { get; set; }
        public int _AB_SIMULATIONS { get; set; }
        public double _AB_COV { get; set; }
        public double _AB_SCALEA { get; set; }
        public double _AB_SCALEB { get; set; }
        public double _AB_P_WAVE { get; set; }
        public bool _AB_SCATTER { get; set; }
        public bool _AB_SCREENING { get; set; }
        public bool _AB_FLUCTUATIONS { get; set; }
        public double _AB_SEED_STEP { get; set; }
        public double _VIB_SEED_STEP { get; set; }
        public BlisSeedFile _AirSeed { get; set; }
        public BlisSeedFile _VibSeed { get; set; }
    }
}
