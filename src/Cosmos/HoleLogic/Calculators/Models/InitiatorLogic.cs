using System;
using Cosmos.HoleLogic.Abstractions;

namespace Cosmos.HoleLogic.Calculators.Models
{
    /// <summary>
    /// Places an initiator in a hole section (charge or inert deck) and picks the shortest product
    /// long enough to reach that depth.
    /// </summary>
    public class InitiatorLogic
    {
        private readonly decimal? depthToGrade;
        private readonly PlanSettings planSettings;
        private readonly InitiatorPositionDepthCalculator depthCalculator = new InitiatorPositionDepthCalculator();
        private readonly InitiatorProductMinimumLengthCalculator minimumLengthCalculator = new InitiatorProductMinimumLengthCalculator();

        public InitiatorLogic(decimal? depthToGrade, PlanSettings planSettings)
        {
            this.depthToGrade = depthToGrade;
            this.planSettings = planSettings ?? throw new ArgumentNullException(nameof(planSettings));
        }

        /// <summary>
        /// getProduct is given the minimum product length for the depth found and returns the
        /// product to use, or null when none is long enough.
        /// </summary>
        public InitiatorCalculationResult Calculate(InitiatorPosition position, decimal percentageDepth, IInitiatorHoleSection holeSection,
            Func<decimal, InitiatorProduct> getProduct)
        {
            var result = new InitiatorCalculationResult();

            if (position == InitiatorPosition.Grade && depthToGrade == null)
            {
                result.Tags.Add("invalid_initiator_design");
                result.Tags.Add("invalid_initiator_design_grade_incalculable");
                return result;
            }

            var (depth, isKnown) = depthCalculator.Calculate(position, percentageDepth, holeSection, depthToGrade ?? decimal.Zero, planSettings.PrimerStandoff);
            if (!isKnown)
            {
                result.Tags.Add("invalid_initiator_design");
                result.Tags.Add("invalid_initiator_design_unknown_position");
                return result;
            }

            var product = getProduct(minimumLengthCalculator.Calculate(depth, planSettings));
            if (product == null)
            {
                result.Tags.Add("invalid_initiator_design");
                result.Tags.Add("invalid_initiator_design_product_unavailable");
                return result;
            }

            result.InitiatorDepth = depth;
            result.InitiatorProduct = product;
            return result;
        }
    }
}
