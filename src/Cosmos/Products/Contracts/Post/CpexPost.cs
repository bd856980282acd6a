/*
 * Cpex data for bulk and packaged products: values G0 to G2, a calculation version string and its
 * entry rows.
 */
using System.Collections.Generic;

namespace Cosmos.Products.Contracts.Post
{
    public class CpexPost
    {
        public decimal G0 { get; set; }
        public decimal G1 { get; set; }
        public decimal G2 { get; set; }
        public string CalcVersion { get; set; }
        public List<CpexEntryPost> Entries { get; set; }
    }
}
