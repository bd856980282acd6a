/*
 * Three decimals, a CalcVersion string and CpexEntry rows; Entries starts empty, not null.
 */
using System.Collections.Generic;

namespace Cosmos.Products.Contracts.Get
{
    public class Cpex
    {
        public decimal G0 { get; set; }
        public decimal G1 { get; set; }
        public decimal G2 { get; set; }
        public string CalcVersion { get; set; }
        public List<CpexEntry> Entries { get; set; } = new List<CpexEntry>();
    }
}
