/*
 * Wraps point-of-interest events in a list that starts null.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class EnviroTrackPointOfInterestEventList
    {
        public List<EnviroTrackPointOfInterestEvent> PointsOfInterest { get; set; }
    }
}
