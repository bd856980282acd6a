/*
 * Defines a fixed set of hole exception categories as one enumeration, with None at zero meaning
 * no exception.
 */
namespace Galmevo.SPCommon.Classes
{
    public enum SPHoleException
    {
        /// <summary>
        /// Only None has an explicit value, so each later member is one more than the previous
        /// (TemperatureAll is 1, TemperatureWarm is 2); inserting or reordering members changes the
        /// numeric value of every member after it.
        /// </summary>
        None = 0, TemperatureAll, TemperatureWarm, DrillingAccuracyInitial,
        DrillingAccuracyFinal, LoadingAccuracy, LoadingAccuracyMass, 
        WaterDepth, WaterRecharge, HoleType, MaterialType, HoleState, 
        PowderFactor, ToeBurden, StemmingAccuracy, CollarProximity,MwdValue,
        DrillingAccuracy, EnergyFactor, TemperatureTrend, DrillingVarianceXY, DrillingVarianceZ,
        DrillingHoleDepth, DrillingDrillToMethod, DrillingBearing, DrillingDiameter, PenetrationRate,
        StrataDefinition, HoleStateDrillHole, HoleStateRedrill, HoleStateBackfill, HoleStateDesignLoading,
        HoleStateActualLoading,
        // The misfire modes from MisfireGTZeroSec to MisfireLT20Sec must stay contiguous.
        MisfireGTZeroSec, MisfireLT20Sec,
        Blank, Toe, Stemming, Subdrill, ColumnRetained,
        heWirelessBooster,
        heWirelessDrx
    }
}
