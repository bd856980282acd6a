namespace Cosmos.Common.Contracts
{
    /// <summary>
    /// An item whose modification can be tracked; used as a constraint by the crud get service.
    /// </summary>
    public interface IIsModifyable
    {
    }
}
