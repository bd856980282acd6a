/*
 * Extends HoleComment with a comment Id and the hole's Id, name, ring, type and material, so a
 * single row carries both the comment and its hole.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    /// <summary>
    /// Hole Comment
    /// </summary>
    public class PlanHoleComment: HoleComment
    {
        public Guid Id { get; set; }
        public Guid HoleId { get; set; }
        public string HoleName { get; set; }
        public string Ring { get; set; }
        public string HoleType { get; set; }
        public string MaterialType { get; set; }
    }
}
