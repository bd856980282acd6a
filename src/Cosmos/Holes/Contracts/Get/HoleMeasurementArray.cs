/*
 * Wraps HoleMeasurement entries; Measurements starts as an empty list.
 */
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Get
{
	public class HoleMeasurementArray
	{
		public List<HoleMeasurement> Measurements { get; set; } = new List<HoleMeasurement>();
	}
}
