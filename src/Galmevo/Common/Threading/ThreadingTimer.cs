/*
 * Wraps a System.Threading.Timer that stays idle until started and raises Tick on a thread-pool
 * thread each time it fires. Start arms it once or periodically, Stop disarms it, and after
 * Dispose every public call returns without doing anything.
 */
using System;
using System.Threading;

namespace Galmevo.Common.Threading
{
    public class ThreadingTimer: IDisposable
    {
        private Timer _timer;

        /// <summary>
        /// Starting with an empty handler lets OnTick raise the event without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event EventHandler Tick = (c, e) => { };

        public object State { get; private set; }

        public bool Disposed { get; private set; }

        public ThreadingTimer() : this(null)
        {
        }

        public ThreadingTimer(object state)
        {
            State = state;
            // Passing Infinite for both times creates the timer disarmed, so nothing fires before
            // Start.
            _timer = new Timer(OnTick, state, Timeout.Infinite, Timeout.Infinite);
        }

        public void Start(int dueTime)
        {
            if (Disposed)
            {
                return;
            }

            // A period of Infinite makes this a single shot after dueTime milliseconds.
            _timer.Change(dueTime, Timeout.Infinite);
        }

        public void Start(int dueTime, int period)
        {
            if (Disposed)
            {
                return;
            }

            _timer.Change(dueTime, period);
        }

        public void Stop()
        {
            if (Disposed)
            {
                return;
            }
            
            _timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        private void OnTick(object state)
        {
            if (Disposed)
            {
                return;
            }

            // Handlers get this wrapper and EventArgs.Empty, not the callback's state argument;
            // they read State instead.
            Tick(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            // Stop must run before the flag is set, because Stop returns early once Disposed is
            // true.
            Stop();
            Disposed = true;
            _timer.Dispose();
        }
    }
}
