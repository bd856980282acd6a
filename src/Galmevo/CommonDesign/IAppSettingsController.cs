namespace Galmevo.CommonDesign
{
    /// <summary>
    /// The settings a preferences page is set up from and checked against; the design defaults
    /// (DefaultValues) are such settings.
    /// </summary>
    public interface IAppSettingsController
    {
    }
}
