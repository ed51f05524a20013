using System;
using System.Web;
using System.Net;
using System.Threading;
using System.Linq;
using System.Collections.Generic;
using BellaTra.Transport;
using BellaTra.Services;
using BellaTra.Model;
using BellaTra.Queue.Actions.Base;

namespace BellaTra.Queue
{
    /// <summary>
    /// Serializable so the pending actions can be stored, while the event fields below are marked
    /// NonSerialized so subscribers never travel with the queue.
    /// </summary>
    [Serializable]
    public class ApiQueue : List<IQueueAction>
    {
        #region Events
        [field: NonSerializedAttribute()]
        private event EventHandler _QueueStarted;
        /// <summary>
        /// Every public event accessor takes EventLock, so handlers can be attached or removed from
        /// the UI thread while the worker thread is raising events.
        /// </summary>
        public event EventHandler QueueStarted
        {
            add
            {
                lock (EventLock) { _QueueStarted += value; }
            }
            remove
            {
                lock (EventLock) { _QueueStarted -= value; }
            }
        }

        [field: NonSerializedAttribute()]
        private event EventHandler _QueueFinished;
        public event EventHandler QueueFinished
        {
            add
            {
                lock (EventLock) { _QueueFinished += value; }
            }
            remove
            {
                lock (EventLock) { _QueueFinished -= value; }
            }
        }

        [field: NonSerializedAttribute()]
        private event EventHandler _QueuePaused;
        public event EventHandler QueuePaused
        {
            add
            {
                lock (EventLock) { _QueuePaused += value; }
            }
            remove
            {
                lock (EventLock) { _QueuePaused -= value; }
            }
        }

        [field: NonSerializedAttribute()]
        private event EventHandler _QueuePausing;
        public event EventHandler QueuePausing
        {
            add
            {
                lock (EventLock) { _QueuePausing += value; }
            }
            remove
            {
                lock (EventLock) { _QueuePausing -= value; }
            }
        }

        [field: NonSerializedAttribute()]
        private event EventHandler _QueueTerminated;
        public event EventHandler QueueTerminated
        {
            add
            {
                lock (EventLock) { _QueueTerminated += value; }
            }
            remove
            {
                lock (EventLock) { _QueueTerminated -= value; }
            }
        }

        [field: NonSerializedAttribute()]
        private event EventHandler _LoggedIn;
        public event EventHandler LoggedIn
        {
            add
            {
                lock (EventLock) { _LoggedIn += value; }
            }
            remove
            {
                lock (EventLock) { _LoggedIn -= value; }
            }
        }

        [field: NonSerializedAttribute()]
        private event EventHandler _LoggedOut;
        public event EventHandler LoggedOut
        {
            add
            {
                lock (EventLock) { _LoggedOut += value; }
            }
            remove
            {
                lock (EventLock) { _LoggedOut -= value; }
            }
        }

        [field: NonSerializedAttribute()]
        private event EventHandler _QueueActionCompleted;
        public event EventHandler QueueActionCompleted
        {
            add
            {
                lock (EventLock) { _QueueActionCompleted += value; }
            }
            remove
            {
                lock (EventLock) { _QueueActionCompleted -= value; }
            }
        }

        [field: NonSerializedAttribute()]
        private event EventHandler _QueueActionFailed;
        public event EventHandler QueueActionFailed
        {
            add
            {
                lock (EventLock) { _QueueActionFailed += value; }
            }
            remove
            {
                lock (EventLock) { _QueueActionFailed -= value; }
            }
        }
        #endregion

        /// <summary>
        /// True while the worker thread lives, waiting on a reply included. InitProcessQueue uses
        /// this to decide whether a new thread is needed.
        /// </summary>
        public bool Busy
        {
            get
            {
                if (QueueThread != null)
                    return QueueThread.IsAlive;
                else
                    return false;
            }
        }

        /// <summary>
        /// Signal the queue to stop processing its Actions.
        /// </summary>
        private bool _StopThread = false;
        /// <summary>
        /// Setting this raises QueuePausing for either value, including when ProcessQueue sets it
        /// back to false after pausing.
        /// </summary>
        private bool StopThread
        {
            get
            {
                return _StopThread;
            }
            set
            {
                _StopThread = value;
                if (_QueuePausing != null)
                    _QueuePausing(this, null);
            }
        }

        /// <summary>
        /// Used to hand out temporary ids for queued actions.
        /// </summary>
        private long _idInternal = -10;
        /// <summary>
        /// Each read moves the counter down by one and returns the value from before the step. The
        /// first item gets -10, the next -9 is skipped and the next gets -11, and so on. Negative
        /// ids keep queued items apart from server ids.
        /// </summary>
        private long idInternal
        {
            get
            {
                _idInternal--;
                if (_idInternal < Int64.MinValue)
                    ResetInternalId();

                return _idInternal + 1; // return the current value before subtracting 1
            }
        }

        public ITransport Transport
        {
            get
            {
                return Program.Transport;
            }
        }

        public DateTime LastSyncTime = DateTime.MinValue;

        /// <summary>
        /// Api object that queue interacts with.
        /// </summary>
        public ApiService Api
        {
            get
            {
                return Program.Api;
            }
        }

        /// <summary>
        /// Current Welrevo token from latest login.
        /// </summary>
        public string Token;

        /// <summary>
        /// The thread that runs the queue.
        /// </summary>
        [NonSerialized()]
        private Thread QueueThread = null;

        #region Event Methods
        private object EventLock = new object();
        #endregion

        /// <summary>
        /// Creates an empty queue.
        /// </summary>
        public ApiQueue()
        {
        }

        #region Thread Helpers
        /// <summary>
        /// Attempts to stop the queue processing Actions.
        /// </summary>
        private void SafeStopQueue()
        {
            // Signal the queue to stop processing.
            StopThread = true;
            // The thread will detect this and kill itself.
        }

        /// <summary>
        /// Kills the queue processing.
        /// </summary>
        public void ForceStopQueue()
        {
            // Abort can throw if the thread is already stopping, so any error is ignored and the
            // reference is still cleared below.
            if (QueueThread != null)
                try
                {
                    QueueThread.Abort();
                }
                catch
                {
                }
            QueueThread = null;

            if (_QueueTerminated != null)
                _QueueTerminated(this, null);
        }

        /// <summary>
        /// Starts the queue in a new thread if it's not already running.
        /// </summary>
        private void InitProcessQueue()
        {
            // Add calls this on every insert, so one worker thread drains the whole list instead
            // of one thread per action.
            if (!Busy)
            { 
                QueueThread = new Thread(new ThreadStart(ProcessQueue));
                QueueThread.Start();
            }
        }
        #endregion

        #region Thread Body
        /// <summary>
        /// Worker loop. It always handles the head item, this[0], so each path in
        /// ProcessCurrentAction must either remove that item or set StopThread, or the loop tries
        /// the same item again.
        /// </summary>
        private void ProcessQueue()
        {
            try
            {
                if (_QueueStarted != null)
                    _QueueStarted(this, null);

                while (true)
                {
                    // Checked under the lock Add takes, so an action added while the worker leaves
                    // starts a new worker.
                    lock (this)
                        if (this.Count == 0)
                        {
                            QueueThread = null;
                            break;
                        }
                    ProcessCurrentAction();
                    // The stop flag is checked only between actions, so a running action always
                    // finishes before the queue pauses.
                    if (StopThread)
                    {
                        if (_QueuePaused != null)
                            _QueuePaused(this, null);

                        // The flag is reset and the thread reference cleared before returning, so
                        // the next Add can start a new thread.
                        StopThread = false;
                        QueueThread = null;
                        return;
                    }
                }
                QueueThread = null;

                if (_QueueFinished != null)
                    _QueueFinished(this, null);
            }
            catch (Exception e)
            {
                // Any escaped exception ends the thread here and does not raise QueueFinished or
                // QueuePaused.
                Program.Log.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name + "() -- ProcessQueue Terminated -- " + e.Message, LogErrorType.App);
            }

        }

        void ProcessCurrentAction()
        {
            // Check to see if the computer is on the internet before even trying (don't need to deal with network excepitons as often)
            if (!Transport.ConnectedToInternet)
            {
                // When offline the item stays at the head with its status unchanged, and the queue
                // pauses until the next Add restarts it.
                SafeStopQueue();
                return;
            }

            this[0].Status = ActionStatus.Running;
            
            try
            {
                // A true result removes the item. A false result removes it too, via
                // CurrentActionFailure, after counting it as failed.
                if (this[0].DoAction(Api, Transport, Token))
                {
                    Properties.Settings.Default.CompletedQueueItems += 1;

                    // If action was successful, update status and remove Action from queue.
                    this[0].Status = ActionStatus.Completed;

                    // The completed action itself is passed as sender, before it is removed, so
                    // handlers can read it.
                    if (_QueueActionCompleted != null) // if an event handler has been tied
                        _QueueActionCompleted(this[0], new EventArgs());

                    RemoveAt(0);
                }
                else
                {
                    // If the action didn't complete properly, set it's status to fail but leave it in the queue.
                    this[0].Status = ActionStatus.Failed;

                    CurrentActionFailure();
                }
            }
            catch (BellaTra.Exceptions.ParseException e)
            {
                // Recovery depends on the action's kind. A sync action stays at the head and runs
                // again. Create and delete actions are dropped. An update action is replaced by a
                // refresh of the same object.
                Program.Log.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name + "() -- Parse error -- " + e.Message + " -- Attempting recovery.", LogErrorType.HTTP);

                // Attempt to recover by fixing the data structures.
                if (this[0] is BellaTra.Queue.Actions.SynchronizeAction) // Sync actions are self-correcting
                    Program.Log.WriteLine("SynchronizeAction Failed, Trying again...", LogErrorType.NULL);
                else if (this[0] is BellaTra.Queue.Actions.Base.ICreateAction)
                {
                    Program.Log.WriteLine("ICreateAction Failed, Deleting dependents...", LogErrorType.NULL);
                    RemoveAt(0);
                }
                else if (this[0] is BellaTra.Queue.Actions.Base.IUpdateAction)
                {
                    // Replace this Action with a refresh action
                    Program.Log.WriteLine("IUpdateAction Failed, Deleting action, updating object...", LogErrorType.NULL);
                    // The refresh goes in at index 1, ahead of any other item, so it runs right
                    // after the failed update is removed.
                    if (this[0] is BellaTra.Queue.Actions.TaskAction)
                        Insert(1, new Actions.TaskRefreshAction(((BellaTra.Queue.Actions.TaskAction)this[0]).task));
                    else if (this[0] is BellaTra.Queue.Actions.LabelAction)
                        Insert(1, new Actions.LabelRefreshAction(((BellaTra.Queue.Actions.LabelAction)this[0]).label));
                    else if (this[0] is BellaTra.Queue.Actions.DashboardAction)
                        Insert(1, new Actions.DashboardRefreshAction(((BellaTra.Queue.Actions.DashboardAction)this[0]).dashboard));
                    else if (this[0] is BellaTra.Queue.Actions.NoteAction)
                        Insert(1, new Actions.NoteRefreshAction(((BellaTra.Queue.Actions.NoteAction)this[0]).note));
                    RemoveAt(0);
                }
                else if (this[0] is BellaTra.Queue.Actions.Base.IDeleteAction)
                {
                    Program.Log.WriteLine("IDeleteAction Failed, Deleting action...", LogErrorType.NULL);
                    RemoveAt(0);
                }
            }
            catch (WebException e) // this usually happens when there is a network error (internet access down)
            {
                // Without an HTTP status (no connection, a timeout) the queue pauses, as offline.
                HttpWebResponse response = e.Response as HttpWebResponse;
                if (response == null)
                    SafeStopQueue();
                else
                {
                    switch (response.StatusCode)
                    {
                        // A 403 or 404 response drops the action, because sending it again would
                        // get the same answer.
                        case HttpStatusCode.Forbidden:
                            RemoveAt(0);
                            break;
                        case HttpStatusCode.NotFound:
                            RemoveAt(0);
                            break;
                        // Server-side and other statuses keep the action and pause the queue, so
                        // it is sent again on the next start.
                        case HttpStatusCode.InternalServerError:
                        case HttpStatusCode.NotImplemented:
                        case HttpStatusCode.BadGateway:
                        case HttpStatusCode.ServiceUnavailable:
                        case HttpStatusCode.GatewayTimeout:
                        default:
                            SafeStopQueue();
                            break;
                    }
                }
            }
            catch (BellaTra.Exceptions.ServiceException e) // sometimes there are issues on the server-side which throw a Service Exception
            {
                // Service and internal errors drop the action without raising QueueActionFailed or
                // counting it as failed.
                Program.Log.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name + "() -- Service Exception -- " + e.Message, LogErrorType.Sync);
                // Still just remove it.
                RemoveAt(0);
            }
            catch (BellaTra.Exceptions.InternalException e)
            {
                Program.Log.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name + "() -- Internal Exception -- " + e.Message, LogErrorType.App);
                RemoveAt(0);
            }
        }

        /// <summary>
        /// Counts and reports the head action as failed, then drops it. The event must fire before
        /// RemoveAt so that this[0] is still the failed action.
        /// </summary>
        void CurrentActionFailure()
        {
            Properties.Settings.Default.FailedQueueItems += 1;

            if (_QueueActionFailed != null)
                _QueueActionFailed(this[0], new EventArgs());

            Program.Log.WriteLine("Action failed permanently: " + this[0].GetType().ToString(), LogErrorType.NULL);
            RemoveAt(0);
        }

        #endregion

        /// <summary>
        /// Resets the internal id to initial value.
        /// </summary>
        /// <returns>Current _idInternal value</returns>
        private long ResetInternalId()
        {
            // -11 is one below the starting -10, to match the counter having already stepped once
            // by the time this runs.
            return (_idInternal = -11);
        }

        #region List Overrides
        /// <summary>
        /// Hides List.Add, so the id and thread start apply only when the caller holds an ApiQueue
        /// reference. Adds made through List or IList bypass this.
        /// </summary>
        public new long Add(IQueueAction item)
        {
            lock (this) // To prevent race condition issue
            {
                Properties.Settings.Default.AddedQueueItems += 1;

                // The temporary id is given before the item is visible to the worker thread.
                item.id = idInternal;
                base.Add(item);
                InitProcessQueue();

                return item.id;
            }
        }

        /// <summary>
        /// The worker removes and inserts items under the same lock as Add, so the UI thread's
        /// adds never meet a change of the list halfway.
        /// </summary>
        public new void RemoveAt(int index)
        {
            lock (this) base.RemoveAt(index);
        }

        public new void Insert(int index, IQueueAction item)
        {
            lock (this) base.Insert(index, item);
        }
        #endregion

        #region Actions
        /// <summary>
        /// Attempt to login using a Welrevo username/password combo.
        /// </summary>
        /// <param name="Username"></param>
        /// <param name="Password"></param>
        /// <returns>Whether or not it suceeded.</returns>
        public bool Login(string Username, string Password)
        {
            UserLogin login;

            // A null result means the login was refused. It throws instead of returning false, so
            // callers must catch ServiceException.
            if ((login = Api.Users_Login(Transport, Username, Password)) != null)
            {
                this.Token = login.Token;

                if (_LoggedIn != null) // if an event handler has been tied
                    _LoggedIn(this, null);

                return true;
            }
            else
                throw new Exceptions.ServiceException("Wrong username or password.");
        }

        /// <summary>
        /// Attempt to login using Facebook credentials.
        /// </summary>
        /// <param name="FBUID"></param>
        /// <param name="FBAccessToken"></param>
        /// <returns>Whether or not it suceeded.</returns>
        public bool LoginFB(long FBUID, string FBAccessToken)
        {
            UserLogin login;

            // Same contract as Login: the method returns true on success and throws otherwise.
            if ((login = Api.Users_FBLogin(Transport, FBUID, FBAccessToken)) != null)
            {
                this.Token = login.Token;

                if (_LoggedIn != null) // if an event handler has been tied
                    _LoggedIn(this, null);

                return true;
            }
            else
                throw new Exceptions.ServiceException("Could not authenticate using Facebook.");
        }

        /// <summary>
        /// Requests that the queue should stop, then clears the token.
        /// </summary>
        public void Logout()
        {
            // Stop the queue...
            if (this.Busy)
                this.StopThread = true;

            // Clearing the token happens even if the worker is still finishing its current action,
            // which may still use the old token.
            this.Token = ""; // Clear the token

            if (_LoggedOut != null) // if an event handler has been tied
                _LoggedOut(this, null);
        }
        #endregion
    }
}
