/*
 * Same shape as Cpex but holding IdexEntry rows; Entries starts as an empty list.
 */
using System.Collections.Generic;

namespace Cosmos.Products.Contracts.Get
{
    public class Idex
    {
        public decimal G0 { get; set; }
        public decimal G1 { get; set; }
        public decimal G2 { get; set; }
        public string CalcVersion { get; set; }
        public List<IdexEntry> Entries { get; set; } = new List<IdexEntry>();
    }
}
