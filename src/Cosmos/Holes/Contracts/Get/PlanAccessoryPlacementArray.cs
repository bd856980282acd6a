/*
 * Wraps PlanAccessoryPlacement entries; Placements starts as an empty list.
 */
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Get
{
    public class PlanAccessoryPlacementArray
    {
        public List<PlanAccessoryPlacement> Placements { get; set; } = new List<PlanAccessoryPlacement>();
    }
}
