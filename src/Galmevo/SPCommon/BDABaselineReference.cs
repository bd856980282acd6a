namespace Galmevo.SPCommon
{
    /// <summary>
    /// What a BDA template's baseline offset is measured from; its names are read from the template file.
    /// </summary>
    public enum BDABaselineReference
    {
        Backwall,
        Crest
    }
}
