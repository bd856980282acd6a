namespace Galmevo.SPCosmos.Client
{
    /// <summary>
    /// What every API class shares: its configuration, base path and exception factory.
    /// </summary>
    public interface IApiAccessor
    {
        Configuration Configuration { get; set; }

        string GetBasePath();

        ExceptionFactory ExceptionFactory { get; set; }
    }
}
