/*
 * Hole attributes that loading rules can test. Only Unknown has an explicit value (0). The rest
 * number on from it, so HoleType is 1 and ActualBreakthrough is 14.
 */
namespace Cosmos.Holes.Contracts.LoadingRules
{
    public enum HoleProperty
    {
        Unknown = 0,
        
        HoleType,
        AmountOfWater,
        OverdrillLength,
        UnderdrillLength,
        MaterialType,
        Angle,
        Name,
        Diameter,
        Length,
        NumberOfCharges,
        WetSides,
        Wet,
        DesignBreakthrough,
        ActualBreakthrough
    }
}
