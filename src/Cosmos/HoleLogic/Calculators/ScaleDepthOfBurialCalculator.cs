/*
 * Computes a scaled depth of burial for a deck from the hole's best-available diameter, the
 * product density and the deck horizon, rounded to three decimals. Nominal-density products use
 * their stated density. Other products get a density from BulkProductCalculator using the hole
 * angle and the deck length. Any case without a usable density tags the hole and returns null.
 */
using System;
using Cosmos.HoleLogic.Abstractions;
using Cosmos.HoleLogic.Abstractions.Engine;

namespace Cosmos.HoleLogic.Calculators
{
    public static class ScaleDepthOfBurialCalculator
    {
        public static decimal? Calculate(ProcessedHole processedHole, DeckProduct product, decimal deckHorizon, decimal? deckLength, LogicOptions logicOptions)
        {
            var diameter = processedHole.BestAvailable.Diameter;
            var density = product.Density;

            if (product.DensityMode == DensityMode.Unknown)
            {
                processedHole.Tags.Add("no_sdb_due_to_unknown_density_mode");
                return null;
            }

            if (product.DensityMode == DensityMode.Nominal)
                return CalculateAndRound(diameter, density, deckHorizon);
            
            if (deckLength == null)
            {
                processedHole.Tags.Add("no_sdb_due_to_deck_length_unavailable");
                return null;
            }

            // Reached only for density modes other than Unknown and Nominal.
            var (calculatedDensity, result) = BulkProductCalculator.CalculateDensity(product, diameter,
                processedHole.BestAvailable.Angle, deckLength.Value, logicOptions);

            // A zero density is also rejected here, because Calculate would throw on it.
            if (result != DensityCalculationResult.Success || calculatedDensity == 0)
            {
                processedHole.Tags.Add("no_sdb_due_to_invalid_density");
                return null;
            }

            return CalculateAndRound(processedHole.BestAvailable.Diameter, calculatedDensity, deckHorizon);
        }

        private static decimal CalculateAndRound(decimal diameter, decimal density, decimal deckHorizon)
        {
            return (decimal) Math.Round(Calculate((double) diameter, (double) density, (double) deckHorizon), 3);
        }

        public static double Calculate(double diameter, double density, double stemmingLength)
        {
            // A zero or negative stemming length returns 0 before diameter and density are
            // checked.
            if (stemmingLength <= 0)
                return 0;
            if (diameter <= 0)
                throw new ArgumentException("diameter must be greater than zero (0).", nameof(diameter));
            if (density <= 0)
                throw new ArgumentException("density must be greater than zero (0).", nameof(density));
            
            // Example: diameter 0.1, density 1.0 and stemming length 3 give stemdia 1, weight
            // π·0.01·1·1000/4 ≈ 7.854, charge = cube root of (1 × 7.854) ≈ 1.987, and result (3 +
            // 0.5) / 1.987 ≈ 1.761.
            var stemdia = diameter * 10;
            var weight = Math.PI * Math.Pow(diameter, 2) * density * 1000 / 4;
            var charge = Math.Pow(stemdia * weight, 1d/3);
            return (stemmingLength + 0.5 * stemdia) / charge;
        }
    }
}
