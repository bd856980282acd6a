namespace Galmevo.SPCommon.MSW
{
    /// <summary>
    /// Scaled distance units of the MSW model (SPMSWModel.ScaleDistUnits, the index of the scale
    /// units combo: 0 m/kg^0.5, 1 ft/lb^0.5).
    /// </summary>
    public static class SDUnits
    {
        public const int Imperial = 1;
    }
}
