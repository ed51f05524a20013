using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BellaTra.Model;
using BellaTra.Properties;
using BellaTra.Queue.Actions;
using BellaTra.Queue.Actions.Base;
using Xunit;

namespace BellaTra.Tests
{
    /// <summary>
    /// The main window as Main opens it after a login: the full sync it starts fills the profile
    /// and the task list, Reset Data empties and refills them, Log Out forgets the account.
    /// </summary>
    [Collection("StandIn")]
    public class MainWindowTests : IDisposable
    {
        private readonly StandIn service;
        private readonly string email = StandIn.NewEmail();
        private readonly string token;
        private readonly long idWorkspace;
        private readonly bool checkForUpdates = Settings.Default.CheckForUpdates, autoLogin = Settings.Default.AutoLogin;
        private readonly string lastToken = Settings.Default.LastToken;

        /// <summary>
        /// An account whose own workspace holds two tasks and a second workspace one more, logged
        /// in; the main window is shown and its first sync has been waited for.
        /// </summary>
        public MainWindowTests(StandIn service)
        {
            this.service = service;
            service.PointAppHere();
            Program.ClearProfile();
            Settings.Default.CheckForUpdates = false;

            token = service.SignUp(email, "pw", "Dan");
            idWorkspace = (long)service.Post("users/view", "token", token)["user"]["default_dashboard"];
            long other = (long)service.Post("dashboards/create", "token", token, "title", "Other")["dashboard"]["id_dashboard"];
            foreach (string title in new[] { "Water plants", "Pay rent" })
                service.Post("tasks/create", "token", token, "title", title, "all_day", "0", "id_dashboard", idWorkspace.ToString());
            service.Post("tasks/create", "token", token, "title", "Elsewhere", "all_day", "0", "id_dashboard", other.ToString());

            // As Main does before any window: the default avatar, then the login.
            typeof(Program).GetMethod("InitDefaultAvatar", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            Program.p.Queue.Login(email, "pw");
            Program.MainWindow = new frmMain();
            Program.MainWindow.Show();
            try { PumpUntil(() => Program.p.Queue.Count == 0 && Program.MainWindow.taskList.Items.Count > 0); }
            catch { Dispose(); throw; }
        }

        public void Dispose()
        {
            // Cleared only once the queue is idle, so no sync of this account outlives the test.
            PumpUntil(() => !Program.p.Queue.Busy);
            StandIn.CloseMainWindow();
            Settings.Default.CheckForUpdates = checkForUpdates;
            Settings.Default.AutoLogin = autoLogin;
            Settings.Default.LastToken = lastToken;
            Program.ClearProfile();
        }

        /// <summary>Runs the window's messages (the queue updates it through Invoke) until the condition holds.</summary>
        private static void PumpUntil(Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), "the main window was not updated in time");
                Application.DoEvents();
                Thread.Sleep(10);
            }
            for (int i = 0; i < 5; i++)
                Application.DoEvents();
        }

        private static void Click(string menuItem) =>
            ((ToolStripMenuItem)typeof(Menubar).GetField(menuItem, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Program.MainWindow.menubar)).PerformClick();

        private static string[] Listed() => Program.MainWindow.taskList.Items.Select(t => t.Title).OrderBy(t => t).ToArray();

        [Fact]
        public void TheFirstSyncFillsTheProfileAndListsTheDefaultWorkspacesTasks()
        {
            Assert.Equal(email, Program.p.Self.Email);
            Assert.Equal(2, Program.p.Dashboards.Count);
            Assert.Equal(3, Program.p.Tasks.Count);
            Assert.Equal(idWorkspace, Program.CurrentFilter.idCurrentDashboard);
            Assert.Equal(new[] { "Pay rent", "Water plants" }, Listed());
        }

        [Fact]
        public void ResetDataEmptiesTheProfileAndRefillsItFromTheService()
        {
            // Something only this computer holds, shown in the list: a reset must drop it.
            Program.p.Tasks.SyncWith(new Task
            {
                id = 616161, Title = "Only here", idDashboard = idWorkspace, Status = Model.Base.TaskStatusValue.Undone,
                idCreator = Program.p.Self.id, idResponsible = Program.p.Self.id,
            });
            Assert.Contains("Only here", Listed());
            string loginToken = Program.p.Token;

            // The menu item asks first; the message box (a modal form under Mono) is answered Yes.
            using (var yes = new System.Windows.Forms.Timer { Interval = 50, Enabled = true })
            {
                yes.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (box != null) box.DialogResult = DialogResult.Yes;
                };
                Click("cxResetData");
            }

            // Emptied at once, the window with the profile; then refilled from the service alone.
            Assert.False(Program.p.Tasks.ContainsKey(616161));
            Assert.DoesNotContain("Only here", Listed());
            PumpUntil(() => Program.p.Queue.Count == 0 && Program.p.Tasks.Count == 3 && Listed().Length == 2);
            Assert.Equal(new[] { "Pay rent", "Water plants" }, Listed());
            Assert.Equal(2, Program.p.Dashboards.Count);
            Assert.Equal(loginToken, Program.p.Token);
        }

        [Fact]
        public void LogOutForgetsTheAccountAndClosesTheWindowForTheLoginWindow()
        {
            Settings.Default.AutoLogin = true;
            Settings.Default.LastToken = Program.p.Token;
            // The user logs out while a sync is under way.
            var sync = new FullSyncAction();
            Program.p.Queue.Add(sync);
            Assert.True(SpinWait.SpinUntil(() => sync.Status == ActionStatus.Running, 5000));
            Click("cxLogOut");

            Assert.True(Program.MainWindow.IsDisposed);
            Assert.False(Program.appClosingFlag); // Main shows the login window again
            Assert.False(Settings.Default.AutoLogin);
            Assert.Equal("", Settings.Default.LastToken);
            PumpUntil(() => !Program.p.Queue.Busy);
            Assert.Equal("", Program.p.Token);
            Assert.Null(Program.p.Self.Email);
            Assert.Empty(Program.p.Dashboards);
            Assert.Empty(Program.p.Tasks);
        }
    }
}
