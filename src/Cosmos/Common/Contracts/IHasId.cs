namespace Cosmos.Common.Contracts
{
    /// <summary>
    /// An item identified by an id; used as a constraint by the crud and sync services.
    /// </summary>
    public interface IHasId
    {
    }
}
