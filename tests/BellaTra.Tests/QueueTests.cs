/*
 * Tests that drive the action queue against the `StandIn` service: login, a full sync, and what
 * the queue does with actions that are refused, answered with a body it cannot parse, or sent to
 * an address where nothing answers. Most tests enqueue through `RunQueue`, which waits for the
 * worker to finish or pause and records the actions reported as completed or failed in the two
 * lists. Two tests point the app's `ApiUrl` at a local `HttpListener` or at an unused port. They
 * point it back at `StandIn` in a `finally` block, and the constructor repeats this, because the
 * setting is global.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using BellaTra.Controllers;
using BellaTra.Exceptions;
using BellaTra.Model;
using BellaTra.Queue.Actions;
using BellaTra.Queue.Actions.Base;
using Xunit;

namespace BellaTra.Tests
{
    /// <summary>
    /// The action queue against the stand-in: login, full sync, and what happens to actions the
    /// service refuses or answers badly.
    /// </summary>
    [Collection("StandIn")]
    public class QueueTests
    {
        /// <summary>
        /// This is the collection fixture, so one service process is shared by all the tests in the
        /// "StandIn" collection.
        /// </summary>
        private readonly StandIn service;
        /// <summary>
        /// These lists are filled by the queue's event handlers while `RunQueue` waits. Each test
        /// instance starts with them empty.
        /// </summary>
        private readonly List<IQueueAction> completed = new List<IQueueAction>();
        private readonly List<IQueueAction> failed = new List<IQueueAction>();

        private void RunQueue(Action enqueue) => StandIn.RunQueue(enqueue, completed, failed);

        /// <summary>
        /// A test before this one may have left `ApiUrl` pointing elsewhere, so this resets it. It
        /// also clears the shared profile.
        /// </summary>
        public QueueTests(StandIn service)
        {
            this.service = service;
            service.PointAppHere();
            Program.ClearProfile();
        }

        [Fact]
        public void LoginRefusesAWrongPasswordAndKeepsTheTokenOfTheRightOne()
        {
            string email = StandIn.NewEmail();
            service.SignUp(email, "right");

            // The wrong password must throw, and the token must stay at the empty value the
            // cleared profile starts with.
            Assert.Throws<ServiceException>(() => Program.p.Queue.Login(email, "wrong"));
            Assert.Equal("", Program.p.Token);

            Assert.True(Program.p.Queue.Login(email, "right"));
            // The token the app keeps after login must be one that the service's stored state
            // lists for this account.
            var tokens = service.State()["accounts"].Single(a => (string)a["email"] == email)["tokens"].Select(t => (string)t);
            Assert.Contains(Program.p.Token, tokens);
        }

        [Fact]
        public void FullSynchronizeBringsTheAccountsDataIn()
        {
            string email = StandIn.NewEmail(), otherEmail = StandIn.NewEmail();
            string token = service.SignUp(email, "pw", "Ann");
            string other = service.SignUp(otherEmail, "pw", "Bob");
            long mine = (long)service.Post("tasks/create", "token", token, "title", "My task", "all_day", "0")["task"]["id_task"];
            // Bob shares a workspace with Ann and puts a task in it.
            long shared = (long)service.Post("dashboards/create", "token", other, "title", "Shared")["dashboard"]["id_dashboard"];
            // Bob invites Ann by email, which gives her access to the shared workspace and lets
            // her see Bob and his tasks.
            service.Post("dashboards/invite_user_by_email", "token", other, "id_dashboard", shared.ToString(), "email", email);
            long bobs = (long)service.Post("tasks/create", "token", other, "title", "Bob's task", "all_day", "0", "id_dashboard", shared.ToString())["task"]["id_task"];
            Program.p.Queue.Login(email, "pw");

            // Exactly one action is expected to complete: the full sync.
            RunQueue(() => SyncController.FullSynchronize());

            Assert.IsType<FullSyncAction>(Assert.Single(completed));
            Assert.Equal(email, Program.p.Self.Email);
            // Ann's own workspace plus the shared one make two dashboards.
            Assert.Equal(2, Program.p.Dashboards.Count);
            Assert.Equal("Shared", Program.p.Dashboards[shared].Title);
            // Ann and Bob come in as users through the shared workspace.
            Assert.Equal(new[] { "Ann", "Bob" }, Program.p.Users.Values.Select(u => u.Firstname).OrderBy(n => n));
            Assert.Equal("My task", Program.p.Tasks[mine].Title);
            Assert.Equal("Bob's task", Program.p.Tasks[bobs].Title);
            // Ann's own task and Bob's task in the shared workspace make two tasks, so nothing
            // else came in.
            Assert.Equal(2, Program.p.Tasks.Count);
            Assert.NotEmpty(Program.p.Activities);
            Assert.NotEqual(DateTime.MinValue, Program.p.LastSyncTime);

            // The activities' own sync brings them in too.
            Program.p.Activities.Clear();
            // The activities are emptied first, so anything present afterwards came from this
            // action alone.
            RunQueue(() => Program.p.Queue.Add(new SyncActivitiesAction()));
            Assert.NotEmpty(Program.p.Activities);
        }

        [Fact]
        public void RefusedActionsAreDroppedAndARefusedSyncIsCounted()
        {
            string email = StandIn.NewEmail();
            service.SignUp(email, "pw");
            Program.p.Queue.Login(email, "pw");

            // The service refuses a change to a task it does not have: the action is dropped.
            RunQueue(() => Program.p.Queue.Add(new TaskSetTitleAction(new Task { id = 987654, Title = "Nowhere" })));
            // `RunQueue` also asserts that the queue is empty afterwards. Together with no
            // completions, that shows the refused action was removed rather than kept for a retry.
            Assert.Empty(completed);

            // A sync with a token the service does not know fails and is counted.
            long failedBefore = Properties.Settings.Default.FailedQueueItems;
            Program.p.Token = "not-a-token";
            RunQueue(() => SyncController.FullSynchronize());

            Assert.IsType<FullSyncAction>(Assert.Single(failed));
            Assert.Equal(failedBefore + 1, Properties.Settings.Default.FailedQueueItems);
            // The failed sync must leave the cleared profile without dashboards.
            Assert.Empty(Program.p.Dashboards);
        }

        [Fact]
        public void AnUpdateWhoseReplyCannotBeParsedIsFollowedByARefresh()
        {
            // The stand-in only sends whole tasks, so a tiny server answers set_title with a task
            // that lacks its required fields, and tasks/view with a whole one.
            const string whole = "{\"task\":{\"id_task\":\"5\",\"id_dashboard\":\"1\",\"title\":\"Title on the server\",\"status\":\"1\","
                + "\"repeating_interval\":\"\",\"deadline\":\"\",\"time_lastchange\":\"2024-01-02 03:04:05\","
                + "\"time_created\":\"2024-01-02 03:04:05\",\"labels\":[],\"notes\":[]}}";
            var asked = new List<string>();
            // A small local server answers in place of the service. Each reply holds a task that
            // has no title, dashboard or dates, except the reply to tasks/view, which holds the
            // whole task.
            var listener = new HttpListener();
            string url = "http://127.0.0.1:" + FreePort() + "/";
            listener.Prefixes.Add(url);
            listener.Start();
            var server = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext c = listener.GetContext();
                        // The request body is read to the end before the reply is written.
                        c.Request.InputStream.CopyTo(Stream.Null);
                        // `AbsolutePath` starts with "/", so trimming turns
                        // "/tasks/set_title.json" into "tasks/set_title.json", the form checked
                        // below.
                        string action = c.Request.Url.AbsolutePath.Trim('/');
                        // The server thread adds to this list, and the test thread reads it after
                        // the queue is done.
                        lock (asked) asked.Add(action);
                        byte[] body = Encoding.UTF8.GetBytes(action == "tasks/view.json" ? whole : "{\"task\":{\"id_task\":\"5\"}}");
                        c.Response.ContentType = "application/json";
                        c.Response.OutputStream.Write(body, 0, body.Length);
                        c.Response.Close();
                    }
                }
                catch (Exception) { } // the listener was stopped
            }) { IsBackground = true };
            server.Start();
            try
            {
                Properties.Settings.Default["ApiUrl"] = url;
                Program.p.Token = "token";

                RunQueue(() => Program.p.Queue.Add(new TaskSetTitleAction(new Task { id = 5, Title = "Title sent" })));

                // The exact order shows that the unparsable reply to set_title was followed by a
                // tasks/view call for the same task.
                Assert.Equal(new[] { "tasks/set_title.json", "tasks/view.json" }, asked);
                // Only the refresh is reported as completed, not the set-title action that came
                // before it.
                Assert.Equal(5, Assert.IsType<TaskRefreshAction>(Assert.Single(completed)).task.id);
                // The title comes from the refreshed task on the server, not from the one the
                // action sent.
                Assert.Equal("Title on the server", Program.p.Tasks[5].Title);
            }
            finally
            {
                listener.Stop();
                service.PointAppHere();
            }
        }

        [Fact]
        public void AnUnreachableServicePausesTheQueueAndKeepsTheAction()
        {
            // `RunQueue` is not used here, because it asserts that the queue ends up empty, and
            // this test needs the action to stay in it.
            var paused = new ManualResetEventSlim();
            EventHandler onPaused = (s, e) => paused.Set();
            Program.p.Queue.QueuePaused += onPaused;
            try
            {
                Properties.Settings.Default["ApiUrl"] = "http://127.0.0.1:" + FreePort() + "/"; // nothing listens there
                Program.p.Token = "token";
                // `Add` is called without waiting, and the event handle signals from the queue's
                // worker when it pauses.
                Program.p.Queue.Add(new TaskSetTitleAction(new Task { id = 5, Title = "Title sent" }));

                Assert.True(paused.Wait(TimeSpan.FromSeconds(10)), "the queue did not pause");
                // The one action still in the queue is the set-title action that could not be
                // sent.
                Assert.IsType<TaskSetTitleAction>(Assert.Single(Program.p.Queue));
            }
            finally
            {
                Program.p.Queue.QueuePaused -= onPaused;
                service.PointAppHere();
            }
        }

        /// <summary>
        /// Binding to port 0 lets the system pick a free port. Reading it and stopping the listener
        /// frees the port for the test to use.
        /// </summary>
        private static int FreePort()
        {
            var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}
