namespace Cosmos.HoleLogic.Abstractions.Engine
{
    public class LogicOptions
    {
        /// <summary>
        /// Defaults to true. Passing null options to GenerateProcessedHole leaves the engine to
        /// choose its own defaults.
        /// </summary>
        public bool CalculateAdjustedDesignLength { get; set; } = true;

        /// <summary>
        /// Underground formula densities are checked against the product's maximum vertical
        /// charge length instead of its critical density.
        /// </summary>
        public bool UseMaxVerticalChargeLengthInsteadOfCriticalDensity { get; set; }
    }
}
