/*
 * Queued actions that send one note's create, delete or refresh to the server through ApiService
 * and then bring the local task model in line with the reply. Each action holds the note it works
 * on. DoAction receives the API, transport and token, and returns true when the step went through.
 * Create and refresh write the server's note back into the matching task's Notes list in
 * Program.p.Tasks.
 */
using System;
using System.Collections.Generic;
using BellaTra.Services;
using BellaTra.Transport;
using BellaTra.Exceptions;
using BellaTra.Model.Base;
using BellaTra.Model;
using System.IO;

namespace BellaTra.Queue.Actions
{
    [Serializable]
    public abstract class NoteAction : Queue.Actions.Base.IQueueAction, IApiError
    {
        /// <summary>
        /// The note this action works on, set by each constructor; after a successful create it is
        /// replaced by the server's copy.
        /// </summary>
        public INote note;
        public long id { get; set; }
        public Queue.Actions.Base.ActionStatus Status { get; set; }
        public bool ErrorExists { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Fallback for subclasses that don't override it: it throws InternalException instead of
        /// returning a result.
        /// </summary>
        public virtual bool DoAction(ApiService Api, ITransport Transport, string Token)
        {
            throw new InternalException("This particular NoteAction has not yet been implemented.");
        }
    }

    [Serializable]
    public sealed class NoteDeleteAction : NoteAction, Queue.Actions.Base.IDeleteAction
    {
        public NoteDeleteAction(INote note)
        {
            this.note = note;
        }
        /// <summary>
        /// Deletes by the note's id. The note is only flagged Deleted and is not removed from any
        /// list, and only when the reply is non-null with Result true; any other reply returns
        /// false and leaves the note unchanged.
        /// </summary>
        public override bool DoAction(ApiService Api, ITransport Transport, string Token)
        {
            IStatsResult sr = Api.Tasks_NoteDelete(Transport, Token, note.id);
            if (sr != null && sr.Result)
            {
                note.Deleted = true;
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class NoteCreateAction : NoteAction, Queue.Actions.Base.ICreateAction
    {
        public NoteCreateAction(INote note)
        { 
            this.note = note;
        }
        public override bool DoAction(ApiService Api, ITransport Transport, string Token)
        {
            INote result;
            // A note with no FileName is text only, sent with just the task id and message.
            if (string.IsNullOrEmpty(note.FileName))
            {
                result = Api.Tasks_NoteCreate(Transport, Token, note.idTaskExt, note.Message);
            }
            else
            {
                // The note keeps its full path, so a second run of this action opens the same file;
                // only the bare file name is sent. The file is closed on every way out.
                using (FileStream data = new FileStream(note.FileName, FileMode.Open, FileAccess.Read))
                    result = Api.Tasks_NoteCreate(Transport, Token, note.idTaskExt, note.Message, Path.GetFileName(note.FileName), data);
            }
            // A null reply returns false and leaves both this action's note and the task's list
            // unchanged.
            if(result != null)
            {
                // The server's note replaces the local one, in its task's list too, so fields the
                // server assigns (its id, the file's address) are taken from the response.
                if (Program.p.Tasks.ContainsKey(note.idTaskExt))
                {
                    List<Note> notes = Program.p.Tasks[note.idTaskExt].Notes;
                    // The match is by reference, so only this exact object is swapped; the cast
                    // below requires the reply to be a Note.
                    int index = notes.FindIndex(s => ReferenceEquals(s, note));
                    if (index >= 0)
                        notes[index] = (Note)result;
                }
                // This is set even when the task isn't loaded locally, so on success the action
                // always ends up holding the server's note.
                note = result;
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public sealed class NoteRefreshAction : NoteAction
    {

        public NoteRefreshAction(INote note)
        { 
            this.note = note;
        }
        public override bool DoAction(ApiService Api, ITransport Transport, string Token)
        {
            // Fetches the note by id, then files it under the task named by the reply's idTaskExt,
            // not the local note's.
            INote newNote = Api.Tasks_NoteView(Transport, Token, note.id);
            if (newNote != null)
            {
                if (Program.p.Tasks.ContainsKey(newNote.idTaskExt))
                {
                    Note oldNote = Program.p.Tasks[newNote.idTaskExt].Notes.Find(s => s.id == newNote.id);
                    if (oldNote != null)
                    {
                        // The old copy is removed and the new one appended, so a refreshed note
                        // moves to the end of the list; with no old copy it is simply appended.
                        Program.p.Tasks[newNote.idTaskExt].Notes.Remove(oldNote);
                        Program.p.Tasks[newNote.idTaskExt].Notes.Add((Note)newNote);
                    }
                    else
                    {
                        Program.p.Tasks[newNote.idTaskExt].Notes.Add((Note)newNote);
                    }
                } 
            }

            // Returns true whether or not the server sent a note and whether or not its task is
            // loaded.
            return true;
        }
    }
}
