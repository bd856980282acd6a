namespace Galmevo.SPCommon.Classes
{
    /// <summary>
    /// None is zero so a default or unset value means the hole has no exception; the other members
    /// take consecutive values after it, so inserting one in the middle shifts every later value.
    /// </summary>
    public enum SPHoleException
    {
        None = 0, TemperatureAll, TemperatureWarm, DrillingAccuracyInitial,
        DrillingAccuracyFinal, LoadingAccuracy, LoadingAccuracyMass, 
        WaterDepth, WaterRecharge, HoleType, MaterialType, HoleState, 
        PowderFactor, ToeBurden, StemmingAccuracy, CollarProximity,MwdValue
    }
}
