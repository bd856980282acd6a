namespace Galmevo.SPCommon
{
    /// <summary>
    /// Hole type numbers (BaseHole.HoleType) of the default hole type list: 0 is the front row,
    /// 1 the primary production type.
    /// </summary>
    public static class BlastHoleType
    {
        public const int Production = 1;
    }
}
