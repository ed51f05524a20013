/*
 * Applies user edits to tasks and notes held in Program.p. Apart from CreateTask and the two
 * refresh methods, each method first asks HasPermissions whether the current user may touch the
 * task, then changes the in-memory object, queues a matching action built from it on
 * Program.p.Queue and asks the main window to redraw. The action is built after the field is set.
 * HasPermissions reads Program.p.Tasks, so a task that is missing from that dictionary fails every
 * check, whether it is unknown or already deleted.
 */
using System.Collections.Generic;
using BellaTra.Model;
using BellaTra.Model.Base;
using BellaTra.Queue.Actions;

namespace BellaTra.Controllers
{
    public static class TaskController
    {
        /// <summary>
        /// The id comes from Queue.Add and is set on the task before the task is stored in
        /// Program.p.Tasks under it, so the dictionary key and Task.id match. No permission check
        /// runs here; HasPermissions would return false because the task is not yet in Tasks.
        /// </summary>
        public static long CreateTask(Task Task)
        {
            long id = Program.p.Queue.Add(new TaskCreateAction(Task));
            Task.id = id;
            Program.p.Tasks.Add(Task.id, Task);

            Program.MainWindow.taskList.InsertTask(Task);
            Program.MainWindow.InvalidateViewTask();

            return id;
        }

        /// <summary>
        /// Deleted is set before the delete action is queued. The task leaves Program.p.Tasks only
        /// after the permission check, which needs it there. Afterwards every permission-checked
        /// call for this id returns false.
        /// </summary>
        public static bool DeleteTask(Task Task)
        {
            if (HasPermissions(Task.id))
            {
                Task.Deleted = true;
                Program.p.Queue.Add(new TaskDeleteAction(Task));
                Program.p.Tasks.Remove(Task.id);

                if (Program.MainWindow != null && !Program.MainWindow.IsDisposed)
                {
                    // When this task is the one open in the detail view, the view is switched to
                    // id -1 so it no longer holds the removed task.
                    if (Program.MainWindow.taskView.idCurrent == Task.id)
                        Program.MainWindow.taskView.OpenTask(-1);
                    Program.MainWindow.taskList.Items.Remove(Task);
                    Program.MainWindow.taskList.ClearSelection(true);
                    Program.MainWindow.InvalidateViewTask();
                }

                return true;
            }
            else
                return false;
        }

        public static bool SetTaskStars(Task Task, int Star)
        {
            if (HasPermissions(Task.id))
            {
                Task.Star = Star;
                Program.p.Queue.Add(new TaskSetStarAction(Task));
                Program.MainWindow.InvalidateViewTask();
                return true;
            }
            else
                return false;
        }

        public static bool SetTaskStatus(Task Task, TaskStatusValue Status)
        {
            if (HasPermissions(Task.id))
            {
                Task.Status = Status;
                Program.p.Queue.Add(new TaskSetStatusAction(Task));
                Program.MainWindow.InvalidateViewTask();
                return true;
            }
            else
                return false;
        }

        public static bool SetTaskTitle(Task Task, string Title)
        {
            if (HasPermissions(Task.id))
            {
                Task.Title = Title;
                Program.p.Queue.Add(new TaskSetTitleAction(Task));
                Program.MainWindow.InvalidateViewTask();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns false without changing anything when the caller lacks permission, like the other
        /// setters.
        /// </summary>
        public static bool SetTaskReminder(Task Task, TaskReminderValue Reminder)
        {
            if (HasPermissions(Task.id))
            {
                Task.Reminder = Reminder;
                // A new reminder time may notify again.
                Task.ReminderNotified = false;
                Program.p.Queue.Add(new TaskSetReminderAction(Task));
                Program.MainWindow.InvalidateViewTask();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// HasPermissions grants access to the responsible user. Suppose the user did not create
        /// the task and changes idResponsible from Self.id to 7. From then on, the user's checks on
        /// this task depend on the dashboard alone.
        /// </summary>
        public static bool SetTaskResponsible(Task Task, long idResponsible)
        {
            if (HasPermissions(Task.id))
            {
                Task.idResponsible = idResponsible;
                Program.p.Queue.Add(new TaskSetResponsibleAction(Task));
                Program.MainWindow.InvalidateViewTask();
                return true;
            }
            else
                return false;
        }

        public static bool SetTaskLabels(Task Task, List<long> idLabels)
        {
            if (HasPermissions(Task.id))
            {
                Task.idLabels = idLabels;
                Program.p.Queue.Add(new TaskChangeLabelsAction(Task));
                Program.MainWindow.InvalidateViewTask();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Labels are cleared before the dashboard id changes, so the task is queued with an empty
        /// label list. The task is also taken out of the visible task list.
        /// </summary>
        public static bool SetTaskDashboard(Task Task, long idDashboard)
        {
            if (HasPermissions(Task.id))
            {
                Task.idLabels.Clear();
                Task.idDashboard = idDashboard;
                Program.p.Queue.Add(new TaskSetWorkspaceAction(Task));

                if (Program.MainWindow != null && !Program.MainWindow.IsDisposed)
                {
                    Program.MainWindow.InvalidateViewTask();
                    Program.MainWindow.taskList.Items.Remove(Task);
                }
                return true;
            }
            else
                return false;
        }

        public static bool SetTaskDeadline(Task Task, ApiDateTime Deadline)
        {
            if (HasPermissions(Task.id))
            {
                Task.Deadline = Deadline;
                Program.p.Queue.Add(new TaskSetDeadlineAction(Task));
                Program.MainWindow.InvalidateViewTask();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// The deadline is reset to a default-constructed ApiDateTime rather than to null.
        /// </summary>
        public static bool UnsetTaskDeadline(Task Task)
        {
            if (HasPermissions(Task.id))
            {
                Task.Deadline = new ApiDateTime();
                Program.p.Queue.Add(new TaskUnsetDeadlineAction(Task));
                Program.MainWindow.InvalidateViewTask();
                return true;
            }
            else
                return false;
        }

        public static bool SetTaskRepeating(Task Task, TaskRepeatingIntervalValue RepeatingInterval, long RepeatingValue)
        {
            if (HasPermissions(Task.id))
            {
                Task.RepeatingInterval = RepeatingInterval;
                Task.RepeatingValue = RepeatingValue;
                Program.p.Queue.Add(new TaskSetRepeatingAction(Task));
                Program.MainWindow.InvalidateViewTask();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// No repeat is stored as interval NULL with value 0.
        /// </summary>
        public static bool UnsetTaskRepeating(Task Task)
        {
            if (HasPermissions(Task.id))
            {
                Task.RepeatingInterval = TaskRepeatingIntervalValue.NULL;
                Task.RepeatingValue = 0;
                Program.p.Queue.Add(new TaskUnsetRepeatingAction(Task));
                Program.MainWindow.InvalidateViewTask();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Queues a refresh with no permission check and no view update, and always returns true.
        /// </summary>
        public static bool Refresh(Task Task)
        {
            Program.p.Queue.Add(new TaskRefreshAction(Task));
            return true;
        }

        /// <summary>
        /// Like Refresh, this queues the note refresh unconditionally and returns true.
        /// </summary>
        public static bool RefreshNote(Note Note)
        {
            Program.p.Queue.Add(new NoteRefreshAction(Note));
            return true;
        }

        /// <summary>
        /// Permission is checked against the note's parent task through idTaskExt. That check also
        /// ensures Tasks has the key before it is indexed, so the null test only covers a null
        /// stored value. The note is inserted at index 0, which puts the newest note first.
        /// </summary>
        public static bool CreateNote(Note Note)
        {
            if (HasPermissions(Note.idTaskExt))
            {
                Task Task = Program.p.Tasks[Note.idTaskExt];
                if (Task != null)
                {
                    Task.Notes.Insert(0, Note);
                    Program.p.Queue.Add(new NoteCreateAction(Note));
                    Program.MainWindow.InvalidateViewTask();
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        public static bool DeleteNote(Note Note)
        {
            ITask Task = Program.p.Tasks[Note.idTaskExt];
            // Program.p.Tasks is indexed before the null check, so a null Note throws at the
            // indexer above rather than returning false.
            if (HasPermissions(Task.id) && Note != null)
            {
                // The delete action is queued before the note is removed from the task's Notes
                // list.
                Program.p.Queue.Add(new NoteDeleteAction(Note));
                Task.Notes.Remove(Note);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Suppose Self.id is 5. A task with idCreator 5 passes at once. A task with idCreator 3
        /// and idResponsible 4 gets its answer from DashboardController.HasPermissions for its
        /// idDashboard. An id that is not in Tasks gives false.
        /// </summary>
        public static bool HasPermissions(long idTask)
        {
            if (Program.p.Tasks.ContainsKey(idTask))
            {
                Task Task = Program.p.Tasks[idTask];
                if (Task.idCreator == Program.p.Self.id || Task.idResponsible == Program.p.Self.id)
                    return true;
                else
                    return DashboardController.HasPermissions(Task.idDashboard);
            }
            else
            {
                return false;
            }
        }
    }
}
