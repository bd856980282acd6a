/*
 * Tolerance request body. Each decimal has TooSmall and TooLarge codes in ErrorDetailReason. Deck
 * loading weight takes both an absolute and a percentage value, alongside an enum for the
 * preferred tolerance type.
 */
namespace Cosmos.SiteConfig.Contracts.Post
{
    public class ToleranceSiteConfigPost : SiteConfigPost
    {
        public override SiteConfigType Type { get; } = SiteConfigType.Tolerance;
        public decimal DrillingLengthOverAbsoluteTolerance { get; set; }
        public decimal DrillingLengthUnderAbsoluteTolerance { get; set; }
        public decimal CollarPositionXYAbsoluteTolerance { get; set; }
        public decimal DeckLoadingWeightAbsoluteTolerance { get; set; }
        public decimal DeckLoadingWeightPercentageTolerance { get; set; }
        public DeckLoadingWeightPreferredToleranceType DeckLoadingWeightPreferredToleranceType { get; set; }
        public decimal DeckHorizonAbsoluteTolerance { get; set; }
        public decimal SignificantCavityLengthTolerance { get; set; }
    }
}
