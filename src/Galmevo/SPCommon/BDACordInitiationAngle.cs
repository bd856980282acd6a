namespace Galmevo.SPCommon
{
    /// <summary>
    /// The cord initiation angle of a BDA template.
    /// </summary>
    public enum BDACordInitiationAngle
    {
        V0
    }
}
