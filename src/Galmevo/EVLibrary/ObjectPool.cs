using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A Generic Object Pool
    /// </summary>
   internal class ObjectPool<T> where T : IPoolable<T>, new()
    {
        /// <summary>
        /// FIFO queue with no size limit. Released items come back in release order and are never
        /// dropped.
        /// </summary>
        Queue<T> pool = new Queue<T>();

        /// <summary>
        /// Gets an object from the pool or allocates a new object if none exist
        /// </summary>
        /// <returns></returns>
        public T Acquire()
        {
            T item;
            if (pool.Count > 0)
            {
                item = pool.Dequeue();
                item.OnAcquire();
            }
            else
            {
                item = new T();
                // Owner is set only at creation, so a reused item stays tied to the pool that made
                // it.
                item.Owner = this;
                item.OnAcquire();
            }
            return item;
        }

        /// <summary>
        /// Releases an object back into the pool, so the object can be reused
        /// </summary>
        /// <param name="item">The item being released</param>
        public void Release(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // OnRelease runs before the item is queued. Releasing the same item twice queues it
            // twice, and two Acquire calls may then return the same object.
            item.OnRelease();
            pool.Enqueue(item);
        }
    }
}
