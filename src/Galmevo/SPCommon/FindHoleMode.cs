namespace Galmevo.SPCommon
{
    /// <summary>
    /// What a find-hole command looks for.
    /// </summary>
    public enum FindHoleMode
    {
        Empty,
        ByID,
        ByEBSInitID,
        ByWirelessDrxID,
        ByWirelessBoosterID,
        Misfires,
        NoInitiators,
        UnprogrammedEBSInits,
        WithChargingData
    }
}
