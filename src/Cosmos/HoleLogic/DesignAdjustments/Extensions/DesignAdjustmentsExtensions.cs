/*
 * Converts between the design-adjustment models and the shared charge-design and best-available
 * models by copying fields one at a time. The two charge-design conversions mirror each other over
 * the same six fields and pass null through as null. A round trip therefore gives a new object
 * with the same values for those fields.
 */
using Cosmos.HoleLogic.Abstractions;

namespace Cosmos.HoleLogic.DesignAdjustments.Extensions
{
    public static class DesignAdjustmentsExtensions
    {
        /// <summary>
        /// Only number, horizons and the three position depths are carried over; any other field of
        /// the result keeps its default.
        /// </summary>
        public static ChargeDesign ToChargeDesign(this DesignAdjustmentsChargeDesign designAdjustmentsChargeDesign)
        {
            if (designAdjustmentsChargeDesign == null)
                return null;
            return new ChargeDesign
            {
                Number = designAdjustmentsChargeDesign.Number,
                BottomHorizon = designAdjustmentsChargeDesign.BottomHorizon,
                TopHorizon = designAdjustmentsChargeDesign.TopHorizon,
                PositionTopDepth = designAdjustmentsChargeDesign.PositionTopDepth,
                PositionMiddleDepth = designAdjustmentsChargeDesign.PositionMiddleDepth,
                PositionBottomDepth = designAdjustmentsChargeDesign.PositionBottomDepth,
            };
        }

        /// <summary>
        /// Copies angle, breakthrough, collar, diameter and length into a new object.
        /// </summary>
        public static DesignAdjustmentsBestAvailable ToDesignAdjustmentsBestAvailable(this HoleBestAvailable bestAvailable)
        {
            return new DesignAdjustmentsBestAvailable
            {
                Angle = bestAvailable.Angle,
                Breakthrough = bestAvailable.Breakthrough,
                Collar = bestAvailable.Collar,
                Diameter = bestAvailable.Diameter,
                Length = bestAvailable.Length,
            };
        }

        /// <summary>
        /// Inverse of ToChargeDesign; fields outside the six copied here are left at their
        /// defaults.
        /// </summary>
        public static DesignAdjustmentsChargeDesign ToDesignAdjustmentsChargeDesign(this ChargeDesign designAdjustmentsChargeDesign)
        {
            if (designAdjustmentsChargeDesign == null)
                return null;

            return new DesignAdjustmentsChargeDesign
            {
                Number = designAdjustmentsChargeDesign.Number,
                BottomHorizon = designAdjustmentsChargeDesign.BottomHorizon,
                TopHorizon = designAdjustmentsChargeDesign.TopHorizon,
                PositionTopDepth = designAdjustmentsChargeDesign.PositionTopDepth,
                PositionMiddleDepth = designAdjustmentsChargeDesign.PositionMiddleDepth,
                PositionBottomDepth = designAdjustmentsChargeDesign.PositionBottomDepth,
            };
        }
    }
}
