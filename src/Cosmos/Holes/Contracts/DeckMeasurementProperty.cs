namespace Cosmos.Holes.Contracts
{
    public enum DeckMeasurementProperty
    {
        /// <summary>
        /// Members have no explicit values, so inserting or reordering renumbers every later
        /// member.
        /// </summary>
        Unknown,
        Product,
        Horizon,
        Weight,
        /// <summary>
        /// Deprecated: Use LoadedNotMeasured
        /// </summary>
        NotLoaded,
        /// <summary>
        /// Deprecated: Not used
        /// </summary>
        Length,
        LoadedNotMeasured,
        /// <summary>
        /// Deprecated: Use Product
        /// </summary>
        VariantProduct,
        /// <summary>
        /// Deprecated: We do not count items
        /// </summary>
        ItemCount,
        HoleProperty,
        ToeProductId,
        ToeVariantId
    }
}
