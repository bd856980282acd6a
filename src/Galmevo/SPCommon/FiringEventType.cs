namespace Galmevo.SPCommon
{
    /// <summary>The kind of a firing event of a blast's firing sequence (<see cref="SPFiringEvent"/>).</summary>
    public enum FiringEventType
    {
        DeckBang,
        InHoleFiring,
        VibrationEnd
    }
}
