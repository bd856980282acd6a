namespace Galmevo.SPCommon
{
    /// <summary>How a laser survey station is set up (<see cref="SPLaserReader.LocateSurvey"/>).</summary>
    public enum ResectionType
    {
        Manual,
        Resection,
        ResectionNew
    }
}
