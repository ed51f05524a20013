/*
 * Checks task operations end to end: each test drives the program's own code and then reads the
 * service's stored state to see what arrived. The constructor signs up two users and uses direct
 * service posts to build a shared workspace with a label, a second workspace and one task. It then
 * logs the app in and runs a full synchronize, so Program.p already holds these records when a
 * test starts. Jobs run inside StandIn.RunQueue, so queued requests have been handled before any
 * assertion reads the service. Dispose closes the main window that each test instance creates.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BellaTra.Classes.TaskMenu;
using BellaTra.Collections;
using BellaTra.Controllers;
using BellaTra.Model;
using BellaTra.Model.Base;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BellaTra.Tests
{
    /// <summary>
    /// Task jobs as the program does them (controllers, Task wrappers, TaskList bulk setters, the
    /// task menus, the queue) against the stand-in. Ann works in her workspace "home", which Bob
    /// shares; it has the label "Bills" and Ann's task "Pay rent". She also has "Side work".
    /// </summary>
    [Collection("StandIn")]
    public class TaskJobTests : IDisposable
    {
        private readonly StandIn service;
        /// <summary>
        /// Each test instance signs up two addresses of its own from StandIn.NewEmail.
        /// </summary>
        private readonly string token, bobToken, email = StandIn.NewEmail(), bobEmail = StandIn.NewEmail();
        /// <summary>
        /// Ids the service returned during setup; every assertion against the service uses them as
        /// keys.
        /// </summary>
        private readonly long home, side, bills, rent;

        /// <summary>
        /// The server-side posts all come before Login and Sync, so the first synchronize already
        /// brings in the workspaces, the label, the task and Bob.
        /// </summary>
        public TaskJobTests(StandIn service)
        {
            this.service = service;
            service.PointAppHere();
            Program.ClearProfile();
            Program.MainWindow = new frmMain();
            token = service.SignUp(email, "pw", "Ann");
            bobToken = service.SignUp(bobEmail, "pw", "Bob");
            // Ann's dashboard list is read at index 0, which relies on sign-up having given her
            // one workspace.
            home = (long)service.Post("dashboards/show_list", "token", token)["dashboards"][0]["dashboard"]["id_dashboard"];
            service.Post("dashboards/invite_user_by_email", "token", token, "id_dashboard", home.ToString(), "email", bobEmail);
            bills = (long)service.Post("labels/create", "token", token, "title", "Bills", "id_dashboard", home.ToString())["label"]["id_label"];
            side = (long)service.Post("dashboards/create", "token", token, "title", "Side work")["dashboard"]["id_dashboard"];
            rent = (long)service.Post("tasks/create", "token", token, "title", "Pay rent", "id_dashboard", home.ToString())["task"]["id_task"];
            Program.p.Queue.Login(email, "pw");
            Sync();
            // The current workspace is set only after the sync has loaded home.
            Program.CurrentFilter.idCurrentDashboard = home;
        }

        public void Dispose()
        {
            StandIn.CloseMainWindow();
        }

        private static void Sync() => StandIn.RunQueue(() => SyncController.FullSynchronize());
        /// <summary>
        /// A job that returns false fails the test here, inside the queue run.
        /// </summary>
        private static void Run(Func<bool> job) => StandIn.RunQueue(() => Assert.True(job()));
        /// <summary>
        /// Reads the service's raw record, keyed by the id as a string, so assertions see what
        /// reached the service rather than the local copy.
        /// </summary>
        private JToken Stored(long id) => service.State()["tasks"][id.ToString()];
        /// <summary>
        /// Bob's id comes from the users loaded by sync; Single throws if no user, or more than
        /// one, is named Bob.
        /// </summary>
        private long Bob => Program.p.Users.Values.Single(u => u.Firstname == "Bob").id;

        [Fact]
        public void TypedTextBecomesATaskWithTitleDeadlineAndTagsUnderTheServersId()
        {
            // The date, the @ word, the # word and the * word are checked below to have become the
            // deadline, Bob as responsible, the label and 3 stars.
            Run(() => Program.MainWindow.CreateTaskFromText("Call the Bank 12/20/2026 @BU #bills *3"));
            // "next friday" is expected to resolve to the first Friday after today.
            Run(() => Program.MainWindow.CreateTaskFromText("Buy milk next friday"));
            // A year-like number stays in the title, a day follows its month into the deadline
            // though more words come after it, and a last word that nothing confirms is kept.
            Run(() => Program.MainWindow.CreateTaskFromText("Book room 2015 for march 3 online"));
            // A sentence with no date or tag words is expected to stay whole as the title.
            Run(() => Program.MainWindow.CreateTaskFromText("Find out who I am"));

            // The temporary ids are gone: the tasks are held under the ids the service gave them.
            JToken stored = Stored(Assert.Single(Program.p.Tasks.Values, t => t.Title == "Call the Bank").id);
            JToken milk = Stored(Assert.Single(Program.p.Tasks.Values, t => t.Title == "Buy milk").id);
            // The search starts tomorrow, so on a Friday the expected date is a week later: on
            // Friday the 5th it stops at the 12th.
            DateTime friday = DateTime.Today.AddDays(1);
            while (friday.DayOfWeek != DayOfWeek.Friday)
                friday = friday.AddDays(1);
            Assert.Equal(friday.ToString("yyyy-MM-dd 00:00:00"), (string)milk["deadline"]);
            // "march 3" is taken out of the title while "2015" and the words around the date stay.
            JToken room = Stored(Assert.Single(Program.p.Tasks.Values, t => t.Title == "Book room 2015 for online").id);
            // No year is given in the text, so the current year is expected.
            Assert.Equal(DateTime.Today.Year + "-03-03 00:00:00", (string)room["deadline"]);
            Assert.Single(Program.p.Tasks.Values, t => t.Title == "Find out who I am");
            Assert.Equal("Call the Bank", (string)stored["title"]);
            Assert.Equal("2026-12-20 00:00:00", (string)stored["deadline"]);
            Assert.True((bool)stored["all_day"]);
            Assert.Equal(Bob, (long)stored["id_responsible"]);
            // "#bills" matched the label titled "Bills", so the tag is matched regardless of case.
            Assert.Equal(new[] { bills }, stored["labels"].Select(l => (long)l));
            Assert.Equal(3, (int)stored["star"]);
        }

        [Fact]
        public void StatusDeadlineTitleAndReminderReachTheService()
        {
            Task task = Program.p.Tasks[rent];
            // Status and deadline go through the TaskList bulk setters, here with a list of one.
            var list = new TaskList { task };

            Run(() => list.SetStatus(TaskStatusValue.Done));
            // The service stores Done as 2 and Undone as 1.
            Assert.Equal(2, (int)Stored(rent)["status"]);
            Run(() => list.SetStatus(TaskStatusValue.Undone));
            Assert.Equal(1, (int)Stored(rent)["status"]);

            DateTime due = DateTime.Today.AddDays(40);
            Run(() => list.SetDeadline(new ApiDateTime(due)));
            Assert.Equal(due.ToString("yyyy-MM-dd 00:00:00"), (string)Stored(rent)["deadline"]);
            Assert.True((bool)Stored(rent)["all_day"]);
            Run(() => list.UnsetDeadline());
            // Removing the deadline leaves an empty string on the service.
            Assert.Equal("", (string)Stored(rent)["deadline"]);

            Run(() => TaskController.SetTaskTitle(task, "Pay the rent"));
            Run(() => TaskController.SetTaskReminder(task, TaskReminderValue.OneDayBefore));
            JToken stored = Stored(rent);
            Assert.Equal("Pay the rent", (string)stored["title"]);
            // OneDayBefore is stored on the service as reminder 6.
            Assert.Equal(6, (int)stored["reminder"]);

            // Another client changes the reminder; a full sync brings it in.
            service.Post("tasks/set_reminder", "token", token, "id_task", rent.ToString(), "reminder", "8");
            Sync();
            // The reminder code 8, posted directly, comes back locally as OnDateOfEvent.
            Assert.Equal(TaskReminderValue.OnDateOfEvent, Program.p.Tasks[rent].Reminder);
        }

        [Fact]
        public void ContextMenusStarAssignLabelAndMoveTheTaskThenItIsDeleted()
        {
            Program.p.UserAvatar16[0] = Properties.Resources.default_avatar; // as the program's start sets it
            Task task = Program.p.Tasks[rent];
            var cx = new ContextMenuStrip();
            // Menu adds a top-level item; Item finds a dropdown entry by text prefix and throws
            // unless exactly one entry matches.
            ToolStripMenuItem Menu(string text) { var m = new ToolStripMenuItem(text); cx.Items.Add(m); return m; }
            ToolStripItem Item(ToolStripMenuItem m, string text) => m.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text.StartsWith(text));

            ToolStripMenuItem stars = Menu("Stars"), users = Menu("Responsible"), labels = Menu("Labels"), moves = Menu("Move");
            // Each menu constructor fills the dropdown of the item it is given; the menu objects
            // are not kept.
            new TaskStarMenu(stars, task);
            new TaskUserMenu(users, new TaskList { task });
            new TaskLabelMenu(labels, task);
            new TaskDashboardMenu(moves, new TaskList { task });

            // Each click runs inside the queue run, so its request is handled before the stored
            // state is read.
            StandIn.RunQueue(() => Item(stars, "4 Stars").PerformClick());
            StandIn.RunQueue(() => Item(users, "Bob").PerformClick());
            StandIn.RunQueue(() => Item(labels, "Bills").PerformClick());
            JToken stored = Stored(rent);
            Assert.Equal(4, (int)stored["star"]);
            Assert.Equal(Bob, (long)stored["id_responsible"]);
            Assert.Equal(new[] { bills }, stored["labels"].Select(l => (long)l));

            // A second click on a label the task has takes it off.
            StandIn.RunQueue(() => Item(labels, "Bills").PerformClick());
            Assert.Empty(Stored(rent)["labels"]);

            // Moving to "Side work" changes the task's workspace on the service.
            StandIn.RunQueue(() => Item(moves, "Side work").PerformClick());
            Assert.Equal(side, (long)Stored(rent)["id_dashboard"]);

            // The service keeps the task with its deleted flag set, while the local collection
            // drops it.
            Run(() => new TaskList { task }.Delete());
            Assert.True((bool)Stored(rent)["deleted"]);
            Assert.False(Program.p.Tasks.ContainsKey(rent));
        }

        [Fact]
        public void ATaskOfSomeoneElsesIsRefusedAndLeftAsItIs()
        {
            // Bob creates a workspace of his own and invites Ann to it.
            string bobs = service.Post("dashboards/create", "token", bobToken, "title", "Bob's projects")["dashboard"]["id_dashboard"].ToString();
            service.Post("dashboards/invite_user_by_email", "token", bobToken, "id_dashboard", bobs, "email", email);
            string ann = Program.p.Self.id.ToString(), bob = Bob.ToString();
            // Posts as the given user with an explicit responsible; ids go as strings.
            long Create(string who, string title, string dashboard, string responsible) => (long)service.Post("tasks/create",
                "token", who, "title", title, "id_dashboard", dashboard, "id_responsible", responsible)["task"]["id_task"];
            // Bob created it, Bob is responsible and the workspace is Bob's, so none of the
            // allowed roles belong to Ann.
            long theirs = Create(bobToken, "Bob's task", bobs, bob);
            // Ann is responsible for a task that Bob created.
            long toAnn = Create(bobToken, "For Ann", bobs, ann);
            // Ann created this one, though it sits in Bob's workspace and Bob is responsible.
            long annsThere = Create(token, "Ann's there", bobs, bob);
            // Bob created it for himself, but in home, the workspace Ann created.
            long bobsAtHome = Create(bobToken, "Bob's at Ann's", home.ToString(), bob);
            Sync();

            // Creator, responsible, or the creator of the workspace may change a task.
            Assert.True(TaskController.HasPermissions(toAnn));
            Assert.True(TaskController.HasPermissions(annsThere));
            Assert.True(TaskController.HasPermissions(bobsAtHome));
            Assert.False(TaskController.HasPermissions(theirs));

            Task task = Program.p.Tasks[theirs];
            // Every setter returns false for a task Ann may not change.
            Assert.False(task.SetStars(5));
            Assert.False(TaskController.SetTaskTitle(task, "Taken"));
            Assert.False(task.SetStatus(TaskStatusValue.Done));
            Assert.False(task.SetDeadline(new ApiDateTime(DateTime.Today.AddDays(3))));
            Assert.False(task.SetResponsible(Program.p.Self.id));
            Assert.False(new TaskList { task }.Delete());
            // The local task is unchanged: no stars, undone, no deadline, Bob responsible, not
            // deleted and still held.
            Assert.Equal(new object[] { "Bob's task", 0, TaskStatusValue.Undone, false, Bob, false, true }, new object[] { task.Title,
                task.Star, task.Status, task.Deadline.Valid, task.idResponsible, task.Deleted, Program.p.Tasks.ContainsKey(theirs) });

            // Anything queued by mistake would reach the service before this sync.
            Sync();
            JToken stored = Stored(theirs);
            // On the service the task also keeps its original values: status 1 and an empty
            // deadline.
            Assert.Equal(new object[] { "Bob's task", 0, 1, "", Bob, false },
                new object[] { (string)stored["title"], (int)stored["star"], (int)stored["status"], (string)stored["deadline"], (long)stored["id_responsible"], (bool)stored["deleted"] });
        }
    }
}
