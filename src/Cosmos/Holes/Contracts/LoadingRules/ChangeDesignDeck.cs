/*
 * Deck definitions for the ChangeDesign hole action, in a full form and a V4 form; the V4 form has
 * no VariantId.
 */
namespace Cosmos.Holes.Contracts.LoadingRules
{
    using System;

    public class ChangeDesignDeck
    {
        public decimal Length { get; set; }

        public Guid ProductId { get; set; }

        public Guid? VariantId { get; set; }

        public bool IsVariable { get; set; }

        /// <summary>
        /// Defaults to 1, so a deck that leaves it out keeps a factor of 1 rather than the 0 a
        /// plain decimal would get.
        /// </summary>
        public decimal LoadingFactor { get; set; } = 1;
    }

    public class ChangeDesignDeckV4
    {
        public decimal Length { get; set; }

        public Guid ProductId { get; set; }

        public bool IsVariable { get; set; }

        public decimal LoadingFactor { get; set; } = 1;
    }
}
