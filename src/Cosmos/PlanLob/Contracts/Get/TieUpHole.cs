/*
 * Hole read shape with an id, unlike TieUpHolePost, which has only a name.
 */
using System;

namespace Cosmos.PlanLob.Contracts.Get
{
    public class TieUpHole
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
