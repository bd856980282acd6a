using System;
using System.Collections;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calnoza.WinForms
{
  /// <summary>
  /// A notification message used by the <see cref="NotificationMgr"/> methods
  /// </summary>
  public class NotificationMessage
  {
    // If true and it is a PostNotification, the notification is ignored if there already is a similiar notification pending out on the 
    // queue.
    public bool Supercedes = false;
  }

  /// <summary>
  /// Observers may throw this from Notification to reject data. The dispatch thread swallows it,
  /// as it does any exception from an observer.
  /// </summary>
  public class DataVerifyException : Exception
  {
    public DataVerifyException(string errorMessage) : base(errorMessage) { }
    public DataVerifyException(string errorMessage, Exception innerEx) : base(errorMessage, innerEx) { }
  }
  /// <summary>
  /// Allows for communication between different visual spaces using a singleton interface. The manager acts as a broadcast center
  /// for all notification messages. Objects register with the class and are then informed when appropriate messages are received.
  /// </summary>
  public sealed class NotificationMgr : IDisposable
  {
    // An optional ISynchronizeInvoke can be specific that allows the posted notifications to run on the correct thread.
    // This is important so that visual items get called on the right thread.
    private ISynchronizeInvoke _Invoker;
    /// <summary>
    /// Initialize replaces this and Finished or ShutDown set it to null; while it is null every
    /// static method here does nothing.
    /// </summary>
    private static NotificationMgr _Instance;

    // The observers and messages.
    private Hashtable _Observers = new Hashtable();
    private List<NotificationMessage> _MessageQueue = new List<NotificationMessage>();

    // Message dispatch thread
    private Thread _MessageThread = null;
    /// <summary>
    /// PostNotification signals this. When the queue is empty the dispatch thread waits on it for
    /// at most one second, so a missed signal delays delivery by no more than that.
    /// </summary>
    private EventWaitHandle _WaitForMessages = new AutoResetEvent(false);
    private EventWaitHandle _WaitWhileInvoking = new AutoResetEvent(true);
    private bool _ShutDown = false;

    private delegate void NotificationDelegate(NotificationMessage anObject);

    /// <summary>
    /// Main constructor
    /// </summary>
    public NotificationMgr()
    {
      // The thread starts before Initialize assigns _Invoker, but the queue is still empty then.
      // As a background thread it does not keep the process alive.
      _MessageThread = new Thread(ThreadMethod);
      _MessageThread.IsBackground = true;
      _MessageThread.Start();
      _ShutDown = false;
    }

    /// <summary>
    /// Singleton instance of NotificationMgr object.
    /// </summary>
    public static NotificationMgr Instance
    {
      get { return _Instance; }
    }

    /// <summary>
    /// Initialize class, creating the singleton instance. If there's an existing instance, then
    /// its shut down before the new objecte creation occurs.
    /// </summary>
    /// <param name="mainForm">An ISynchronizeInvoke argument, typically its the main form, that provides a way of directing
    /// messages to the right thread.</param>
    public static void Initialize(ISynchronizeInvoke mainForm)
    {
      // Stops the previous dispatch thread first. Observers and pending messages of the old
      // instance are not carried over, so observers must register again.
      Finished();
      _Instance = new NotificationMgr();
      _Instance._Invoker = mainForm;
      _Instance._ShutDown = false;
    }

    /// <summary>
    /// Close down the singleton, and remove current observers. The object is then
    /// no longer viable until another initialize is called.
    /// </summary>
    public static void Finished()
    {
      if (_Instance != null)
      {
        _Instance._ShutDown = true;
        // Unlike ShutDown, this leaves the queue and the observer table as they are and drops them
        // with the instance.
        _Instance._MessageThread.Abort();
        _Instance._MessageThread = null;
        _Instance = null;
      }
    }

    /// <summary>
    /// A client calls this method to register that its interested in recieving notifications.
    /// </summary>
    public static void RegisterObserver(INotifyObserver anObserver)
    {
      // Registration is silently ignored when there is no live instance. Hashtable.Add throws
      // ArgumentException for an observer already registered, so each observer holds one filter
      // only. A null filter means every message type.
      if (_Instance != null && !_Instance._ShutDown)
        lock (_Instance._Observers.SyncRoot)
          _Instance._Observers.Add(anObserver, null);
    }

    /// <summary>
    /// A client calls this method to register that its interested in recieving notifications, but only for 
    /// when a paricular message type arives.
    /// </summary>
    public static void RegisterObserver(INotifyObserver anObserver, Type messageType)
    {
      // The filter matches the exact runtime type only; messages of a derived type are not
      // delivered.
      if (_Instance != null && !_Instance._ShutDown)
        lock (_Instance._Observers.SyncRoot)
          _Instance._Observers.Add(anObserver, messageType);
    }

    /// <summary>
    /// An INotifyObserver object calls this message when it no longer wants to recieve notifications and has called its 
    /// Dispose method. (Typically a client would do this on a destructor call for its instance.)
    /// </summary>
    /// <param name="anObsever">Object to unregister</param>
    public static void UnRegisterObserver(INotifyObserver anObsever)
    {
      if (_Instance != null)
        lock (_Instance._Observers.SyncRoot)
          _Instance._Observers.Remove(anObsever);
    }

    /// <summary>
    /// Send a notification message immediatelly to all registered observers. (Synchronous call.)
    /// </summary>
    /// <param name="message">Notification message to send</param>
    public static void SendNotification(NotificationMessage message)
    {
      // Runs observers on the caller's thread while holding the observer lock. An observer that
      // registers or unregisters from inside this call changes the table during the foreach, which
      // then throws.
      if (_Instance != null && !_Instance._ShutDown)
        lock (_Instance._Observers.SyncRoot)
          foreach (DictionaryEntry entry in _Instance._Observers)
          {
            // Is this recipient interested in this kind of message?
            if (entry.Value == null || message.GetType() == entry.Value as Type)
              (entry.Key as INotifyObserver).Notification(message);
          }
    }

    /// <summary>
    /// Send a notification message for recipients asynchronously.
    /// </summary>
    /// <param name="message">Notification message to send.</param>
    public static void PostNotification(NotificationMessage message)
    {
      if (_Instance != null && !_Instance._ShutDown)
        lock (_Instance._MessageQueue)
        {
          // Check to see if all similiar pending notification should be removed. 
          if (message.Supercedes)
          {
            // Walks backward so RemoveAt skips nothing. Pending messages of exactly the same type
            // are dropped and the new one goes last, e.g. [A1, B, A2] plus a superseding A3 gives
            // [B, A3].
            for (int ix = _Instance._MessageQueue.Count - 1; ix > -1; ix--)
              if (message.GetType() == _Instance._MessageQueue[ix].GetType())
                _Instance._MessageQueue.RemoveAt(ix);
          }

          _Instance._MessageQueue.Add(message);
          _Instance._WaitForMessages.Set();
        }
    }

    /// <summary>
    /// Unlike Finished, this goes through Dispose, which empties the queue and the observer table.
    /// </summary>
    public static void ShutDown()
    {
      if (_Instance != null)
      {
        _Instance._ShutDown = true;
        _Instance.Dispose();
        _Instance = null;
      }
    }

    /// <summary>
    /// Background thread. 
    /// </summary>
    public void ThreadMethod()
    {
      // The loop ends only when a null message reaches the head of the queue, which Dispose puts
      // there, or when the thread is aborted.
      while (true)
      {
        NotificationMessage message = null;

        // Collect next message; a window not made yet (whose InvokeRequired is false until then)
        // takes its messages once it is made, on its own thread.
        lock (_MessageQueue)
        {
          if (_MessageQueue.Count > 0 && !(_Invoker is Control && !((Control)_Invoker).IsHandleCreated))
          {
            if (_MessageQueue[0] == null)
              return;

            message = _MessageQueue[0];
            _MessageQueue.RemoveAt(0);
          }
        }

        // Some messages in the Queue.
        if (message != null)
        {
          // Make a copy of the observer clients.
          Object[] aValues, aKeys;
          // Copies under the lock so notifications run without holding it and observers can
          // register or unregister meanwhile. An observer removed after the copy still gets this
          // message.
          lock (_Observers.SyncRoot)
          {
            // Keys and Values of an unchanged Hashtable enumerate in the same order, so aKeys[ix]
            // pairs with aValues[ix].
            aValues = new Object[_Observers.Count];
            aKeys = new Object[_Observers.Count];
            _Observers.Values.CopyTo(aValues, 0);
            _Observers.Keys.CopyTo(aKeys, 0);
          }

          for (int ix = 0; ix < aValues.Length; ix++)
          {
            // Is this recipient interested in this kind of message?
            if (aValues[ix] == null || message.GetType() == aValues[ix] as Type)
            {
              // See if the top level client object wants the mesages on some other thread.
              if (_Invoker != null && _Invoker.InvokeRequired)
              {
                // If its a control and its being disposed of, just ignore the message
                try
                {
                  if (aKeys[ix] is Control && (aKeys[ix] as Control).IsDisposed)
                    continue;
                  NotificationDelegate d = new NotificationDelegate((aKeys[ix] as INotifyObserver).Notification);
                  try
                  {
                    _WaitWhileInvoking.Reset();
                    // Invoke is synchronous, so the dispatch thread waits for the UI thread to
                    // finish this observer and a slow observer delays all the others. Exceptions
                    // from Notification return here and are swallowed below, so the dispatch
                    // thread keeps running.
                    _Invoker.Invoke(d, new object[] { message });
                  }
                  finally
                  {
                    _WaitWhileInvoking.Set();
                  }
                }
                catch (ArgumentException) { }
                catch (ObjectDisposedException) { }
                catch(DataVerifyException) { } // Ignore any user thrown DataVerifyExceptions.
                catch (Exception) { }
              }
              else
                try { (aKeys[ix] as INotifyObserver).Notification(message); }
                catch (Exception) { }
            }
          }
        }
        else
          _WaitForMessages.WaitOne(1000, false);
      }
    }

    /// <summary>
    /// Shut down all the notifications.
    /// </summary>
    public void Dispose()
    {
      lock (_MessageQueue)
      {
        _ShutDown = true;
        _MessageQueue.Clear();
        // A null at the head makes ThreadMethod return instead of dispatching. Clearing and adding
        // happen under one lock, so the thread cannot take a message in between.
        _MessageQueue.Add(null);  // Insert cancel into the queue.

        _WaitForMessages.Set();
      }

      // The thread returns on the null; it is aborted only when it does not within a second (an
      // Invoke onto this thread that cannot run meanwhile). Aborting it while it runs managed code
      // ended the whole process under Mono on ARM64 (a crash unwinding the aborted thread).
      if (!_MessageThread.Join(1000))
        _MessageThread.Abort();

      _Observers.Clear();
    }

    /// <summary>
    /// Dispatches queued notifications to the registered observers.
    /// </summary>
    class Worker
    {
      private delegate void NotificationDelegate(NotificationMessage anObject);

      public Worker(NotificationMgr manager, List<NotificationMessage> queue, Hashtable observers)
      {
        _Observers = observers;
        _MessageQueue = queue;
        _Manager = manager;
      }

      // The observers and messages.
      private Hashtable _Observers;
      private List<NotificationMessage> _MessageQueue;
      private NotificationMgr _Manager;

      /// <summary>
      /// This loop polls every 20 ms instead of waiting on the manager's event. Unlike
      /// ThreadMethod, it lets ArgumentException from Invoke escape.
      /// </summary>
      public void ThreadMethod()
      {
        while (true)
        {
          NotificationMessage message = null;

          // Receive message and process. Only process while there's more than one message. It's possible
          // that if there's just one message, it indicates a -force quit through a null message in the queue
          while (_MessageQueue.Count > 0)
          {
            // Collect next message
            lock (_MessageQueue)
            {
              // Count was read outside the lock above, so it is checked again here.
              if (_MessageQueue.Count > 0)
              {
                if (_MessageQueue[0] == null)
                  return;

                message = _MessageQueue[0];
                _MessageQueue.RemoveAt(0);
              }
            }

            // Some messages in the Queue.
            if (message != null)
            {
              // Find any observers that should get this message.
              Object[] aValues, aKeys;
              lock (_Observers.SyncRoot)
              {
                aValues = new Object[_Observers.Count];
                aKeys = new Object[_Observers.Count];
                _Observers.Values.CopyTo(aValues, 0);
                _Observers.Keys.CopyTo(aKeys, 0);
              }

              for (int ix = 0; ix < aValues.Length; ix++)
              {
                // Is this recipient interested in this kind of message?
                if (aValues[ix] == null || message.GetType() == aValues[ix] as Type)
                {
                  // See if the top level client object wants the mesages on some other thread.
                  if (_Manager._Invoker != null && _Manager._Invoker.InvokeRequired)
                  {
                    // If its a control and its being disposed of, just ignore the message
                    try
                    {
                      if (aKeys[ix] is Control && (aKeys[ix] as Control).IsDisposed)
                        continue;

                      NotificationDelegate d = new NotificationDelegate((aKeys[ix] as INotifyObserver).Notification);
                      _Manager._Invoker.Invoke(d, new object[] { message });
                    }
                    // Ignore errors that make no difference at this stage
                    catch (ObjectDisposedException) { }
                    catch (DataVerifyException) { }
                  }
                  else
                    (aKeys[ix] as INotifyObserver).Notification(message);
                }
              }
            }
          }

          Thread.Sleep(20);
        }
      }
    }
  }
}
