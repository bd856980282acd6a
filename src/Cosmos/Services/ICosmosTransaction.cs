/*
 * Declares a disposable transaction with an id that can be aborted or committed asynchronously.
 */
using System;
using System.Threading.Tasks;

namespace Cosmos.Services
{
    public interface ICosmosTransaction : IDisposable
    {
        Guid Id { get; }
        void Abort();
        Task CommitAsync();
    }
}
