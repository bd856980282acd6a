/*
 * Works out the density of a bulk explosive deck and the charge weight that follows from it, and
 * tags the hole when the design fails a check. CalculateDeckWeight asks CalculateDensity for a
 * density plus a result code, then returns a weight or zero depending on that code.
 * CalculateDensity picks one of three approaches by the product's density mode: the nominal
 * density, a pressure model (CalculateDensityUG) that steps down the deck as rising pressure
 * dissolves nitrogen, or linear interpolation in a density-by-deck-height table
 * (CalculateDensityUsingTable). Design problems come back as DensityCalculationResult values,
 * while exceptions are kept for inputs the chosen mode cannot work without.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmos.HoleLogic.Abstractions;
using Cosmos.HoleLogic.Abstractions.Engine;

namespace Cosmos.HoleLogic.Calculators
{
    // C# version of VB library: Bulkprod
    public static class BulkProductCalculator
    {
        private const double Gravity = 9.81; // m/s2  ( Gravity is positive for explosives, unlike normal math )

        private const double ZeroCelsiusInKelvin = 273.15; // zero_C; 0 degree Celsius in Kelvin

        /// <summary>
        /// One sample point of the pressure model, with Length measured from the
        /// atmospheric-pressure end; DensitySum is the running trapezoid integral of Density up to
        /// Length, so AverageDensity is the mean density over 0..Length.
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

            /// <summary>
            /// Divides by 1000 to show the same units that CalculateDensityUG returns.
            /// </summary>
            public override string ToString() => $"Length: {Length:F2}, AverageDensity: {(AverageDensity / 1000):F2}";
        }

        // units: deg.C
        private const double PC_THERMAL_EXPANSION = 0.00075;

        // units: kJ/kmol K
        private const double PC_GAS = 8.3619;

        /// <summary>
        /// Multiplier in NitrSolAq, so dissolved aqueous nitrogen grows linearly with pressure.
        /// </summary>
        private const double PC_MOL_FRAQ_AQ = 52.7;

        /// <summary>
        /// Multiplier in NitrSolOil, playing the same role for the oil phase.
        /// </summary>
        private const double PC_MOL_FRAQ_OIL = 0.446;

        /// <summary>
        /// One shared instance serves every CalculateWeight call.
        /// </summary>
        private static readonly VolumetricWeightCalculator VolumetricWeightCalculator = new VolumetricWeightCalculator();

        /// <summary>
        /// Resolves the product by the deck's id; if that yields null, the overload below tags the
        /// hole and returns zero.
        /// </summary>
        public static decimal CalculateDeckWeight(DesignAdjustmentsHole hole, LogicProductSet logicProductSet, DeckDesign deck, LogicOptions logicOptions)
        {
            var deckProduct = logicProductSet.GetDeckProduct(deck.ProductId);

            return CalculateDeckWeight(hole, deckProduct, deck.Length, deck.LoadingFactor, logicOptions);
        }

        public static decimal CalculateDeckWeight(DesignAdjustmentsHole hole, DeckProduct deckProduct, decimal deckLength, decimal loadingFactor, LogicOptions logicOptions)
        {
            // A missing product gives zero weight and the tag product_unavailable, not an
            // exception.
            if (deckProduct == null)
            {
                hole.Tags.Add("product_unavailable");

                return decimal.Zero;
            }

            // Inert products weigh nothing here, so no density is computed for them.
            if (deckProduct.IsInert)
                return decimal.Zero;

            var (density, densityCalculationResult) = CalculateDensity(deckProduct, hole.BestAvailable.Diameter, hole.BestAvailable.Angle, deckLength, logicOptions);

            if (densityCalculationResult == DensityCalculationResult.Success)
                return CalculateWeight(deckLength, hole.BestAvailable.Diameter, density, loadingFactor);

            // Success never reaches this point, and every other result value shown has a tag, so
            // the exception is only for a result value missing from InvalidTagLookup.
            if (!InvalidTagLookup.TryGetValue(densityCalculationResult, out var invalidTag))
                throw new InvalidOperationException($"Unknown {nameof(DensityCalculationResult)} value '{densityCalculationResult}' was found");

            hole.Tags.Add("invalid_design");
            hole.Tags.Add(invalidTag);

            // These three failures still carry a real density, so the hole is tagged invalid but
            // keeps its weight; the remaining failures return a density of zero and give zero
            // weight.
            switch (densityCalculationResult)
            {
                case DensityCalculationResult.ExceedsCriticalDensity:
                case DensityCalculationResult.HoleDiameterBelowMinDiameter:
                case DensityCalculationResult.ExceedsMaxVerticalChargeLength:
                    return CalculateWeight(deckLength, hole.BestAvailable.Diameter, density, loadingFactor);
            }

            return decimal.Zero;
        }

        /// <summary>
        /// Hands length, diameter and density to WeightOfCylinder and scales the result by the
        /// loading factor.
        /// </summary>
        private static decimal CalculateWeight(decimal deckLength, decimal diameter, decimal density, decimal loadingFactor) => VolumetricWeightCalculator.WeightOfCylinder(deckLength, diameter, density) * loadingFactor;

        // C# version of VB library: Bulkprod
        public static (decimal density, DensityCalculationResult densityCalculationResult) CalculateDensity(DeckProduct product, decimal holeDiameter, decimal? holeAngle, decimal deckLength, LogicOptions logicOptions)
        {
            if (product == null)
                throw new ArgumentNullException(nameof(product));

            switch (product.DensityMode)
            {
                case DensityMode.Nominal:
                    return (product.Density, DensityCalculationResult.Success);

                // The pressure model runs first; its result may then be replaced by the
                // vertical-length check below.
                case DensityMode.Calculated:
                    var (val, res) = CalculateDensityUG(product, holeDiameter, holeAngle, deckLength);
                    // With this option, a vertical-length check replaces the critical-density
                    // result, so ExceedsCriticalDensity can become Success;
                    // ProductDiameterOutOfRange is kept because its density is zero.
                    if (logicOptions.UseMaxVerticalChargeLengthInsteadOfCriticalDensity && res != DensityCalculationResult.ProductDiameterOutOfRange)
                    {
                        // If the product has no limit or the hole has no angle, the pressure
                        // model's own result stands.
                        if (product.MaxVerticalChargeLength.HasValue && holeAngle.HasValue)
                        {
                            if (!IsMaxVerticalChargeLengthRespected(product, deckLength, holeAngle.Value))
                                return (val, DensityCalculationResult.ExceedsMaxVerticalChargeLength);
                            else
                                return (val, DensityCalculationResult.Success);
                        }
                    }
                    return (val, res);

                case DensityMode.CalculatedUsingTable:
                    // The minimum diameter from the table is not needed here and is dropped.
                    var (density, _, tableResult) = CalculateDensityUsingTable(product, holeDiameter, holeAngle, deckLength);
                    return (density, tableResult);

                default:
                    // Any unrecognised mode yields zero density, which CalculateDeckWeight tags as
                    // density unknown.
                    return (decimal.Zero, DensityCalculationResult.DensityUnknown);
            }
        }

        /// <summary>
        /// Lets a deck height that tops the limit by no more than 0.001 still pass.
        /// </summary>
        private const decimal VerticalChargeLengthEqualsTolerance = 0.001m;

        /// <summary>
        /// Projects the deck onto the vertical and compares it to the limit; for example a 10 m
        /// deck at 60° has height 10 × 0.5 = 5, which passes a limit of 5 but fails 4.998 (diff
        /// 0.002). Abs makes angles past 90° count by magnitude.
        /// </summary>
        private static bool IsMaxVerticalChargeLengthRespected(DeckProduct product, decimal deckLength, decimal holeAngle)
        {
            var angleRad = ConvertAngleToRadians(holeAngle);
            var deckHeight = deckLength * (decimal)Math.Abs(Math.Cos(angleRad));
            var diff = deckHeight - product.MaxVerticalChargeLength;
            var isRespected = diff <= VerticalChargeLengthEqualsTolerance;
            return isRespected;
        }

        /// <summary>
        /// Tag added next to invalid_design for each failing result; Success has no entry because
        /// it returns before the lookup.
        /// </summary>
        static readonly Dictionary<DensityCalculationResult, string> InvalidTagLookup = new Dictionary<DensityCalculationResult, string>()
        {
            {DensityCalculationResult.DensityUnknown, "invalid_design_density_unknown"},
            {DensityCalculationResult.ProductDiameterOutOfRange, "invalid_design_product_diameter_out_of_range"},
            {DensityCalculationResult.DeckHeightOutOfDensityTable, "invalid_design_deck_height_out_of_density_table"},
            {DensityCalculationResult.ExceedsCriticalDensity, "invalid_design_product_exceeds_critical_density"},
            {DensityCalculationResult.HoleDiameterBelowMinDiameter, "invalid_design_hole_diameter_below_min_diameter"},
            {DensityCalculationResult.ExceedsMaxVerticalChargeLength, "invalid_design_exceeds_max_vertical_charge_length"},
        };

        // C# version of VB library: Bulkprod
        // ReSharper disable once InconsistentNaming
        public static (decimal density, DensityCalculationResult densityCalculationResult) CalculateDensityUG(DeckProduct product, decimal holeDiameter, decimal? holeAngle, decimal deckLength)
        {
            if (product == null)
                throw new ArgumentNullException(nameof(product));

            // The Calculated mode needs its parameter block, so a missing one is an argument error
            // rather than a result code.
            if (product.CalculatedDensity == null)
                throw new ArgumentException($"{nameof(product)}.{nameof(DensityMode)} is '{DensityMode.Calculated}', but {nameof(product)}.{nameof(product.CalculatedDensity)} is null.", nameof(product));

            // Radius and the yielding term below divide by the diameter, so it has to be positive.
            if (holeDiameter <= decimal.Zero)
                throw new ArgumentException($"{nameof(holeDiameter)} must be greater than zero (0).", nameof(holeDiameter));

            // An empty or negative deck has no column to model and also would give a zero segment
            // length, so the nominal density is returned as Success.
            if (deckLength <= decimal.Zero)
                return (product.Density, DensityCalculationResult.Success);

            // One density per product.CalculatedDensity
            var criticalDensity = product.CalculatedDensity.CriticalDensities.FirstOrDefault(x => holeDiameter >= x.MinDiameter && holeDiameter < x.MaxDiameter);

            // Bands are half-open [MinDiameter, MaxDiameter) and the first match wins, so a
            // diameter equal to one band's max falls into the next band; no match returns zero
            // density.
            if (criticalDensity == null)
                return (decimal.Zero, DensityCalculationResult.ProductDiameterOutOfRange);

            var pressureInAtmosphere = (double)product.CalculatedDensity.AtmosphericPressure;
            var initialTemperature = (double)product.CalculatedDensity.InitialTemperature;
            var finalTemperature = (double)product.CalculatedDensity.FinalTemperature;
            // All densities are scaled by 1000 for the model and scaled back when returned.
            var maxDensity = (double)product.CalculatedDensity.MaxDensity * 1000;
            var targetCupDensity = (double)product.CalculatedDensity.TargetCupDensity * 1000;
            var yieldStress = (double)product.CalculatedDensity.YieldStress;

            // One critical density per hole diameter
            var criticalDensityKgpm3 = (double)criticalDensity.Density * 1000;

            var radius = (double)holeDiameter / 2;
            // Only the gravity component along the hole counts: 0° gives 9.81, 60° gives 4.905,
            // and a null angle is treated as 0°, i.e. the full value.
            var gravityPositiveForExplosive = Gravity * Math.Cos((double)holeAngle.GetValueOrDefault() * Math.PI / 180);

            // Nitrogen already dissolved at the initial temperature and surface pressure.
            var gasMolesInSolutionInAq = NitrSolAq(initialTemperature, pressureInAtmosphere); // aqueous
            var gasMolesInSolutionInOil = NitrSolOil(initialTemperature, pressureInAtmosphere); // oil

            var gasMolesInSolution = gasMolesInSolutionInAq + gasMolesInSolutionInOil; // Total gas moles in solution

            // 1/Target Density points to a yield (g/cm3) for a detonating product, e.g. emulsion.
            var yieldVolume = 1d / targetCupDensity - 1d / maxDensity;

            // Moles of free gas filling yieldVolume at surface pressure and initial temperature;
            // for example scaled densities of 1000 and 1300 give yieldVolume 0.001 − 0.000769 ≈
            // 0.000231 per unit mass.
            var molesGas = MolesGas(pressureInAtmosphere, yieldVolume, initialTemperature);

            // Amount of solvated nitrogen + residual gas
            var gasMoles = gasMolesInSolution + molesGas;

            // Temperature-corrects the gas-free density before it is inverted into a base specific
            // volume.
            var maxDensitycorrectedForTemperature = maxDensity + PC_THERMAL_EXPANSION * (initialTemperature - finalTemperature);
            var inverseDensity = 1 / maxDensitycorrectedForTemperature;
            // Extra pressure gained per unit length from the product's yield stress, larger in
            // narrower holes because it divides by the radius.
            var yieldingStrain = 2 * yieldStress / radius;

            var segments = new List<Segment>();

            // Number of sample points, so 25 intervals up to 10 m and 50 beyond; a 5 m deck steps
            // by 0.2 and a 20 m deck by 0.4.
            var numberOfSegments = deckLength <= 10 ? 26 : 51;
            var segmentLength = (double)deckLength / (numberOfSegments - 1);

            var segment = new Segment();
            segments.Add(segment);

            // First segment based on atmospheric pressure (in kPa). Calculate specific volume gas and then density
            segment.Length = 0;
            segment.Pressure = pressureInAtmosphere;
            // Capping at the total gas moles stops the dissolved amount from exceeding what
            // exists, so N2MolGas never goes negative.
            segment.N2MolEq = Math.Min(gasMoles, NitrSolAq(finalTemperature, pressureInAtmosphere) + NitrSolOil(finalTemperature, pressureInAtmosphere));
            segment.N2MolGas = gasMoles - segment.N2MolEq;
            segment.SpecificVolGas = VolumeGas(segment.N2MolGas, segment.Pressure, finalTemperature);
            // The top point has zero length, so its sum starts at zero and its average is simply
            // its own density.
            segment.Density = 1 / (inverseDensity + segment.SpecificVolGas);
            segment.DensitySum = 0;
            segment.AverageDensity = 1 / (segment.SpecificVolGas + inverseDensity);

            for (var i = 1; i < numberOfSegments; i++)
            {
                // initiated before loop: Length = 0, pressure = atmosphericPressure
                // Index +1 downwards along the drilling direction. Gravity constant in positive direction
                var previous = segments[i - 1];

                segment = new Segment();
                segments.Add(segment);
                segment.Length = i * segmentLength;

                // Pressure grows by the weight of the column above, using the previous point's
                // density, plus the yield-stress term, times the step.
                segment.Pressure = previous.Pressure + ((previous.Density * gravityPositiveForExplosive) + yieldingStrain) * segmentLength;

                // Solubility is evaluated at the final temperature for every point, including the
                // top one.
                segment.N2MolEq = Math.Min(gasMoles, NitrSolAq(finalTemperature, segment.Pressure) + NitrSolOil(finalTemperature, segment.Pressure));
                segment.N2MolGas = gasMoles - segment.N2MolEq;
                segment.SpecificVolGas = VolumeGas(segment.N2MolGas, segment.Pressure, finalTemperature);

                // Table 6.5 in "Designing for Blasting Performance" has mechanical energy work as a function of stand off.
                // At a constant diameter this corresponds to density as a function of hole_y_pos.
                segment.Density = 1 / (inverseDensity + segment.SpecificVolGas); // Eq 11
                
                // Trapezoid rule: the mean of the two end densities times the step.
                segment.DensitySum = previous.DensitySum + (.5 * (segment.Density + previous.Density) * segmentLength); // Eq 6
                // Length is positive from i = 1 on, so this division is defined.
                segment.AverageDensity = segment.DensitySum / segment.Length;
            }

            var calculationResult = DensityCalculationResult.Success;
            // The top point is skipped, and a critical density of zero or less turns the check
            // off.
            var criticalDensityCheck = criticalDensityKgpm3 > 0 && segments.Skip(1).Any(x => x.Density > criticalDensityKgpm3);
            if (criticalDensityCheck) // If any segment density is higher the critical density
            {
                calculationResult = DensityCalculationResult.ExceedsCriticalDensity;
            }

            // The last point's average spans the whole deck; the density is returned even when the
            // critical limit is exceeded.
            return ((decimal)(segments.Last().AverageDensity / 1000), calculationResult);
        }

        // C# version of VB library: Bulkprod
        // ReSharper disable once InconsistentNaming
        public static (decimal density, decimal minDiameter, DensityCalculationResult res) CalculateDensityUsingTable(DeckProduct product, decimal holeDiameter, decimal? holeAngle, decimal deckLength)
        {
            if (product == null)
                throw new ArgumentNullException(nameof(product));

            var table = product.CalculatedDensityTable;
            // Interpolation needs at least one pair of rows.
            if (table == null || table.Count < 2)
                throw new ArgumentException($"Product {nameof(DensityMode)} is {DensityMode.CalculatedUsingTable}, but {nameof(product.CalculatedDensityTable)} is null or contains less than 2 items.");

            var angle = ConvertAngleToRadians(holeAngle.GetValueOrDefault());

            // Only the vertical projection of the deck is looked up; a null angle counts as
            // vertical.
            var deckHeight = (decimal) Math.Abs(Math.Cos(angle)) * deckLength;

            // Treats the first stored row as the lowest height and the last as the highest, with a
            // 0.001 allowance at both ends.
            if (deckHeight - table.First().DeckHeight < -DeckHeightEqualsTolerance || deckHeight - table.Last().DeckHeight > DeckHeightEqualsTolerance)
                return ((decimal) 0.0, (decimal) 0.0, DensityCalculationResult.DeckHeightOutOfDensityTable);

            // Sorted from high to low so that adjacent pairs form (larger, smaller) brackets.
            var orderedTable = table.OrderByDescending(x => x.DeckHeight).ToArray();

            foreach (var (closestLargerRow, closestSmallerRow) in orderedTable.Zip(orderedTable.Skip(1), (first, second) => (first, second)).ToList())
            {
                // Takes the first, i.e. highest, bracket whose lower row is at or below the deck
                // height; with rows 10, 5, 0 and height 7 that is (10, 5).
                if (deckHeight >= closestSmallerRow.DeckHeight - DeckHeightEqualsTolerance)
                {
                    var density = InterpolateDensity(closestLargerRow, closestSmallerRow, out var minDiameter);

                    var result = HoleDiameterAndMinDiameterCheck(minDiameter);

                    return (density, minDiameter, result);
                }
            }

            // Reached only when no bracket matched.
            return ((decimal) 0.0, (decimal) 0.0, DensityCalculationResult.DeckHeightOutOfDensityTable);

            decimal InterpolateDensity(CalculatedDensityTableRow closestLargerRow, CalculatedDensityTableRow closestSmallerRow, out decimal minDiameter)
            {
                var densityDiff = closestLargerRow.Density - closestSmallerRow.Density;
                var deckHeightDiff = closestLargerRow.DeckHeight - closestSmallerRow.DeckHeight;

                // Rows sharing a height would divide by zero, so the lower row's values are used
                // directly.
                if (deckHeightDiff != decimal.Zero)
                {
                    minDiameter = closestSmallerRow.MinimumDiameter;

                    // The lower row's minimum diameter applies unless the height sits on the upper
                    // row within tolerance.
                    var diff = Math.Abs(deckHeight - closestLargerRow.DeckHeight);
                    if (diff < DeckHeightEqualsTolerance)
                        minDiameter = closestLargerRow.MinimumDiameter;

                    // Linear interpolation: rows (10, 1.2) and (5, 1.1) at height 7 give 1.1 + 0.1
                    // / 5 × 2 = 1.14.
                    return closestSmallerRow.Density + densityDiff / deckHeightDiff * (deckHeight - closestSmallerRow.DeckHeight);
                }

                minDiameter = closestSmallerRow.MinimumDiameter;
                return closestSmallerRow.Density;
            }

            DensityCalculationResult HoleDiameterAndMinDiameterCheck(decimal minDiameter)
            {
                var diffBetweenHoleDiameterAndMinDiameter = holeDiameter - minDiameter;
                // A hole up to 0.00001 narrower than the minimum still passes.
                if (diffBetweenHoleDiameterAndMinDiameter >= -DiameterEqualsToleranceMeters)
                    return DensityCalculationResult.Success;

                return DensityCalculationResult.HoleDiameterBelowMinDiameter;
            }
        }

        // C# version of VB library: Bulkprod
        // ReSharper disable once InconsistentNaming
        private static double ConvertAngleToRadians(decimal angle) => 0.017453292519943295 * (double) angle;

        /// <summary>
        ///     Henry's law constant for Nitrogen gas in water http://www.henrys-law.org
        /// </summary>
        private static double HenrysLawAq(double temperature) => 1.01350E+05 * (52900 + 1670 * temperature - 9.4 * Math.Pow(temperature, 2)); // [Pa]

        /// <summary>
        ///     Henry's law constant for Nitrogen gas in oil http://www.henrys-law.org
        /// </summary>
        private static double HenrysLawOil(double temperature) => 252380000 - 582800 * temperature; // [Pa]

        /// <summary>
        ///     Concentration of N2 in aqueous solution
        /// </summary>
        /// <param name="temperature"></param>
        /// <param name="pressure">Nitrogen gas pressure here in kPa !!!</param>
        private static double NitrSolAq(double temperature, double pressure) => pressure * PC_MOL_FRAQ_AQ / HenrysLawAq(temperature); // All part. press. [kPa] equal the total press

        /// <summary>
        ///     Concentration of N2 in oil
        /// </summary>
        /// <param name="temperature"></param>
        /// <param name="pressure">Nitrogen gas pressure here in kPa !!!</param>
        private static double NitrSolOil(double temperature, double pressure) => pressure * PC_MOL_FRAQ_OIL / HenrysLawOil(temperature); // All part. press. [kPa] equal the total press

        /// <summary>
        ///     Magnitude of gas vacancy
        /// </summary>
        private static double MolesGas(double pressure, double volume, double temperature) => pressure * volume / (PC_GAS * (ZeroCelsiusInKelvin + temperature));

        /// <summary>
        ///     Gas specific volume for N2
        /// </summary>
        /// <param name="mols">Gas vacancy</param>
        /// <param name="pressure">Gas pressure</param>
        /// <param name="temp"></param>
        private static double VolumeGas(double mols, double pressure, double temp) => mols * PC_GAS * (ZeroCelsiusInKelvin + temp) / pressure;

        /// <summary>
        /// Shared by the table range check, bracket selection and the row-match test.
        /// </summary>
        private const decimal DeckHeightEqualsTolerance = 0.001m;

        private const decimal DiameterEqualsToleranceMeters = 0.00001m;
    }
}
