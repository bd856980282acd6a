namespace Galmevo.SPCommon
{
    /// <summary>Which of a design's burdens rows are packed at.</summary>
    public enum Burden
    {
        Typical,
        Minimum,
        Maximum
    }
}
