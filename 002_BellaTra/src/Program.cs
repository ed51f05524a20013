/*
 * Runs the desktop client. Main reports installs and pending sign-ups, then allows only one
 * running copy, using a named mutex or a file lock when not on Windows. It then alternates a login
 * window and the main window until appClosingFlag is set. The shared profile p holds the token,
 * label and user tables, plus the avatar caches that the methods below fill and read. LogOut and
 * Shutdown steer that loop: LogOut lowers the flag again after closing the main window so the
 * login window comes back, while Shutdown leaves it raised so the loop ends. Profiles are saved
 * and loaded under the lower-case MD5 hex of the e-mail address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Drawing;
using BellaTra.Services;
using CoolControls;
using System.Text;

namespace BellaTra
{
    static class Program
    {
        //read-only
        public const string apikey = "API_KEY_PLACEHOLDER";
        /// <summary>
        /// Both credentials are compile-time constants and are handed to the transport when the
        /// static fields are initialised.
        /// </summary>
        public const string apisec = "API_SECRET_PLACEHOLDER";

        /// <summary>
        /// These static initialisers run before Main, so the profile, filter and log already exist
        /// for Main's first log line.
        /// </summary>
        public static ApiService Api = new ApiService();
        public static Transport.ITransport Transport = new Transport.WelrevoTransport(apikey, apisec);
        public static Model.Filters.TaskFilter CurrentFilter = new Model.Filters.TaskFilter();
        public static Profile p = new Profile();
        public static Logging Log = new Logging();

        /// <summary>
        /// Assigned only after a login leaves a token, so it is null until then. That is why
        /// callers check it for null and IsDisposed before use.
        /// </summary>
        public static frmMain MainWindow;
        public static Classes.TaskMenu.TaskLabelMenu TaskLabelMenu;
        public static Classes.TaskMenu.TaskDashboardMenu TaskDashboardMenu;
        public static Classes.TaskMenu.TaskStarMenu TaskStarMenu;
        public static Classes.TaskMenu.TaskUserMenu TaskUserMenu;

        /// <summary>
        /// Shutdown raises this to end Main's window loop. LogOut raises it only while it closes
        /// the main window.
        /// </summary>
        public static bool appClosingFlag = false;

        /// <summary>
        /// Returns the local machine clock with no server offset applied.
        /// </summary>
        public static DateTime ServerTimeEstimated
        {
            get
            {
                return DateTime.Now;
            }

        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Log.WriteLine("Application launch", LogErrorType.App);
            InstallationTracker();
            SignupTracker();

            // A null mutex means another copy already holds the instance, so this one returns
            // before any window opens.
            var mut = InitCheckAppRunningByMutex();
            if (mut == null)
                return; //Already running

            // Visual styles must be enabled before the first form is created, so this runs ahead
            // of every Application.Run.
            InitAppStyles();
            frmSettings.ApplyProxy();
            
            //Detect Logoff/Shutdown
            Microsoft.Win32.SystemEvents.SessionEnding += new Microsoft.Win32.SessionEndingEventHandler(SystemEvents_SessionEnding);

            // Clear profile, load profile flow
            p.Queue.Token = "";

            // Avatar image initialization
            InitDefaultAvatar();

            // Each pass shows the login window and then, if a token was obtained, the main window.
            // Closing the main window through LogOut leaves appClosingFlag false, so the next pass
            // shows the login window again.
            do
            {
                //LoginWindow
                Application.Run(new frmLogin());

                // An empty token after the login window closes means no sign-in happened, so the
                // main window is never opened; nor is it when the program is ending (Exit from the
                // main window a sign-up opened while the login window was still running).
                if (p.Token == "" || appClosingFlag)
                {
                    break;
                }

                MainWindow = new frmMain();
                Application.Run(MainWindow);

                // Keeps the owned mutex reachable for the whole run, so it is not collected and
                // its name stays taken while windows are open.
                GC.KeepAlive(mut);

            } while (!appClosingFlag);

            // Also reached when the login window closes without a token. SaveProfile then does
            // nothing, because an empty e-mail gives no profile name, but settings are still
            // saved.
            Shutdown();
        }

        public static void InstallationTracker()
        {
            // The flag is saved only after a response arrives, so a failed request is silently
            // retried on the next launch.
            if (!Properties.Settings.Default.InstallationReported)
            {
                try
                {
                    System.Net.HttpWebRequest webrequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("http://tracker.example/pdtv_install");
                    System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)webrequest.GetResponse();
                    response.Close();
                    Properties.Settings.Default.InstallationReported = true;
                    BellaTra.Properties.Settings.Default.Save();
                }
                catch (Exception)
                {

                }
            }
        }

        public static void SignupTracker()
        {
            // Each successful request decrements and saves the counter at once. For example, a
            // count of 3 whose second request fails leaves 2 for the next launch, because the
            // first failure ends the loop.
            while (Properties.Settings.Default.SignupsToReport > 0)
            {
                try
                {
                    System.Net.HttpWebRequest webrequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("http://tracker.example/pdtv_signup");
                    System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)webrequest.GetResponse();
                    response.Close();
                    Properties.Settings.Default.SignupsToReport--;
                    BellaTra.Properties.Settings.Default.Save();
                }
                catch (Exception)
                {
                    return;
                }
            }
        }

        private static void InitAppStyles()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(true);
        }
        private static Mutex InitCheckAppRunningByMutex()
        {
            bool noExistingProcess;
            // The mutex is requested as owned; noExistingProcess is false when another process
            // already created the name "BellaTra".
            Mutex mut = new Mutex(true, "BellaTra", out noExistingProcess);
            // Named mutexes reach other processes on Windows only; elsewhere a lock on a file
            // tells whether another copy runs.
            if (noExistingProcess && Environment.OSVersion.Platform != PlatformID.Win32NT)
                noExistingProcess = LockInstanceFile();
            if (!noExistingProcess)
            {
                Mutex.OpenExisting("BellaTra");
                MessageBox.Show("Desktop application is already running");
                Application.Exit();
                return null; //Already running
            }
            else
                return mut;
        }
        /// <summary>
        /// Held in a static field so the stream, and the lock on its handle, last as long as the
        /// process.
        /// </summary>
        private static FileStream InstanceLock;

        [System.Runtime.InteropServices.DllImport("libc")]
        private static extern int flock(IntPtr fd, int operation);

        /// <summary>
        /// Takes an exclusive lock (LOCK_EX | LOCK_NB) on a file in the temp folder; it fails at
        /// once while another copy holds it, and goes with the process that holds it.
        /// </summary>
        private static bool LockInstanceFile()
        {
            // The name includes the user name, so copies run by different users do not block each
            // other. FileShare.ReadWrite lets a second copy open the file and reach flock, which
            // is where it fails.
            InstanceLock = new FileStream(Path.Combine(Path.GetTempPath(), "BellaTra-" + Environment.UserName + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            // flock returns 0 only when the lock was taken; any other result is treated as another
            // copy running.
            return flock(InstanceLock.SafeFileHandle.DangerousGetHandle(), 2 | 4) == 0;
        }

        /// <summary>
        /// Entry 0 of every avatar table is the default picture that the lookups fall back to, so
        /// this must run before any avatar is requested.
        /// </summary>
        private static void InitDefaultAvatar()
        {
            Bitmap avatar = BellaTra.Properties.Resources.default_avatar;
            Bitmap s16 = avatar;
            Bitmap s32 = avatar;
            Bitmap s48 = avatar;
            GDIHelper.ShrinkIcon(ref s16, 16);
            GDIHelper.ShrinkIcon(ref s32, 32);
            GDIHelper.ShrinkIcon(ref s48, 48);

            p.UserAvatarFull[0] = BellaTra.Properties.Resources.default_avatar;
            p.UserAvatar16[0] = s16;
            p.UserAvatar32[0] = s32;
            p.UserAvatar48[0] = s48;
        }

        /// <summary>
        /// The UnitTest_ methods are manual checks; the form-based ones block inside
        /// Application.Run until the test window is closed.
        /// </summary>
        public static void UnitTest_Settings()
        {
            Application.Run(new frmSettings());
        }
        public static void UnitTest_Diagnostics()
        {
            Application.Run(new frmDiagnostics());
        }
        public static void UnitTest_AutoUpdate_CheckForUpdates()
        {
            AutoUpdate.AutoUpdater.CheckForUpdatesAsync();
        }
        public static void UnitTest_AutoUpdate_Parsing()
        {
            System.IO.FileStream fs = new FileStream(@"c:\users\devuser\desktop\bellatra\tags\PDTV 1.0.0.4\changes.txt", FileMode.Open);
            AutoUpdate.AppVersionList versions = AutoUpdate.AppVersionList.FromIni(fs);
            foreach (AutoUpdate.AppVersion v in versions)
            {
                MessageBox.Show(v.ToString());
            }
        }
        public static void UnitTest_ApiDateTime_ApiOutput()
        {
            // Round trip: today's date is written as an API string and parsed back with the same
            // pattern and the en-US culture. Both versions are then shown side by side for
            // comparison.
            Model.Base.ApiDateTime d = new Model.Base.ApiDateTime(DateTime.Today);
            StringBuilder o = new StringBuilder();
            string apiString = d.ToApiString();
            // The API string is a date ("ddd, dd MMM yyyy HH:mm:ss K"), read back as one.
            DateTime parsedDate = DateTime.ParseExact(apiString, "ddd, dd MMM yyyy HH:mm:ss K", new System.Globalization.CultureInfo("en-US"));
            o.AppendLine(parsedDate.ToString());
            Model.Base.ApiDateTime parsed = new Model.Base.ApiDateTime(parsedDate);
            o.AppendLine("Original Date: " + d.ToString());
            o.AppendLine("Original Unix Date: " + d.ToApiString());

            o.AppendLine("Transcoded Date: " + parsed.ToString());
            o.AppendLine("Transcoded Unix Date: " + parsed.ToApiString()); 
            MessageBox.Show(o.ToString());
        }
        public static void UnitTest_ApiDateTime()
        {
            // Each sample produces one message box titled with its key, listing every helper's
            // result as name=value.
            var dateSamples = new List<KeyValuePair<string, Model.Base.ApiDateTime>>() {
                new KeyValuePair<string, Model.Base.ApiDateTime>("Now", new Model.Base.ApiDateTime(DateTime.Now)),
            };

            foreach (var s in dateSamples)
            {
                StringBuilder o = new StringBuilder();
                var funcTests = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("ApiDateTime.ToApiString()", s.Value.ToApiString()),
                    new KeyValuePair<string, string>("ApiDateTime.IsLate()", s.Value.IsLate().ToString()),
                    new KeyValuePair<string, string>("ApiDateTime.IsToday()", s.Value.IsToday().ToString()),
                    new KeyValuePair<string, string>("ApiDateTime.IsTomorrow()", s.Value.IsTomorrow().ToString()),
                    new KeyValuePair<string, string>("ApiDateTime.ToFriendlyTimeAgo()", s.Value.ToFriendlyTimeAgo()),
                    new KeyValuePair<string, string>("ApiDateTime.ToShortDateString()", s.Value.ToShortDateString(false)),
                 };

                foreach (var t in funcTests)
                {
                    o.AppendLine(t.Key + "=" + t.Value);
                }
                MessageBox.Show(o.ToString(), s.Key);
            }

        }
        public static void UnitTest_RenderableLists()
        {
            Application.Run(new frmTestRenderable());
        }
        public static void UnitTest_NLP()
        {
            Application.Run(new frmTestNLP());
        }
        public static void UnitTest_Notifications()
        {
            Application.Run(new frmTestNotify());
        }
        public static void UnitTest_CustomControls()
        {
            Application.Run(new frmTestNLP());
        }
        public static void UnitTest_RenderLabels()
        {
            Application.Run(new frmTestRenderLabels());
        }
        public static void UnitTest_Scheduler()
        {
            throw new NotImplementedException("Scheduler is defunct");
        }
        public static void UnitTest_CoolScroll()
        {
            Application.Run(new frmTestScroll());
        }

        /// <summary>
        /// Does nothing when p.Email is null or blank, because GetProfileName then returns an empty
        /// name that ValidateProfileName rejects.
        /// </summary>
        public static void SaveProfile()
        {
            string ProfileName = GetProfileName(p.Email);
            if (ValidateProfileName(ProfileName))
                p.SaveProfile(ProfileName);
        }
        /// <summary>
        /// Unlike SaveProfile, the name is passed on unchecked, so a blank e-mail reaches
        /// p.LoadProfile as an empty name.
        /// </summary>
        public static void LoadProfile(string Email)
        {
            string ProfileName = GetProfileName(Email);
            p.LoadProfile(ProfileName);
        }
        public static bool CheckForProfile(string Email)
        {
            string ProfileName = GetProfileName(Email);
            // The hash is a bare file name, so it is looked up relative to the current working
            // directory.
            if (File.Exists(ProfileName))
            {
                return true;
            }
            else
                return false;
        }
        public static string GetProfileName(string Email)
        {
            if (String.IsNullOrWhiteSpace(Email))
                return "";
            else
                return MD5(Email.ToLower());
        }
        private static bool ValidateProfileName(string ProfileName)
        {
            return !String.IsNullOrEmpty(ProfileName);
        }

        /// <summary>
        /// Runs on logoff or system shutdown, so the profile and settings are saved even if the
        /// windows are never closed normally.
        /// </summary>
        static void SystemEvents_SessionEnding(object sender, Microsoft.Win32.SessionEndingEventArgs e)
        {
            Shutdown();
        }

        /// <summary>
        /// Builds a sidebar update and a footer update. Each is run through Invoke, which executes
        /// it on MainWindow's thread and waits for it to finish, so the sidebar is done before the
        /// footer changes.
        /// </summary>
        internal static void SyncUpdatesView(Queue.Actions.SynchronizeAction action)
        {
            Action updateSidebar;
            Action updateFooter;
            updateSidebar = () =>
            {
                // The dashboard list is rebuilt from scratch, so a null Dashboards list leaves it
                // empty.
                MainWindow.sidebar.cxDashboards.Items.Clear();
                if (action.Dashboards != null)
                {
                    for (int i = 0; i < action.Dashboards.Count; i++)
                    {
                        MainWindow.sidebar.cxDashboards.Items.Add(action.Dashboards[i].Title);
                    }
                }
                MainWindow.sidebar.UpdateFilters();
                if (action.Users != null)
                {
                    foreach (Model.User u in action.Users)
                    {
                        Bitmap s16;
                        Bitmap s32;
                        Bitmap s48;
                        Bitmap s;
                        try
                        {
                            // A failed download falls back to the default picture, so every listed
                            // user gets all four avatar entries. Assigning through the indexer
                            // replaces any entry already cached for that id.
                            s = u.DownloadAvatar(false);
                        }
                        catch
                        {
                            s = BellaTra.Properties.Resources.default_avatar;
                        }
                        s16 = s;
                        s32 = s;
                        s48 = s;
                        GDIHelper.ShrinkIcon(ref s16, 16);
                        GDIHelper.ShrinkIcon(ref s32, 32);
                        GDIHelper.ShrinkIcon(ref s48, 48);

                        Program.p.UserAvatarFull[u.id] = s;
                        Program.p.UserAvatar16[u.id] = s16;
                        Program.p.UserAvatar32[u.id] = s32;
                        Program.p.UserAvatar48[u.id] = s48;
                    }
                }
                MainWindow.sidebar.UpdateCurrentDashboard();
            };
            updateFooter = () =>
            {
                MainWindow.UpdateFooterNotifications();
            };

            // Skipped when there is no main window yet, as during login, or when it has been
            // disposed.
            if (Program.MainWindow != null && !MainWindow.IsDisposed)
            {
                MainWindow.Invoke(updateSidebar);
                MainWindow.Invoke(updateFooter);
            }
        }

        /// <summary>
        /// Order matters: the tray icon is hidden first, then the profile and settings are saved,
        /// and only then is the flag raised and the message loop told to exit.
        /// </summary>
        public static void Shutdown()
        {
            if (MainWindow != null && !MainWindow.IsDisposed)
                MainWindow.notifyIcon.Visible = false;
            Program.Log.WriteLine("Application shutdown", LogErrorType.NULL);
            SaveProfile();
            BellaTra.Properties.Settings.Default.Save();
            appClosingFlag = true;
            Application.Exit();
        }
        public static void LogOut()
        {
            // These settings change in memory only here; they reach disk when Shutdown later calls
            // Settings.Default.Save.
            Properties.Settings.Default.LastToken = "";
            BellaTra.Properties.Settings.Default.AutoLogin = false;
            p.ClearProfile();
            // The flag is raised only while Close runs. It is lowered afterwards so Main's loop
            // continues and shows the login window instead of ending.
            appClosingFlag = true;
            if (MainWindow != null && !MainWindow.IsDisposed)
            {
                MainWindow.Close();
            }
            appClosingFlag = false;
        }
        public static void ClearProfile()
        {
            // Resets both the task filter and the profile, whereas LogOut clears only the profile.
            CurrentFilter.idCurrentDashboard = -1;
            CurrentFilter.idCurrentLabel = -1;
            CurrentFilter.idCurrentUser = -1;
            CurrentFilter.SmartFilterValue = Model.Filters.SmartFilterValue.NULL;
            p.ClearProfile();
        }

        /// <summary>
        /// Returns a cached entry if there is one. With QuickLookup set, it returns the default (id
        /// 0) at once without any download. Otherwise it fetches the full avatar, passes it to
        /// ShrinkIcon at 16 and caches it under the id. When GetUserAvatarFull reports only the
        /// default picture, the default at entry 0 is returned.
        /// </summary>
        public static Bitmap GetUserAvatar16(long id, bool QuickLookup = true)
        {
            if (p.UserAvatar16.ContainsKey(id))
            {
                return p.UserAvatar16[id];
            }
            else if (QuickLookup)
            {
                return p.UserAvatar16[0];
            }
            else
            {
                Bitmap t = GetUserAvatarFull(id, true);
                if (t != null)
                {
                    GDIHelper.ShrinkIcon(ref t, 16);
                    p.UserAvatar16.Add(id, t);
                    return t;
                }
                else
                {
                    return p.UserAvatar16[0];
                }
            }
        }
        /// <summary>
        /// Same steps as GetUserAvatar16, at size 32.
        /// </summary>
        public static Bitmap GetUserAvatar32(long id, bool QuickLookup = true)
        {
            if (p.UserAvatar32.ContainsKey(id))
            {
                return p.UserAvatar32[id];
            }
            else if (QuickLookup)
            {
                return p.UserAvatar32[0];
            }
            else
            {
                Bitmap t = GetUserAvatarFull(id, true);
                if (t != null)
                {
                    GDIHelper.ShrinkIcon(ref t, 32);
                    p.UserAvatar32.Add(id, t);
                    return t;
                }
                else
                {
                    return p.UserAvatar32[0];
                }
            }
        }
        public static Bitmap GetUserAvatar48(long id, bool QuickLookup = true)
        {
            // The lock lets only one thread check and fill the 48 table at a time, so two callers
            // cannot both add the same id. GetUserAvatarFull takes its own lock while this one is
            // held.
            lock (p.UserAvatar48)
            {
                if (p.UserAvatar48.ContainsKey(id))
                {
                    return p.UserAvatar48[id];
                }
                else if (QuickLookup)
                {
                    return p.UserAvatar48[0];
                }
                else
                {
                    Bitmap t = GetUserAvatarFull(id, true);
                    if (t != null)
                    {
                        GDIHelper.ShrinkIcon(ref t, 48);
                        p.UserAvatar48.Add(id, t);
                        return t;
                    }
                    else
                    {
                        return p.UserAvatar48[0];
                    }
                }
            }
        }
        /// <summary>
        /// Returns the cached picture, or else downloads the user's avatar URL unless it is empty
        /// or points at the site's default image. NullOnDefault makes that default case return null
        /// without caching anything, which the sized getters use to decide on fallback.
        /// </summary>
        public static Bitmap GetUserAvatarFull(long id, bool NullOnDefault = false)
        {
            lock (p.UserAvatarFull)
            {
                if (p.UserAvatarFull.ContainsKey(id))
                {
                    return p.UserAvatarFull[id];
                }
                else
                {
                    try
                    {
                        Model.User u = p.Users[id];
                        if (!String.IsNullOrEmpty(u.Avatar) && !u.Avatar.Contains("static/images/default-avatar"))
                        {
                            System.Net.WebRequest webRequest = System.Net.WebRequest.Create(u.Avatar);
                            System.Net.WebResponse webResponse = webRequest.GetResponse();
                            p.UserAvatarFull.Add(id,
                                (Bitmap)Image.FromStream(webResponse.GetResponseStream())
                            );
                            return p.UserAvatarFull[id];
                        }
                        else
                        {
                            if (NullOnDefault) return null;
                            return p.UserAvatarFull[0];
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception, such as an id missing from p.Users or a failed download,
                        // ends up here. The built-in default is then cached under the id, so later
                        // calls for it do not retry.
                        Program.Log.WriteLine("GetUserAvatarFull(): Could not cache avatar for user. Full Error Follows:", LogErrorType.App);
                        Program.Log.WriteLine(e.Message, LogErrorType.App);
                    }
                    p.UserAvatarFull.Add(id, BellaTra.Properties.Resources.default_avatar);
                    return p.UserAvatarFull[id];
                }
            }
        }

        public static string MD5(string strText)
        {
            // Null or empty text yields null rather than a hash.
            if (string.IsNullOrEmpty(strText)) return null;
            byte[] arrbyt, arrbytHash;
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

            arrbyt = System.Text.Encoding.UTF8.GetBytes(strText);
            arrbytHash = md5.ComputeHash(arrbyt);
            StringBuilder hex = new StringBuilder();

            // Each of the 16 hash bytes becomes two hex digits, giving a 32-character string that
            // is then lower-cased.
            for (int i = 0; i < arrbytHash.Length; i++)
                hex.Append(arrbytHash[i].ToString("X2"));
            return hex.ToString().ToLower(); 
        }
    }
}
