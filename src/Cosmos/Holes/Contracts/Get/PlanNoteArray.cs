/*
 * Wraps PlanNote entries; Notes starts as an empty list.
 */
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Get
{
    public class PlanNoteArray
    {
        public List<PlanNote> Notes { get; set; } = new List<PlanNote>();
    }
}
