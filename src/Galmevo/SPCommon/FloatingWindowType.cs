namespace Galmevo.SPCommon
{
    /// <summary>The type of the data a <see cref="FloatingWindow"/> holds.</summary>
    public enum FloatingWindowType
    {
    }
}
