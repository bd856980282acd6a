namespace Cosmos.SiteConfig.Contracts
{
    /// <summary>
    /// Identifies what type of deck loading weight tolerance is preferred, if any.
    /// </summary>
    public enum DeckLoadingWeightPreferredToleranceType
    {
        /// <summary>
        /// The preferred tolerance is not known.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// The preferred tolerance is a percentage of the design amount.
        /// </summary>
        Percentage = 0,

        /// <summary>
        /// The preferred tolerance is a fixed amount.
        /// </summary>
        Absolute = 1
    }
}
