/*
 * One KPI definition in a KPI site config, with its range, display precision, palette and interval
 * endpoints.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Get
{
    public class KpiDefinition
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Units { get; set; }

        public decimal Min { get; set; }

        public decimal Max { get; set; }

        public int DecimalPlaces { get; set; }

        public KpiPalette Palette { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null unless set.
        /// </summary>
        public List<decimal> IntervalEndpoints { get; set; }
        
        public bool IsDataEntryDisabled { get; set; }

        public bool IsDeleted { get; set; }
    }
}
