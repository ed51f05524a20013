/*
 * Queued operations on a single task. Each DoAction sends one API call with the given transport
 * and token and then copies what the server returned into local state. DoAction returns true when
 * the reply is accepted, and false when the call yielded null or the reply does not match what was
 * requested. Most actions change the Task object they were built with, but create and refresh go
 * through Program.p.Tasks, and title and status replace the action's task field instead. The id,
 * Status and error members are plain storage with no logic in this file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BellaTra;
using BellaTra.Queue.Actions.Base;
using BellaTra.Collections;
using BellaTra.Model.Base;
using BellaTra.Model;
using BellaTra.Classes;
using BellaTra.Exceptions;
using BellaTra.Transport;

namespace BellaTra.Queue.Actions
{
    [Serializable()]
    public abstract class TaskAction : IQueueAction, IApiError
    {
        /// <summary>
        /// The task whose current values are sent to the server. Every constructor here sets it to
        /// the caller's object, so changes made through this field reach that same object.
        /// </summary>
        public Task task;
        public UserList users;

        private long _id;
        /// <summary>
        /// TaskCreateAction uses this as the key for looking up the matching local entry in
        /// Program.p.Tasks.
        /// </summary>
        public long id { get { return this._id; } set { this._id = value; } }

        private ActionStatus _status;
        public ActionStatus Status { get { return this._status; } set { this._status = value; } }

        private bool _errorExists;
        public bool ErrorExists { get { return this._errorExists; } set { this._errorExists = value; } }

        private string _errorMessage;
        public string ErrorMessage { get { return this._errorMessage; } set { this._errorMessage = value; } }

        /// <summary>
        /// A subclass that does not override this throws InternalException instead of reporting
        /// false.
        /// </summary>
        public virtual bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
            { throw new InternalException("This particular TaskAction has not yet been implemented."); }
    }

    [Serializable]
    public sealed class TaskCreateAction
        : TaskAction, ICreateAction
    {
        public TaskCreateAction(Task task)
        {
            this.task = task;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            // Sends every field of the local task in one call. idLabels is turned into an array
            // for the call.
            ITask result = Api.Tasks_Create(
                Transport,
                Token,
                task.Title, 
                task.Deadline, 
                task.idResponsible, 
                task.idDashboard, 
                task.Reminder,
                task.Status, 
                task.Star, 
                task.RepeatingInterval, 
                task.RepeatingValue, 
                task.idLabels.ToArray());

            if (result != null)
            {
                // If a local entry is stored under this action's id, it is given the
                // server-assigned id before SyncWith receives the server copy. SyncWith runs
                // whether or not that entry exists.
                if (Program.p.Tasks.ContainsKey(this.id))
                    Program.p.Tasks[this.id].SetId(result.id);

                Program.p.Tasks.SyncWith((Task)result);
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class TaskSetTitleAction
        : TaskAction, IUpdateAction
    {
        public TaskSetTitleAction(Task task)
        {
            this.task = task;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            // Sends only the id and the new title. The reply is not compared with what was sent.
            ITask result = Api.Tasks_SetTitle(Transport, Token, task.id, task.Title);
            if (result != null)
            {
                // This replaces the action's own reference with a deep clone of the reply. The
                // Task object passed to the constructor is not updated by this step.
                this.task = BellaTra.Classes.ObjectCopier.DeepClone((Task)result);
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class TaskDeleteAction
        : TaskAction, IDeleteAction
    {
        public TaskDeleteAction(Task task)
        {
            this.task = task;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            IStatsResult result = Api.Tasks_Delete(Transport, Token, task.id);
            // Success needs both a reply and a true Result. The local task is then flagged Deleted
            // rather than removed from any collection.
            if (result != null && result.Result)
            {
                task.Deleted = true;
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class TaskUnsetDeadlineAction
        : TaskAction, IUpdateAction
    {
        public TaskUnsetDeadlineAction(Task task)
        {
            this.task = task;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            ITask result = Api.Tasks_UnsetDeadline(Transport, Token, task.id);
            if (result != null)
            {
                // Copies whatever deadline the server now reports, with no check against a value
                // sent.
                task.Deadline = result.Deadline;
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class TaskSetDeadlineAction
        : TaskAction, IUpdateAction
    {
        public TaskSetDeadlineAction(Task task)
        {
            this.task = task;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            ITask result = Api.Tasks_SetDeadline(Transport, Token, task.id, this.task.Deadline);
            // The server must echo exactly the deadline that was sent, compared with ==. On a
            // mismatch the method returns false and the local deadline stays as it was. When it
            // matches, the assignment below leaves the value the same.
            if (result != null && (this.task.Deadline == result.Deadline))
            {
                task.Deadline = result.Deadline;
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class TaskUnsetRepeatingAction
        : TaskAction, IUpdateAction
    {
        public TaskUnsetRepeatingAction(Task task)
        {
            this.task = task;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            ITask result = Api.Tasks_UnsetRepeating(Transport, Token, task.id);
            // Only one of the two conditions has to hold. For example, a reply with interval NULL
            // and value 3 is accepted, and 3 is then copied into the local task.
            if (result != null &&
                (result.RepeatingInterval == TaskRepeatingIntervalValue.NULL ||
                result.RepeatingValue == 0))
            {
                task.RepeatingValue = result.RepeatingValue;
                task.RepeatingInterval = result.RepeatingInterval;
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class TaskSetRepeatingAction
        : TaskAction, IUpdateAction
    {
        public TaskSetRepeatingAction(Task task)
        {
            this.task = task;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            ITask result = Api.Tasks_SetRepeating(Transport, Token, task.id, task.RepeatingInterval, task.RepeatingValue);
            // Unlike unset, both the value and the interval must match what was sent before the
            // method reports success.
            if (result != null && (this.task.RepeatingValue == result.RepeatingValue && this.task.RepeatingInterval == result.RepeatingInterval))
            {
                task.RepeatingInterval = result.RepeatingInterval;
                task.RepeatingValue = result.RepeatingValue;
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class TaskSetWorkspaceAction
        : TaskAction, IUpdateAction
    {
        public TaskSetWorkspaceAction(Task task)
        {
            this.task = task;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            ITask result = Api.Tasks_SetWorkspace(Transport, Token, task.id, task.idDashboard);
            // Accepted only when the returned workspace id equals the one requested.
            if (result != null && (this.task.idDashboard == result.idDashboard))
            {
                task.idDashboard = result.idDashboard;
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class TaskSetStatusAction
        : TaskAction, IUpdateAction
    {
        public TaskSetStatusAction(Task task)
        {
            this.task = task;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            ITask result = Api.Tasks_SetStatus(Transport, Token, task.id, task.Status);
            if (result != null)
            {
                // This keeps the returned object itself, not a clone as in the title action, and
                // the Task object passed in is left unchanged. The cast throws
                // InvalidCastException if the reply is some other ITask implementation.
                this.task = (Task)result;
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class TaskSetReminderAction
        : TaskAction, IUpdateAction
    {
        public TaskSetReminderAction(Task task)
        {
            this.task = task;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            ITask result = Api.Tasks_SetReminder(Transport, Token, task.id, task.Reminder);
            if (result != null)
            {
                // The reminder, star and label actions all take the server's value as is, without
                // comparing it to what was sent.
                task.Reminder = result.Reminder;
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class TaskSetStarAction
        : TaskAction, IUpdateAction
    {
        public TaskSetStarAction(Task task)
        {
            this.task = task;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            ITask result = Api.Tasks_SetStar(Transport, Token, task.id, task.Star);
            if (result != null)
            {
                task.Star = result.Star;
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class TaskChangeLabelsAction
        : TaskAction, IUpdateAction
    {
        public TaskChangeLabelsAction(Task task)
        {
            this.task = task;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            ITask result = Api.Tasks_ChangeLabels(Transport, Token, task.id, task.idLabels.ToArray());
            if (result != null)
            {
                // The task's labels become the reply's idLabels.
                task.idLabels = result.idLabels;
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class TaskSetResponsibleAction
        : TaskAction, IUpdateAction
    {
        public TaskSetResponsibleAction(Task task)
        {
            this.task = task;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            ITask result = Api.Tasks_SetResponsible(Transport, Token, task.id, task.idResponsible);
            // Only checks that the responsible id was echoed. Nothing is written back, because the
            // local task already holds the value that was sent.
            if (result != null && (this.task.idResponsible == result.idResponsible))
            {
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class TaskUnsetResponsibleAction
        : TaskAction, IUpdateAction
    {
        public TaskUnsetResponsibleAction(Task task)
        {
            this.task = task;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            ITask result = Api.Tasks_UnsetResponsible(Transport, Token, task.id);
            // A responsible id of 0 is what this code treats as unset. A reply with any other id
            // counts as failure.
            if (result != null && result.idResponsible == 0)
            {
                task.idResponsible = 0;
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class TaskPrivacyAction
        : TaskAction, IUpdateAction
    {
        public TaskPrivacyAction(Task task)
        {
            this.task = task;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            // Only whether a UserList came back matters here. Its contents are not stored.
            UserList result = Api.Tasks_Privacy(Transport, Token, task.id);
            if (result != null)
            {
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class TaskRefreshAction
        : TaskAction
    {
        public TaskRefreshAction(Task task)
        {
            this.task = task;
        }

        public override bool DoAction(BellaTra.Services.ApiService Api, ITransport Transport, string Token)
        {
            // Fetches the server's current copy and merges it into Program.p.Tasks. The action's
            // own task field is not touched.
            ITask result = Api.Tasks_View(Transport, Token, task.id);
            if (result != null)
            {
                Program.p.Tasks.SyncWith((Task)result);
                return true;
            }
            return false;
        }
    }

}
