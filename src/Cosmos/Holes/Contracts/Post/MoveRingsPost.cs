/*
 * Batch of ring moves into one destination plan; the move list starts empty.
 */
using System;
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Post
{
    [MiningMethodSpecific("underground")]
    public class MoveRingsPost
    {
        public Guid DestinationPlanId { get; set; }
        public List<MoveRingPost> RingMoves { get; set; } = new List<MoveRingPost>();
    }
}
