namespace Galmevo.Updater
{
    /// <summary>
    /// Which release line an update is asked for.
    /// </summary>
    public enum RemoteUpdatePromotion
    {
        Production,
        Beta,
        Development
    }
}
