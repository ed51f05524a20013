using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BellaTra.Model;
using BellaTra.Exceptions;
using Newtonsoft.Json.Linq;
using System.Reflection;
using BellaTra.Model.Base;
using BellaTra.Controllers;
using BellaTra.Queue;
using BellaTra.Services;

namespace BellaTra.Model
{
    /// <summary>
    /// Task object model.
    /// </summary>
    [Serializable]
    public class Task : DataObject, ITask
    {
        #region Declarations & Property Wrappers

        private long _idDashboard;

        /// <summary>
        /// Id of the Dashboard the task is associated with.
        /// </summary>
        public long idDashboard
        {
            get { return _idDashboard; }
            set { _idDashboard = value; }
        }

        private long _idCreator;

        /// <summary>
        /// Id of the user who created the taks.
        /// </summary>
        public long idCreator
        {
            get { return _idCreator; }
            set { _idCreator = value; }
        }

        private long _idResponsible;

        /// <summary>
        /// Id of the user who is currently responsible for the task.
        /// </summary>
        public long idResponsible
        {
            get { return _idResponsible; }
            set { _idResponsible = value; }
        }

        private long _idLastChange;

        /// <summary>
        /// Id of the user who was last responsible for modification of this task.
        /// </summary>
        public long idLastChange
        {
            get { return _idLastChange; }
            set { _idLastChange = value; }
        }

        private ApiDateTime _TimeCreated = new ApiDateTime();

        /// <summary>
        /// Date and Time when the task was created.
        /// </summary>
        public ApiDateTime TimeCreated
        {
            get { return _TimeCreated; }
            set { _TimeCreated = value; }
        }

        private ApiDateTime _Deadline = new ApiDateTime();

        /// <summary>
        /// Date and Time of a Deadline for the task.
        /// </summary>
        public ApiDateTime Deadline
        {
            get { return _Deadline; }
            set { _Deadline = value; }
        }

        private ApiDateTime _TimeLastChange = new ApiDateTime();

        /// <summary>
        /// Date and Time of last changes of the task.
        /// </summary>
        public ApiDateTime TimeLastChange
        {
            get { return _TimeLastChange; }
            set { _TimeLastChange = value; }
        }

        private string _Title;

        /// <summary>
        /// Name of the Task.
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private int _Star;

        /// <summary>
        /// Number of Stars associated with the Task.
        /// </summary>
        public int Star
        {
            get { return _Star; }
            set { _Star = value; }
        }

        private TaskStatusValue _Status = TaskStatusValue.NULL;

        /// <summary>
        /// Task Status.
        /// </summary>
        public TaskStatusValue Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        private TaskReminderValue _Reminder = TaskReminderValue.NULL;

        /// <summary>
        /// Task Reminder.
        /// </summary>
        public TaskReminderValue Reminder
        {
            get { return _Reminder; }
            set { _Reminder = value; }
        }

        private TaskRepeatingIntervalValue _RepeatingInterval;
        /// <summary>
        /// Task Repeating Interval.
        /// </summary>
        public TaskRepeatingIntervalValue RepeatingInterval
        {
            get { return _RepeatingInterval; }
            set { _RepeatingInterval = value; }
        }

        private long _RepeatingValue;
        /// <summary>
        /// Task Repeating Value.
        /// </summary>
        public long RepeatingValue
        {
            get { return _RepeatingValue; }
            set { _RepeatingValue = value; }
        }

        private bool _Hot;

        public bool Hot
        {
            get { return _Hot; }
            set { _Hot = value; }
        }

        private bool _Public;

        /// <summary>
        /// Task is public.
        /// </summary>
        public bool Public
        {
            get { return _Public; }
            set { _Public = value; }
        }

        private int _From;

        public int From
        {
            get { return _From; }
            set { _From = value; }
        }

        private List<long> _idLabels = new List<long>();

        /// <summary>
        /// List of Labels ID associated with the Task.
        /// </summary>
        public List<long> idLabels
        {
            get { return _idLabels; }
            set { _idLabels = value; }
        }

        private List<Note> _Notes = new List<Note>();

        /// <summary>
        /// List of Notes associated with the Task.
        /// </summary>
        public List<Note> Notes
        {
            get { return _Notes; }
            set { _Notes = value; }
        }

        private List<User> _Privacy = new List<User>();
        /// <summary>
        /// List of Users.
        /// </summary>
        public List<User> Privacy
        {
            get { return _Privacy; }
            set { _Privacy = value; }
        }

        bool _OverdueNotified = false;
        public bool OverdueNotified
        {
            get { return _OverdueNotified; }
            set { _OverdueNotified = value; }
        }

        bool _ReminderNotified = false;
        public bool ReminderNotified
        {
            get { return _ReminderNotified; }
            set { _ReminderNotified = value; }
        }

        #endregion

        #region Data Functions

        /// <summary>
        /// Sets a new ID to the task, updating current data accordingly.
        /// </summary>
        /// <param name="NewId">Id to set to task.</param>
        public void SetId(long NewId)
        {
            long oldId = id;

            // Removing under the old key first keeps one task from sitting in the map under two
            // ids.
            if (Program.p.Tasks.ContainsKey(oldId))
                Program.p.Tasks.Remove(oldId);

            // Add throws if NewId is already a key, leaving the old entry removed and id
            // unchanged.
            Program.p.Tasks.Add(NewId, this);

            // Notes and activities refer to the task by id, so they must follow the new id or they
            // lose their link.
            foreach (Note thisNote in this.Notes)
            {
                thisNote.idTaskExt = NewId;
            }

            foreach (Activity thisActivity in Program.p.Activities)
            {
                if (thisActivity.idTask == oldId)
                    thisActivity.idTask = NewId;
            }

            // The id is updated last because oldId must stay readable while the map and references
            // are rewritten.
            id = NewId;
        }

        #endregion

        #region Task Controller Wrappers

        /// <summary>
        /// Wrapper for SetTaskLabels.
        /// </summary>
        /// <param name="idLabels">list of id of labels to associate with the task.</param>
        /// <returns>Returns <strong>true</strong> if currently successful.</returns>
        public bool SetLabels(List<long> idLabels)
        {
            return TaskController.SetTaskLabels(this,idLabels);
        }

        /// <summary>
        /// Wrapper for SetTaskStars.
        /// </summary>
        /// <param name="Stars">Stars to set to task.</param>
        /// <returns>Returns <strong>true</strong> if currently successful.</returns>
        public bool SetStars(int Stars)
        {
            return TaskController.SetTaskStars(this,Stars);
        }

        /// <summary>
        /// Wrapper for SetTaskResponsible.
        /// </summary>
        /// <param name="idResponsible">Id of user to be assigned as responsible.</param>
        /// <returns>Returns <strong>true</strong> if currently successful.</returns>
        public bool SetResponsible(long idResponsible)
        {
            return TaskController.SetTaskResponsible(this, idResponsible);
        }


        /// <summary>
        /// Wrapper for SetTaskResponsible.
        /// </summary>
        /// <param name="Responsible">User to be assigned as responsible.</param>
        /// <returns>Returns <strong>true</strong> if currently successful.</returns>
        public bool SetResponsible(User Responsible)
        {
            // Responsible must not be null; its id is read before the controller is called.
            return TaskController.SetTaskResponsible(this, Responsible.id);
        }

        /// <summary>
        /// Wrapper for SetTaskStatus.
        /// </summary>
        /// <param name="Status">New Task Status.</param>
        /// <returns>Returns <strong>true</strong> if currently successful.</returns>
        public bool SetStatus(TaskStatusValue Status)
        {
            return TaskController.SetTaskStatus(this, Status);
        }

        public bool SetPrivacy(List<long> idUsers)
        {
            // Always returns false and changes nothing; the Privacy list is left unchanged.
            return false;
        }

        /// <summary>
        /// Moves the task to a different dashboard - also removes from current view.
        /// </summary>
        /// <param name="idDashboard">Id of the dashboard to move the task to.</param>
        /// <returns>Returns <strong>true</strong> if currently successful.</returns>
        public bool SetDashboard(long idDashboard)
        {
            // Move to different Dashboard
            if (Program.CurrentFilter.idCurrentDashboard != idDashboard)
            {
                // Remove from "Current" View
                try
                {
                    // Only leaves the visible list when the target differs from the dashboard
                    // being viewed; a move within the current dashboard keeps it on screen.
                    if (Program.MainWindow.taskList.Items.Contains(this))
                    {
                        // Selection is cleared before removal so no selected item points at a task
                        // that is no longer listed.
                        Program.MainWindow.taskList.ClearSelection(true);
                        Program.MainWindow.taskList.Items.Remove(this);
                    }
                }
                catch (Exception ex)
                {
                    // A UI failure is only logged, so the server move below still runs.
                    Program.Log.WriteLine(MethodInfo.GetCurrentMethod().Name + "() -- Error removing task from current view -- " + ex.Message,LogErrorType.NULL);
                }
            }

            // Move on the server
            return TaskController.SetTaskDashboard(this, idDashboard);
        }

        /// <summary>
        /// Wrapper for SetTaskDeadline.
        /// </summary>
        /// <param name="Deadline">New Task Deadline.</param>
        /// <returns>Returns <strong>true</strong> if currently successful.</returns>
        public bool SetDeadline(ApiDateTime Deadline)
        {
            // A new deadline makes earlier overdue and reminder notices stale, so both flags are
            // reset to let them fire again.
            ResetNotificationFlags();

            bool Result = TaskController.SetTaskDeadline(this, Deadline);

            // A deadline already in the past is swept at once, once it is set, instead of
            // waiting for the next sweep.
            if (Deadline.IsLate())
                ReminderNotifications.SweepTasks();

            return Result;
        }

        /// <summary>
        /// Wrapper for UnsetTaskDeadline.
        /// </summary>
        /// <returns>Returns <strong>true</strong> if currently successful.</returns>
        public bool UnsetDeadline()
        {
            // With no deadline left, the notice flags are reset so a later deadline can notify
            // again.
            ResetNotificationFlags();

            return TaskController.UnsetTaskDeadline(this);
        }

        /// <summary>
        /// Wrapper for SetTaskRepeating.
        /// </summary>
        /// <param name="RepeatingInterval">Ruleset of new repeating interval.</param>
        /// <param name="RepeatingValue">Increment value of repeating interval.</param>
        /// <returns>Returns <strong>true</strong> if currently successful.</returns>
        public bool SetRepeating(TaskRepeatingIntervalValue RepeatingInterval, long RepeatingValue)
        {
            return TaskController.SetTaskRepeating(this, RepeatingInterval, RepeatingValue);
        }

        /// <summary>
        /// Wrapper for UnsetTaskRepeating.
        /// </summary>
        /// <returns>Returns <strong>true</strong> if currently successful.</returns>
        public bool UnsetRepeating()
        {
            return TaskController.UnsetTaskRepeating(this);
        }

        /// <summary>
        /// Wrapper for DeleteTask.
        /// </summary>
        /// <returns>Returns <strong>true</strong> if currently successful.</returns>
        public bool Delete()
        {
            return TaskController.DeleteTask(this);
        }

        /// <summary>
        /// Wrapper for CreateNote.
        /// </summary>
        /// <param name="Note">Note to be created.</param>
        /// <returns>Returns <strong>true</strong> if currently successful.</returns>
        public bool CreateNote(Note Note)
        {
            // Setup Note
            Note.idTaskExt = id;
            // Server time is used, not local clock, so note times line up with server data; create
            // and last-change start equal.
            Note.TimeLastChange = new ApiDateTime(Program.ServerTimeEstimated);
            Note.TimeCreate = Note.TimeLastChange;

            return TaskController.CreateNote(Note);
        }

        /// <summary>
        /// Wrapper for Refresh.
        /// </summary>
        /// <returns>Returns <strong>true</strong> if currently successful.</returns>
        public bool Refresh()
        {
            return TaskController.Refresh(this);
        }

        /// <summary>
        /// Wrapper for Permissions Check.
        /// </summary>
        /// <returns>Returns <strong>true</strong> if currently successful.</returns>
        public bool CheckPermissions()
        {
            return TaskController.HasPermissions(id);
        }

        #endregion

        #region Friendly Version Properties

        /// <summary>
        /// Deadline in Style: "Late", "Today", "Tomorrow", dd/MM/yyyy
        /// </summary>
        public string FriendlyDeadline
        {
            get { 
                // Late applies only to unfinished tasks; a done task with a past deadline falls
                // through to the date checks.
                if (Deadline.IsLate() && (Status != TaskStatusValue.Done))
                    return "Late";

                if (Deadline.IsToday())
                    return "Today";

                if (Deadline.IsTomorrow())
                    return "Tomorrow";

                // Neither late, today nor tomorrow: shown as a short date.
                return Deadline.ToShortDateString(false);
            }
        }

        #endregion

        /// <summary>
        /// Clears both notification flags so the reminder sweep treats the task as not yet
        /// notified.
        /// </summary>
        private void ResetNotificationFlags(){
            this.OverdueNotified = false;
            this.ReminderNotified = false;
        }

        #region FromJSON / ToJSON

        /// <summary>
        /// Created a task based on a JSON string.
        /// </summary>
        /// <param name="JSONString">String which represents a Task in JSON format.</param>
        /// <returns>Returns a Task object created from passed JSON string.</returns>
        public static ITask FromJSON(String JSONString)
        {

            #region Variable

            // Malformed JSON throws here, outside the try, so it is not wrapped in ParseException.
            JObject JSONObject = JObject.Parse(JSONString);
            Task Result = new Task();

            #endregion

            try
            {
                #region JSON Parsing

                Result.id = ApiHelper.IdFromToken(JSONObject["task"]["id_task"]);
                Result.idDashboard = ApiHelper.IdFromToken(JSONObject["task"]["id_dashboard"]);
                Result.idCreator = ApiHelper.IdFromToken(JSONObject["task"]["id_creator"]);
                Result.idResponsible = ApiHelper.IdFromToken(JSONObject["task"]["id_responsible"]);
                Result.From = ApiHelper.IntFromToken(JSONObject["task"]["from"]);
                Result.Title = ApiHelper.StringFromToken(JSONObject["task"]["title"]);
                Result.Status = ApiHelper.TaskStatusFromToken(JSONObject["task"]["status"]);
                // Read as an int and widened to long.
                Result.RepeatingValue = ApiHelper.IntFromToken(JSONObject["task"]["repeating_value"]);
                Result.RepeatingInterval = ApiHelper.RepeatingIntervalFromToken(JSONObject["task"]["repeating_interval"]);
                Result.Star = ApiHelper.IntFromToken(JSONObject["task"]["star"]);
                Result.Reminder = (TaskReminderValue)ApiHelper.IntFromToken(JSONObject["task"]["reminder"]);
                Result.Deleted = ApiHelper.FlagFromToken(JSONObject["task"]["deleted"]);
                Result.Public = ApiHelper.FlagFromToken(JSONObject["task"]["public"]);
                Result.Deadline = ApiHelper.DateFromToken(JSONObject["task"]["deadline"]);
                Result.TimeLastChange = ApiHelper.DateFromToken(JSONObject["task"]["time_lastchange"]);
                Result.TimeCreated = ApiHelper.DateFromToken(JSONObject["task"]["time_created"]);
                // Set after Deadline is assigned, since the assignment replaces the ApiDateTime
                // object and would drop the flag.
                Result.Deadline.AllDay = ApiHelper.FlagFromToken(JSONObject["task"]["all_day"]);

                // Each entry holds a nested label object; only its id is kept on the task, in
                // server order.
                Result.idLabels = ((IEnumerable<JToken>)JSONObject["task"]["labels"]).Select(s => ApiHelper.IdFromToken(s.SelectToken("label.id_label"))).ToList();
                // The full labels are merged into the shared label store, so parsing a task also
                // updates global labels.
                foreach (var LabelToken in ((IEnumerable<JToken>)JSONObject["task"]["labels"]).ToArray())
                    Program.p.Labels.SyncWith(Label.FromJSON(LabelToken.ToString()));
                // Notes are appended to the fresh list of the new Task; a missing notes array
                // throws and is wrapped below.
                foreach (var NoteToken in ((IEnumerable<JToken>)JSONObject["task"]["notes"]).ToArray())
                    Result.Notes.Add(Note.FromJSON(NoteToken.ToString()));

                #endregion
            }
            catch (Exception ex)
            {
                // Any failure in a field wraps into ParseException with the inner exception kept;
                // the half-built task is discarded, though label syncs already done stay.
                throw new ParseException("Cannot Parse Task from JSON -- " + ex.Message, ex);
            }

            return Result;
        }
        
        #endregion

        public override string ToString()
        {
            // Using a StringBuilder since its a problem with the string overload stacking in a large TreeView
            var displayName = new StringBuilder();

            // Done state check
            if (this.Status == TaskStatusValue.Done)
            {
                // Prefix marks done tasks; for example a done task with 3 stars titled "Report"
                // reads "[x] 3* Report ".
                displayName.Append("[x] ");
            }
            else
            {
                displayName.Append("[ ] ");
            }

            // Star count is shown with an asterisk, so 0 stars still prints "0* ".
            displayName.Append(this.Star.ToString() + "* ");

            displayName.Append(this.Title + " ");


            return displayName.ToString();
        }
    }
}
