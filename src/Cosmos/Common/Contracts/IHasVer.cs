namespace Cosmos.Common.Contracts
{
    /// <summary>
    /// An item that carries a version; used as a constraint by the versioned and sync services.
    /// </summary>
    public interface IHasVer
    {
    }
}
