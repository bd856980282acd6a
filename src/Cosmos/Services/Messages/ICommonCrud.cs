/*
 * Defines the action codes stored in CRUD events and two generations of service contracts. The
 * older get and post interfaces build on ICosmosService, which includes a read-only check. The
 * newer read and write interfaces build on ICosmosService2, which only reports availability. A
 * versioned service returns records by position and count.
 */
using System;
using Cosmos.Common.Contracts;
using Cosmos.Services.Collections;
using Cosmos.Services.Messages;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Cosmos.Services.Messages
{
    /// <summary>
    /// The values are explicit because CrudEvent stores them as ints; an unset Action of 0 reads as
    /// UNKNOWN.
    /// </summary>
    public enum CrudActionType
    {
        UNKNOWN = 0,
        Create = 1,
        Update = 2,
        Delete = 3,
        CreateOrUpdate = 4
    }
}

namespace Cosmos.Services
{
    public interface ICosmosService
    {
        Task<bool> IsReadOnly();
        Task<bool> IsAvailable();
    }

    public interface ICosmosService2
    {
        Task<bool> IsAvailable();
    }

    /// <summary>
    /// Records must implement IIsModifyable as well as IHasId, whereas the post contract needs only
    /// IHasId.
    /// </summary>
    public interface ICrudGetService<T> : ICosmosService where T : IHasId, IIsModifyable
    {
        Task<long> Count();
        Task<T> Get(Guid id);
        Task<Guid[]> GetAllIds();
        /// <summary>
        /// One GetAll overload takes an includeDeleted flag that defaults to false; the other loads
        /// records by an array of ids.
        /// </summary>
        Task<T[]> GetAll(bool includeDeleted = false);
        Task<T[]> GetAll(Guid[] ids);
        Task Delete(Guid id);
    }

    public interface ICrudPostService<T> : ICosmosService where T : IHasId
    {
        Task AddOrUpdate(T record);
        Task AddOrUpdateMany(T[] records);
    }

    public interface ICrudReadService2<T>
        : ICosmosService2
        where T : IHasId
    {
        Task<long> Count();
        Task<T> Get(Guid id, bool includeDeleted = false);
        Task<IEnumerable<T>> GetAll(bool includeDeleted = false);
        Task<IEnumerable<T>> GetByIds(IEnumerable<Guid> ids);
        Task<IEnumerable<KeyValuePair<Guid,string>>> GetAllIdsAndNames();
    }

    public interface ICrudWriteService2<T>
        : ICosmosService2
        where T : IHasId
    {
        Task AddOrUpdate(T record);

        Task AddOrUpdateMany(IEnumerable<T> records);

        /// <summary>
        /// hardDelete defaults to false for both Delete and DeleteAll.
        /// </summary>
        Task Delete(Guid id, bool hardDelete = false);

        Task DeleteAll(bool hardDelete = false);
    }

    public interface IVersionedService<T> : ICosmosService where T:IHasVer
    {
        /// <summary>
        /// Takes the same long position and int maximum count as ISupportsChainService2, but
        /// returns a plain array instead of a SyncResult.
        /// </summary>
        Task<T[]> GetByVer(long position, int maxCount);
    }
}
