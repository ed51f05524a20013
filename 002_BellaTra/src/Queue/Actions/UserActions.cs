/*
 * Queued operations on a user account, built like the task actions. Each DoAction makes one API
 * call with the given transport and token and returns false when the call yields null or a reply
 * that fails its check. Otherwise it keeps the server's answer, usually by copying one field into
 * the held user. The base DoAction throws InternalException for any subclass that does not
 * override it. Setting the default dashboard always acts on Program.p.Self, while the other
 * actions act on the user they are given.
 */
using System;
using System.Collections.Generic;
using BellaTra;
using BellaTra.Queue.Actions.Base;
using BellaTra.Collections;
using BellaTra.Model;
using BellaTra.Model.Base;
using BellaTra.Exceptions;
using BellaTra.Transport;

namespace BellaTra.Queue.Actions
{
    [Serializable()]
    public abstract class UserAction : IQueueAction, IApiError
    {

        /// <summary>
        /// Held as an interface reference, so the field updates below land on the object the caller
        /// passed in.
        /// </summary>
        public IUser user;

        private long _id;
        public long id { get { return this._id; } set { this._id = value; } }

        private ActionStatus _status;
        public ActionStatus Status { get { return this._status; } set { this._status = value; } }

        private bool _errorExists;
        public bool ErrorExists { get { return this._errorExists; } set { this._errorExists = value; } }

        private string _errorMessage;
        public string ErrorMessage { get { return this._errorMessage; } set { this._errorMessage = value; } }

        public virtual bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        { throw new InternalException("This particular UserAction has not yet been implemented."); }
    }

    [Serializable]
    public sealed class UserSetDefaultDashboardAction
        : UserAction, IUpdateAction
    {
        /// <summary>
        /// The new dashboard id is written into Program.p.Self as soon as the action is built,
        /// before any API call. If DoAction later returns false, Self still holds the requested id.
        /// </summary>
        public UserSetDefaultDashboardAction(long idDashboard)
        {
            user = Program.p.Self;
            user.idDefaultDashboard = idDashboard;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            IUser result = Api.Users_SetDefaultDashboard(Transport, Token, user.idDefaultDashboard);
            // Succeeds only when the server echoes the same dashboard id. Nothing is copied back,
            // because Self already holds it.
            if (result != null && (user.idDefaultDashboard == result.idDefaultDashboard))
                return true;
            return false;
        }
    }

    [Serializable]
    public sealed class UserSetTimezoneAction
        : UserAction, IUpdateAction
    {
        public UserSetTimezoneAction(IUser user)
        {
            this.user = user;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            // Sends the timezone already set on the user and then stores the one the server
            // reports.
            IUser result = Api.Users_SetTimezone(Transport, Token, user.Timezone);
            if (result != null)
            {
                user.Timezone = result.Timezone;
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class UserViewAction
        : UserAction
    {
        public UserViewAction(IUser user)
        {
            this.user = user;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            // Looks the user up by id and replaces the action's reference with the reply. The
            // IUser passed to the constructor is not updated.
            IUser result = Api.Users_View(Transport, Token, user.id);
            if (result != null)
            {
                user = result;
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class UserAttachFacebookIdAction : UserAction, IUpdateAction
    {
        public UserAttachFacebookIdAction(IUser user)
        {
            this.user = user;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            // Sends the FacebookId already set on the user and stores whatever FacebookId the
            // server returns.
            IUser result = Api.Users_AttachFacebookId(Transport, Token, user.FacebookId);
            if (result != null)
            {
                user.FacebookId = result.FacebookId;
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class UserDetachFacebookIdAction : UserAction, IUpdateAction
    {
        public UserDetachFacebookIdAction(IUser user)
        {
            this.user = user;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            // Detach also sends the user's current FacebookId and then copies back the server's
            // value.
            IUser result = Api.Users_DetachFacebookId(Transport, Token, user.FacebookId);
            if (result != null)
            {
                user.FacebookId = result.FacebookId;
                return true;
            }
            return false;
        }
    }
}
