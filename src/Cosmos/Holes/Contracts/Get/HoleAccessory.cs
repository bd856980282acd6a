namespace Cosmos.Holes.Contracts.Get
{
    using System;

    /// <summary>
    /// One accessory in a hole: a product, an optional variant, and a recorded depth and an assumed
    /// depth, both nullable.
    /// </summary>
    public class HoleAccessory
    {
        public Guid Id { get; set; }

        public Guid ProductId { get; set; }

        public Guid? VariantId { get; set; }

        public decimal? Depth { get; set; }

        public decimal? AssumedDepth { get; set; }
    }
}
