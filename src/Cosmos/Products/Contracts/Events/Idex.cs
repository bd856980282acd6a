/*
 * Same shape as Cpex: coefficients G0 to G2, CalcVersion and an Entries list starting empty, but
 * of IdexEntry rows.
 */
using System.Collections.Generic;

namespace Cosmos.Products.Contracts.Events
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
