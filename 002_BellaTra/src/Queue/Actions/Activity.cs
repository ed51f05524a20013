using System;
using System.Collections.Generic;
using BellaTra.Model;
using BellaTra.Model.Base;
using BellaTra.Services;
using BellaTra.Transport;
using BellaTra.Queue.Actions.Base;

namespace BellaTra.Queue.Actions
{
    #region ActivityAction
    /// <summary>
    /// The following 'ActivityActions' are derivable, and contain the properties/methods needed to be considered a Queue-able
    /// unit.
    /// 
    /// This particular Activity class just represents an 'Action' and it's not necessarily meant to be used directly.  Below
    /// this class you will see all of the Actions we support, while this is just the base-type for them.
    /// </summary>
    [Serializable]
    public abstract class ActivityAction : IQueueAction, IApiError
    {
        /// <summary>
        /// Starts as a new Activity so a derived action never holds null here;
        /// ActivityNotificationsSetReadAction replaces it in its constructor.
        /// </summary>
        public IActivity activity = new Activity();


        public long id { get; set; }


        public ActionStatus Status { get; set; }


        /// <summary>
        /// The base version always throws InternalException, so every action placed in the queue
        /// must override this.
        /// </summary>
        public virtual bool DoAction(ApiService Api, ITransport Transport, string Token)
        {
            throw new BellaTra.Exceptions.InternalException("This particular ActivityAction has not yet been implemented.");
        }


        public bool ErrorExists { get; set; }


        public string ErrorMessage { get; set; }
    }
    
    #endregion ActivityAction


    #region ActivityNotificationsSetReadAction
    [Serializable]
    public sealed class ActivityNotificationsSetReadAction : ActivityAction
    {
        public ActivityNotificationsSetReadAction(IActivity activity)
        {
            this.activity = activity;
        }


        /// <summary>
        /// Returns true whenever the API call returns; a failure reaches the caller only as an
        /// exception from that call.
        /// </summary>
        public override bool DoAction(ApiService Api, ITransport Transport, string Token)
        {
            // Uses idDashboard and idSince from the stored activity.
            Api.Activities_NotificationsSetRead(Transport, Token, activity.idDashboard, activity.idSince);
            return true;
        }
    }
    
    #endregion ActivityNotificationsSetReadAction


}
