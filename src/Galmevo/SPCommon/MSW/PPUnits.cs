namespace Galmevo.SPCommon.MSW
{
    /// <summary>
    /// Peak particle velocity units of the MSW model (SPMSWModel.PPVUnits, the index of the seed
    /// units combo: 0 mm/s, 1 in/s).
    /// </summary>
    public static class PPUnits
    {
        public const int InchesPerSec = 1;
    }
}
