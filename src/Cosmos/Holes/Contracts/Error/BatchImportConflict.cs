/*
 * Holds the positions of the items in an import batch that conflicted.
 */
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Error
{
    public class BatchImportConflict
    {
        public List<int> ConflictingItemIndexes { get; set; } =
            new List<int>();
    }
}
