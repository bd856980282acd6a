/*
 * Wet-sides settings for a length-change design action: a dry buffer and a product id.
 */
namespace Cosmos.Holes.Contracts.LoadingRules
{
    using System;

    public class WetSides
    {
        public decimal DryBuffer { get; set; }

        public Guid ProductId { get; set; }
    }
}
