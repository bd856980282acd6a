namespace Galmevo.SPTunnels
{
    /// <summary>
    /// Index of a hole fire-state texture of <see cref="Galmevo.SPCommon.SPHoleBitmaps"/> that the
    /// tunnel timing view draws (its collar textures 0 to 6; 9 is the grid texture).
    /// </summary>
    public enum HoleBitmap
    {
        Charged = 0,
        Tagged = 1,
        Fired = 2,
        Destroyed = 3,
        Vented = 4,
        MeasureUp = 5,
        MeasureDown = 6
    }
}
