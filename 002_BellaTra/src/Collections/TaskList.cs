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

    /// <summary>
    /// A list of tasks with bulk operations. Each bulk setter visits every task even after a
    /// failure and returns false if any task failed.
    /// </summary>
    [Serializable]
    public class TaskList : List<Task>
    {
        public static TaskList FromJSON(string JSONString)
        {
            TaskList list;
            try
            {
                list = new TaskList();
                JObject obj2 = JObject.Parse(JSONString);
                // A missing "tasks" key raises ParseException, while an empty array gives an empty
                // list. One bad task fails the whole parse.
                JToken[] tokenArray = (obj2["tasks"] != null) ? obj2["tasks"].ToArray<JToken>() : null;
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
                throw new ParseException("Cannot Parse TaskList from JSON -- " + exception.Message, exception);
            }
            return list;
        }

        /// <summary>
        /// Indexes must be in range. A repeated index adds the same task twice.
        /// </summary>
        public TaskList GetList(List<int> IndexSelector)
        {
            TaskList list = new TaskList();
            foreach (int num in IndexSelector)
            {
                list.Add(base[num]);
            }
            return list;
        }

        public TaskList GetList(TaskFilter TaskFilter)
        {
            return TaskFilter.FilterTasks(this);
        }

        /// <summary>
        /// Builds a new list and leaves both inputs unchanged. Existing tasks keep their order and
        /// are replaced by the OverwriteList version when ids match. Tasks new to this list follow
        /// in OverwriteList order, and any task marked Deleted is dropped. E.g. this [1,2,3] and
        /// overwrite [2 deleted,4,3'] give [1,3',4].
        /// </summary>
        public TaskList Merge(TaskList OverwriteList)
        {
            List<Task> source = new List<Task>();
            List<Task> list2 = new List<Task>();
            foreach (Task task in OverwriteList)
            {
                // A deleted task that is not already here has nothing to remove, so it is skipped.
                if (this.FirstOrDefault<Task>(s => s.id == task.id) == null)
                {
                    if (task.Deleted)
                    {
                        continue;
                    }
                    source.Add(task);
                }
            }
            foreach (Task task in this)
            {
                Task task2 = OverwriteList.FirstOrDefault<Task>(s => s.id == task.id);
                if (task2 == null)
                {
                    list2.Add(task);
                }
                else
                {
                    if (task2.Deleted)
                    {
                        continue;
                    }
                    list2.Add(task2);
                }
            }
            TaskList collection = new TaskList();
            collection.AddRange(list2);
            collection.AddRange(source);
            return collection;
        }

        public bool Delete()
        {
            bool flag = true;
            foreach (Task task in this)
            {
                if (!task.Delete())
                {
                    flag = false;
                }
            }
            return flag;
        }

        public TaskStatusValue GetStatus()
        {
            // An empty list has no status.
            if (base.Count == 0)
            {
                return TaskStatusValue.NULL;
            }
            bool flag = true;
            foreach (Task task in this)
            {
                if (task.Status == TaskStatusValue.Undone)
                {
                    flag = false;
                }
            }
            // The result is Done only if no task is Undone, so any other status counts toward
            // Done.
            return (flag ? TaskStatusValue.Done : TaskStatusValue.Undone);
        }

        public LabelList GetLabelList()
        {
            LabelList source = new LabelList();
            foreach (Task task in this)
            {
                foreach (long num in task.idLabels)
                {
                    // Label ids not found in Program.p.Labels are skipped.
                    if (Program.p.Labels.ContainsKey(num))
                    {
                        source.Add(Program.p.Labels[num]);
                    }
                }
            }
            // Distinct removes labels shared by several tasks.
            return ListConversions.ToLabelList(source.Distinct<Label>());
        }

        /// <summary>
        /// Returns -1 for an empty list or mixed owners, otherwise the shared owner id.
        /// </summary>
        public long GetResponsible()
        {
            long num = -1L;
            if (base.Count > 0)
            {
                num = base[0].idResponsible;
            }
            foreach (Task task in this)
            {
                if (num != task.idResponsible)
                {
                    num = -1L;
                }
            }
            return num;
        }

        /// <summary>
        /// Returns -1 for an empty list or mixed star values, otherwise the shared value.
        /// </summary>
        public int GetStar()
        {
            int num = -1;
            if (base.Count > 0)
            {
                num = base[0].Star;
            }
            foreach (Task task in this)
            {
                if (num != task.Star)
                {
                    num = -1;
                }
            }
            return num;
        }

        public bool SetStatus(TaskStatusValue Status)
        {
            bool flag = true;
            foreach (Task task in this)
            {
                if (!task.SetStatus(Status))
                {
                    flag = false;
                }
            }
            return flag;
        }

        public bool SetResponsible(long idResponsible)
        {
            bool flag = true;
            foreach (Task task in this)
            {
                if (!task.SetResponsible(idResponsible))
                {
                    flag = false;
                }
            }
            return flag;
        }

        public bool SetStars(int Stars)
        {
            bool flag = true;
            foreach (Task task in this)
            {
                if (!task.SetStars(Stars))
                {
                    flag = false;
                }
            }
            return flag;
        }

        public bool SetDashboard(long idDashboard)
        {
            bool flag = true;
            foreach (Task task in this)
            {
                if (!task.SetDashboard(idDashboard))
                {
                    flag = false;
                }
            }
            return flag;
        }

        public bool SetDeadline(ApiDateTime Deadline)
        {
            bool flag = true;
            foreach (Task task in this)
            {
                if (!task.SetDeadline(Deadline))
                {
                    flag = false;
                }
            }
            return flag;
        }

        public bool UnsetDeadline()
        {
            bool flag = true;
            foreach (Task task in this)
            {
                if (!task.UnsetDeadline())
                {
                    flag = false;
                }
            }
            return flag;
        }
    }
}
