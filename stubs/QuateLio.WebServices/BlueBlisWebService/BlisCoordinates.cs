// Stand-in: a coordinate of the maker's BLIS web service (its SOAP data type), with the fields the vibration templates read and write.
using System;

namespace QuateLio.BlueBlisWebService
{
    [Serializable]
    public class BlisCoordinates
    {
        public double xField;
        public double yField;
        public double zField;
    }
}
