/*
 * Describes one hole with a potential misfire flag, its type, a comment and a wet flag. Rows whose
 * flag is false can be held too.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class PotentialMisfireHole
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string HoleType { get; set; }
        public bool IsPotentialMisfire { get; set; }
        public string Comment { get; set; }
        public bool IsWet { get; set; }
    }
}
