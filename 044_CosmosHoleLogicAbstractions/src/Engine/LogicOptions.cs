namespace Cosmos.HoleLogic.Abstractions.Engine
{
    public class LogicOptions
    {
        /// <summary>
        /// Defaults to true. Passing null options to GenerateProcessedHole leaves the engine to
        /// choose its own defaults.
        /// </summary>
        public bool CalculateAdjustedDesignLength { get; set; } = true;
    }
}
