/*
 * Turns an initiator placement choice into a depth within a hole section.
 * GetPositionWithinHoleSection first gives a distance above the section bottom. ApplyMinStandoff
 * then keeps it at least primerStandoff from both ends. The depth is BottomHorizon minus that
 * distance. The flag is false only when the placement is not handled, and the depth is then -1.
 */
using Cosmos.HoleLogic.Abstractions;

namespace Cosmos.HoleLogic.Calculators
{
    public class InitiatorPositionDepthCalculator
    {
        public (decimal, bool) Calculate(InitiatorPosition initiatorPosition, decimal percentageDepth, IInitiatorHoleSection holeSection,
            decimal depthToGrade, decimal primerStandoff)
        {
            var positionWithinHoleSection = GetPositionWithinHoleSection(initiatorPosition, percentageDepth, holeSection, depthToGrade);
            if (positionWithinHoleSection == UnknownPositionDepth)
            {
                return (UnknownPositionDepth, false);
            }
            positionWithinHoleSection = ApplyMinStandoff(positionWithinHoleSection, holeSection, primerStandoff);

            return (holeSection.BottomHorizon - positionWithinHoleSection, true);
        }

        /// <summary>
        /// For example, with a length of 10 and a standoff of 2, Top gives 9, which clamps to 8.
        /// With a length of 3 and a standoff of 2, no position fits, so the midpoint 1.5 is used.
        /// </summary>
        private static decimal ApplyMinStandoff(decimal positionWithinHoleSection, IInitiatorHoleSection holeSection, decimal primerStandoff)
        {
            //check the initiator position is between the tops and the bottoms of loads, use standoff
            //when necessary
            if (holeSection.Length < (2 * primerStandoff))
            {
                return holeSection.Length / 2;
            }

            if (positionWithinHoleSection < primerStandoff)
            {
                return primerStandoff;
            }
            
            if (positionWithinHoleSection > holeSection.Length - primerStandoff)
            {
                return holeSection.Length - primerStandoff;
            }

            return positionWithinHoleSection;
        }

        /// <summary>
        /// Sentinel for an unhandled placement, compared by value in Calculate.
        /// </summary>
        private const decimal UnknownPositionDepth = -1;

        private static decimal GetPositionWithinHoleSection(InitiatorPosition initiatorPosition, decimal percentageDepth,
            IInitiatorHoleSection holeSection, decimal depthToGrade)
        {
            // Top, Middle and Bottom sit at 90%, 50% and 10% of the section length above its
            // bottom.
            switch (initiatorPosition)
            {
                case InitiatorPosition.Top:
                    return holeSection.Length*0.9m;
                case InitiatorPosition.Middle:
                    return holeSection.Length*0.5m;
                case InitiatorPosition.Bottom:
                    return holeSection.Length*0.1m;
                case InitiatorPosition.Grade:
                    // A grade below the section puts the position at the bottom; a grade above it
                    // puts the position at the top.
                    if (depthToGrade > holeSection.BottomHorizon)
                    {
                        return decimal.Zero;
                    }
                    if (depthToGrade < holeSection.TopHorizon)
                    {
                        return holeSection.Length;
                    }
                    return holeSection.BottomHorizon - depthToGrade;
                case InitiatorPosition.PercentageDepth:
                    // percentageDepth is a fraction measured from the top. For example, 0.25 with
                    // a length of 8 gives 8 - 2 = 6 above the bottom.
                    return holeSection.Length - (holeSection.Length*percentageDepth);
                default:
                    return UnknownPositionDepth;
            }
        }

        /// <summary>
        /// These three helpers ignore the percentage and the grade and return only the depth.
        /// </summary>
        public decimal CalculatePositionTop(IInitiatorHoleSection holeSection, decimal primerStandoff)
        {
            return Calculate(InitiatorPosition.Top, decimal.Zero, holeSection, decimal.Zero, primerStandoff).Item1;
        }
        
        public decimal CalculatePositionMiddle(IInitiatorHoleSection holeSection, decimal primerStandoff)
        {
            return Calculate(InitiatorPosition.Middle, decimal.Zero, holeSection, decimal.Zero, primerStandoff).Item1;
        }
        
        public decimal CalculatePositionBottom(IInitiatorHoleSection holeSection, decimal primerStandoff)
        {
            return Calculate(InitiatorPosition.Bottom, decimal.Zero, holeSection, decimal.Zero, primerStandoff).Item1;
        }
    } 
}
