/*
 * Lists plan files for syncing; the list starts empty, not null.
 */
using System.Collections.Generic;

namespace Cosmos.Files.Contracts
{
    public class PlanFileSync
    {
        public List<PlanFileSyncItem> Files { get; set; } = new List<PlanFileSyncItem>();
    }
}
