/*
 * Surface tie-up input without any dates, unlike Get.SurfaceTieUp. Each list starts empty, so
 * missing collections read as empty rather than null.
 */
using System.Collections.Generic;

namespace Cosmos.PlanLob.Contracts.Post
{
    public class SurfaceTieUpPost
    {
        public SurfaceTieUpType Type { get; set; }
        public List<TieTypePost> TieTypes { get; set; } = new List<TieTypePost>();
        public List<LeadInPost> LeadIns { get; set; } = new List<LeadInPost>();
        public List<TieUpNodePost> Nodes { get; set; } = new List<TieUpNodePost>();
    }
}
