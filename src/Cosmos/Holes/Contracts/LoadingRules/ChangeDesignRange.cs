namespace Cosmos.Holes.Contracts.LoadingRules
{
    using System;

    /// <summary>
    /// Decks to use when the hole length is between StartLength and EndLength.
    /// </summary>
    public class ChangeDesignRange
    {
        public decimal StartLength { get; set; }

        /// <summary>
        /// Set this to the Length of the Hole if you want to cover the whole Hole..
        /// </summary>
        public decimal EndLength { get; set; }

        public ChangeDesignRangeDeck[] Decks { get; set; }
    }

    /// <summary>
    /// A deck whose length can vary between StartDeckLength and EndDeckLength.
    /// </summary>
    public class ChangeDesignRangeDeck
    {
        public Guid ProductId { get; set; }

        public Guid? VariantId { get; set; }

        public decimal StartDeckLength { get; set; }

        public decimal EndDeckLength { get; set; }

        /// <summary>
        /// Defaults to 1 when it is left out of the JSON.
        /// </summary>
        public decimal LoadingFactor { get; set; } = 1;
    }

    /// <summary>
    /// Same as ChangeDesignRangeDeck but without a variant.
    /// </summary>
    public class ChangeDesignRangeDeckV4
    {
        public Guid ProductId { get; set; }

        public decimal StartDeckLength { get; set; }

        public decimal EndDeckLength { get; set; }

        /// <summary>
        /// Defaults to 1 when it is left out of the JSON.
        /// </summary>
        public decimal LoadingFactor { get; set; } = 1;
    }

    /// <summary>
    /// Same as ChangeDesignRange, using decks without a variant.
    /// </summary>
    public class ChangeDesignRangeV4
    {
        public decimal StartLength { get; set; }

        /// <summary>
        /// Set this to the Length of the Hole if you want to cover the whole Hole..
        /// </summary>
        public decimal EndLength { get; set; }

        public ChangeDesignRangeDeckV4[] Decks { get; set; }
    }
}
