/*
 * Tests the boxes shown for late tasks and due reminders, and the notifications the service keeps
 * for an account. The constructor starts each test with a cleared profile and a main window that
 * is created but never shown. Dispose closes every open frmNotify box and that window, then clears
 * the profile again, so no box carries over into the next test. Tests that need service data
 * create accounts, tasks and workspaces through service.Post and then call LogIn. Private reads a
 * box's or the window's non-public fields to see what is shown.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BellaTra.Controllers;
using BellaTra.Model;
using BellaTra.Model.Base;
using CoolControls;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BellaTra.Tests
{
    /// <summary>
    /// Boxes for late tasks and reminders, and the notifications the service keeps for an account.
    /// </summary>
    [Collection("StandIn")]
    public class NotificationTests : IDisposable
    {
        private readonly StandIn service;

        public NotificationTests(StandIn service)
        {
            this.service = service;
            service.PointAppHere();
            Program.ClearProfile();
            Program.MainWindow = new frmMain(); // not shown
        }

        public void Dispose()
        {
            // Boxes() returns an array rather than the live Application.OpenForms, because each
            // Close removes a form from that collection while the loop is going over it.
            foreach (frmNotify box in Boxes())
                box.Close();
            StandIn.CloseMainWindow();
            Program.ClearProfile();
        }

        private static frmNotify[] Boxes() => Application.OpenForms.OfType<frmNotify>().ToArray();

        /// <summary>
        /// GetField returns null for a name the type doesn't declare, so a misspelt field fails
        /// here with a NullReferenceException instead of a failed assertion.
        /// </summary>
        private static T Private<T>(object o, string field) =>
            (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// LogIn queues the login and then starts a full sync inside StandIn.RunQueue. The
        /// assertions that follow read Program.p straight afterwards and rely on the account being
        /// synced by then.
        /// </summary>
        private static void LogIn(string email)
        {
            Program.p.Queue.Login(email, "pw");
            StandIn.RunQueue(() => SyncController.FullSynchronize());
        }

        [Fact]
        public void ALateTaskAndADueReminderPopUpOnceAndTheLateOneCanBeCompleted()
        {
            string email = StandIn.NewEmail();
            string token = service.SignUp(email, "pw");
            // The deadline is sent as text, with all_day "1" or "0". Reminder defaults to "0" and
            // status to "1"; the test later reads status 2 as completed. The new task's id comes
            // back as a string.
            string Create(string title, DateTime deadline, string allDay, string reminder = "0", string status = "1") =>
                (string)service.Post("tasks/create", "token", token, "title", title, "deadline", deadline.ToString("yyyy-MM-dd HH:mm:ss"),
                    "all_day", allDay, "reminder", reminder, "status", status)["task"]["id_task"];
            string late = Create("Pay rent", DateTime.Today.AddDays(-1), "1");
            // This task has the same past deadline as the first, but status 2, so it gets no box;
            // that is why exactly two boxes are expected.
            Create("Paid already", DateTime.Today.AddDays(-1), "1", status: "2");
            // Reminders 15 minutes before (2): due for the first, not yet for the second.
            Create("Call Bob", DateTime.Now.AddMinutes(10), "0", reminder: "2");
            // With a 15-minute reminder and a deadline two days ahead, this reminder is not due
            // yet.
            Create("Plan trip", DateTime.Now.AddDays(2), "0", reminder: "2");
            LogIn(email);

            // The sweep runs twice. Still finding only two boxes afterwards shows that a task that
            // already has a box gets no second one.
            ReminderNotifications.SweepTasks();
            ReminderNotifications.SweepTasks();

            // The boxes are keyed by message, so a duplicate box for the same task would make
            // ToDictionary throw.
            var shown = Boxes().ToDictionary(b => Private<string>(b, "Message"), b => Private<NotificationBoxType>(b, "Type"));
            Assert.Equal(2, shown.Count);
            Assert.Equal(NotificationBoxType.Late, shown["Pay rent"]);
            Assert.Equal(NotificationBoxType.Reminder, shown["Call Bob"]);

            frmNotify lateBox = Boxes().Single(b => Private<string>(b, "Message") == "Pay rent");
            // The click runs inside RunQueue, so the status change it queues reaches the service
            // before the service state is read below.
            StandIn.RunQueue(() => ((CoolDropdownButton)lateBox.Controls["btnComplete"]).PerformClick());
            Assert.True(lateBox.IsDisposed, "the box closes");
            Assert.Equal(2, (int)service.State()["tasks"][late]["status"]);
        }

        [Fact]
        public void ATimedDeadlineThatPassedEarlierTodayMakesTheTaskLate()
        {
            // This test uses no service: one task built by hand, with a timed deadline (all-day
            // false) one minute in the past.
            Program.p.Self = new User { id = 1 };
            Program.p.Tasks[1] = new Task
            {
                id = 1, Title = "Standup", idCreator = 1, Status = TaskStatusValue.Undone,
                Deadline = new ApiDateTime(DateTime.Now.AddMinutes(-1), false),
            };

            ReminderNotifications.SweepTasks();

            Assert.Equal(NotificationBoxType.Late, Private<NotificationBoxType>(Assert.Single(Boxes()), "Type"));
        }

        [Fact]
        public void AnotherUsersChangesToASharedTaskArriveAsUnreadNotifications()
        {
            string ann = StandIn.NewEmail(), bob = StandIn.NewEmail();
            string annToken = service.SignUp(ann, "pw", "Ann"), bobToken = service.SignUp(bob, "pw", "Bob");
            string annId = (string)service.State()["accounts"].Single(a => (string)a["email"] == ann)["id_user"];
            string shared = (string)service.Post("dashboards/create", "token", bobToken, "title", "Shared")["dashboard"]["id_dashboard"];
            // Inviting the account to a workspace gives it an invitation notification.
            // notifications_set_read then marks that as read before the task changes are made.
            service.Post("dashboards/invite_user_by_email", "token", bobToken, "id_dashboard", shared, "email", ann);
            // Ann has read the invitation; what Bob then does to a task is new to her.
            service.Post("activities/notifications_set_read", "token", annToken);
            string task = (string)service.Post("tasks/create", "token", bobToken, "title", "Report", "id_dashboard", shared)["task"]["id_task"];
            service.Post("tasks/set_responsible", "token", bobToken, "id_task", task, "id_responsible", annId);
            service.Post("tasks/set_status", "token", bobToken, "id_task", task, "status", "2");

            LogIn(ann);
            Program.MainWindow.UpdateFooterNotifications();

            // After login there are four notifications. The three unread ones concern the task:
            // its creation, the assignment and the completion. The fourth is the invitation, which
            // was already read.
            Assert.Equal(4, Program.p.Notifications.Count);
            Assert.Equal(3, Program.p.Notifications.Count(n => !n.Read && n.idTask == long.Parse(task)));
            Assert.Contains(Program.p.Notifications, n => n.Message == "Bob User completed \"Report\"");
            // The footer label is only refreshed by the UpdateFooterNotifications call above; the
            // sync alone is not relied on for it.
            Assert.Equal("3 unread notifications", Private<ToolStripStatusLabel>(Program.MainWindow, "lblNotifications").Text);

            // Opening the list (closed once shown) reads them, here and on the service.
            using (var close = new Timer { Interval = 100, Enabled = true })
            {
                // The timer closes the notifications list once it is open, so
                // ShowNotificationDialog can return and the test can go on.
                close.Tick += (s, e) => Application.OpenForms.OfType<frmNotifications>().FirstOrDefault()?.Close();
                StandIn.RunQueue(() => Program.MainWindow.ShowNotificationDialog());
            }
            Assert.Equal("0 unread notifications", Private<ToolStripStatusLabel>(Program.MainWindow, "lblNotifications").Text);
            // On the service side, every notification activity for this user id must now be marked
            // read, not just the ones counted locally.
            Assert.All(service.State()["activities"].Values().Where(a => (bool)a["is_notification"] && (string)a["id_user"] == annId), a => Assert.True((bool)a["read"]));
        }
    }
}
