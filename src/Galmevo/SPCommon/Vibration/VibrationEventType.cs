namespace Galmevo.SPCommon.Vibration
{
    /// <summary>
    /// Constants for the type of events
    /// </summary>
    public enum VibrationEventType
    {
        /// <summary>
        /// Values are explicit, so they can be stored or exchanged as numbers; never renumber
        /// existing ones.
        /// </summary>
        Electric = 0,
        Error = 1,
        Detbang = 2,
        Smoke = 3,
        DeckBang = 4,
        VibrationEnd = 5
    }
}
