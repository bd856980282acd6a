/*
 * Runs a RemoteUpdate on its own STA thread and polls its UpdateStatus every 2.5 seconds, turning
 * status values into calls to the status and completion callbacks. Set the callbacks before
 * calling Run. The timer disables itself on every final status.
 */
using System;
using System.Threading;
using System.Timers;
using QuateLio.Properties;

namespace Galmevo.Updater
{
    public class RemoteUpdateThread
    {
        private RemoteUpdateThreadStatus _RemoteUpdateStatus;
        private RemoteUpdate _UpdateEngine;
        private Thread _UpdateThread;
        private System.Timers.Timer _UpdateTimer;

        private SetUpdateStatusDelegate _StatusCallback;
        private SetUpdateCompleteDelegate _CompleteCallback;

        public RemoteUpdateThreadStatus RemoteUpdateThreadStatus
        {
            get { return _RemoteUpdateStatus; }
        }

        public SetUpdateCompleteDelegate CompleteCallback
        {
            set { _CompleteCallback = value; }
        }

        public SetUpdateStatusDelegate StatusCallback
        {
            set { _StatusCallback = value; }
        }

        public RemoteUpdateThread(string App_GUID, RemoteUpdatePromotion App_Promotion, string App_Region, string App_Path, string App_Name, bool handleExceptions)
        {
            _RemoteUpdateStatus = RemoteUpdateThreadStatus.rutCreated;
            
            _UpdateEngine = new RemoteUpdate(App_GUID,  App_Promotion, App_Region, App_Path, App_Name, handleExceptions);

            // The thread runs PerformRemoteUpdate, which reports only through the engine's
            // UpdateStatus.
            _UpdateThread = new Thread(_UpdateEngine.PerformRemoteUpdate);

            // Created disabled; Run enables it once the thread has started.
            _UpdateTimer = new System.Timers.Timer(2500);
            _UpdateTimer.Elapsed += new ElapsedEventHandler(TimerTick);
        }

        /// <summary>
        /// Elapsed fires on a thread-pool thread, so the callbacks run there rather than on a UI
        /// thread. usCantConnect and usException stop polling without setting rutFinished.
        /// usCopyingFiles keeps polling and repeats the status callback on every tick until the
        /// status changes.
        /// </summary>
        private void TimerTick(System.Object sender, System.Timers.ElapsedEventArgs e)
        {
            switch (_UpdateEngine.UpdateStatus)
            {
                case UpdateStatus.usCantConnect:
                    if (_StatusCallback != null)
                        _StatusCallback (StrResources.stUpdateCantConnect);
                    _UpdateTimer.Enabled = false;
                    break;
                case UpdateStatus.usException:
                    if (_StatusCallback != null)
                        _StatusCallback(StrResources.stUpdateException);
                    _UpdateTimer.Enabled = false;
                    break;
                case (UpdateStatus.usFilesUpToDate):
                case (UpdateStatus.usTerminated):
                    _RemoteUpdateStatus = RemoteUpdateThreadStatus.rutFinished;
                    _UpdateTimer.Enabled = false;
                    break;

                case UpdateStatus.usCopyingFiles:
                    if (_StatusCallback != null)
                        _StatusCallback(StrResources.stUpdateFound);
                    break;
                // Only this outcome calls the completion callback, which receives the description,
                // folder and number of the downloaded patch.
                case (UpdateStatus.usAllFilesCopied):
                    _RemoteUpdateStatus = RemoteUpdateThreadStatus.rutFinished;
                    _UpdateTimer.Enabled = false;

                    if (_CompleteCallback != null)
                    {
                        _CompleteCallback(_UpdateEngine.PatchDescription, _UpdateEngine.UpdateFolder, _UpdateEngine.PatchNumber);
                    }
                
                    
                    break;
            }
        }

        public void Run()
        {
            _UpdateThread.SetApartmentState(ApartmentState.STA);
            _UpdateThread.Start();
            // Spins until the thread is running or has already stopped, so the status and timer
            // change only after the thread has begun.
            do { } while (!_UpdateThread.IsAlive && (_UpdateThread.ThreadState & (ThreadState.Stopped | ThreadState.Aborted)) == 0);

            _RemoteUpdateStatus = RemoteUpdateThreadStatus.rutStarted;
            _UpdateTimer.Enabled = true;
        }

        public void Terminate()
        {
            // Stops the worker thread outright if it is still running; a thread that has finished
            // is left alone.
            if (_UpdateThread.IsAlive)
                _UpdateThread.Abort();
        }
    }
}
