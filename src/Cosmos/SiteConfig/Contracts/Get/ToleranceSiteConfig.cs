/*
 * Site config for tolerances: absolute tolerances for drilling length, collar position, deck
 * horizon and cavity length, plus deck loading weight tolerances.
 */
namespace Cosmos.SiteConfig.Contracts.Get
{
    public class ToleranceSiteConfig : SiteConfig
    {
	    public override SiteConfigType Type => SiteConfigType.Tolerance;

        public decimal DrillingLengthOverAbsoluteTolerance { get; set; }

        public decimal DrillingLengthUnderAbsoluteTolerance { get; set; }

        public decimal CollarPositionXYAbsoluteTolerance { get; set; }

        public decimal DeckLoadingWeightAbsoluteTolerance { get; set; }

        public decimal DeckLoadingWeightPercentageTolerance { get; set; }

        /// <summary>
        /// Picks between the absolute and percentage deck loading weight values above; both values
        /// are carried whatever the choice.
        /// </summary>
        public DeckLoadingWeightPreferredToleranceType DeckLoadingWeightPreferredToleranceType { get; set; }

        public decimal DeckHorizonAbsoluteTolerance { get; set; }

        public decimal SignificantCavityLengthTolerance { get; set; }
    }
}
