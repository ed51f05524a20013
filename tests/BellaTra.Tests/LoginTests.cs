/*
 * Runs the login and sign-up windows against the StandIn service and checks both sides: the
 * service's JSON state (accounts, tokens, users, dashboards) and the program's profile and
 * Settings.Default. Each test gets a fresh email; the constructor points the program at the
 * service and clears Program.p. Dispose restores the saved login settings, deletes the profile
 * file for the email and clears the profile again, because the profile and the settings are shared
 * by every test. Private handlers and fields of frmSignup are reached through reflection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using BellaTra.Model;
using BellaTra.Properties;
using BellaTra.Queue.Actions;
using BellaTra.Queue.Actions.Base;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BellaTra.Tests
{
    /// <summary>
    /// Start, log in, sign up: the login and sign-up windows' own code against the stand-in (log
    /// out is in MainWindowTests, with the window it closes).
    /// </summary>
    [Collection("StandIn")]
    public class LoginTests : IDisposable
    {
        private readonly StandIn service;
        /// <summary>
        /// These are read when the test is constructed so that Dispose can write back what the test
        /// changed.
        /// </summary>
        private readonly string lastUserName = Settings.Default.LastUserName, lastToken = Settings.Default.LastToken;
        private readonly bool autoLogin = Settings.Default.AutoLogin;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test signs up its own address.
        /// </summary>
        private readonly string email = StandIn.NewEmail();

        public LoginTests(StandIn service)
        {
            this.service = service;
            service.PointAppHere();
            Program.ClearProfile();
        }

        public void Dispose()
        {
            Settings.Default.LastUserName = lastUserName;
            Settings.Default.LastToken = lastToken;
            Settings.Default.AutoLogin = autoLogin;
            Settings.Default.Save();
            // File.Delete does not throw when the file is absent, so tests that never save a
            // profile still clean up.
            File.Delete(Program.GetProfileName(email));
            Program.ClearProfile();
        }

        /// <summary>Leaves a saved profile for the email holding a task only this computer has.</summary>
        private static void SaveProfileWithOfflineTask(string email)
        {
            Program.p.Email = email;
            // This task exists only in the saved file and never on the service, so finding it
            // after a login shows the profile was loaded from disk.
            Program.p.Tasks[424242] = new Task { id = 424242, Title = "Kept offline" };
            Program.SaveProfile();
            // Clearing memory leaves the file as the only place the task can come back from.
            Program.ClearProfile();
        }

        /// <summary>
        /// Single throws unless exactly one account has the email.
        /// </summary>
        private JObject Account() => (JObject)service.State()["accounts"].Single(a => (string)a["email"] == email);

        [Fact]
        public void LoginIsRefusedInTheWindowThenAcceptedWithTheSavedProfileAndRemembered()
        {
            service.SignUp(email, "right");
            SaveProfileWithOfflineTask(email);
            using (var form = new frmLogin())
            {
                // Login returns a task; .Result waits for it. A wrong password must leave the
                // token empty.
                Assert.False(form.Login(new LoginInformation(email, "wrong", true)).Result);
                Assert.Equal("", Program.p.Token);
                Assert.Contains("Wrong email or password", form.Controls["lblMessage"].Text);

                // An empty password is refused with a prompt for both fields.
                Assert.False(form.Login(new LoginInformation(email, "", true)).Result);
                Assert.Equal("Please enter your email address and your password.", form.Controls["lblMessage"].Text);

                Assert.True(form.Login(new LoginInformation(email, "right", true)).Result);
            }
            // The token must be one the service issued for this account.
            Assert.Contains(Program.p.Token, Account()["tokens"].Select(t => (string)t));
            Assert.Equal(email, Program.p.Email);
            Assert.Equal("Kept offline", Program.p.Tasks[424242].Title);
            Assert.Equal(email, Settings.Default.LastUserName);
            // The successful login passed true as its third argument, and the test expects
            // AutoLogin to be set and the new token saved.
            Assert.True(Settings.Default.AutoLogin);
            Assert.Equal(Program.p.Token, Settings.Default.LastToken);
        }

        [Fact]
        public void SignUpCreatesTheAccountLogsItInAndQueuesAFullSync()
        {
            // The test expects this task, put in before the sign-up, to be gone afterwards.
            Program.p.Tasks[515151] = new Task { id = 515151, Title = "Someone else's" };
            // The form state goes in as the DoWork argument, and the handler's outcome is read
            // back from work.Result.
            var work = new DoWorkEventArgs(new SignupFormState { FirstName = "Cleo", LastName = "Test", Email = email, Password = "pw", Timezone = "UTC" });
            var completed = new List<IQueueAction>();
            // A failure is told in a message box; it is closed so the test fails instead of waiting.
            using (var closeBox = new Timer { Interval = 200, Enabled = true })
            using (var form = new frmSignup())
            {
                // Every 200 ms the timer closes any modal form, such as a message box, so a
                // failure does not leave the test waiting.
                closeBox.Tick += (s, e) => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal)?.Close();
                // The private DoWork handler is invoked directly on this thread with a null
                // sender; RunQueue gathers the queue actions completed while it runs.
                StandIn.RunQueue(() => typeof(frmSignup).GetMethod("bgwCreateAccount_DoWork", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { null, work }), completed);
            }

            Assert.True((bool)work.Result);
            JObject state = service.State(), account = Account();
            // The users map is keyed by the user id as a string, and that entry names the
            // account's default workspace.
            long idUser = (long)account["id_user"], idWorkspace = (long)state["users"][idUser.ToString()]["default_dashboard"];
            // The new workspace is named after the first name given in the form.
            Assert.Equal("Cleo's workspace", (string)state["dashboards"][idWorkspace.ToString()]["title"]);
            Assert.Equal(idUser, Program.p.Self.id);
            Assert.Contains(Program.p.Token, account["tokens"].Select(t => (string)t));
            // Exactly one queue action completed, and it was the full sync.
            Assert.IsType<FullSyncAction>(Assert.Single(completed));
            Assert.Equal(idWorkspace, Assert.Single(Program.p.Dashboards.Keys));
            // The account starts from nothing: what the profile held before is gone.
            Assert.Empty(Program.p.Tasks);
        }

        [Fact]
        public void TheEmailLeftLastIsTheOneCheckedThoughAnEarlierCheckIsStillRunning()
        {
            service.SignUp(email, "pw");
            // DefaultWebProxy is process-wide, so it is restored in finally.
            IWebProxy proxyBefore = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy(service.Url); // as App.config sends it to the stand-in
            try
            {
                using (var form = new frmSignup())
                {
                    var box = (TextBox)typeof(frmSignup).GetField("txtEmail", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    var status = (Control)typeof(frmSignup).GetField("lblEmailStatus", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    MethodInfo leave = typeof(frmSignup).GetMethod("txtEmail_Leave", BindingFlags.NonPublic | BindingFlags.Instance);
                    // The first check uses an unregistered address, and the second a taken one
                    // that is left before the first check may have answered.
                    box.Text = StandIn.NewEmail();
                    leave.Invoke(form, new object[] { box, EventArgs.Empty });
                    box.Text = email; // taken
                    leave.Invoke(form, new object[] { box, EventArgs.Empty });

                    // DoEvents lets answers posted back to the window be handled; the wait gives
                    // up after 20 seconds.
                    DateTime deadline = DateTime.Now.AddSeconds(20);
                    while (status.Text != "This email is already registered" && DateTime.Now < deadline)
                        Application.DoEvents();
                    Assert.Equal("This email is already registered", status.Text);
                }
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxyBefore;
            }
        }

        [Fact]
        public void AKeptTokenLogsInAtStartWithoutTheWindow()
        {
            // SignUp returns a token that the test then keeps as if it came from an earlier
            // remembered login.
            string token = service.SignUp(email, "pw");
            SaveProfileWithOfflineTask(email);
            Settings.Default.AutoLogin = true;
            Settings.Default.LastToken = token;
            Settings.Default.LastUserName = email;

            using (var form = new frmLogin())
            {
                // Showing the form and pumping messages lets its start-up code run; with a kept
                // token it logs in and hides itself.
                form.Show();
                for (int i = 0; i < 5; i++)
                    Application.DoEvents();
                Assert.False(form.Visible);
            }
            // The token in the profile must be exactly the kept one, and the offline task shows
            // the saved profile was loaded.
            Assert.Equal(token, Program.p.Token);
            Assert.Equal(email, Program.p.Email);
            Assert.Equal("Kept offline", Program.p.Tasks[424242].Title);
        }
    }
}
