using System;
using System.Collections.Generic;
using System.Reflection;
using BellaTra.Transport;
using BellaTra.Model;
using BellaTra.Collections;
using BellaTra.Services;
using BellaTra.Queue.Actions.Base;
using BellaTra.Exceptions;
using BellaTra.Model.Base;

namespace BellaTra.Queue.Actions
{
    /// <summary>
    /// Base for queued pulls. Subclasses fill the public lists from the service first and only then
    /// merge them into Program.p, so a failure partway leaves program memory untouched and the
    /// action can be retried.
    /// </summary>
    [Serializable()]
    public abstract class SynchronizeAction : IQueueAction, IApiError
    {
        #region Fields

        /// <summary>
        /// Server time captured at the start of a full sync; stored as the program's last sync time
        /// only after every merge has run.
        /// </summary>
        public DateTime SyncTime;

        public DashboardList Dashboards;
        public UserList Users;
        public LabelList Labels;
        public ActivityList Activities, Notifications;
        public TaskList Tasks;
        public User Self;

        public long id { get; set; }

        public ActionStatus Status
        {
            get; set;
        }
        public bool ErrorExists
        {
            get; set;
        }
        public string ErrorMessage
        {
            get; set;
        }
        
        #endregion

        #region Public Members

        public DateTime Since { get; set; }        

        /// <summary>
        /// Returning false leaves the action in the queue to retry. Subclasses that are not
        /// overridden throw instead of returning false.
        /// </summary>
        public virtual bool DoAction(ApiService Api, ITransport Transport, String Token)
        {
            throw new InternalException("This particular SynchronizeAction is not yet implemented.");
        }

        /// <summary>
        /// Raises a ServiceException on both null and an empty list.
        /// </summary>
        public void CheckDashboards(List<IDashboard> dashboards)
        {
            if (dashboards == null || dashboards.Count == 0)
            {
                throw new ServiceException("Welrevo API Returned no dashboards for the current user.");
            }
        }
        #endregion
    }

    /// <summary>
    /// Reset everything and Get Sync Info since 'since'
    /// </summary>
    [Serializable()]
    public sealed class FullSyncAction : SynchronizeAction
    {
        public FullSyncAction()
        {
            // MinValue makes Labels and Tasks be requested with no lower time bound.
            this.Since = DateTime.MinValue;
        }
        public FullSyncAction(DateTime Since)
        {
            this.Since = Since;
        }

        public override bool DoAction(ApiService Api, ITransport Transport, String Token)
        {
            // We copy the elements retrieved from the server into local RAM
            // (on the saved Sync object).  Only after everything has been retrieved
            // successfully do we commit the data to the main program's memory
            // In this way, if anything goes wrong, we can retry.
            try
            {
                // Read before any data is pulled, so changes made on the server during the pull
                // fall after this time and are fetched again by the next sync.
                this.SyncTime = Api.Misc_Time(Transport, Token).Value;
                Dashboards = Api.Dashboards_Showlist(Transport, Token);
                Users = Api.Users_Colleagues(Transport, Token);
                Self = (User)Api.Users_View(Transport, Token);
                // Adds the current user only when absent, so the merge never sees a duplicate id.
                if (!Users.Contains(Self.id)) Users.Add (Self);
                // -1 is passed in place of a dashboard id here, while the quick sync passes a real
                // one.
                Labels = Api.Labels_Showlist(Transport, Token, -1, this.Since);
                Tasks = Api.Tasks_Showlist(Transport, Token, this.Since, -1).ToTaskList();
                Activities = Api.Activities_ShowActivities(Transport, Token, -1, -1).ToActivityList();
                Notifications = Api.Activities_ShowNotifications(Transport, Token, -1, -1).ToActivityList();
                
                // Data that arrives after a log out stays out of the next account's profile.
                if (Token != Program.p.Token)
                    return true;

                // Now sync everything:
                Program.p.Dashboards.SyncWith(Dashboards);
                // Self is assigned after Users is merged, in the same order the quick sync uses.
                Program.p.Users.SyncWith(Users, true);
                Program.p.Self = Self;
                Program.p.Labels.SyncWith(Labels);
                Program.p.Tasks.SyncWith(Tasks);
                Program.p.Activities.SyncWith(Activities);
                Program.p.Notifications.SyncWith(Notifications);
                // Set last, only once every merge has completed without throwing.
                Program.p.LastSyncTime = this.SyncTime;
                return true; // Success
            }
            catch (Exception Exc)
            {
                // Any exception, including a partial merge into Program.p, ends here and is
                // logged, not rethrown.
                Program.Log.WriteLine(MethodBase.GetCurrentMethod().Name + "() -- FullSync failed, needs to retry -- " + Exc.Message, LogErrorType.NULL);

                // In the event of a timeout or a connection error, don't throw an expensive exception, just return false.
                // The action will be left Unfinished in the queue, and retried later.
                return false;
            }
        }
    }

    [Serializable()]
    public sealed class SyncActivitiesAction : SynchronizeAction
    {

        public override bool DoAction(ApiService Api, ITransport Transport, String Token)
        {
            try
            {
                // A null result from either call falls through to the final false and is retried
                // without being logged.
                Activities = Api.Activities_ShowActivities(Transport, Token, -1, -1).ToActivityList();
                Notifications = Api.Activities_ShowNotifications(Transport, Token, -1, -1).ToActivityList();
                if (Activities != null && Notifications != null)
                {
                    // Merged as the full sync merges them.
                    Program.p.Activities.SyncWith(Activities);
                    Program.p.Notifications.SyncWith(Notifications);
                    return true;
                }
            }
            catch (Exception Exc)
            {
                Program.Log.WriteLine(MethodBase.GetCurrentMethod().Name + "() -- SyncActivitiesAction failed, needs to retry -- " + Exc.Message, LogErrorType.NULL);
                // In the event of a timeout or a connection error, don't throw an expensive exception, just return false.
                // The action will be left Unfinished in the queue, and retried later.
                return false;
            }
            
            return false;
        }
    }

    /// <summary>
    /// Queries the Welrevo API for small changes.
    /// </summary>
    [Serializable()]
    public sealed class QuickSyncAction : SynchronizeAction
    {
        /// <summary>
        /// -1 means no dashboard was chosen; the first dashboard the server returns is then used.
        /// </summary>
        private long idDashboard = -1;
        public QuickSyncAction(Int64 idDashboard)
        {
            this.idDashboard = idDashboard;
        }

        public override bool DoAction(ApiService Api, ITransport Transport, String Token)
        {
            // We copy the elements retrieved from the server into local RAM
            // (on the saved Sync object).  Only after everything has been retrieved
            // successfully do we commit the data to the main program's memory
            // In this way, if anything goes wrong, we can retry.
            try
            {
                Dashboards = Api.Dashboards_Showlist(Transport, Token);
                // Throws if the server returns no dashboards, which the catch turns into a retry.
                if (idDashboard == -1) idDashboard = Dashboards[0].id;
                Labels = Api.Labels_Showlist(Transport, Token, idDashboard, this.Since);
                Users = Api.Users_Colleagues(Transport, Token);
                Self = (User)Api.Users_View(Transport, Token);
                // Adds the current user only when absent, as the full sync does.
                if (!Users.Contains(Self.id)) Users.Add(Self);
                // Passed straight to SyncWith without ToTaskList, unlike the full sync.
                Tasks = Api.Tasks_Showlist(Transport, Token, this.Since, 1);

                if (Token != Program.p.Token)
                    return true;

                // Now sync everything:
                Program.p.Dashboards.SyncWith(Dashboards);
                Program.p.Labels.SyncWith(Labels);
                Program.p.Users.SyncWith(Users, true);
                Program.p.Self = Self;
                Program.p.Tasks.SyncWith(Tasks);
                return true; // Success
            }
            catch (Exception Exc)
            {
                Program.Log.WriteLine(MethodBase.GetCurrentMethod().Name + "() -- QuickSync failed, needs to retry -- " + Exc.Message, LogErrorType.NULL);
                // In the event of a timeout or a connection error, don't throw an expensive exception, just return false.
                // The action will be left Unfinished in the queue, and retried later.
                return false;
            }
        }
    }
}
