/*
 * Narrows a task list to what the current view should show. Dashboard, person and label ids and a
 * text search are tested first, then the chosen smart filter is applied by switching to one of a
 * set of static predicates. Those predicates read the signed-in user and the activity list from
 * Program.p at call time, so their answers follow whatever that shared state holds when
 * FilterTasks runs. A value of -1 in an id field turns that check off, and SmartFilterValue.NULL
 * lets every task through the smart filter step. ToString describes the same settings as a
 * readable sentence.
 */
using System;
using System.Text;
using System.Linq;
using BellaTra.Collections;
using BellaTra.Services;
using BellaTra.Exceptions;

namespace BellaTra.Model.Filters
{
    [Serializable]
    public class TaskFilter
    {
        #region "Static filter cache"
        /// <summary>
        /// A task counts as the user's own if the user is either its responsible person or its
        /// creator; several of the filters below combine this with FilterActiveOrToday.
        /// </summary>
        private static Predicate<Task> FilterOwnTask = s =>
           s.idResponsible == Program.p.Self.id || s.idCreator == Program.p.Self.id
        ;

        /// <summary>
        /// Only undone tasks pass; done tasks are dropped no matter when they were completed.
        /// </summary>
        private static Predicate<Task> FilterActive = s =>
            s.Status == Model.Base.TaskStatusValue.Undone
        ;

        /// <summary>
        /// A task counts as active if undone, or if done today, judged by a Complete activity on it
        /// dated today. This scans every activity for each task checked.
        /// </summary>
        private static Predicate<Task> FilterActiveOrToday = s => 
            s.Status == Model.Base.TaskStatusValue.Undone || 
            (s.Status == Model.Base.TaskStatusValue.Done && Program.p.Activities.Any(t=>t.idTask == s.id && t.Type == (int)Model.Base.TaskActivityType.Complete && t.TimeCreate.Value.Date == DateTime.Today))
        ;

        /// <summary>
        /// Checks only the creator side, so a task the user created for someone else passes here,
        /// while one assigned to the user by others does not.
        /// </summary>
        private static Predicate<Task> FilterAssignedByMe = s =>
            s.idCreator == Program.p.Self.id &&
            FilterActiveOrToday(s)
        ;

        /// <summary>
        /// The mirror of FilterAssignedByMe: only the responsible side is checked.
        /// </summary>
        private static Predicate<Task> FilterAssignedToMe = s =>
            s.idResponsible == Program.p.Self.id &&
            FilterActiveOrToday(s)
        ;

        private static Predicate<Task> FilterAllMyTasks = s =>
            FilterOwnTask(s) &&
            FilterActiveOrToday(s)
        ;

        /// <summary>
        /// Completed skips FilterActiveOrToday, so done tasks from any day appear, not just those
        /// finished today.
        /// </summary>
        private static Predicate<Task> FilterCompleted = s =>
            s.Status == Model.Base.TaskStatusValue.Done &&
            FilterOwnTask(s)
        ;

        private static Predicate<Task> FilterDueToday = s =>
            s.Deadline.IsToday() && 
            FilterOwnTask(s) &&
            FilterActiveOrToday(s)
        ;

        private static Predicate<Task> FilterHot = s =>
            (s.Hot && FilterActiveOrToday(s)) && 
            FilterOwnTask(s)
        ;

        /// <summary>
        /// Passes tasks with a positive From value that are the user's own and still active or done
        /// today.
        /// </summary>
        private static Predicate<Task> FilterInbox = s =>
            s.From > 0 && 
            FilterOwnTask(s) &&
            FilterActiveOrToday(s)
        ;

        private static Predicate<Task> FilterLate = s =>
            s.Deadline.IsLate() && 
            FilterOwnTask(s) &&
            FilterActiveOrToday(s)
        ;

        private static Predicate<Task> FilterStarred = s =>
            s.Star > 0 && 
            FilterOwnTask(s) &&
            FilterActiveOrToday(s)
        ;

        /// <summary>
        /// No ownership check, so every task that is undone or was completed today passes.
        /// </summary>
        private static Predicate<Task> FilterTeamTasks = s =>
            true &&
            FilterActiveOrToday(s)
        ;
        #endregion

        /// <summary>
        /// NULL means no smart filter; CheckSmartFilter then accepts every task.
        /// </summary>
        public SmartFilterValue SmartFilterValue = SmartFilterValue.NULL;
        public String SearchCriteria = "";

        /// <summary>
        /// Each id is -1 when that restriction is off; any other value must match the task exactly.
        /// </summary>
        public Int64 idCurrentDashboard = -1;
        public Int64 idCurrentUser = -1;
        public Int64 idCurrentLabel = -1;

        public TaskFilter() { }
        public TaskFilter(SmartFilterValue SmartFilterValue)
        {
            this.SmartFilterValue = SmartFilterValue;
        }
        public TaskFilter(String SearchCriteria)
        {
            this.SearchCriteria = SearchCriteria;
        }
        /// <summary>
        /// idCurrentDashboard is not cleared here, so the dashboard selection survives a reset.
        /// </summary>
        public void Reset()
        {
            SmartFilterValue = SmartFilterValue.NULL;
            SearchCriteria = "";
            idCurrentUser = -1;
            idCurrentLabel = -1;
        }

        public TaskList FilterTasks(TaskList TaskList)
        {
            DateTime start = DateTime.Now; //Performance benchmarking.

            TaskList results = new TaskList();

            // The search text is trimmed and lowercased once, and titles and note messages are
            // lowercased before comparing, so "  Milk " matches a title "Buy milk".
            String textSearch = SearchCriteria.Trim().ToLower();
            Boolean isTextSearch = !String.IsNullOrWhiteSpace(SearchCriteria);

            // The cheap id checks run first and skip the task on a mismatch; the text search and
            // smart filter run only on tasks that pass them.
            foreach (Task t in TaskList)
            {
                //Filter dashboard
                if (idCurrentDashboard != -1)
                    if (t.idDashboard != idCurrentDashboard)
                        continue;

                //Filter tasks based on the selected person
                if (idCurrentUser != -1)
                    if (t.idCreator != idCurrentUser && t.idResponsible != idCurrentUser)
                        continue;

                //Filter tasks based on the selected label
                if (idCurrentLabel != -1)
                    if (!t.idLabels.Contains(idCurrentLabel))
                        continue;

                //Searches the task titles and notes for matching text
                if (!isTextSearch || (t.Title.ToLower().Contains(textSearch) || t.Notes.Any(s => (s.Message.ToLower().Contains(textSearch)))))
                {
                    // The smart filter runs last because FilterActiveOrToday may scan every
                    // activity for a done task.
                    if (!CheckSmartFilter(t))
                        continue;

                    //Adds the new task to our list of filtered tasks.
                    results.Add(t);
                }
            }

            //Rendering performance can be impacted heavily by this processing step, which is why we 
            //need to manage it carefully and watch for bugs that will cause it to perform poorly.
            double elapsedMs = ((DateTime.Now) - start).TotalMilliseconds;
            // Runs taking longer than 33 ms are logged with the Perf type; faster runs leave no
            // log entry.
            if(elapsedMs > 33)
                Program.Log.WriteLine("Filtering tasks took " + elapsedMs + "ms", LogErrorType.Perf);

            return results;
        }

        /// <summary>
        /// The default branch returns true, which covers NULL and any value without a case here.
        /// </summary>
        private Boolean CheckSmartFilter(Task task)
        {
            switch (SmartFilterValue)
            {
                case SmartFilterValue.AllMyTasks:
                    return FilterAllMyTasks(task);
                case SmartFilterValue.AssignedByMe:
                    return FilterAssignedByMe(task);
                case SmartFilterValue.AssignedToMe:
                    return FilterAssignedToMe(task);
                case SmartFilterValue.Completed:
                    return FilterCompleted(task);
                case SmartFilterValue.DueToday:
                    return FilterDueToday(task);
                case SmartFilterValue.Hot:
                    return FilterHot(task);
                case SmartFilterValue.Inbox:
                    return FilterInbox(task);
                case SmartFilterValue.Late:
                    return FilterLate(task);
                case SmartFilterValue.Starred:
                    return FilterStarred(task);
                case SmartFilterValue.TeamTasks:
                    return FilterTeamTasks(task);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Each lookup sits in its own try, so an id missing from Program.p shows as "Unknown ..."
        /// instead of throwing.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            string Dashboard;
            string User;
            string Label;

            try
            {
                Dashboard = idCurrentDashboard != -1 ? 
                    Program.p.Dashboards[idCurrentDashboard].Title :
                    "All Dasboards";
            }
            catch { Dashboard = "Unknown Dashboard"; }

            try
            {
                User = idCurrentUser != -1 ?
                    Program.p.Users[idCurrentUser].Fullname +
                        "<" + Program.p.Users[idCurrentUser].Email + ">" :
                    "Any User";
            }
            catch { User = "Unknown User"; }

            try
            {
                Label = idCurrentLabel != -1 ?
                    Program.p.Labels[idCurrentLabel].Title :
                    "Any Label";
            }
            catch { Label = "Unknown Label"; }

            builder.Append("Filter all tasks in [" + Dashboard + "]");
            builder.Append(" for [" + User + "]");
            builder.Append(" under [" + Label + "]");

            // With default settings and no search the sentence ends after the label part, e.g.
            // "... for [Any User] under [Any Label]".
            if (SmartFilterValue != SmartFilterValue.NULL)
                builder.Append(" and the [" + SmartFilterValue.ToString() + "] smartfilter");

            if (!String.IsNullOrWhiteSpace(SearchCriteria))
                builder.Append(" for the literal string: ['" + SearchCriteria + "']");

            return builder.ToString();
        }
    }
}
