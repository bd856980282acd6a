/*
 * Holds one hole's nullable design and best available viable volumes, and a flag that marks the
 * second as actual.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class HoleVolume
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public decimal? DesignVolume { get; set; }
        public decimal? BestAvailableViableVolume { get; set; }
        public bool BestAvailableViableIsActual { get; set; }
    }
}
