/*
 * Lists the kinds of quantity a value can measure, from lengths and weights to vibration,
 * fragmentation and rock properties.
 */
namespace QuateLio;

public enum UnitType
{
    /// <summary>
    /// Only Length has an explicit value; each later member counts up from it, so inserting one
    /// renumbers every member after it.
    /// </summary>
    Length = 0,
    Depth,
    Diameter,
    DeckWeight,
    ProductWeight,
    Temperature,
    Angle,
    Area,
    Volume,
    BulkWeight,
    PF,
    DrillAngle,
    PPV,
    Airblast,
    Item,
    EnergyFactor,
    FragmentationMeasure,
    InvScaleDistance,
    Bearing,
    Displacement,
    Acceleration,
    AccelerationInG,
    PWaveVelocity,
    Relief,
    ScaledDist,
    ScaledDepthOfBurial,
    LinearFactor,
    RockIndex,
    Density,
    BulkDensity,
    PenetrationRate
}
