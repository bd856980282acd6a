
/*
 * Fills in a hole's adjusted design by choosing, for each property, a best value from four
 * sources: design, measured actual, drill-adjusted design and drill actual. The calculators pick
 * diameter and length first. A missing value or a zero diameter tags the hole invalid and stops
 * the method. Otherwise it builds a HoleAdjustedDesign from those values plus the best angle and
 * collar, and copies decks and initiators from the design.
 */
namespace Cosmos.HoleLogic.Abstractions.Utilities
{
    using System.Linq;
    using Cosmos.HoleLogic.Abstractions.Engine;
    using Cosmos.HoleLogic.Calculators;

    /// <summary>
    /// Holds one calculator per property and uses them to write AdjustedDesign onto a ProcessedHole
    /// in place.
    /// </summary>
    public class HoleAdjustedDesignFactory
    {
        private readonly HoleAngleCalculator holeAngleCalculator;

        private readonly HoleDiameterCalculator holeDiameterCalculator;

        private readonly HoleLengthCalculator holeLengthCalculator;

        private readonly HoleCollarCalculator holeCollarCalculator;
        private readonly FeatureToggles featureToggles;

        public HoleAdjustedDesignFactory(
            HoleAngleCalculator holeAngleCalculator,
            HoleDiameterCalculator holeDiameterCalculator,
            HoleLengthCalculator holeLengthCalculator,
            HoleCollarCalculator holeCollarCalculator, FeatureToggles featureToggles)
        {
            this.holeAngleCalculator = holeAngleCalculator;
            this.holeDiameterCalculator = holeDiameterCalculator;
            this.holeLengthCalculator = holeLengthCalculator;
            this.holeCollarCalculator = holeCollarCalculator;
            this.featureToggles = featureToggles;
        }

        /// <summary>
        /// Mutates processedHole: on bad input it adds tags and leaves AdjustedDesign unset;
        /// otherwise it assigns AdjustedDesign. Each calculator gets the four sources in the same
        /// order: design, measured actual, drill-adjusted design, drill actual.
        /// </summary>
        public virtual void Populate(
            ProcessedHole processedHole)
        {
            var maybeDiameter = this.holeDiameterCalculator.BestDiameter(
                    processedHole.Design?.Diameter,
                    processedHole.MeasuredActual?.Diameter,
                    processedHole.DrillAdjustedDesign?.Diameter,
                    processedHole.DrillActual?.Diameter);


            var maybeLength = this.holeLengthCalculator.BestLength(
                    processedHole.Design?.Length,
                    processedHole.MeasuredActual?.Length,
                    processedHole.DrillAdjustedDesign?.Length,
                    processedHole.DrillActual?.Length);

            // A zero diameter is still a value, so it gets its own tag rather than the no-diameter
            // tag.
            if (maybeDiameter.HasValue)
            {
                if (maybeDiameter.Value == 0)
                {
                    processedHole.Tags.Add("zero_diameter");
                }
            }
            else
            {
                processedHole.Tags.Add("invalid_hole_no_diameter");
            }

            if (!maybeLength.HasValue)
            {
                processedHole.Tags.Add("invalid_hole_no_length");
            }

            // This checks every tag, including any already on the hole before this call, so any
            // existing tag also ends processing here.
            if (processedHole.Tags.Any())
            {
                processedHole.Tags.Add("invalid_hole");
                return;
            }

            
            // Reaching this point means both maybeDiameter and maybeLength have values, so the
            // .Value reads below cannot throw.
            processedHole.AdjustedDesign = new HoleAdjustedDesign
                {
                    Angle = this.holeAngleCalculator.BestAngle(
                        processedHole.Design?.Angle,
                        
                        processedHole.MeasuredActual?.Angle,
                        processedHole.DrillAdjustedDesign?.Angle,
                        processedHole.DrillActual?.Angle),

                    


                    
                    Breakthrough = processedHole.MeasuredActual?.Breakthrough ?? processedHole.Design?.Breakthrough ?? false,

                    Diameter = maybeDiameter.Value,

                    Length = maybeLength.Value,

                    Collar = this.holeCollarCalculator.BestCollarOptionalZ(
                        processedHole.Design?.Collar,
                        processedHole.MeasuredActual?.Collar,
                        processedHole.DrillAdjustedDesign?.Collar,
                        processedHole.DrillActual?.Collar),

                    
                };

            // Decks and initiators come only from the design; with no design they stay as
            // HoleAdjustedDesign initialises them. Each entry is copied with DeepCopy rather than
            // shared by reference.
            if (processedHole.Design != null)
            {
                processedHole.AdjustedDesign.Decks = processedHole.Design.Decks.Select(x => x.DeepCopy()).ToList();
                processedHole.AdjustedDesign.Initiators = processedHole.Design.Initiators.Select(x => x.DeepCopy()).ToList();
            }
            
        }
    }
}
