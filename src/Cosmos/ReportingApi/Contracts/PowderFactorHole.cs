/*
 * Gives one hole's powder factor inputs and results: type, wet flag, material, three weights, two
 * volumes, three powder factors, IsActual and a comment. Every number is nullable, so a missing
 * figure stays null rather than 0. Nothing here works out the factors from the weights and
 * volumes.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class PowderFactorHole
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string HoleType { get; set; }

        public bool IsWet { get; set; }

        public string Material { get; set; }

        public decimal? DesignWeight { get; set; }
        public decimal? AdjustedDesignWeight { get; set; }
        public decimal? ActualWeight { get; set; }

        public decimal? DesignVolume { get; set; }
        public decimal? BestAvailableViableVolume { get; set; }

        public decimal? DesignPowderFactor { get; set; }
        public decimal? AdjustedDesignPowderFactor { get; set; }
        public decimal? ActualPowderFactor { get; set; }

        public bool IsActual { get; set; }

        public string Comment { get; set; }
    }
}
