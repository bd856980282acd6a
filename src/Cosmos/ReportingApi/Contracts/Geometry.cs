/*
 * Holds a type string with coordinates nested three lists deep; both start null.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class Geometry
    {
        public string Type { get; set; }
        public List<List<List<double>>> Coordinates { get; set; }
    }
}
