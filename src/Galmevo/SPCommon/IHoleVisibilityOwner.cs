namespace Galmevo.SPCommon
{
    /// <summary>
    /// An entity owner that keeps the visibility settings its holes are drawn with.
    /// </summary>
    public interface IHoleVisibilityOwner
    {
        SPHoleVisibility HoleVisibilityMgr { get; }
    }
}
