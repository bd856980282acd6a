namespace Galmevo.SPCommon
{
    /// <summary>
    /// The initiation method of a BDA template.
    /// </summary>
    public enum BDAInitiationMethod
    {
        NonElectric
    }
}
