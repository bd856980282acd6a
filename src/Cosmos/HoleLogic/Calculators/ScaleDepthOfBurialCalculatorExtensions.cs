using System;

namespace Cosmos.HoleLogic.Calculators
{
    /// <summary>
    /// ScaleDepthOfBurialCalculator extensions
    /// </summary>
    public static class ScaleDepthOfBurialCalculatorExtensions
    {
        /// <summary>
        /// Calculate
        /// </summary>
        /// <param name="calculator">calculator</param>
        /// <param name="diameter">diameter</param>
        /// <param name="density">density</param>
        /// <param name="stemmingLength">stemming length</param>
        /// <returns>scale depth</returns>
        public static decimal Calculate(this ScaleDepthOfBurialCalculator calculator, decimal diameter, decimal density, decimal stemmingLength)
        {
            // An extension method can be called on a null receiver, so it is checked explicitly.
            if (calculator == null)
            {
                throw new ArgumentNullException(nameof(calculator));
            }
            // The calculator works in double; the result is rounded to three decimals before it
            // goes back to decimal.
            return (decimal)Math.Round(calculator.Calculate((double)diameter, (double)density, (double)stemmingLength), 3);
        }
    }
}
