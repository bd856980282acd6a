namespace Galmevo.SPCommon
{
    /// <summary>
    /// Index of a hole fire-state texture of <see cref="SPHoleBitmaps"/> (its collar textures 0 to 8;
    /// 9 is the grid texture).
    /// </summary>
    public enum SPHoleBitmapType
    {
        HoleExists = 0,
        HoleCharged = 1,
        HoleHeadded = 2,
        HoleLoaded = 3,
        HoleMeasured = 4,
        HoleStemmed = 5,
        HoleDetonating = 6,
        HoleMissedOneHole = 7,
        RedTriangle = 8
    }
}
