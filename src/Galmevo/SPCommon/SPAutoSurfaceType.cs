namespace Galmevo.SPCommon
{
    /// <summary>
    /// The surfaces a blast builds by itself from its holes' points.
    /// </summary>
    public enum SPAutoSurfaceType
    {
        Design,
        DesignToe,
        Grade,
        Drilled,
        BestDrilled,
        LenDrilled,
        Dipped,
        BestDipped,
        FirstLength,
        ChargeToe,
        ChargeLength,
        CollarSubdrillDiff,
        HoleDepth,
        HoleLength,
        ToeElev
    }
}
