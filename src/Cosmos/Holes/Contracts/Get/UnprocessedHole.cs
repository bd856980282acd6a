/*
 * Read model of a hole returned by a query: identity and names, design, measured and drill
 * actuals, flags, timestamps and LastEventNumber. Some properties are tagged as specific to
 * underground or surface mining, and ReuseOfHoleId is also tagged to be left out of the customer
 * API document.
 */
using System;
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Get
{
    public class UnprocessedHole
    {
        #region Serialized Properties

        public Guid Id { get; set; }
        public Guid SiteId { get; set; }
        public Guid PlanId { get; set; }
        public string Name { get; set; }
        [MiningMethodSpecific("underground")]
        public string Ring { get; set; }
        public Guid OriginalPlanId { get; set; }
        public string OriginalName { get; set; }
        [MiningMethodSpecific("underground")]
        public string OriginalRing { get; set; }
        public string HoleType { get; set; }
        public string MaterialType { get; set; }
        /// <summary>
        /// Design is the Events HoleDesign type, so this read model carries designed decks and
        /// initiators nested inside it.
        /// </summary>
        public HoleDesign Design { get; set; }
        public HoleMeasuredActual MeasuredActual { get; set; }
        public HoleDrillActual DrillActual { get; set; }
        public bool HasActuals { get; set; }
        public bool AllowTruncatedDesign { get; set; }
        public bool DisableChangeDesignRules { get; set; }
        public bool DisableChangeInitiatorDesignRules { get; set; }
        public decimal? GradeZ { get; set; }
        public Guid? RedrillOfHoleId { get; set; }
        [MiningMethodSpecific("underground")]
        [ExcludeFromApiDocument("customer")]
        public Guid? ReuseOfHoleId { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
        public DateTime LatestEventTime { get; set; }
        /// <summary>
        /// LastEventNumber is a long, the same type as MaxLastEventNumber in UnprocessedHoleArray.
        /// </summary>
        public long LastEventNumber { get; set; }
        public bool IsDeleted { get; set; }
        public bool HasProfileTrace {get;set;}

        /// <summary>
        /// StrataIntercepts starts as an empty SortedList, unlike in HoleSaved, so an unset value
        /// reads as empty and not null.
        /// </summary>
        [MiningMethodSpecific("surface")]
        public SortedList<int, decimal> StrataIntercepts { get; set; } = new SortedList<int, decimal>();

        #endregion Serialized Properties
    }
}
