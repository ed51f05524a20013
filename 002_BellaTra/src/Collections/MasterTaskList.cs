using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BellaTra.Model;
using BellaTra.Model.Filters;

namespace BellaTra.Collections
{
    /// <summary>
    /// Keyed by task id, so a task held here is always the latest copy the server sent for that
    /// id.
    /// </summary>
    [Serializable]
    public class MasterTaskList : Dictionary<long, Task>
    {
        public MasterTaskList() { }
        protected MasterTaskList(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Updates the task list with the tasks the server sent: deleted tasks are dropped, the
        /// others replace the held copy or are added.
        /// </summary>
        public void SyncWith(TaskList TaskList)
        {
            foreach (Task task in TaskList)
            {
                Task held;
                // A newer copy with the same deadline keeps the notices already shown for it.
                if (TryGetValue(task.id, out held) && held.Deadline == task.Deadline)
                {
                    task.OverdueNotified = held.OverdueNotified;
                    task.ReminderNotified = held.ReminderNotified;
                }

                if (task.Deleted)
                    Remove(task.id);
                else
                    this[task.id] = task;
            }

            if (Program.MainWindow != null && !Program.MainWindow.IsDisposed)
                Program.MainWindow.InvalidateViewTask();
        }

        public void SyncWith(Task Task)
        {
            // Wraps the single task so it follows the same rules as a full list.
            TaskList list = new TaskList();
            list.Add(Task);
            SyncWith(list);
        }

        /// <summary>
        /// Returns the tasks the filter lets through.
        /// </summary>
        public TaskList GetTasks(TaskFilter TaskFilter)
        {
            return TaskFilter.FilterTasks(this.ToTaskList());
        }
    }
}
