/*
 * Carries a single plan Guid as its only member.
 */
using System;

namespace Cosmos.Holes.Contracts.Get
{
    public class PlanId
    {
        public Guid Id { get; set; }
    }
}
