/*
 * Lists the hole properties that design adjustments can refer to, with Unknown as the default zero
 * value.
 */
using System;

namespace Cosmos.HoleLogic.DesignAdjustments
{
    public enum HoleProperty
    {
        Unknown,
        HoleType,
        /// <summary>
        /// Obsolete members keep their slots, so the numeric values of later members stay the same.
        /// </summary>
        [Obsolete]
        ActualLength,
        AmountOfWater,
        OverdrillLength,
        UnderdrillLength,
        [Obsolete]
        ActualDiameter,
        MaterialType,
        Angle,
        Name,
        Diameter,
        Length,
        NumberOfCharges,
        WetSides,
        Wet,
        DesignBreakthrough,
        ActualBreakthrough,
        DetDelay,
        InitiationTime,
        PF,
        Sequence,
        Tags,
        ToeTolerance
    }
}
