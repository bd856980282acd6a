/*
 * Works out how much bulk product a hole deck holds by weight, and the product density needed for
 * that. CalculateDeckWeight resolves the deck's product and asks CalculateDensity for a density.
 * That density comes from a fixed value, from a table interpolated by vertical deck height, or
 * from a segment-by-segment pressure and gas model down the deck. The cylinder weight is then
 * scaled by the loading factor. Density problems are recorded on the hole as tags rather than
 * thrown, except for bad arguments and unmapped result values. All members are static and share
 * only constant data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmos.HoleLogic.Abstractions;

namespace Cosmos.HoleLogic.Calculators
{
    public static class BulkProductCalculator
    {
        private const double Gravity = 9.81;
        private const double ZeroCelsiusInKelvin = 273.15;
        /// <summary>
        /// Added per degree of cooling (initial minus final temperature) to the max density, after
        /// that density has been scaled by 1000 in CalculateDensityUG.
        /// </summary>
        private const double PC_THERMAL_EXPANSION = 0.00075;
        private const double PC_GAS = 8.3619;
        private const double PC_MOL_FRAQ_AQ = 52.7;
        private const double PC_MOL_FRAQ_OIL = 0.446;
        /// <summary>
        /// Tolerance for treating deck heights as equal: used by the table range check, the
        /// row-pair match and the minimum diameter choice.
        /// </summary>
        private const decimal DeckHeightEqualsTolerance = 0.001m;
        /// <summary>
        /// A hole diameter may fall this far below a table row's minimum diameter and still pass
        /// ValidateDiameter.
        /// </summary>
        private const decimal DiameterEqualsToleranceMeters = 0.00001m;
        /// <summary>
        /// Shared stateless-looking instance; CalculateWeight is its only user here.
        /// </summary>
        private static readonly VolumetricWeightCalculator VolumetricWeightCalculator = new VolumetricWeightCalculator();
        /// <summary>
        /// Maps each failure result to its specific tag. Success is deliberately absent because it
        /// returns before the lookup, but any other result missing here makes CalculateDeckWeight
        /// throw, so a new failure value needs an entry.
        /// </summary>
        private static readonly Dictionary<DensityCalculationResult, string> InvalidTagLookup = new Dictionary<DensityCalculationResult, string>
        {
            {DensityCalculationResult.DensityUnknown, "invalid_design_density_unknown"},
            {DensityCalculationResult.ProductDiameterOutOfRange, "invalid_design_product_diameter_out_of_range"},
            {DensityCalculationResult.DeckHeightOutOfDensityTable, "invalid_design_deck_height_out_of_density_table"},
            {DensityCalculationResult.ExceedsCriticalDensity, "invalid_design_product_exceeds_critical_density"},
            {DensityCalculationResult.HoleDiameterBelowMinDiameter, "invalid_design_hole_diameter_below_min_diameter"},
        };

        /// <summary>
        /// Whatever GetDeckProduct returns, including null, is handed on to the overload, which
        /// handles a null product as unavailable.
        /// </summary>
        public static decimal CalculateDeckWeight(DesignAdjustmentsHole hole, LogicProductSet logicProductSet, DeckDesign deck)
        {
            var deckProduct = logicProductSet.GetDeckProduct(deck.ProductId);
            return CalculateDeckWeight(hole, deckProduct, deck.Length, deck.LoadingFactor);
        }

        /// <summary>
        /// Returns the deck's weight, or zero, and adds tags to hole.Tags when the product is
        /// missing or the density result is not Success. Diameter and angle always come from
        /// hole.BestAvailable.
        /// </summary>
        public static decimal CalculateDeckWeight(DesignAdjustmentsHole hole,DeckProduct deckProduct, decimal deckLength, decimal loadingFactor)
        {
            // A missing product is tagged and weighs nothing, so one bad deck does not stop the
            // caller.
            if (deckProduct == null)
            {
                hole.Tags.Add("product_unavailable");
                return decimal.Zero;
            }

            // Inert products add no weight, and no density is calculated for them.
            if (deckProduct.IsInert)
            {
                return decimal.Zero;
            }

            var (density, densityResult) = CalculateDensity(deckProduct, hole.BestAvailable.Diameter, hole.BestAvailable.Angle, deckLength);
            if (densityResult == DensityCalculationResult.Success)
                return CalculateWeight(deckLength, hole.BestAvailable.Diameter, density, loadingFactor);
            
            // An unmapped result is treated as a programming error, not a design problem, so it
            // throws instead of tagging.
            if (!InvalidTagLookup.TryGetValue(densityResult, out var tag))
            {
                throw new InvalidOperationException($"Unknown {nameof(DensityCalculationResult)} value '{densityResult}' was found");
            }
            
            // Each failure adds two tags: the general "invalid_design" and the specific one from
            // InvalidTagLookup.
            hole.Tags.Add("invalid_design");
            hole.Tags.Add(tag);
            // These two failures still carry a real density (the critical check and the diameter
            // check do not zero it), so the weight is returned alongside the tags. The other
            // failures have zero density and fall through to zero.
            switch (densityResult)
            {
                case DensityCalculationResult.ExceedsCriticalDensity:
                case DensityCalculationResult.HoleDiameterBelowMinDiameter:
                    return CalculateWeight(deckLength, hole.BestAvailable.Diameter, density, loadingFactor);
            }
            return decimal.Zero;
        }

        private static decimal CalculateWeight(decimal deckLength, decimal diameter, decimal density, decimal loadingFactor)
        {
            return VolumetricWeightCalculator
                       .WeightOfCylinder(deckLength, diameter, density) *
                   loadingFactor;
        }

        


        /// <summary>
        /// Dispatches on DensityMode. The Table branch drops the minimum diameter from the table
        /// result. A mode not matched by the switch returns zero with DensityUnknown, which
        /// CalculateDeckWeight turns into tags and a zero weight.
        /// </summary>
        public static (decimal density, DensityCalculationResult densityResult) CalculateDensity(DeckProduct product,
            decimal holeDiameter,
            decimal? holeAngle,
            decimal deckLength)
        {
            if (product == null)
            {
                throw new ArgumentNullException(nameof(product));
            }

            switch (product.DensityMode)
            {
                case DensityMode.Hardcoded:
                {
                    return (product.Density, DensityCalculationResult.Success);
                }
                case DensityMode.Calculated:
                {
                    return CalculateDensityUG(product, holeDiameter, holeAngle, deckLength);
                }
                case DensityMode.Table:
                {
                    var (density, _, densityResult) = CalculateDensityUsingTable(product, holeDiameter, holeAngle, deckLength);
                    return (density, densityResult);
                }
            }
            
            return (decimal.Zero, DensityCalculationResult.DensityUnknown);
        }

        /// <summary>
        /// Models the product as a column split into equal segments. Pressure rises from
        /// atmospheric at length zero by the weight of the product above plus a yield-stress term.
        /// At each segment, gas beyond the solubility limit stays free and lowers the density. The
        /// result is the length-averaged density over the whole deck. It throws on a null product,
        /// a null CalculatedDensity or a non-positive diameter.
        /// </summary>
        public static (decimal density, DensityCalculationResult densityResult) CalculateDensityUG(DeckProduct product,
            decimal holeDiameter,
            decimal? holeAngle,
            decimal deckLength)
        {
            if (product == null)
            {
                throw new ArgumentNullException(nameof(product));
            }

            if (product.CalculatedDensity == null)
            {
                throw new ArgumentException($"{nameof(product)}.{nameof(product.DensityMode)} is '{DensityMode.Calculated}', but {nameof(product)}.{nameof(product.CalculatedDensity)} is null.", nameof(product));
            }

            if (holeDiameter <= decimal.Zero)
            {
                throw new ArgumentException("holeDiameter must be greater than zero (0).", nameof(holeDiameter));
            }

            if (deckLength <= decimal.Zero)
            {
                // if length is zero, the density wont change, so return the default density without having to go through the ug algorithm
                return (product.Density, DensityCalculationResult.Success);
            }

            // Diameter ranges are half-open and the first match wins. For example, with rows [0.1,
            // 0.2) and [0.2, 0.3), a diameter of 0.2 picks the second row.
            var criticalDensity = product.CalculatedDensity.CriticalDensities.FirstOrDefault(x => holeDiameter >= x.MinDiameter && holeDiameter < x.MaxDiameter);
            if (criticalDensity == null)
            {
                // The zero density makes CalculateDeckWeight return zero weight for this case.
                return (decimal.Zero, DensityCalculationResult.ProductDiameterOutOfRange);
            }

 
            var atmosphericPressure = (double)product.CalculatedDensity.AtmosphericPressure;
            var initialTemperature = (double)product.CalculatedDensity.InitialTemperature;
            var finalTemperature = (double)product.CalculatedDensity.FinalTemperature;
            // Densities are scaled by 1000 for the model and divided back by 1000 at the return,
            // so callers see the input scale.
            var maxDensity = (double)product.CalculatedDensity.MaxDensity * 1000;
            var targetCupDensity = (double)product.CalculatedDensity.TargetCupDensity * 1000;
            var yieldStress = (double)product.CalculatedDensity.YieldStress;
            var maxCriticalDensity = (double)criticalDensity.Density * 1000;
            var radius = (double)holeDiameter / 2;
            // A null angle counts as 0 degrees, so cos is 1 and gravity acts in full. 60 degrees
            // halves it, and 90 removes it.
            var holeAngleInRadians = (double)holeAngle.GetValueOrDefault()*Math.PI/180;
            var deltaTemperature = initialTemperature - finalTemperature;
            var accelerationDueToGravity = Gravity * Math.Cos(holeAngleInRadians);

            // Dissolved amounts at the initial temperature and atmospheric pressure; together with
            // the free gas below, they fix the total gas that is shared out per segment.
            var nitrSolAq = NitrSolAq(initialTemperature, atmosphericPressure);
            var nitrSolOil = NitrSolOil(initialTemperature, atmosphericPressure);
            var nitrSolTotal = nitrSolAq + nitrSolOil;

            // Free gas volume per unit mass, taken as the specific volume of the target cup
            // density minus that of the max density. For example, 1100 and 1300 give 1/1100 -
            // 1/1300 ≈ 0.00013986.
            var inverseAveragedSpecificVolume = 1 / targetCupDensity - 1 / maxDensity;

            var gasMoles = MolesGas(atmosphericPressure, inverseAveragedSpecificVolume, initialTemperature);
            var totalN2Moles = nitrSolTotal + gasMoles;
            // Corrected max density: the scaled max density plus PC_THERMAL_EXPANSION times the
            // drop from initial to final temperature. Its inverse is the gas-free specific volume
            // added to each segment's gas volume.
            var thermalExpansionCorrectedMaxDensity = maxDensity + PC_THERMAL_EXPANSION * deltaTemperature;
            var thermalExpansionCorrectedSpecificVolume = 1 / thermalExpansionCorrectedMaxDensity;
            // A constant extra pressure gradient of 2·yieldStress/radius. For example, yield
            // stress 10 and diameter 0.1 (radius 0.05) add 400 per unit length.
            var yieldStressSheerModulus = (2 * yieldStress) / radius;
            var segments = new List<Segment>();
            // Short decks use coarser sampling. A length of 10 gives 25 intervals of 0.4, and a
            // length of 12 gives 50 intervals of 0.24. In both cases the last segment's Length
            // equals deckLength.
            var use26Segments = deckLength <= 10;
            var segmentCount = use26Segments ? 26 : 51;
            var segmentLength = (double)deckLength / (segmentCount - 1);

            Segment segment = new Segment();
            var exceedsCriticalDensity = false;
            #region set up steady state profile (pressure and density versus length above initiator)

            // The first segment sits at length zero under atmospheric pressure; every later
            // segment builds on it, so it must be in the list before the loop.
            segments.Add(segment);
            segment.Length = 0;
            segment.Pressure = atmosphericPressure;
            segment.N2MolEq = Math.Min(totalN2Moles,NitrSolAq(finalTemperature,atmosphericPressure)+NitrSolOil(finalTemperature,atmosphericPressure)); // the lesser of the current (without gas exsolution) or the final (worst case) equilibrium solubility
            // Free gas is whatever exceeds the equilibrium amount. If everything dissolves, this
            // is zero and the density equals the corrected max density.
            segment.N2MolGas = totalN2Moles - segment.N2MolEq;
            segment.SpecificVolGas = VolumeGas(segment.N2MolGas, segment.Pressure, finalTemperature);
            segment.Density = 1 / (thermalExpansionCorrectedSpecificVolume + segment.SpecificVolGas);
            segment.DensitySum = 0;
            // With zero length there is nothing to average, so the average is the segment's own
            // density; this avoids dividing DensitySum by a zero Length.
            segment.AverageDensity = 1 / (segment.SpecificVolGas + thermalExpansionCorrectedSpecificVolume);

            for (int i = 1; i < segmentCount; i++)
            {
                //get the pressure and density of previous segment write into current
                var prevSegment = segments[i - 1];
                segment = new Segment();
                segments.Add(segment);

                segment.Length = i * segmentLength;
                // Pressure grows using the previous segment's density, so segments must be built
                // in order. Higher pressure dissolves more gas, and the density rises down the
                // deck.
                segment.Pressure = prevSegment.Pressure + (prevSegment.Density * accelerationDueToGravity + yieldStressSheerModulus) * segmentLength;
                segment.N2MolEq = Math.Min(totalN2Moles,NitrSolAq(finalTemperature,segment.Pressure)+NitrSolOil(finalTemperature,segment.Pressure));
                segment.N2MolGas = totalN2Moles - segment.N2MolEq;
                segment.SpecificVolGas = VolumeGas(segment.N2MolGas, segment.Pressure, finalTemperature);
                segment.Density = 1 / (thermalExpansionCorrectedSpecificVolume + segment.SpecificVolGas);
                // Trapezoid rule. For example, neighbouring densities of 1000 and 1100 over 0.4
                // add 0.5·2100·0.4 = 420.
                segment.DensitySum = prevSegment.DensitySum + 0.5 * (segment.Density + prevSegment.Density) * segmentLength;
                segment.AverageDensity = segment.DensitySum / segment.Length;

                // The check runs only when a positive critical density is set, and it skips the
                // first segment. Once set, the flag stays set, but the loop still finishes so a
                // density is returned with the failure.
                exceedsCriticalDensity |= maxCriticalDensity > 0 && segment.Density > maxCriticalDensity;
            }

            var densityResult = exceedsCriticalDensity ? DensityCalculationResult.ExceedsCriticalDensity : DensityCalculationResult.Success;
            #endregion

            // The last segment's running average spans the full deck, so it is the deck's average
            // density, scaled back by 1000.
            return (density: (decimal)(segments.Last().AverageDensity / 1000), densityResult);
        }

        /// <summary>
        /// Interpolates density linearly in vertical deck height between the two rows around it. It
        /// also returns the minimum hole diameter for that height and checks the hole diameter
        /// against it.
        /// </summary>
        public static (decimal density, decimal minimumDiameter, DensityCalculationResult densityResult) CalculateDensityUsingTable(DeckProduct product,
            decimal holeDiameter,
            decimal? holeAngle,
            decimal deckLength)
        {
            if (product == null)
            {
                throw new ArgumentNullException(nameof(product));
            }

            var densityTable = product.CalculatedDensityTable;
            // At least two rows are needed to form a pair to interpolate between.
            if (densityTable == null || densityTable.Count < 2)
            {
                throw new ArgumentException($"Product {nameof(product.DensityMode)} is {DensityMode.Table}, but {nameof(product.CalculatedDensityTable)} is null or contains less than 2 items.");
            }
            
            var angleRadians = ConvertAngleToRadians(holeAngle.GetValueOrDefault());
            // The vertical height uses |cos|, so angles on either side of vertical match. For
            // example, 30 degrees and length 10 give 8.660.
            var deckHeight = (decimal)Math.Abs(Math.Cos(angleRadians)) * deckLength;
            // The range check uses the first and last rows as stored, each widened by
            // DeckHeightEqualsTolerance.
            if (deckHeight - densityTable.First().DeckHeight < -DeckHeightEqualsTolerance || deckHeight - densityTable.Last().DeckHeight > DeckHeightEqualsTolerance)
                return (decimal.Zero, decimal.Zero, DensityCalculationResult.DeckHeightOutOfDensityTable);
            
            // Sorting in descending order makes consecutive pairs come out as (larger height,
            // smaller height).
            var orderedEnumerable = densityTable
                .OrderByDescending(x => x.DeckHeight)
                .ToArray();
            // The first pair whose lower height is at or below deckHeight (within tolerance) is
            // used. For example, rows 40, 36 and 32 with a height of 39.9 pick (40, 36).
            foreach (var (closestLargerRow, closestSmallerRow) in orderedEnumerable.Zip(orderedEnumerable.Skip(1), (a,b)=>(a,b)).ToList())
            {
                if (deckHeight >= closestSmallerRow.DeckHeight - DeckHeightEqualsTolerance)
                {
                    var interpolatedDensity = InterpolateDensity(closestLargerRow,closestSmallerRow, out var minDiameter, deckHeight);
                    var result = ValidateDiameter(minDiameter, holeDiameter);
                    return (interpolatedDensity, minDiameter, result);
                }
            }

            // Reached only when no pair matches, such as a height below the lowest row by more
            // than the tolerance.
            return (decimal.Zero, decimal.Zero, DensityCalculationResult.DeckHeightOutOfDensityTable);
        }

        private static decimal InterpolateDensity(CalculatedDensityTableRow closestLargerRow, CalculatedDensityTableRow closestSmallerRow, out decimal minDiameter, decimal deckHeight)
        {
            // interpolation is use to work out the density of of the desired deck height falls between
            // e.g. the height is 39.9 (which falls between the larger row=40, smaller row=36) is found in the first step.
            // the actual density needs to be calculated
            var densityDiff = closestLargerRow.Density - closestSmallerRow.Density;
            var lengthDiff = closestLargerRow.DeckHeight - closestSmallerRow.DeckHeight;
            if (lengthDiff != 0)
            {
                // The smaller row's minimum diameter applies inside the interval; the larger row's
                // applies only when the height equals the larger row within tolerance.
                minDiameter = closestSmallerRow.MinimumDiameter;
                if (Math.Abs(deckHeight - closestLargerRow.DeckHeight) < DeckHeightEqualsTolerance)
                {
                    minDiameter = closestLargerRow.MinimumDiameter;
                }
                // For example, densities of 1.20 at 40 and 1.10 at 36 give, at 39.9, 1.10 +
                // 0.10/4·3.9 = 1.1975.
                return closestSmallerRow.Density + densityDiff / lengthDiff * (deckHeight - closestSmallerRow.DeckHeight);
            }

            // Two rows with the same height would divide by zero, so the smaller row's values are
            // used as they are.
            minDiameter = closestSmallerRow.MinimumDiameter;
            return closestSmallerRow.Density;
        }

        /// <summary>
        /// Multiplies degrees by the same value as Math.PI/180, which CalculateDensityUG uses
        /// inline.
        /// </summary>
        private static double ConvertAngleToRadians(decimal angle)
        {
            return 0.017453292519943295 * (double)angle;
        }

        /// <summary>
        /// A hole passes if it is at most 0.00001 below the minimum. For example, with a minimum of
        /// 0.1, 0.09999 passes and 0.0999 fails.
        /// </summary>
        private static DensityCalculationResult ValidateDiameter(decimal minDiameter, decimal holeDiameter)
        {
            return holeDiameter - minDiameter < -DiameterEqualsToleranceMeters
                ? DensityCalculationResult.HoleDiameterBelowMinDiameter
                : DensityCalculationResult.Success;
        }

        /// <summary>
        /// Temperature-dependent divisor for NitrSolAq; HenrysLawOil plays the same part for
        /// NitrSolOil.
        /// </summary>
        private static double HenrysLawAq(double temperature)
        {
            return 101350 * (52900 + 1670 * temperature - 9.4 * Math.Pow(temperature, 2));
        }

        private static double HenrysLawOil(double temperature)
        {
            return 252380000 - 582800 * temperature;
        }

        /// <summary>
        /// Dissolved amount grows in proportion to pressure, which is why deeper, higher-pressure
        /// segments hold less free gas.
        /// </summary>
        private static double NitrSolAq(double temperature, double pressure)
        {
            return pressure * PC_MOL_FRAQ_AQ / HenrysLawAq(temperature);
        }

        private static double NitrSolOil(double temperature, double pressure)
        {
            return pressure * PC_MOL_FRAQ_OIL / HenrysLawOil(temperature);
        }

        /// <summary>
        /// Computes pressure·volume / (PC_GAS·absolute temperature), taking temperature in Celsius
        /// and adding ZeroCelsiusInKelvin. VolumeGas is its inverse, so VolumeGas(MolesGas(p, v,
        /// t), p, t) returns v.
        /// </summary>
        private static double MolesGas(double pressure, double volume, double temperature)
        {
            return pressure * volume / (PC_GAS * (ZeroCelsiusInKelvin + temperature));
        }

        private static double VolumeGas(double mols, double pressure, double temp)
        {
            return mols * PC_GAS * (ZeroCelsiusInKelvin + temp) / pressure;
        }
        
        // ReSharper disable InconsistentNaming
        private class Segment
        {
            public double Length;
            public double Pressure;
            public double N2MolEq;
            public double N2MolGas;
            public double SpecificVolGas;
            public double Density;
            /// <summary>
            /// Running trapezoid integral of density over length; dividing it by Length gives
            /// AverageDensity.
            /// </summary>
            public double DensitySum;
            public double AverageDensity;
            // ReSharper restore InconsistentNaming

            public override string ToString()
            {
                // Divides by 1000 to show the average density on the caller's scale.
                return $"Length: {Length:F2}, AverageDensity: {AverageDensity / 1000:F2}";
            }
        }
    }
}
