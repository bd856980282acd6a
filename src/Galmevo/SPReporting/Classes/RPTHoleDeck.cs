namespace Galmevo.SPReporting.Classes
{
    /// <summary>
    /// One deck of a hole's loading as the reports show it. Deck numbers count up from the bottom
    /// of the hole.
    /// </summary>
    public class RPTHoleDeck : BaseReportItem
    {
        public int DeckNumber { get; set; }
        public string ProductName { get; set; } = "";
        public double Amount { get; set; }
        public string AmountUnit { get; set; } = "";
        public double AltAmount { get; set; }
        public string AltAmountUnit { get; set; } = "";
        public bool IsPackaged { get; set; }
        public bool IsStemming { get; set; }
        public bool IsPillow { get; set; }
        public double Length { get; set; }
        public double Horizon { get; set; }
        public double Tamping { get; set; }
        public double Tolerance { get; set; }
        public double WeightTolerance { get; set; }
        public double? MaxWeight { get; set; }
        public double DipHorizon { get; set; }
        public double DipWeight { get; set; }
        public string DipProduct { get; set; } = "";
        public double Density { get; set; }

        private static readonly string[] _SampleProducts = { "ANFO", "Fortan 10", "Fortan 12", "Fortis 10", "Stemming" };

        /// <summary>
        /// Deck seq + 1 of a sample hole: 2 m decks stacked from the bottom, the last one stemming.
        /// </summary>
        public override void SamplePopulate(int seq)
        {
            DeckNumber = seq + 1;
            ProductName = _SampleProducts[seq % _SampleProducts.Length];
            IsStemming = ProductName == "Stemming";
            Length = 2.0;
            Horizon = seq * 2.0;
            Density = IsStemming ? 1.8 : 0.85;
            Amount = IsStemming ? Length : 2.0 * Density * 8.17;
            AmountUnit = IsStemming ? "m" : "kg";
            AltAmount = Amount;
            AltAmountUnit = AmountUnit;
            Tamping = 1.0;
        }

        public override int SampleSize()
        {
            return 5;
        }
    }
}
