/*
 * Tests labels and workspaces against the StandIn service, the sidebar's drag-and-drop and filter
 * picking, and how the task list filters, sorts and handles clicks. Each test starts with a fresh
 * profile and an unshown main window from OpenWindow. LogIn tears that down and opens a new window
 * before logging in and syncing, so a change of account mid-test starts from an empty profile.
 * Stored reads one object from service.State() by kind and id to check what the service saved. The
 * filter and sort tests build tasks by hand in Program.p without the service. The sidebar and task
 * list tests call private event handlers by reflection with made-up mouse events.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BellaTra.Collections;
using BellaTra.Controllers;
using BellaTra.Model;
using BellaTra.Model.Base;
using BellaTra.Model.Filters;
using CoolControls;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BellaTra.Tests
{
    /// <summary>
    /// Labels and workspaces against the stand-in, and how the task list is filtered and sorted.
    /// </summary>
    [Collection("StandIn")]
    public class OrganizeTests : IDisposable
    {
        private readonly StandIn service;

        public OrganizeTests(StandIn service)
        {
            this.service = service;
            service.PointAppHere();
            // No login happens here; tests that need an account call LogIn, while the others fill
            // Program.p by hand.
            OpenWindow();
        }

        public void Dispose()
        {
            StandIn.CloseMainWindow();
            Program.ClearProfile();
        }

        // A fresh profile and main window, as each login gets, with what Program.Main (the avatars'
        // fallback) and showing the window (the sidebar's Load) set up; not shown, so the queue's
        // worker never waits on it.
        private static void OpenWindow()
        {
            Program.ClearProfile();
            // The private static InitDefaultAvatar is called by reflection with no arguments, just
            // as Program.Main would call it.
            typeof(Program).GetMethod("InitDefaultAvatar", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            Program.MainWindow = new frmMain();
            typeof(ctlSidebar).GetMethod("ctlSidebar_Load", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Program.MainWindow.sidebar, new object[] { null, EventArgs.Empty });
        }

        private void LogIn(string email)
        {
            // LogIn first runs Dispose, which closes the previous account's window and clears its
            // profile. OpenWindow then builds a new window for the next account.
            Dispose();
            OpenWindow();
            Program.p.Queue.Login(email, "pw");
            StandIn.RunQueue(() => SyncController.FullSynchronize());
        }

        /// <summary>
        /// Stored fetches service.State() anew on each call, so it shows changes made since the
        /// previous check. The id is turned into a string because the state is keyed by text.
        /// </summary>
        private JToken Stored(string kind, long id) => service.State()[kind][id.ToString()];

        private static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        [Fact]
        public void LabelsAndWorkspacesAreAddedRenamedSharedMadeDefaultLeftAndDeleted()
        {
            string ann = StandIn.NewEmail(), bob = StandIn.NewEmail();
            service.SignUp(ann, "pw", "Ann");
            service.SignUp(bob, "pw", "Bob");
            long bobId = (long)service.State()["accounts"].Single(a => (string)a["email"] == bob)["id_user"];
            LogIn(ann);
            // After the sync, the account's default workspace is the only one it has. It becomes
            // the home for the label and the workspace that is kept to the end.
            long home = Program.p.Self.idDefaultDashboard;

            // As frmAddLabel does; the label is then held under the service's id.
            StandIn.RunQueue(() => Program.p.Labels.CreateLabel(new Model.Label("Urgent", Color.FromArgb(200, 200, 200), home)));
            // Assert.Single requires the profile to hold exactly this one label. The test then
            // takes an id above zero as the service's id.
            long label = Assert.Single(Program.p.Labels.Keys);
            Assert.True(label > 0);
            JToken created = Stored("labels", label);
            Assert.Equal(("Urgent", home), ((string)created["title"], (long)created["id_dashboard"]));
            // SetTitle reports success as true. The assertion runs inside RunQueue so the queued
            // rename is done before the service state is read.
            StandIn.RunQueue(() => Assert.True(Program.p.Labels[label].SetTitle("Very urgent")));
            Assert.Equal("Very urgent", (string)Stored("labels", label)["title"]);
            StandIn.RunQueue(() => Assert.True(LabelController.DeleteLabel(label)));
            // A deleted label stays in the service state with its deleted flag set.
            Assert.True((bool)Stored("labels", label)["deleted"]);
            // A label the profile doesn't hold is refused.
            Assert.False(new Model.Label("Loose", Color.Red, home).SetTitle("Other"));

            // The only workspace can be renamed too.
            StandIn.RunQueue(() => Assert.True(Program.p.Dashboards[home].SetTitle("Renamed")));
            Assert.Equal("Renamed", (string)Stored("dashboards", home)["title"]);

            // The dialog's Create does nothing until a name is typed. A new workspace is shown at
            // once, under the queue's temporary id, and stays shown under the one the service gives it.
            using (var add = new frmAddDashboard())
            {
                add.Show();
                // Clicking Create with an empty name adds no workspace and queues nothing.
                Field<CoolDropdownButton>(add, "btnAdd").PerformClick();
                Assert.Equal(new[] { home }, Program.p.Dashboards.Keys);
                Assert.Empty(Program.p.Queue);
                StandIn.RunQueue(() =>
                {
                    Field<CoolTextBox>(add, "txtDashboard").Text = "Team";
                    Field<CoolDropdownButton>(add, "btnAdd").PerformClick();
                });
            }
            long team = Program.p.Dashboards.Keys.Single(k => k != home);
            Assert.True(team > 0);
            // Creating a workspace also makes it the current filter's workspace.
            Assert.Equal(team, Program.CurrentFilter.idCurrentDashboard);
            StandIn.RunQueue(() => Assert.True(Program.p.Dashboards[team].SetTitle("Team A")));
            Assert.Equal("Team A", (string)Stored("dashboards", team)["title"]);
            StandIn.RunQueue(() => Program.p.Dashboards[team].InviteUser(bob));
            // The invited account's id is now among the workspace's users on the service.
            Assert.Contains(bobId, Stored("dashboards", team)["users"].Select(u => (long)u));
            StandIn.RunQueue(() => Assert.True(Program.p.Dashboards[team].SetAsDefault()));
            // Setting the default changes default_dashboard on the logged-in user's own record on
            // the service.
            Assert.Equal(team, (long)Stored("users", Program.p.Self.id)["default_dashboard"]);

            // The second account sees the team workspace after its sync because it was invited to
            // it.
            LogIn(bob);
            StandIn.RunQueue(() => Assert.True(Program.p.Dashboards[team].Leave()));
            // Leaving removes the workspace from this profile and this account's id from the
            // workspace's users on the service.
            Assert.False(Program.p.Dashboards.ContainsKey(team));
            Assert.DoesNotContain(bobId, Stored("dashboards", team)["users"].Select(u => (long)u));

            LogIn(ann);
            // Back as the first account, the workspace is deleted. Only home is left locally, and
            // the service keeps the workspace with its deleted flag set.
            StandIn.RunQueue(() => Assert.True(Program.p.Dashboards[team].Delete()));
            Assert.Equal(new[] { home }, Program.p.Dashboards.Keys);
            Assert.True((bool)Stored("dashboards", team)["deleted"]);
        }

        [Fact]
        public void ALabelDraggedInTheSidebarTakesItsNewPlaceAndARowIsPickedAgainAfterAWorkspaceSwitch()
        {
            string ann = StandIn.NewEmail();
            string token = service.SignUp(ann, "pw", "Ann");
            // The first entry of show_list is taken as home; at this point the account has no
            // other workspace.
            long home = (long)service.Post("dashboards/show_list", "token", token)["dashboards"][0]["dashboard"]["id_dashboard"];
            long side = (long)service.Post("dashboards/create", "token", token, "title", "Side")["dashboard"]["id_dashboard"];
            foreach (string title in new[] { "Bills", "Home", "Work" })
                service.Post("labels/create", "token", token, "title", title, "id_dashboard", home.ToString());
            LogIn(ann);
            ctlSidebar bar = Program.MainWindow.sidebar;
            bar.SwitchDashboard(home);
            // Category 1 of the sidebar holds the labels; Pick later looks up Inbox in category 0,
            // which holds the smart filters.
            string[] Labels() => bar.catCategories[1].Filters.Select(f => f.Title).ToArray();
            Assert.Equal(new[] { "Bills", "Home", "Work" }, Labels());

            // The pointer finds each row by what it lights up; "Work" is pressed, moved onto
            // "Bills" and let go there.
            void Mouse(string what, MouseButtons button, int y) => typeof(ctlSidebar).GetMethod("ctlSidebar_" + what, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(bar, new object[] { bar, new MouseEventArgs(button, 1, 100, y, 0) });
            // RowOf moves the pointer down from y 0 and reads the private _Highlight after each
            // step. It returns the first y where the highlighted row is a filter with that title
            // in that category. First throws if no such row is found.
            int RowOf(string title, int category = 1) => Enumerable.Range(0, bar.Height).First(y =>
            {
                Mouse("MouseMove", MouseButtons.None, y);
                var lit = Field<HitTestResult>(bar, "_Highlight");
                return lit.HitType == HitTestResultType.Filter && lit.CategoryIndex == category && bar.catCategories[category].Filters[lit.FilterIndex].Title == title;
            });
            int work = RowOf("Work"), bills = RowOf("Bills");
            // RowOf("Bills") left the highlight on Bills, so the pointer is moved back onto Work
            // before the press.
            Mouse("MouseMove", MouseButtons.None, work);
            Mouse("MouseDown", MouseButtons.Left, work);
            Mouse("MouseMove", MouseButtons.Left, bills);
            Mouse("MouseMove", MouseButtons.Left, bills);
            Mouse("MouseUp", MouseButtons.Left, bills);
            // Work takes Bills' place at the top, and the other two labels move down one place
            // each.
            Assert.Equal(new[] { "Work", "Bills", "Home" }, Labels());

            // Inbox is picked; a switch applies the first smart filter; Inbox is picked again.
            void Pick(string title) { int y = RowOf(title, 0); Mouse("MouseUp", MouseButtons.Left, y); }
            Pick("Inbox");
            Assert.Equal(SmartFilterValue.Inbox, Program.CurrentFilter.SmartFilterValue);
            bar.SwitchDashboard(side);
            // After the switch, the current smart filter equals the idFilter of the first row in
            // category 0, cast to the enum.
            Assert.Equal((SmartFilterValue)(int)bar.catCategories[0].Filters[0].idFilter, Program.CurrentFilter.SmartFilterValue);
            Pick("Inbox");
            Assert.Equal(SmartFilterValue.Inbox, Program.CurrentFilter.SmartFilterValue);
        }

        [Fact]
        public void AClickOnTheLastRowOfAListThatFitsTheViewSelectsIt()
        {
            TaskListView view = Program.MainWindow.taskList;
            // The view's Load handler is called directly because the window is never shown.
            typeof(TaskListView).GetMethod("TaskListView_Load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { view, EventArgs.Empty });
            Program.MainWindow.ClientSize = new Size(1000, 900);
            // rows is the number of whole rows that fit above the last pixel. For example, with a
            // height of 800 and rows of 40, (800 - 1) / 40 gives 19 rows. The click at 19 * 40 -
            // 20 = 740 then falls in the middle of the last row, which spans 720 to 759.
            int row = Field<int>(view, "pxTaskHeight"), rows = (view.ClientSize.Height - 1) / row;
            Program.p.Self = new User { id = 1 };
            for (long id = 1; id <= rows; id++)
                Program.p.Tasks[id] = new Task { id = id, Title = "Task " + id, idCreator = 1, idResponsible = 1, Status = TaskStatusValue.Undone };
            TaskFilter before = Program.CurrentFilter;
            // AllMyTasks lists all of these tasks, since user 1 created every one and is
            // responsible for each.
            Program.CurrentFilter = new TaskFilter(SmartFilterValue.AllMyTasks);
            try
            {
                view.ReapplyFilter();
                Assert.Equal(rows, view.Items.Count);

                typeof(TaskListView).GetMethod("TaskListView_MouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(view, new object[] { view, new MouseEventArgs(MouseButtons.Left, 1, 100, rows * row - row / 2, 0) });
                // The clicked row's task becomes the one shown in the task view.
                Assert.Equal(view.Items[rows - 1].id, Program.MainWindow.taskView.idCurrent);
            }
            finally
            {
                Program.CurrentFilter = before;
            }
        }

        /// <summary>
        /// Found sorts the ids, so comparisons don't depend on the order GetTasks returns them in.
        /// </summary>
        private static long[] Found(TaskFilter filter) => Program.p.Tasks.GetTasks(filter).Select(t => t.id).OrderBy(i => i).ToArray();

        [Fact]
        public void SmartFiltersApplyTheirRuleToOwnTasksThatAreOpenOrDoneToday()
        {
            // I am user 1: a task is mine when I created it or am responsible for it, and it counts
            // while undone or completed (an activity of type 7) today.
            Program.p.Self = new User { id = 1 };
            // A default ApiDateTime stands for no deadline at all.
            ApiDateTime today = new ApiDateTime(DateTime.Today), yesterday = new ApiDateTime(DateTime.Today.AddDays(-1)), none = new ApiDateTime();
            void Add(long id, long creator, long responsible, TaskStatusValue status, ApiDateTime deadline, int star = 0, bool hot = false, int from = 0) =>
                Program.p.Tasks[id] = new Task { id = id, Title = "Task " + id, idDashboard = 10, idCreator = creator, idResponsible = responsible,
                    Status = status, Deadline = deadline, Star = star, Hot = hot, From = from };
            Add(1, 2, 1, TaskStatusValue.Undone, today, star: 2);
            Add(2, 1, 2, TaskStatusValue.Done, none);
            Add(3, 1, 1, TaskStatusValue.Done, today, star: 1, hot: true, from: 1); // done yesterday
            Add(4, 1, 2, TaskStatusValue.Undone, yesterday);
            Add(5, 2, 1, TaskStatusValue.Undone, none, hot: true, from: 1);
            Add(6, 2, 3, TaskStatusValue.Undone, yesterday, star: 1, hot: true, from: 1); // not mine
            Add(7, 2, 3, TaskStatusValue.Done, today); // not mine
            // Each tuple is a task id, an activity type and a time. Task 3's type 7 activity is
            // from yesterday; its type 1 activity today doesn't count as completing it.
            foreach (var (task, type, when) in new[] { (2, 7, DateTime.Now), (7, 7, DateTime.Now), (3, 7, DateTime.Now.AddDays(-1)), (3, 1, DateTime.Now) })
                Program.p.Activities.Add(new Activity { idTask = task, Type = type, TimeCreate = new ApiDateTime(when) });

            // Tasks 6 and 7 are not mine. Task 3 is done, but its completion was yesterday, so it
            // drops out of this filter.
            Assert.Equal(new long[] { 1, 2, 4, 5 }, Found(new TaskFilter(SmartFilterValue.AllMyTasks)));
            // AssignedToMe needs me as the responsible; AssignedByMe needs me as the creator with
            // someone else responsible.
            Assert.Equal(new long[] { 1, 5 }, Found(new TaskFilter(SmartFilterValue.AssignedToMe)));
            Assert.Equal(new long[] { 2, 4 }, Found(new TaskFilter(SmartFilterValue.AssignedByMe)));
            // Completed still includes task 3, although it was completed yesterday, while it
            // leaves out task 7, which is not mine.
            Assert.Equal(new long[] { 2, 3 }, Found(new TaskFilter(SmartFilterValue.Completed)));
            // Task 3 also has today's deadline, but it is excluded, as in AllMyTasks.
            Assert.Equal(new long[] { 1 }, Found(new TaskFilter(SmartFilterValue.DueToday)));
            // Tasks 3 and 6 carry the same hot and from values as task 5, but 3 drops out by its
            // completion day and 6 is not mine.
            Assert.Equal(new long[] { 5 }, Found(new TaskFilter(SmartFilterValue.Hot)));
            Assert.Equal(new long[] { 5 }, Found(new TaskFilter(SmartFilterValue.Inbox)));
            // Task 6 is also past its deadline, but it is not mine.
            Assert.Equal(new long[] { 4 }, Found(new TaskFilter(SmartFilterValue.Late)));
            Assert.Equal(new long[] { 1 }, Found(new TaskFilter(SmartFilterValue.Starred)));
            // TeamTasks doesn't require the task to be mine, but the completion-day rule still
            // removes task 3.
            Assert.Equal(new long[] { 1, 2, 4, 5, 6, 7 }, Found(new TaskFilter(SmartFilterValue.TeamTasks)));

            // Workspace, person (creator or responsible), label and text in the title or a note
            // narrow the list together: 1 to 4 each miss one (3 is not user 2's), 5 matches by title.
            foreach (Task t in Program.p.Tasks.Values)
            {
                t.idLabels.Add(5);
                t.Notes.Add(new Note("Send the INVOICE"));
            }
            Program.p.Tasks[1].idDashboard = 11;
            Program.p.Tasks[2].idLabels.Clear();
            Program.p.Tasks[4].Notes.Clear();
            Program.p.Tasks[5].Notes.Clear();
            Program.p.Tasks[5].Title = "Invoice for May";
            // The search text is trimmed and matched regardless of case. Task 1 is in workspace
            // 11, task 2 has no label, task 3 doesn't involve user 2, and task 4 has no note and a
            // plain title. Task 5 matches by its title alone, while 6 and 7 match through the
            // note.
            Assert.Equal(new long[] { 5, 6, 7 }, Found(new TaskFilter(" invoice ") { idCurrentDashboard = 10, idCurrentUser = 2, idCurrentLabel = 5 }));
        }

        [Fact]
        public void TheTaskListSortsOpenTasksFirstThenByTheChosenFieldAndDirection()
        {
            TaskSort sort = Program.MainWindow.taskSort;
            // Tasks go straight into the list's Items, and the sort reorders that same list.
            TaskList list = Program.MainWindow.taskList.Items;
            DateTime day = new DateTime(2030, 5, 1);
            // A negative deadline means no deadline. TimeCreated is earlier for a higher id, and
            // TimeLastChange is "changed" days after the base day.
            void Add(long id, string title, TaskStatusValue status, int deadline, int star, long creator, int changed) =>
                list.Add(new Task { id = id, Title = title, Status = status, Star = star, idCreator = creator,
                    Deadline = deadline < 0 ? new ApiDateTime() : new ApiDateTime(day.AddDays(deadline)),
                    TimeCreated = new ApiDateTime(day.AddDays(-id)), TimeLastChange = new ApiDateTime(day.AddDays(changed)) });
            Add(1, "Bake", TaskStatusValue.Undone, -1, 0, 30, 3);
            // Done: last in every order, though its deadline, stars and title would put it higher.
            Add(2, "Clean", TaskStatusValue.Done, 0, 5, 10, 0);
            Add(3, "Answer", TaskStatusValue.Undone, 5, 1, 20, 1);
            Add(4, "Drive", TaskStatusValue.Undone, 2, 3, 40, 0);
            Add(5, "Email", TaskStatusValue.Undone, 2, 3, 20, 2);
            long[] Order() => list.Select(t => t.id).ToArray();

            // Deadline ascending: earliest first, undated after dated; 4 and 5 tie but for the id.
            sort.CurrentSortOrder = TaskSort.SortBy.Deadline;
            sort.CurrentSortAscending = true;
            sort.UpdateSortBy();
            // Tasks 4 and 5 are both due 2 days on, so the id puts 4 first. Task 3 comes next at 5
            // days, then task 1, which has no deadline, and the done task 2 is last.
            Assert.Equal(new long[] { 4, 5, 3, 1, 2 }, Order());
            // Only the direction is changed. The list is re-sorted without another UpdateSortBy
            // call, since the order is read right after.
            sort.CurrentSortAscending = false;
            // Descending reverses the whole open part, the tie included (5 before 4) and the
            // undated task first, while task 2 stays last.
            Assert.Equal(new long[] { 1, 3, 5, 4, 2 }, Order());

            sort.CurrentSortAscending = true;
            sort.CurrentSortOrder = TaskSort.SortBy.Title;
            // Alphabetical among open tasks: Answer, Bake, Drive, Email.
            Assert.Equal(new long[] { 3, 1, 4, 5, 2 }, Order());
            // Creation runs from task 5 (5 days back) to task 1 (1 day back).
            sort.CurrentSortOrder = TaskSort.SortBy.DateCreated;
            Assert.Equal(new long[] { 5, 4, 3, 1, 2 }, Order());
            // Last change goes 0, 1, 2, 3 days after the base day for tasks 4, 3, 5 and 1.
            sort.CurrentSortOrder = TaskSort.SortBy.LastChanged;
            Assert.Equal(new long[] { 4, 3, 5, 1, 2 }, Order());
            // Creator ids 20, 20, 30 and 40; tasks 3 and 5 tie and stay in id order.
            sort.CurrentSortOrder = TaskSort.SortBy.Manager; // the creator's id
            Assert.Equal(new long[] { 3, 5, 1, 4, 2 }, Order());
            // Stars 3, 3, 1 and 0; tasks 4 and 5 tie and stay in id order.
            sort.CurrentSortOrder = TaskSort.SortBy.Priority; // more stars first
            Assert.Equal(new long[] { 4, 5, 3, 1, 2 }, Order());
        }
    }
}
