/*
 * Reports imported and ignored counts, the ignored hole ids and hole summaries; the collections
 * have no defaults.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Post
{
    public class DrillDataImported
    {
        public int ImportedCount { get; set; }
        public int IgnoredCount { get; set; }
        public Guid[] IgnoredHoleIds { get; set; }
        public List<HoleSummary> HoleSummaries { get; set; }
    }
}
