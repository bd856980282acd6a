/*
 * Routes NotificationMessage objects from senders to registered observers through a process-wide
 * instance created by Initialize. Until Initialize runs, and after Finished or ShutDown, the
 * static calls that register, send or post do nothing. Observers sit in a Hashtable keyed by
 * observer, whose value is either null, meaning every message, or a Type that must equal the
 * message's exact runtime type. SendNotification calls matching observers at once on the caller's
 * thread, while PostNotification appends to a queue that a background thread, started by the
 * constructor, drains one message at a time. That thread snapshots the observer table for each
 * message and, when the ISynchronizeInvoke from Initialize requires it, marshals each call onto
 * that object's thread; a null queue entry tells it to stop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace Calnoza.WinForms
{
    public class NotificationMessage
    {
        /// <summary>
        /// When true, PostNotification first drops every queued message of exactly the same runtime
        /// type, so only the newest one of that type is delivered.
        /// </summary>
        public bool Supercedes;

        public NotificationMessage() { }
    }

    /// <summary>
    /// Delivery loops that marshal observer calls through the invoker catch this type and go on to
    /// the next observer.
    /// </summary>
    public class DataVerifyException : Exception
    {
        public DataVerifyException( string errorMessage )
            : base( errorMessage )
        { }

        public DataVerifyException( string errorMessage, Exception innerEx )
            : base( errorMessage, innerEx )
        { }
    }

    public sealed class NotificationMgr : IDisposable
    {
        /// <summary>
        /// A polling delivery loop over a queue and observer table handed in by the constructor. It
        /// follows the same null-marker and type-filter rules as NotificationMgr.ThreadMethod, but
        /// sleeps 20 ms between polls instead of waiting on an event, and does not touch the invoke
        /// wait handle.
        /// </summary>
        private sealed class Worker
        {
            private Hashtable _Observers;
            private List<NotificationMessage> _MessageQueue;
            private NotificationMgr _Manager;

            public Worker( NotificationMgr manager, List<NotificationMessage> queue, Hashtable observers )
            {
                _Observers = observers;
                _MessageQueue = queue;
                _Manager = manager;
            }

            public void ThreadMethod()
            {
                for ( ; ; )
                {
                    NotificationMessage message = null;

                    // The count is read without the lock, so it is checked again inside the lock
                    // before the head is taken.
                    while ( ( _MessageQueue.Count > 0 ) )
                    {
                        lock ( _MessageQueue )
                        {
                            if ( _MessageQueue.Count > 0 )
                            {
                                if ( _MessageQueue[0] == null )
                                {
                                    // Termination request
                                    return;
                                }

                                message = _MessageQueue[0];
                                _MessageQueue.RemoveAt( 0 );
                            }
                        }

                        if ( message != null )
                        {
                            object[] observers;
                            object[] keys;

                            lock ( _Observers.SyncRoot )
                            {
                                observers = new object[_Observers.Count];
                                keys = new object[_Observers.Count];

                                _Observers.Values.CopyTo( observers, 0 );
                                _Observers.Keys.CopyTo( keys, 0 );
                            }

                            for ( int f = 0; f < observers.Length; f++ )
                            {
                                if ( observers[f] == null ||
                                     ( message.GetType() == observers[f] as Type ) )
                                {
                                    if ( ( _Manager._Invoker != null ) &&
                                         _Manager._Invoker.InvokeRequired )
                                    {
                                        // We must marshal to the UI thread!
                                        try
                                        {
                                            if ( keys[f] is Control )
                                            {
                                                if ( ( keys[f] as Control ).IsDisposed )
                                                    continue;
                                            }

                                            Worker.NotificationDelegate d = new Worker.NotificationDelegate( ( keys[f] as INotifyObserver ).Notification );
                                            _Manager._Invoker.Invoke( d, new object[] { message } );
                                        }
                                        catch ( ObjectDisposedException )
                                        {
                                        }
                                        catch ( DataVerifyException )
                                        {
                                        }
                                    }
                                    else
                                    {
                                        // Marshalling is Not required
                                        ( keys[f] as INotifyObserver ).Notification( message );
                                    }
                                }
                            }
                        }
                    }

                    // Once the queue is drained, the loop sleeps briefly before looking again.
                    Thread.Sleep( 20 );
                }
            }
            private delegate void NotificationDelegate( NotificationMessage anObject );
        }

        /// <summary>
        /// Control.Invoke and ISynchronizeInvoke.Invoke take a Delegate, so each observer's
        /// Notification method is wrapped in this type before it is marshalled.
        /// </summary>
        private delegate void NotificationDelegate( NotificationMessage anObject );

        private Thread _MessageThread;
        /// <summary>
        /// FIFO of posted messages, and also the lock object for every access to the queue; a null
        /// entry is the stop marker added by Dispose.
        /// </summary>
        private List<NotificationMessage> _MessageQueue = new List<NotificationMessage>();
        /// <summary>
        /// Key is the observer and value is null (all messages) or a Type filter; every access
        /// except the clear in Dispose locks SyncRoot.
        /// </summary>
        private Hashtable _Observers = new Hashtable();
        /// <summary>
        /// Set by PostNotification and Dispose. The thread waits on it for up to one second when
        /// the queue is empty, and an AutoResetEvent clears itself when it releases that wait.
        /// </summary>
        private System.Threading.EventWaitHandle _WaitForMessages = new System.Threading.AutoResetEvent( false );

        /// <summary>
        /// Starts signalled; it is reset before each marshalled call and set again in a finally
        /// block after it.
        /// </summary>
        private System.Threading.EventWaitHandle _WaitWhileInvoking = new System.Threading.AutoResetEvent( true );
        /// <summary>
        /// Set by Initialize. While it is null, or InvokeRequired is false, observers are called
        /// directly on the notification thread.
        /// </summary>
        private ISynchronizeInvoke _Invoker;
        /// <summary>
        /// Once true, registering, sending and posting are ignored; UnRegisterObserver still works.
        /// </summary>
        private bool _ShutDown;

        /// <summary>
        /// Null before Initialize and after Finished or ShutDown; each static member checks it
        /// first.
        /// </summary>
        private static NotificationMgr _Instance;

        /// <summary>
        /// Construct and initialize a Notification Manager
        /// </summary>
        public NotificationMgr()
        {
            // The thread starts running here, so it is already polling the queue before Initialize
            // assigns _Invoker.
            _MessageThread = new Thread( ThreadMethod );
            // A background thread does not keep the process alive when the foreground threads
            // exit.
            _MessageThread.IsBackground = true;

            _MessageThread.Start();

            _ShutDown = false;
        }

        public static NotificationMgr Instance
        {
            get
            {
                return _Instance;
            }
        }

        /// <summary>
        /// Initialize the singleton Notification Manager
        /// </summary>
        /// <param name="mainForm">Main application form</param>
        public static void Initialize( ISynchronizeInvoke mainForm )
        {
            // Tears down any previous instance first, so calling Initialize twice leaves only one
            // delivery thread. The new instance starts with an empty observer table, so observers
            // must register again.
            Finished();

            _Instance = new NotificationMgr();
            _Instance._Invoker = mainForm;
            _Instance._ShutDown = false;
        }

        /// <summary>
        /// Notification services are complete
        /// </summary>
        public static void Finished()
        {
            if ( _Instance != null )
            {
                _Instance._ShutDown = true;
                // Finished aborts the thread directly, without clearing the queue or the observers
                // the way Dispose does.
                _Instance._MessageThread.Abort();
                _Instance._MessageThread = null;
                _Instance = null;
            }
        }

        /// <summary>
        /// Add an observer of all messages
        /// </summary>
        /// <param name="anObserver">INotifyObserver the observer to be signalled</param>
        public static void RegisterObserver( INotifyObserver anObserver )
        {
            if ( ( _Instance != null ) && !_Instance._ShutDown )
            {
                lock ( _Instance._Observers.SyncRoot )
                {
                    // Hashtable.Add throws ArgumentException when the key already exists, so one
                    // observer can be registered once, with one filter, through either overload.
                    _Instance._Observers.Add( anObserver, null );
                }
            }
        }

        /// <summary>
        /// Add an observer for a specific message
        /// </summary>
        /// <param name="anObserver">INotifyObserver the observer to be signalled</param>
        /// <param name="messageType">message type (a .Net Type)</param>
        public static void RegisterObserver( INotifyObserver anObserver, Type messageType )
        {
            if ( ( _Instance != null ) && !_Instance._ShutDown )
            {
                lock ( _Instance._Observers.SyncRoot )
                {
                    // The filter is compared with GetType equality, so messages whose type derives
                    // from messageType are not delivered to this observer.
                    _Instance._Observers.Add( anObserver, messageType );
                }
            }
        }

        /// <summary>
        /// Remove the observer from the set of observers to the notification manager.
        /// </summary>
        /// <param name="anObsever">INotifyObserver the observer to be removed</param>
        public static void UnRegisterObserver( INotifyObserver anObsever )
        {
            if ( _Instance != null )
            {
                lock ( _Instance._Observers.SyncRoot )
                {
                    // Removing an observer that is not registered does nothing.
                    _Instance._Observers.Remove( anObsever );
                }
            }
        }

        /// <summary>
        /// Synchronously send a notification message to all registered observers
        /// </summary>
        /// <param name="message">NotificationMessage the notification message to send</param>
        public static void SendNotification( NotificationMessage message )
        {
            // Observers run on the caller's thread with no marshalling, and their exceptions reach
            // the caller.
            if ( ( _Instance != null ) && !_Instance._ShutDown )
            {
                lock ( _Instance._Observers.SyncRoot )
                {
                    // The lock is held and the table is enumerated during every handler call. A
                    // handler that registers or unregisters during SendNotification changes the
                    // Hashtable mid-enumeration, and the enumerator then throws
                    // InvalidOperationException.
                    foreach ( DictionaryEntry de in _Instance._Observers )
                    {
                        if ( ( de.Value == null ) ||
                             ( message.GetType() == de.Value as Type ) )
                        {
                            ( de.Key as INotifyObserver ).Notification( message );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asynchronously post a notification message to all registered observers
        /// (Signalling occurs on the notification manager thread)
        /// </summary>
        /// <param name="message">Notification message to post</param>
        public static void PostNotification( NotificationMessage message )
        {
            // The message must not be null, because Supercedes is read from it below.
            if ( ( _Instance != null ) && !_Instance._ShutDown )
            {
                lock ( _Instance._MessageQueue )
                {
                    if ( message.Supercedes )
                    {
                        // The loop walks backward so each RemoveAt only shifts entries it has
                        // already visited. Example: with the queue [A1, B, A2], posting a
                        // superseding A3 removes A2 and then A1, leaving [B, A3].
                        for ( int i = _Instance._MessageQueue.Count - 1; i > -1; i-- )
                        {
                            if ( message.GetType() == _Instance._MessageQueue[i].GetType() )
                            {
                                _Instance._MessageQueue.RemoveAt( i );
                            }
                        }
                    }

                    _Instance._MessageQueue.Add( message );
                    // Setting the event inside the lock wakes the thread if it is waiting; several
                    // posts before it wakes count as one signal, which is enough because it keeps
                    // dequeuing until the queue is empty.
                    _Instance._WaitForMessages.Set();
                }
            }
        }

        /// <summary>
        /// Request notification services be terminated
        /// </summary>
        public static void ShutDown()
        {
            // Unlike Finished, this goes through Dispose, which drops pending messages, queues the
            // stop marker and clears the observers.
            if ( _Instance != null )
            {
                _Instance._ShutDown = true;
                _Instance.Dispose();
                _Instance = null;
            }
        }

        /// <summary>
        /// Notification Thread
        /// </summary>
        public void ThreadMethod()
        {
            // Each pass removes at most one message under the queue lock and releases that lock
            // before delivering, so posting is not held up by slow observers.
            for ( ; ; )
            {
                NotificationMessage message = null;

                lock ( _MessageQueue )
                {
                    if ( _MessageQueue.Count > 0 )
                    {
                        // The marker is left at the head of the queue, and the loop ends.
                        if ( _MessageQueue[0] == null )
                        {
                            // Termination request
                            break;
                        }

                        message = _MessageQueue[0];
                        _MessageQueue.RemoveAt( 0 );
                    }
                }

                if ( message != null )
                {
                    object[] observers;
                    object[] keys;

                    // Copying keys and values under the lock lets delivery run without it, so
                    // handlers can register or unregister. Hashtable returns Keys and Values in
                    // matching order, so index f pairs each observer with its filter. An observer
                    // removed after this copy may still get the current message.
                    lock ( _Observers.SyncRoot )
                    {
                        observers = new object[_Observers.Count];
                        keys = new object[_Observers.Count];

                        _Observers.Values.CopyTo( observers, 0 );
                        _Observers.Keys.CopyTo( keys, 0 );
                    }

                    for ( int f = 0; f < observers.Length; f++ )
                    {
                        if ( observers[f] == null ||
                             ( message.GetType() == observers[f] as Type ) )
                        {
                            if ( ( _Invoker != null ) &&
                                 _Invoker.InvokeRequired )
                            {
                                // We must marshal to the UI thread!
                                try
                                {
                                    // A disposed Control is skipped because it can no longer be
                                    // invoked on.
                                    if ( keys[f] is Control )
                                    {
                                        if ( ( keys[f] as Control ).IsDisposed )
                                            continue;
                                    }

                                    NotificationDelegate d = new NotificationDelegate( ( keys[f] as INotifyObserver ).Notification );

                                    try
                                    {
                                        _WaitWhileInvoking.Reset();

                                        // Invoke blocks this thread until the target thread has
                                        // run the handler, so a busy UI thread delays all later
                                        // deliveries. Exceptions the handler throws are rethrown
                                        // here and swallowed by the catches below, so delivery
                                        // moves on to the next observer.
                                        _Invoker.Invoke( d, new object[] { message } );
                                    }
                                    finally
                                    {
                                        _WaitWhileInvoking.Set();
                                    }
                                }
                                catch ( ArgumentException )
                                {
                                    // May have been disposed
                                }
                                catch ( ObjectDisposedException )
                                {
                                    // May have been disposed
                                }
                                catch ( DataVerifyException )
                                {
                                    // Propagated from target
                                }
                                catch ( Exception )
                                {
                                    // Any other exception from the target; the thread keeps running
                                }
                            }
                            else
                            {
                                // Marshalling is Not required
                                ( keys[f] as INotifyObserver ).Notification( message );
                            }
                        }
                    }
                }
                else
                {
                    // Wakes as soon as a message is posted, or after one second at most, and then
                    // checks the queue again.
                    _WaitForMessages.WaitOne( 1000, false );
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Dispose of the notification services
        /// </summary>
        public void Dispose()
        {
            // The stop marker is queued under the same lock that the thread uses to read the head.
            lock ( _MessageQueue )
            {
                _ShutDown = true;
                // Pending messages are discarded, so the null marker is the only item left and is
                // the next thing the thread sees.
                _MessageQueue.Clear();
                _MessageQueue.Add( null );

                _WaitForMessages.Set();

                _MessageThread.Abort();
            }

            _Observers.Clear();
        }

        #endregion
    }
}
