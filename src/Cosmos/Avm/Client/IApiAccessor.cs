namespace Cosmos.Avm.Client
{
    /// <summary>
    /// What every AVM API class shares: its base path.
    /// </summary>
    public interface IApiAccessor
    {
        string GetBasePath();
    }
}
