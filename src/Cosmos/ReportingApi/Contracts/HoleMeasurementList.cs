/*
 * Wraps measurements in a list that starts empty on construction.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class HoleMeasurementList
    {
        public List<HoleMeasurement> Measurements { get; set; } = new List<HoleMeasurement>();
    }
}
