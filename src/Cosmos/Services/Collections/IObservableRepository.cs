/*
 * Lets a repository raise an event whenever its contents change.
 */
using System;
namespace Cosmos.Services.Collections
{
    public interface IObservableRepository<TKey, TValue>
    {
        event EventHandler<RepositoryChangedEventArgs<TKey, TValue>> RepositoryChanged;
    }
}
