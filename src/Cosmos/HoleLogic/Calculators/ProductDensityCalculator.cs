/*
 * Estimates a deck product's average density when gas bubbles compress with depth in a hole. The
 * method works down the deck from ambient pressure at the top, one sample point at a time. Each
 * point's pressure comes from the point above it. Henry's-law helpers give the nitrogen dissolved
 * at that pressure, and an ideal-gas helper turns the rest into free gas volume. The deck average
 * comes from integrating those point densities, and a flag reports whether any point exceeds the
 * critical density for the hole diameter.
 */
using Cosmos.HoleLogic.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.HoleLogic.Calculators
{
    /// <summary>
    /// Calculates density using dynamic logic
    /// </summary>
    public class ProductDensityCalculator
    {
        private const double Gravity = 9.81;
        private const double ZeroCelsiusInKelvin = 273.15;
        private const double PC_THERMAL_EXPANSION = 0.00075;
        private const double PC_GAS = 8.3619;
        private const double PC_MOL_FRAQ_AQ = 52.7;
        private const double PC_MOL_FRAQ_OIL = 0.446;

        /// <summary>
        /// State at one sample point down the deck, where DensitySum is the running integral of
        /// density from the top to this point.
        /// </summary>
        private class Segment
        {
            public double Length;
            public double Pressure;
            public double N2MolEq;
            public double N2MolGas;
            public double SpecificVolGas;
            public double Density;
            public double DensitySum;
            public double AverageDensity;

            public override string ToString()
            {
                // Divides by 1000 to show the density at the same scale as the method's result.
                return string.Format("Length: {0:F2}, AverageDensity: {1:F2}", this.Length, this.AverageDensity / 1000.0);
            }
        }

        /// <summary>
        /// Calculate density using dynamic logic
        /// </summary>
        /// <param name="product">deck product</param>
        /// <param name="holeDiameter">hole diameter</param>
        /// <param name="holeAngle">hole angle</param>
        /// <param name="deckLength">deck length</param>
        /// <returns>density and is dynamic tuple of decimal and bool</returns>
        public virtual (decimal density, bool isDynamic) CalculateDensity(DeckProduct product, decimal holeDiameter, decimal? holeAngle, decimal deckLength)
        {
            if (product == null)
            {
                throw new ArgumentNullException(nameof(product));
            }

            if (product.DensityMode == DensityMode.Calculated && product.CalculatedDensity == null)
            {
                throw new ArgumentException($"{nameof(product)}.{nameof(product.DensityMode)} is '{DensityMode.Calculated}', but {nameof(product)}.{nameof(product.CalculatedDensity)} is null.", nameof(product));
            }
            // Nominal mode, or a deck length of zero or less, returns the stored density with
            // isDynamic false, which also keeps segLength and the average from dividing by zero.
            if (product.DensityMode == DensityMode.Nominal || deckLength <= 0)
            {
                return (product.Density, false);
            }

            var pressureAmbient = (double)product.CalculatedDensity.AtmosphericPressure;
            var temperatureInitial = (double)product.CalculatedDensity.InitialTemperature;
            var temperatureFinal = (double)product.CalculatedDensity.FinalTemperature;
            // Densities are multiplied by 1000 here, and the final result is divided by 1000 to
            // return to the input scale.
            var densityMax = (double)product.CalculatedDensity.MaxDensity * 1000.0;
            var densityCup = (double)product.CalculatedDensity.TargetCupDensity * 1000.0;
            // Takes the first non-null band whose half-open range [MinDiameter, MaxDiameter)
            // contains the diameter; with no match this is null, so the critical check below never
            // sets the flag.
            var densityCritical = (double?)product.CalculatedDensity.CriticalDensities?.Where(x => x != null)
                .FirstOrDefault(x => holeDiameter >= x.MinDiameter && holeDiameter < x.MaxDiameter)?.Density * 1000.0;
            var yieldStress = (double)product.CalculatedDensity.YieldStress;

            var radius = (double)holeDiameter / 2.0;
            // A null angle counts as 0 degrees and gives full gravity, while 60 degrees halves it.
            var gravForce = Gravity * Math.Cos((double)holeAngle.GetValueOrDefault() * Math.PI / 180.0);
            var nitrSolInitialAq = NitrSolAq(temperatureInitial, pressureAmbient);
            var nitrSolInitialOil = NitrSolOil(temperatureInitial, pressureAmbient);
            var nitrSolInitial = nitrSolInitialAq + nitrSolInitialOil;
            // Gas volume per unit mass at the top, as the difference of specific volumes; cup 1.0
            // and max 1.3 give 1/1000 - 1/1300 ≈ 0.000231.
            var volExpon = 1.0 / densityCup - 1.0 / densityMax;
            var molesGasInitial = MolesGas(pressureAmbient, volExpon, temperatureInitial);
            // Total nitrogen per unit mass, dissolved plus free, held constant at every point.
            var molBalance = nitrSolInitial + molesGasInitial;
            var densityReduced = densityMax + PC_THERMAL_EXPANSION * (temperatureInitial - temperatureFinal);
            var specificVolumeReduced = 1.0 / densityReduced;
            // Extra pressure gradient from yield stress over the hole radius, added per unit
            // length on top of the weight of the product.
            var densityHead = 2.0 * yieldStress / radius;

            /* pc dynamic calc */
            var segments = new List<Segment>();
            // Counts sample points, not intervals; a 5-length deck uses 26 points spaced 0.2
            // apart.
            var numDeckSegs = deckLength <= 10 ? 26 : 51;
            var segLength = (double)deckLength / (numDeckSegs - 1);
            var segment = new Segment();
            var rock2 = false;
            segments.Add(segment);
            segment.Length = 0;
            segment.Pressure = pressureAmbient;
            // Dissolved nitrogen is capped at the total mole balance, here and at each step below,
            // so the free gas is never negative.
            segment.N2MolEq = Math.Min(molBalance, NitrSolAq(temperatureFinal, pressureAmbient) + NitrSolOil(temperatureFinal, pressureAmbient));
            segment.N2MolGas = molBalance - segment.N2MolEq;
            segment.SpecificVolGas = VolumeGas(segment.N2MolGas, segment.Pressure, temperatureFinal);
            segment.Density = 1.0 / (specificVolumeReduced + segment.SpecificVolGas);
            segment.DensitySum = 0;
            // The top point has no length to average over, so its average is its own density.
            segment.AverageDensity = 1.0 / (segment.SpecificVolGas + specificVolumeReduced);
            for (var segIndex = 1; segIndex < numDeckSegs; segIndex++)
            {
                var prevSegment = segments[segIndex - 1];
                segment = new Segment();
                segments.Add(segment);
                segment.Length = segIndex * segLength;
                // Explicit step: the pressure rise over one interval uses the density of the point
                // above.
                segment.Pressure = prevSegment.Pressure + ((prevSegment.Density * gravForce) + densityHead) * segLength;
                segment.N2MolEq = Math.Min(molBalance, NitrSolAq(temperatureFinal, segment.Pressure) + NitrSolOil(temperatureFinal, segment.Pressure));
                segment.N2MolGas = molBalance - segment.N2MolEq;
                segment.SpecificVolGas = VolumeGas(segment.N2MolGas, segment.Pressure, temperatureFinal);
                segment.Density = 1.0 / (specificVolumeReduced + segment.SpecificVolGas);
                // Trapezoid rule, adding the mean of the two end densities times the interval
                // length.
                segment.DensitySum = prevSegment.DensitySum + (0.5 * (segment.Density + prevSegment.Density) * segLength);
                // Length is positive here because segIndex starts at 1 and deckLength is positive.
                segment.AverageDensity = segment.DensitySum / segment.Length;
                // Once set, the flag stays true; the top point is never tested.
                rock2 = rock2 || (densityCritical > 0 && (segment).Density > densityCritical);
            }
            // The last point's average covers the whole deck.
            return ((decimal)segments.Last().AverageDensity / 1000, rock2);
        }

        private static double HenrysLawAq(double temperature)
        {
            return 101350.0 * (52900.0 + 1670 * temperature - 9.4 * Math.Pow(temperature, 2));
        }

        private static double HenrysLawOil(double temperature)
        {
            return 252380000.0 - 582800.0 * temperature;
        }

        /// <summary>
        /// Dissolved moles rise in proportion to pressure, scaled by the phase's fraction and
        /// divided by its temperature-dependent Henry constant.
        /// </summary>
        private static double NitrSolAq(double temperature, double pressure)
        {
            return pressure * PC_MOL_FRAQ_AQ / HenrysLawAq(temperature);
        }

        private static double NitrSolOil(double temperature, double pressure)
        {
            return pressure * PC_MOL_FRAQ_OIL / HenrysLawOil(temperature);
        }

        private static double MolesGas(double pressure, double volume, double temperature)
        {
            // Ideal gas law solved for moles, with the temperature converted from Celsius to
            // Kelvin; VolumeGas below is its inverse.
            return pressure * volume / (PC_GAS * (ZeroCelsiusInKelvin + temperature));
        }

        private static double VolumeGas(double mols, double pressure, double temp)
        {
            return mols * PC_GAS * (ZeroCelsiusInKelvin + temp) / pressure;
        }
    }
}
