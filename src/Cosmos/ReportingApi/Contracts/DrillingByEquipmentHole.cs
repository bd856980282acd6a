/*
 * Holds one hole's drilling record together with the equipment and operator strings. Nearly every
 * measured value is nullable, including the diameters, length, penetration rate and time.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class DrillingByEquipmentHole
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string HoleType { get; set; }
        public string MaterialType { get; set; }
        public string Ring { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Nullable, unlike IsWet on the length and position hole types, so a missing wet state
        /// stays distinct from false.
        /// </summary>
        public bool? IsWet { get; set; }
        public decimal? DesignDiameter { get; set; }
        public decimal? BestAvailableDiameter { get; set; }
        public decimal? Length { get; set; }
        public decimal? AveragePenetrationRate { get; set; }
        public string Equipment { get; set; }
        public string Operator { get; set; }
        public Guid? RedrillOfHoleId { get; set; }
        public string RedrillOfHoleName { get; set; }
        /// <summary>
        /// Nullable, so any code that orders holes by this time must handle null entries.
        /// </summary>
        public DateTime? TimeOccurred { get; set; }
    }
}
