/*
 * Queued label operations. Each concrete action wraps one label and, in DoAction, calls a single
 * ApiService method with the given transport and token, then reports success as a bool. Delete
 * marks the label deleted, and the title update checks the title that comes back. Create and
 * refresh push the server's label into Program.p.Labels through SyncWith. The base class holds the
 * shared label, the action id and the status and error properties, and a subclass that does not
 * override DoAction throws.
 */
using System;
using System.Collections.Generic;
using BellaTra.Services;
using BellaTra.Transport;
using BellaTra.Model;
using BellaTra.Model.Base;
using BellaTra.Collections;
using BellaTra.Exceptions;

namespace BellaTra.Queue.Actions
{
    [Serializable()]
    public abstract class LabelAction : Queue.Actions.Base.IQueueAction, IApiError
    {
        public ILabel label;
        public long id { get; set; }

        #region IQueueAction Members

        public Base.ActionStatus Status { get; set; }

        public bool ErrorExists { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>
        /// This is the fallback for a subclass without its own API call; every subclass here
        /// overrides it.
        /// </summary>
        public virtual bool DoAction(ApiService Api, ITransport Transport, string Token)
        {
            throw new InternalException("This particular TaskAction has not yet been implemented.");
        }

        #endregion
    }

    [Serializable()]
    public sealed class LabelDeleteAction : LabelAction, Queue.Actions.Base.IDeleteAction
    {
        public LabelDeleteAction(ILabel label)
        {
            this.label = label;
        }

        public override bool DoAction(ApiService Api, ITransport Transport, string Token)
        {
            IStatsResult result = Api.Labels_Delete(Transport, Token, label.id);
            // A null result and a false Result both count as failure, and in either case the local
            // label is left untouched.
            if (result != null && result.Result)
            {
                label.Deleted = true;
                return true;
            }
            else
                return false;
        }
    }

    [Serializable()]
    public sealed class LabelSetTitleAction : LabelAction, Queue.Actions.Base.IUpdateAction
    {
        public LabelSetTitleAction(ILabel label)
        {
            this.label = label;
        }

        public override bool DoAction(ApiService Api, ITransport Transport, string Token)
        {
            ILabel labelResult = Api.Labels_SetTitle(Transport, Token, label.id, label.Title);

            // The update counts as a success only when the server returns the same title that was
            // sent.
            if (labelResult != null && label.Title == labelResult.Title)
            {
                label.Title = labelResult.Title;
                return true;
            }
            else
                return false;
        }
    }

    [Serializable()]
    public sealed class LabelCreateAction : LabelAction, Queue.Actions.Base.ICreateAction
    {
        public LabelCreateAction(ILabel label)
        {
            this.label = label;
        }

        public override bool DoAction(ApiService Api, ITransport Transport, string Token)
        {
            ILabel newLabel = Api.Labels_Create(Transport, Token, label.idDashboard, label.Title);

            if (newLabel != null)
            {
                // The lookup uses this action's own id, not label.id. When an entry with that key
                // exists, it is given the server-assigned id before the returned label is synced
                // in.
                if (Program.p.Labels.ContainsKey(id))
                    Program.p.Labels[id].SetId(newLabel.id);
                // SyncWith takes the concrete Label type, so a returned ILabel of any other type
                // throws InvalidCastException here.
                Program.p.Labels.SyncWith((Label)newLabel);
                return true;
            }
            else
                return false;
        }
    }

    [Serializable()]
    public sealed class LabelRefreshAction : LabelAction
    {
        public LabelRefreshAction(ILabel label)
        {
            this.label = label;
        }

        public override bool DoAction(ApiService Api, ITransport Transport, string Token)
        {
            // Fetches the server copy by id and merges it into the shared label collection; a null
            // result means failure and nothing is merged.
            ILabel labelResult = Api.Labels_View(Transport, Token, label.id);
            if (labelResult != null)
            {
                Program.p.Labels.SyncWith((Label)labelResult);
                return true;
            }
            else
                return false;
        }
    }
}
