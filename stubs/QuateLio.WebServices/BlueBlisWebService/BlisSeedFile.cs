// Stand-in: a seed file record of the maker's BLIS web service (its SOAP data type): the seed kind and
// the seed record's text, one sample a line.
using System;

namespace QuateLio.BlueBlisWebService
{
    [Serializable]
    public class BlisSeedFile
    {
        public BlisSeedFileSeedType seedTypeField;
        public string dataField;
        public byte[] seedField;
        public bool seedTypeFieldSpecified;
        public bool isMetricField;
        public bool isMetricFieldSpecified;
    }
}
