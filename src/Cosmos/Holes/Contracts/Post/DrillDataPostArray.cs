/*
 * Batch of drill records, empty by default, plus UseOriginalPlan, false unless sent.
 */
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Post
{
    public class DrillDataPostArray
    {
        public List<DrillDataPost> DrillData { get; set; } = new List<DrillDataPost>();

        public bool UseOriginalPlan { get; set; }
    }
}
