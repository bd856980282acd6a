/*
 * Lists HoleProgress records for one plan in a list that starts empty, so callers can add to it at
 * once.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    /// <summary>
    /// Plan progress
    /// </summary>
    public class PlanProgress
    {
        public Guid PlanId { get; set; }
        public List<HoleProgress> Holes { get; set; } = new List<HoleProgress>();
    }
}
