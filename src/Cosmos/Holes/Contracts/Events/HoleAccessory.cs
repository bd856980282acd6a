using System;
namespace Cosmos.Holes.Contracts.Events
{
    /// <summary>
    /// Hole-level accessory inside an actual. A null Depth means the bottom of the hole, and
    /// AssumedDepth then holds that depth.
    /// </summary>
    public class HoleAccessory
    {
        public Guid Id { get; set; }
        /// <summary>
        /// Accessory product.
        /// </summary>
        public Guid ProductId { get; set; }
        /// <summary>
        /// Variant of said product.
        /// </summary>
        public Guid? VariantId { get; set; }
        /// <summary>
        /// Depth in meters. Useful for UI to show where accessories are if not bottom of hole.
        /// </summary>
        public decimal? Depth { get; set; }
        /// <summary>
        /// If depth IS null then assume a bottom of hole depth.
        /// </summary>
        public decimal? AssumedDepth { get; set; }
    }
}
