/*
 * Holds design and actual items for one hole as arrays rather than lists; both start null.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class HoleItemsHole
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public HoleWithItems[] DesignHoleItems { get; set; }
        public HoleWithItems[] ActualHoleItems { get; set; }
    }
}
