/*
 * Idex data with the same shape as CpexPost, holding IdexEntryPost rows.
 */
using System.Collections.Generic;

namespace Cosmos.Products.Contracts.Post
{
    public class IdexPost
    {
        public decimal G0 { get; set; }
        public decimal G1 { get; set; }
        public decimal G2 { get; set; }
        public string CalcVersion { get; set; }
        public List<IdexEntryPost> Entries { get; set; }
    }
}
