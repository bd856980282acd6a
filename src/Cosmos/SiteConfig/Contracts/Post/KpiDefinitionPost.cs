/*
 * Incoming KPI definition. A null Id lets a new definition arrive without one. Min, Max and
 * DecimalPlaces each have range reason codes, and a KpiDefinitionMaximumNotGreaterThanMinimum code
 * exists as well.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Post
{
    public class KpiDefinitionPost
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public string Units { get; set; }
        public decimal Min { get; set; }
        public decimal Max { get; set; }
        public int DecimalPlaces { get; set; }
        public KpiPalette Palette { get; set; }
        public List<decimal> IntervalEndpoints { get; set; }
        public bool IsDataEntryDisabled { get; set; }
        public bool IsDeleted { get; set; }
    }
}
