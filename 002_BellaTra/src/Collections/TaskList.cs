/*
 * Holds tasks in a list and runs bulk operations over them. It parses a task array from JSON,
 * selects subsets by index or by filter, and merges an update list into the current one by task
 * id. Bulk setters and Delete call the matching Task method on each task and report whether all of
 * them succeeded. Summary getters return one shared value across the tasks, or a marker when there
 * is none: -1 for responsible and star, and NULL for status.
 */
namespace BellaTra.Collections
{
    using BellaTra.Exceptions;
    using BellaTra.Model;
    using BellaTra.Model.Base;
    using BellaTra.Model.Filters;
    using BellaTra.Properties;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    [Serializable]
    public class TaskList : List<Task>
    {
        /// <summary>
        /// Expects a JSON object with a "tasks" array and parses each element with Task.FromJSON,
        /// keeping their order.
        /// </summary>
        public static TaskList FromJSON(string JSONString)
        {
            TaskList list;
            try
            {
                list = new TaskList();
                JObject json = JObject.Parse(JSONString);
                // A missing "tasks" key yields null here, which the next check turns into a
                // ParseException.
                JToken[] tokenArray = (json["tasks"] != null) ? json["tasks"].ToArray<JToken>() : null;
                if (tokenArray == null)
                {
                    throw new ParseException("No task-related JSON objects were found in the given string.");
                }
                foreach (JToken token in tokenArray)
                {
                    list.Add((Task)Task.FromJSON(token.ToString()));
                }
            }
            catch (Exception exception)
            {
                // Every failure, including the missing-array case above, reaches the caller as a
                // ParseException that wraps the cause.
                throw new ParseException("Cannot Parse TaskList from JSON -- " + exception.Message, exception);
            }
            return list;
        }

        /// <summary>
        /// Keeps the selector's order and any repeated indexes, and an index outside the list
        /// throws.
        /// </summary>
        public TaskList GetList(List<int> IndexSelector)
        {
            TaskList list = new TaskList();
            foreach (int index in IndexSelector)
            {
                list.Add(base[index]);
            }
            return list;
        }

        public TaskList GetList(TaskFilter TaskFilter)
        {
            return TaskFilter.FilterTasks(this);
        }

        /// <summary>
        /// Matches tasks by id and keeps this list's order, swapping in the overwrite version where
        /// there is one and appending new tasks after it. Deleted tasks are dropped in both cases.
        /// For example, this list [1, 2, 3] merged with [2', 3 deleted, 4, 5 deleted] gives [1, 2',
        /// 4].
        /// </summary>
        public TaskList Merge(TaskList OverwriteList)
        {
            List<Task> addedTasks = new List<Task>();
            List<Task> keptTasks = new List<Task>();
            foreach (Task task in OverwriteList)
            {
                // Only ids that are absent from this list count as added, and a new task that is
                // already deleted is never added.
                if (this.FirstOrDefault<Task>(s => s.id == task.id) == null)
                {
                    if (task.Deleted)
                    {
                        continue;
                    }
                    addedTasks.Add(task);
                }
            }
            foreach (Task task in this)
            {
                Task overwriteTask = OverwriteList.FirstOrDefault<Task>(s => s.id == task.id);
                if (overwriteTask == null)
                {
                    keptTasks.Add(task);
                }
                else
                {
                    // A deleted overwrite removes the existing task from the result, instead of
                    // replacing it.
                    if (overwriteTask.Deleted)
                    {
                        continue;
                    }
                    keptTasks.Add(overwriteTask);
                }
            }
            TaskList merged = new TaskList();
            merged.AddRange(keptTasks);
            merged.AddRange(addedTasks);
            return merged;
        }

        /// <summary>
        /// Keeps going after a failure, so every task gets a delete attempt.
        /// </summary>
        public bool Delete()
        {
            bool allDeleted = true;
            foreach (Task task in this)
            {
                if (!task.Delete())
                {
                    allDeleted = false;
                }
            }
            return allDeleted;
        }

        /// <summary>
        /// An empty list gives NULL. Otherwise the result is Undone if any task is Undone and Done
        /// if none are, so [Done, Undone] gives Undone.
        /// </summary>
        public TaskStatusValue GetStatus()
        {
            if (base.Count == 0)
            {
                return TaskStatusValue.NULL;
            }
            bool noneUndone = true;
            foreach (Task task in this)
            {
                if (task.Status == TaskStatusValue.Undone)
                {
                    noneUndone = false;
                }
            }
            return (noneUndone ? TaskStatusValue.Done : TaskStatusValue.Undone);
        }

        /// <summary>
        /// Label ids that are missing from Program.p.Labels are skipped, and Distinct removes
        /// labels that several tasks share.
        /// </summary>
        public LabelList GetLabelList()
        {
            LabelList labels = new LabelList();
            foreach (Task task in this)
            {
                foreach (long idLabel in task.idLabels)
                {
                    if (Program.p.Labels.ContainsKey(idLabel))
                    {
                        labels.Add(Program.p.Labels[idLabel]);
                    }
                }
            }
            return ListConversions.ToLabelList(labels.Distinct<Label>());
        }

        /// <summary>
        /// Returns the responsible id only if every task has the same one, and -1 if the list is
        /// empty or mixed. For example, [5, 5, 7] gives -1.
        /// </summary>
        public long GetResponsible()
        {
            long idResponsible = -1L;
            if (base.Count > 0)
            {
                idResponsible = base[0].idResponsible;
            }
            foreach (Task task in this)
            {
                if (idResponsible != task.idResponsible)
                {
                    idResponsible = -1L;
                }
            }
            return idResponsible;
        }

        /// <summary>
        /// Works the same way for stars: for example, [3, 3] gives 3, and [3, 1] or an empty list
        /// gives -1.
        /// </summary>
        public int GetStar()
        {
            int star = -1;
            if (base.Count > 0)
            {
                star = base[0].Star;
            }
            foreach (Task task in this)
            {
                if (star != task.Star)
                {
                    star = -1;
                }
            }
            return star;
        }

        /// <summary>
        /// Like every bulk setter here, it calls each task even after a failure and returns false
        /// if any call failed.
        /// </summary>
        public bool SetStatus(TaskStatusValue Status)
        {
            bool allSet = true;
            foreach (Task task in this)
            {
                if (!task.SetStatus(Status))
                {
                    allSet = false;
                }
            }
            return allSet;
        }

        public bool SetResponsible(long idResponsible)
        {
            bool allSet = true;
            foreach (Task task in this)
            {
                if (!task.SetResponsible(idResponsible))
                {
                    allSet = false;
                }
            }
            return allSet;
        }

        public bool SetStars(int Stars)
        {
            bool allSet = true;
            foreach (Task task in this)
            {
                if (!task.SetStars(Stars))
                {
                    allSet = false;
                }
            }
            return allSet;
        }

        public bool SetDashboard(long idDashboard)
        {
            bool allSet = true;
            foreach (Task task in this)
            {
                if (!task.SetDashboard(idDashboard))
                {
                    allSet = false;
                }
            }
            return allSet;
        }

        public bool SetDeadline(ApiDateTime Deadline)
        {
            bool allSet = true;
            foreach (Task task in this)
            {
                if (!task.SetDeadline(Deadline))
                {
                    allSet = false;
                }
            }
            return allSet;
        }

        public bool UnsetDeadline()
        {
            bool allSet = true;
            foreach (Task task in this)
            {
                if (!task.UnsetDeadline())
                {
                    allSet = false;
                }
            }
            return allSet;
        }
    }
}
