/*
 * Tests the options dialog's proxy, the bug report window, the diagnostics console and the update
 * list, using local HTTP endpoints. The proxy test saves manual proxy settings through frmSettings
 * and then sends a bug report to a host that can only be reached through that proxy. So when the
 * report shows up in the service state, the proxy was used. The console test serves a changelog
 * from its own HttpListener, points AutoUpdater's static URL at it, and compares the output of
 * each console command. Both tests put back, in finally blocks, every setting and static field
 * they change, since settings outlive a single test.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BellaTra.AutoUpdate;
using BellaTra.Controllers;
using BellaTra.Properties;
using BellaTra.WelrevoDiagnostics;
using CoolControls;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BellaTra.Tests
{
    /// <summary>
    /// The options' proxy, the bug report, the diagnostics console and the update list.
    /// </summary>
    [Collection("StandIn")]
    public class OptionsTests : IDisposable
    {
        private readonly StandIn service;

        public OptionsTests(StandIn service)
        {
            this.service = service;
            service.PointAppHere();
            Program.ClearProfile();
        }

        /// <summary>
        /// Dispose only clears the profile; each test restores the settings it changes itself.
        /// </summary>
        public void Dispose() => Program.ClearProfile();

        private static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        [Fact]
        public void AProxySavedInTheOptionsCarriesTheBugReportToItsHost()
        {
            string email = StandIn.NewEmail();
            service.SignUp(email, "pw", "Ann");
            Program.p.Queue.Login(email, "pw");
            StandIn.RunQueue(() => SyncController.FullSynchronize());
            Program.p.Email = email; // as frmLogin does
            // The transport's current proxy is kept so the finally block can put the same object
            // back.
            WebProxy proxyBefore = Program.Transport.Proxy;
            // The proxy address is the StandIn service's own port on loopback, so every request
            // sent through the proxy ends up at the service.
            string proxyAt = "127.0.0.1:" + new Uri(service.Url).Port;
            try
            {
                using (var options = new frmSettings())
                {
                    // The dialog opens in automatic proxy mode, with the server box disabled.
                    Assert.False(Field<TextBox>(options, "txtProxyServer").Enabled, "automatic mode needs no server");
                    Field<RadioButton>(options, "rdoProxyManual").Checked = true;
                    // The surrounding spaces are not in the expected Uri below, so saving has to
                    // trim them.
                    Field<TextBox>(options, "txtProxyServer").Text = " " + proxyAt + " ";
                    Field<CheckBox>(options, "chkProxyLogin").Checked = true;
                    Field<TextBox>(options, "txtProxyUsername").Text = "ann";
                    Field<TextBox>(options, "txtProxyPassword").Text = "secret";
                    // The Save handler is called directly, with a null sender. The dialog is never
                    // shown, and disposing it afterwards doesn't undo what was saved.
                    typeof(frmSettings).GetMethod("btnSave_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(options, new object[] { null, EventArgs.Empty });
                }
                // The saved proxy address gets an http scheme and a trailing slash. The login is
                // stored as a NetworkCredential.
                Assert.Equal(new Uri("http://" + proxyAt + "/"), Program.Transport.Proxy.Address);
                var login = (NetworkCredential)Program.Transport.Proxy.Credentials;
                Assert.Equal(("ann", "secret"), (login.UserName, login.Password));

                // The report goes to www.bugreports.example through the proxy: the stand-in keeps it.
                // (The program's own address is https, which the stand-in doesn't serve.)
                Settings.Default["BugReportUrl"] = "http://www.bugreports.example/pdtv_bug/";
                using (var report = new frmBugReport())
                {
                    report.Show();
                    Application.DoEvents(); // Shown gathers the logs and enables Send.
                    Field<CoolTextBox>(report, "txtSubject").Text = "Crash on save";
                    Field<CoolTextBox>(report, "txtReport").Text = "It closed itself.";
                    Field<CoolDropdownButton>(report, "btnSend").PerformClick();
                    // The window is checked right after the click, so sending the report and
                    // closing the window both finish within PerformClick.
                    Assert.True(report.IsDisposed, "the window closes once the report is sent");
                }
                // Single fails if this account has no report or more than one, for example if the
                // report had been sent twice.
                JToken sent = service.State()["bug_reports"].Single(r => (string)r["username"] == email);
                Assert.Equal(new[] { "Crash on save", "It closed itself.", "Ann User", AppVersion.GetCurrentPrintableVersion() },
                    new[] { "subject", "message", "fullname", "version" }.Select(f => (string)sent[f]));
                // The system log names the account through Program.p.Email, which was set by hand
                // above.
                Assert.Contains("Account: " + email, (string)sent["log_system"]);
            }
            finally
            {
                // Setting the indexer to the property's declared DefaultValue takes the bug report
                // URL back to what a fresh install has.
                Settings.Default["BugReportUrl"] = Settings.Default.Properties["BugReportUrl"].DefaultValue;
                // Save wrote the proxy to this user's settings file: back to the defaults there too.
                Settings.Default.ProxyMode = (byte)Transport.ProxyMode.Automatic;
                Settings.Default.ProxyServer = Settings.Default.ProxyUsername = Settings.Default.ProxyPassword = "";
                Settings.Default.ProxyRequiresLogin = false;
                // btnSave_Click persisted the proxy, so the defaults have to be saved too, or a
                // later run would start with this proxy.
                Settings.Default.Save();
                Program.Transport.Proxy = proxyBefore;
            }
        }

        [Fact]
        public void TheConsoleAnswersEachCommandAndReadsTheUpdateListWhoseVersionsCompare()
        {
            // UTF-8 text, and a version whose description follows it after a space.
            byte[] changes = Encoding.UTF8.GetBytes("Changes\r\n[1.2.0.0]\r\nLabels on tasks, café menu.\r\nFaster sync.\r\n\r\n[1.1.9.3 First release.\r\n");
            // Port 0 makes the OS choose a free port. Its number is read and the listener is
            // stopped, so HttpListener can take that port.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            string host = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
            port.Stop();
            var listener = new HttpListener { Prefixes = { host } };
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    // GetContext blocks until a request comes in. Every request, whatever its
                    // path, gets the same changelog bytes, and the response is closed after each
                    // one. Stopping the listener makes GetContext throw, which ends the thread.
                    for (HttpListenerContext c; (c = listener.GetContext()) != null; c.Response.Close())
                        c.Response.OutputStream.Write(changes, 0, changes.Length);
                }
                catch (Exception) { } // the listener was stopped
            }) { IsBackground = true }.Start();
            // The updater reads the setting once, into a static field.
            FieldInfo versionUrl = typeof(AutoUpdater).GetField("VersionUrl", BindingFlags.NonPublic | BindingFlags.Static);
            // Both settings and the static field are saved here, so the finally block can restore
            // them exactly.
            object[] before = { Settings.Default["UpdateUrl"], versionUrl.GetValue(null), Settings.Default.LastUpdateCheck };
            Settings.Default["UpdateUrl"] = host + "windows/changes.txt";
            // The static field is set again by hand, because the updater read the setting once and
            // changing the setting alone would not reach it.
            versionUrl.SetValue(null, Settings.Default.UpdateUrl);
            // One fixed time goes into both LastSyncTime and LastUpdateCheck, so lastsync prints a
            // known value and clearupdate has something to reset.
            Program.p.LastSyncTime = Settings.Default.LastUpdateCheck = new DateTime(2030, 1, 2, 3, 4, 5);
            var output = new CoolTextBox();
            var console = new WelrevoConsole(output);
            // Run remembers where the output ended, runs one command and returns only the text
            // added after that point. Each reply starts by echoing "> " and the command.
            string Run(string command)
            {
                int from = output.Text.Length;
                console.ProcessCommandString(command);
                return output.Text.Substring(from);
            }
            try
            {
                AppVersionList list = AutoUpdater.GetLatestVersionList();
                // The "Changes" header line is skipped, and versions come in the order of the
                // file. The second header lacks its closing bracket and has text after a space,
                // yet it still gives version 1.1.9.3.
                Assert.Equal(new[] { "1.2.0.0", "1.1.9.3" }, list.Select(v => v.ToVersionString()));
                // A description's lines are joined with CRLF, and the trailing blank line is
                // dropped. The accented letter survives, so the file is read as UTF-8.
                Assert.Equal(new[] { "Labels on tasks, café menu.\r\nFaster sync.", "First release." }, list.Select(v => v.Description));

                Assert.Equal("> updateinfo\r\n1.2.0.0\r\n1.1.9.3\r\n", Run("updateinfo"));
                Assert.Equal("> updateinfo 1.1.9.3\r\nChangelog for v1.1.9.3:\r\nFirst release.\r\n", Run("updateinfo 1.1.9.3"));
                // An unknown version gets a message and does not throw.
                Assert.Equal("> updateinfo 9.9\r\nNo version found: 9.9\r\n", Run("updateinfo 9.9"));
                // Arguments are split on spaces, but a quoted argument keeps its double space; the
                // echo then joins the arguments with one space.
                Assert.Equal("> echo a \"b  c\"\r\na b  c\r\n", Run("echo a \"b  c\""));
                Assert.Equal("> version\r\n" + AppVersion.GetCurrentPrintableVersion() + "\r\n", Run("version"));
                Assert.Equal("> lastsync\r\nLast sync at: " + Program.p.LastSyncTime + "\r\n", Run("lastsync"));
                // clearupdate prints the reset value, DateTime.MinValue, and lastupdate then
                // reports that same value, so these two commands must run in this order.
                Assert.Equal("> clearupdate\r\n" + DateTime.MinValue + "\r\n", Run("clearupdate"));
                Assert.Equal("> lastupdate\r\nLast update check performed at " + DateTime.MinValue + "\r\n", Run("lastupdate"));
                // help lists every command in a fixed order, with "?" last.
                Assert.Equal("> help\r\necho\r\nlastupdate\r\nclearupdate\r\nupdate\r\nupdateinfo\r\nlastsync\r\nversion\r\nhelp\r\n?\r\n", Run("help"));
                Assert.Equal("> nope\r\nUnknown command, 'nope'\r\n", Run("nope"));
            }
            finally
            {
                Settings.Default["UpdateUrl"] = before[0];
                versionUrl.SetValue(null, before[1]);
                Settings.Default.LastUpdateCheck = (DateTime)before[2];
                listener.Stop();
            }

            // Fields count from the major one down; a missing field is 0.
            Func<string, AppVersion> V = AppVersion.ParseVersionNumber;
            Assert.True(V("1.2") == V(" 1.2.0.0 "));
            // All of ==, !=, < and > agree for two equal versions.
            Assert.False(V("1.2") != V("1.2.0.0") || V("1.2") > V("1.2.0.0") || V("1.2") < V("1.2.0.0"));
            foreach (var (newer, older) in new[] { ("1.0", "0.9.9.9"), ("1.2", "1.1.9.9"), ("1.2.1", "1.2.0.9"), ("1.2.0.1", "1.2") })
                Assert.True(V(newer) > V(older) && V(older) < V(newer) && !(V(older) > V(newer)) && !(V(newer) < V(older)) && V(newer) != V(older),
                    newer + " is newer than " + older);
        }
    }
}
