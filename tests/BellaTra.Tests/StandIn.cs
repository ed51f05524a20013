using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BellaTra.Queue.Actions.Base;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BellaTra.Tests
{
    /// <summary>
    /// Tests that talk to the service join this collection: [Collection("StandIn")].
    /// </summary>
    [CollectionDefinition("StandIn")]
    public class StandInCollection : ICollectionFixture<StandIn> { }

    /// <summary>
    /// Runs stubs/welrevo_standin.py on a free port with its own data file for the whole
    /// collection, and points the app's ApiUrl at it.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        private readonly Process process;
        private readonly string dataFile = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N") + ".json");

        /// <summary>Base URL, ending in "/", as the app's ApiUrl wants it.</summary>
        public string Url { get; }

        public StandIn()
        {
            int port = FreePort();
            Url = "http://127.0.0.1:" + port + "/";
            process = Process.Start(new ProcessStartInfo("python3",
                $"\"{FindScript()}\" --port {port} --data \"{dataFile}\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
            });
            process.BeginErrorReadLine();
            process.BeginOutputReadLine();

            DateTime deadline = DateTime.Now.AddSeconds(20);
            while (true)
            {
                try { State(); break; }
                catch (WebException) when (DateTime.Now < deadline && !process.HasExited) { Thread.Sleep(100); }
            }
            PointAppHere();
        }

        /// <summary>Sets the app's ApiUrl to this stand-in (for tests that point it elsewhere).</summary>
        public void PointAppHere()
        {
            BellaTra.Properties.Settings.Default["ApiUrl"] = Url;
        }

        /// <summary>
        /// Posts an url-encoded API call as another client would; name/value pairs follow the
        /// action. Throws InvalidOperationException on an error reply.
        /// </summary>
        public JObject Post(string action, params string[] nameValues)
        {
            var form = new NameValueCollection();
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
                form.Add(nameValues[i], nameValues[i + 1]);
            using (var web = new WebClient())
            {
                JObject reply = JObject.Parse(Encoding.UTF8.GetString(web.UploadValues(Url + action + ".json", form)));
                if (reply["error"] != null)
                    throw new InvalidOperationException(action + ": " + reply["error"]["message"]);
                return reply;
            }
        }

        /// <summary>Creates an account with its own workspace; returns a token of a login.</summary>
        public string SignUp(string email, string password, string firstname = "Test")
        {
            Post("users/signup", "email", email, "password", password, "firstname", firstname, "lastname", "User", "timezone", "UTC");
            return (string)Post("users/login", "email", email, "password", password)["login"]["token"];
        }

        /// <summary>The stand-in's whole stored state.</summary>
        public JObject State()
        {
            using (var web = new WebClient())
                return JObject.Parse(web.DownloadString(Url + "standin/state.json"));
        }

        /// <summary>
        /// Runs enqueue and waits until the queue's worker has finished (or paused), noting which
        /// actions completed or failed on the way.
        /// </summary>
        public static void RunQueue(Action enqueue, List<IQueueAction> completed = null, List<IQueueAction> failed = null)
        {
            var done = new ManualResetEventSlim();
            EventHandler onDone = (s, e) => done.Set();
            EventHandler onCompleted = (s, e) => completed?.Add((IQueueAction)s);
            EventHandler onFailed = (s, e) => failed?.Add((IQueueAction)s);
            var queue = Program.p.Queue;
            queue.QueueFinished += onDone;
            queue.QueuePaused += onDone;
            queue.QueueActionCompleted += onCompleted;
            queue.QueueActionFailed += onFailed;
            try
            {
                enqueue();
                Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "the queue did not finish");
                Assert.Empty(queue);
            }
            finally
            {
                queue.QueueFinished -= onDone;
                queue.QueuePaused -= onDone;
                queue.QueueActionCompleted -= onCompleted;
                queue.QueueActionFailed -= onFailed;
            }
        }

        /// <summary>
        /// Closes the test's main window as Exit does, so that closing it doesn't end the program.
        /// </summary>
        public static void CloseMainWindow()
        {
            Program.appClosingFlag = true;
            if (!Program.MainWindow.IsDisposed)
                Program.MainWindow.Close();
            Program.MainWindow.Dispose();
            Program.MainWindow = null;
            Program.appClosingFlag = false;
        }

        /// <summary>A fresh address, so tests never share an account.</summary>
        public static string NewEmail() => "u" + Guid.NewGuid().ToString("N").Substring(0, 12) + "@example.com";

        public void Dispose()
        {
            try { if (!process.HasExited) { process.Kill(); process.WaitForExit(5000); } } catch (InvalidOperationException) { }
            process.Dispose();
            foreach (string f in new[] { dataFile, dataFile + ".tmp" })
                if (File.Exists(f)) File.Delete(f);
        }

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static string FindScript()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string script = Path.Combine(dir.FullName, "stubs", "welrevo_standin.py");
                if (File.Exists(script))
                    return script;
            }
            throw new FileNotFoundException("stubs/welrevo_standin.py not found above " + AppDomain.CurrentDomain.BaseDirectory);
        }
    }
}
