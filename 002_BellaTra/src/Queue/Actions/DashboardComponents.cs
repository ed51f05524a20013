/*
 * Queued dashboard actions: each holds one dashboard and, when the queue calls DoAction with an
 * ApiService, a transport and a token, makes a single API call and reports success as a bool. What
 * counts as success depends on the call: a non-null stats result whose Result is true, a non-null
 * returned dashboard, or a returned value that matches the one sent. Delete, leave and refuse then
 * mark the local dashboard Deleted, while create and refresh merge the server's copy into
 * Program.p.Dashboards. The id, Status and error members are only stored here; no DoAction shown
 * sets them.
 */
using System;

using BellaTra.Exceptions;
using BellaTra.Queue.Actions.Base;
using BellaTra.Services;
using BellaTra.Transport;
using BellaTra.Model;
using BellaTra.Model.Base;

namespace BellaTra.Queue.Actions
{
    /// <summary>
    /// Marked serializable so queued actions can be serialized; the object held in dashboard must
    /// then be serializable too, or serialization fails.
    /// </summary>
    [Serializable]
    public abstract class DashboardAction : IQueueAction, IApiError
    {
        /// <summary>
        /// Set by each one-argument constructor; DoAction reads id and the other values from it
        /// when it runs, not when it is queued, so later edits to the dashboard are what get sent.
        /// </summary>
        public IDashboard dashboard;
        private long _ActionId; 
        /// <summary>
        /// The action's own id; DashboardCreateAction also uses it as the key of the local entry in
        /// Program.p.Dashboards.
        /// </summary>
        public long id 
        {
            get { return this._ActionId; }
            set { this._ActionId = value; }
        }
        private ActionStatus _Status;
        public ActionStatus Status
        {
            get { return this._Status; }
            set { this._Status = value; }
        }
        private Boolean _ErrorExists;
        private String _ErrorMessage;
        public Boolean ErrorExists
        {
            get { return this._ErrorExists; }
            set { this._ErrorExists = value; }
        }
        public String ErrorMessage
        {
            get { return this._ErrorMessage; }
            set { this._ErrorMessage = value; }
        }

        /// <summary>
        /// Any subclass that does not override this throws InternalException when the queue runs
        /// it.
        /// </summary>
        public virtual bool DoAction(ApiService Api, ITransport Transport, String Token)
        {
            throw new InternalException("This particular DashboardAction has not yet been implemented.");
        }
    }
    [Serializable]
    public sealed class DashboardDeleteAction : DashboardAction, IDeleteAction
    {
        public DashboardDeleteAction(IDashboard dashboard)
        {
            this.dashboard = dashboard;
        }

        public override bool DoAction(ApiService Api, ITransport Transport, String Token)
        {
            IStatsResult Result = Api.Dashboards_Delete(Transport, Token, this.dashboard.id);
            // A null result and a false Result are both reported as failure, and the local
            // dashboard is then left unchanged.
            if(  Result != null && Result.Result )
            {
                dashboard.Deleted = true;
                return true;
            }
            else
                return false;
        }
    }
    [Serializable]
    public sealed class DashboardSetTitleAction : DashboardAction, IUpdateAction
    {
        public DashboardSetTitleAction(IDashboard dashboard)
        {
            this.dashboard = dashboard;
        }

        public override bool DoAction(ApiService Api, ITransport Transport, String Token)
        {
            IDashboard result = Api.Dashboards_SetTitle(Transport, Token, dashboard.id, dashboard.Title);

            // Success needs the server to return the same title that was sent; if the local title
            // is "Plans" and the server returns "Plans", this gives true, while any other returned
            // title gives false.
            if (result != null &&
                dashboard.Title == result.Title)
            {
                return true;
            }
            else
                return false;
        }
    }
    [Serializable]
    /// <summary>
    /// Represents a DashboardAction class that instructs a given Dashboard to be left by its owner.
    /// </summary>
    public sealed class DashboardLeaveAction : DashboardAction, ICreateAction
    {
        public DashboardLeaveAction(IDashboard dashboard)
        {
            this.dashboard = dashboard;
        }

        public override bool DoAction(ApiService Api, ITransport Transport, String Token)
        {
            IStatsResult Result = Api.Dashboards_Leave(Transport, Token, this.dashboard.id, -1, 
                                                       dashboard.idUserDelegate);
            // Leaving is treated locally like a delete: the dashboard is marked Deleted once the
            // server confirms.
            if( Result != null && Result.Result )
            {
                dashboard.Deleted = true;
                return true;
            }
            else
                return false;
        }
    }
    [Serializable]
    public sealed class DashboardCreateAction : DashboardAction, ICreateAction
    {
        public DashboardCreateAction(IDashboard dashboard)
        {
            this.dashboard = dashboard;
        }

        public override bool DoAction(ApiService Api, ITransport Transport, String Token)
        {
            IDashboard result = Api.Dashboards_Create(Transport, Token, dashboard.Title);

            if( result != null )
            {
                // The local entry stored under this action's id first takes the server-assigned
                // id, and only then is the returned dashboard merged in; if there is no such
                // entry, only the merge happens.
                if( Program.p.Dashboards.ContainsKey(id) )
                    Program.p.Dashboards[this.id].SetId(result.id);

                Program.p.Dashboards.SyncWith(result as Dashboard);
                return true;
            }
            else
                return false;
        }
    }
    /// <summary>
    /// Has no DoAction override, so running it throws the base InternalException.
    /// </summary>
    [Serializable]
    public sealed class Dashboards_Access : DashboardAction
    {
        public Dashboards_Access(IDashboard dashboard)
        {
            this.dashboard = dashboard;
        }
    }
    [Serializable]
    /// <summary>
    /// Represents a DashboardAction class that instructs Welrevo to confirm that a given
    /// user is a dashboard user.
    /// </summary>
    public sealed class DashboardConfirmAction : DashboardAction, IUpdateAction
    {
        public DashboardConfirmAction(IDashboard dashboard)
        {
            this.dashboard = dashboard;
        }

        public override bool DoAction(ApiService Api, ITransport Transport, String Token)
        {
            IDashboard result = Api.Dashboards_Confirm(Transport, Token, dashboard.id);

            // An id of 0 in the reply counts as failure even when the reply is not null.
            if (result != null && result.id != 0)
            {
                // This replaces the action's reference with the returned object; the dashboard
                // that was passed to the constructor is not changed by this step.
                dashboard = result;
                return true;
            }
            else
                return false;
        }
    }
    [Serializable]
    /// <summary>
    /// Represents a DashboardAction class that instructs Welrevo to refuse that a given
    /// user is a dashboard user.
    /// </summary>
    public sealed class DashboardRefuseAction : DashboardAction, IUpdateAction
    {
        public DashboardRefuseAction(IDashboard dashboard)
        {
            this.dashboard = dashboard;
        }

        public override bool DoAction(ApiService Api, ITransport Transport, String Token)
        {
            IStatsResult Result = Api.Dashboards_Refuse(Transport, Token, dashboard.id);

            // As with delete and leave, the local dashboard is marked Deleted only after the
            // server reports success.
            if (Result != null && Result.Result)
            {
                dashboard.Deleted = true;
                return true;
            }
            else
                return false;
        }
    }
    [Serializable]
    /// <summary>
    /// Represents a DashboardAction class that instructs Welrevo to invite a given
    /// userId a dashboard user.
    /// </summary>
    public sealed class DashboardInviteUserByIdAction : DashboardAction, IUpdateAction
    {
        public DashboardInviteUserByIdAction(IDashboard dashboard)
        {
            this.dashboard = dashboard;
        }

        public override bool DoAction(ApiService Api, ITransport Transport, String Token)
        {
            IDashboard result = Api.Dashboards_InviteUserById(Transport, Token, dashboard.id, 
                                                            dashboard.idInviteUser );

            // Only a non-null reply is checked; nothing in the returned dashboard is compared with
            // the invited user.
            if (result != null)
            {
                return true;
            }
            else
                return false;
        }
    }
    [Serializable]
    /// <summary>
    /// Represents a DashboardAction class that instructs Welrevo to invite a given
    /// email address a dashboard user.
    /// </summary>
    public sealed class DashboardInviteUserByEmailAction : DashboardAction, IUpdateAction
    {
        /// <summary>
        /// This leaves dashboard null, so it must be set before DoAction runs, because DoAction
        /// reads dashboard.id.
        /// </summary>
        public DashboardInviteUserByEmailAction() 
        { }
        public DashboardInviteUserByEmailAction(IDashboard dashboard)
        {
            this.dashboard = dashboard;
        }

        public override bool DoAction(ApiService Api, ITransport Transport, String Token)
        {
            IDashboard result = Api.Dashboards_InviteUserByEmail(Transport, Token, dashboard.id, 
                                                            dashboard.InviteUserEmail);

            if (result != null)
            {
                return true;
            }
            else
                return false;
        }
    }
    [Serializable]
    /// <summary>
    /// Represents a DashboardAction class that instructs a given Dashboard to toggle
    /// its SmartLabels
    /// </summary>
    public sealed class DashboardSetSmartLabelsAction : DashboardAction, IUpdateAction
    {
        /// <summary>
        /// As with the invite-by-email action, dashboard must be assigned before DoAction is
        /// called.
        /// </summary>
        public DashboardSetSmartLabelsAction()
        { }
         public DashboardSetSmartLabelsAction(IDashboard dashboard)
        {
            this.dashboard = dashboard;
        }

        public override bool DoAction(ApiService Api, ITransport Transport, String Token)
        {
            IDashboard result = Api.Dashboards_SetSmartLabels(Transport, Token, dashboard.id, dashboard.SmartLabels);

            // Success needs the server to return the SmartLabels value that was sent; for example,
            // sending true and getting back false returns false.
            if (result != null &&
                dashboard.SmartLabels == result.SmartLabels)
            {
                return true;
            }
            else
                return false;
        }
    }
    [Serializable]
    public sealed class DashboardRefreshAction : DashboardAction
    {
        public DashboardRefreshAction(IDashboard dashboard)
        {
            this.dashboard = dashboard;
        }

        public override bool DoAction(ApiService Api, ITransport Transport, String Token)
        {
            IDashboard result = Api.Dashboards_View(Transport, Token, dashboard.id);

            if (result != null)
            {
                // Unlike the as-cast in DashboardCreateAction, this direct cast throws
                // InvalidCastException if the returned IDashboard is not a Dashboard.
                Program.p.Dashboards.SyncWith((Dashboard)result);
                return true;
            }
            else
                return false;
        }
    }
}
