/*
 * Ids of several plans sharing one design update id.
 */
using System;

namespace Cosmos.Holes.Contracts.Post
{
    public class PlansUpdated
    {
        public Guid[] Ids { get; set; }
        public Guid DesignUpdateId { get; set; }
    }
}
