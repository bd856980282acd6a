using Galmevo.Common.Utilities;
using System;
using System.Threading;

namespace Galmevo.Common.Threading
{
    /// <summary>
    /// Provide a thread-safe extension of <see cref="System.Random"/>.
    /// </summary>
    public static class ThreadLocalRandom
    {
        /// <summary>
        /// Thread safeness.
        /// </summary>
        private static readonly object GlobalLock = new object();

        /// <summary>
        /// Global random used by all to seed the new <see cref="ThreadLocalRandom"/>.
        /// </summary>
        private static readonly Random GlobalRandom = new Random();

        /// <summary>
        /// Thread static random data. Each thread has its own <see cref="Random"/>.
        /// </summary>
        private static readonly ThreadLocal<Random> Randoms = new ThreadLocal<Random>(NewRandom);

        /// <summary>
        /// Creates a new <see cref="Random"/> for <see cref="ThreadLocalRandom"/>.
        /// </summary>
        public static Random NewRandom()
        {
            // System.Random is not thread-safe, so the shared seed source is only used under this
            // lock.
            lock (GlobalLock)
            {
                // Seeds each thread's Random from the shared one, so threads created together
                // don't get the same time-based seed and repeat each other's numbers.
                return new Random(GlobalRandom.Next());
            }
        }
        
        /// <summary>
        /// Return the <see cref="ThreadLocal{Random}.Value"/> for the current <see cref="Thread"/>.
        /// </summary>
        public static Random Instance
        {
            // Each thread gets its own Random, made by NewRandom on first use, so no locking is
            // needed after that.
            get { return Randoms.Value; }
        }

        public static string NextAlphanumericString(int length)
        {
            return Instance.NextAlphanumericString(length);
        }
    }
}
