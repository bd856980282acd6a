/*
 * Names a destination plan, the holes to move and a string-to-string rename map; both collections
 * start empty.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Post
{
    public class MoveHolesPost
    {
        public Guid DestinationPlanId { get; set; }
        public List<string> HoleNames { get; set; } = new List<string>();

        public Dictionary<string, string> HoleRenames { get; set; } = new Dictionary<string, string>();
    }
}
