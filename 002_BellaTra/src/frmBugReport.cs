/*
 * Gathers diagnostics for a problem report and posts them with the user's message. When the dialog
 * is first shown, it reads error.log and collects the account, OS, data-model counts and running
 * processes. Each line goes both into a StringBuilder, which is later posted, and into a list box
 * on the matching tab. Send posts the subject, message, user, version and both logs as form
 * parameters to the configured URL, then closes the dialog. Closing is refused while the report is
 * still being built, and asks for confirmation once the message has been edited.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Management;
using BellaTra;
using BellaTra.Collections;
using BellaTra.Transport;
using BellaTra.Model;
using BellaTra.AutoUpdate;
namespace BellaTra
{
    public partial class frmBugReport : Form
    {
        /// <summary>
        /// Stays true until InitializeReport finishes; FormClosing refuses every close while it is
        /// set.
        /// </summary>
        private bool BuildingReport = true;
        /// <summary>
        /// Set by any edit to the message and cleared just before the post-send Close, so that
        /// close does not prompt.
        /// </summary>
        private bool DirtyReport = false;
        private StringBuilder reportErrorLog = new StringBuilder();
        private StringBuilder reportSystemLog = new StringBuilder();

        public frmBugReport()
        {
            InitializeComponent();
        }

        #region Events

        private void frmBugReport_Shown(object sender, EventArgs e)
        {
            // The report is built on the UI thread, so the dialog stays unresponsive until the
            // logs and process list are gathered.
            InitializeReport();
        }

        private void frmBugReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            // BuildingReport is checked after the confirmation, so while building the close is
            // refused whatever the user answers.
            e.Cancel = (!ConfirmCancel());

            if (BuildingReport)
                e.Cancel = true;
        }

        private bool ConfirmCancel()
        {
            if (DirtyReport)
            {
                return (MessageBox.Show("Are you sure you want to discard changes?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.Yes);
            }
            else return true;
        }

        private void txtReport_TextChanged(object sender, EventArgs e)
        {
            DirtyReport = true;
        }
        #endregion

        #region Init logs

        void InitializeReport()
        {
            // Both builders catch their own exceptions, so OpenLogStream is reached even when
            // reading or gathering fails.
            Program.Log.CloseLogStream();
            BuildErrorLog();
            BuildSystemLog();
            Program.Log.OpenLogStream();

            BuildingReport = false;

            // The designer creates both buttons disabled, so Send and Cancel only become usable
            // once both logs are complete.
            btnSend.Enabled = true;
            btnCancel.Enabled = true;
        }

        void BuildErrorLog()
        {
            //read file
            try
            {
                // The relative path resolves against the process's current directory. If the file
                // is missing, the exception message becomes the only error-log line.
                using (StreamReader reader = new StreamReader("error.log"))
                {
                    while (!reader.EndOfStream)
                    {
                        WriteErrorLogLine(reader.ReadLine());
                    }
                }
            }
            catch (Exception e)
            {
                string err = MethodBase.GetCurrentMethod().Name + "() -- Error while parsing log file -- " + e.Message;
                // On a read failure part-way through, the lines already read are kept and this
                // message is appended after them.
                WriteErrorLogLine(err);
            }
        }

        void WriteErrorLogLine(string Message)
        {
            try
            {
                reportErrorLog.AppendLine(Message);
                // Inserting at index 0 shows the last line read at the top of the list, while
                // reportErrorLog keeps the file's order.
                lbErrorLog.Items.Insert(0, Message);
            }
            catch { }
        }

        void BuildSystemLog()
        {
            try
            {
                // One try covers every line, so an exception here stops the lines after it. Most
                // Get methods catch their own exceptions and return the message as text instead.
                WriteSystemLogLine("Account: " + GetAccountEmail());
                WriteSystemLogLine("Operating System: " + GetOS());
                WriteSystemLogLine("Queue Data Model: " + GetQueueReport());
                WriteSystemLogLine("Dashboard Data Model: " + GetDashboardReport());
                WriteSystemLogLine("Task Data Model: "  + GetTaskReport());
                WriteSystemLogLine("Label Data Model: "  +GetLabelReport());
                WriteSystemLogLine("User Data Model: "  +GetUserReport());
               
                // ToList runs the lazy process enumeration before the heading lines are written,
                // so a failure in Process.GetProcesses skips the heading as well.
                var Processes = GetProcesses().ToList<string>();

                WriteSystemLogLine("- - - - - - - - - - - -");
                WriteSystemLogLine("Processes:");

                foreach (string p in Processes)
                    WriteSystemLogLine(p);
            }
            catch (Exception e)
            {
                string err = MethodBase.GetCurrentMethod().Name + "() -- Error while building system information -- " + e.Message;
                WriteSystemLogLine(err);
            }
        }

        void WriteSystemLogLine(string Message)
        {
            try
            {
                reportSystemLog.AppendLine(Message);
                lbSysInfo.Items.Add(Message);
            }
            catch { }
        }

        #endregion

        private static string GetQueueReport()
        {
            StringBuilder ret = new StringBuilder();

            try
            {
                if (Program.p.Queue != null)
                {
                    // The parts are joined with " / ", so a queue of 3 with setting counts 1, 5
                    // and 4 gives "3t / 1pf / 5+ / 4c+".
                    ret.Append(Program.p.Queue.Count.ToString() + "t");
                    ret.Append(" / " + Properties.Settings.Default.FailedQueueItems.ToString() + "pf");
                    ret.Append(" / " + Properties.Settings.Default.AddedQueueItems.ToString() + "+");
                    ret.Append(" / " + Properties.Settings.Default.CompletedQueueItems.ToString() + "c+");
                }
                else
                {
                    ret.Append("Queue null.");
                }
            }
            catch(Exception e)
            {
                // If an exception is thrown part-way through, the text already appended is kept
                // and the error follows it in the same string.
                ret.Append(MethodBase.GetCurrentMethod().Name + "() -- Error while retrieving queue data -- " + e.Message);
            }

            return ret.ToString();
        }

        private static string GetDashboardReport()
        {
            StringBuilder ret = new StringBuilder();

            try
            {
                // A null collection and an empty one give the same text.
                if (Program.p.Dashboards != null && Program.p.Dashboards.Count > 0)
                {
                    ret.Append(Program.p.Dashboards.Count.ToString() + "t");
                    // The second figure counts the entries whose id is negative, so 10 dashboards
                    // with 2 negative ids give "10t / 2-".
                    ret.Append(" / " + Program.p.Dashboards.Where(s => s.Value.id < 0).Count().ToString() + "-");
                }
                else
                {
                    ret.Append("No dashboards in model.");
                }
            }
            catch (Exception e)
            {
                ret.Append(MethodBase.GetCurrentMethod().Name + "() -- Error while retrieving API object data -- " + e.Message);
            }

            return ret.ToString();
        }

        private static string GetTaskReport()
        {
            StringBuilder ret = new StringBuilder();

            try
            {
                if (Program.p.Tasks != null && Program.p.Tasks.Count > 0)
                {
                    ret.Append(Program.p.Tasks.Count.ToString() + "t");
                    ret.Append(" / " + Program.p.Tasks.Where(s => s.Value.id < 0).Count().ToString() + "-");
                }
                else
                {
                    ret.Append("No tasks in model.");
                }
            }
            catch (Exception e)
            {
                ret.Append(MethodBase.GetCurrentMethod().Name + "() -- Error while retrieving API object data -- " + e.Message);
            }

            return ret.ToString();
        }

        private static string GetUserReport()
        {
            StringBuilder ret = new StringBuilder();

            try
            {
                if (Program.p.Users != null && Program.p.Users.Count > 0)
                {
                    ret.Append(Program.p.Users.Count.ToString() + "t");
                    ret.Append(" / " + Program.p.Users.Where(s => s.Value.id < 0).Count().ToString() + "-");
                }
                else
                {
                    ret.Append("No users in model.");
                }
            }
            catch (Exception e)
            {
                ret.Append(MethodBase.GetCurrentMethod().Name + "() -- Error while retrieving API object data -- " + e.Message);
            }

            return ret.ToString();
        }

        private static string GetLabelReport()
        {
            StringBuilder ret = new StringBuilder();

            try
            {
                if (Program.p.Labels != null && Program.p.Labels.Count > 0)
                {
                    ret.Append(Program.p.Labels.Count.ToString() + "t");
                    ret.Append(" / " + Program.p.Labels.Where(s => s.Value.id < 0).Count().ToString() + "-");
                }
                else
                {
                    ret.Append("No labels in model.");
                }
            }
            catch (Exception e)
            {
                ret.Append(MethodBase.GetCurrentMethod().Name + "() -- Error while retrieving API object data -- " + e.Message);
            }

            return ret.ToString();
        }

        private static string GetAccountEmail()
        {
            string email = null;

            if (Program.p != null)
                email = Program.p.Email;

            // A missing Program.p, a null email, or a whitespace-only email all give "Not logged
            // in".
            if (string.IsNullOrWhiteSpace(email))
                email = "Not logged in";

            return email;
        }

        private static string GetOS()
        {

            try
            {
                StringBuilder output = new StringBuilder();

                ManagementObjectSearcher mos = GetSystemMOS("OperatingSystem");
                bool first = true;
                string caption;

                foreach (ManagementObject mo in mos.Get())
                {
                    caption = mo["name"].ToString();
                    // Only the text before the first '|' is kept, so a name "A|B|C" contributes
                    // "A".
                    string[] parts = caption.Split('|');

                    // When there are several operating-system instances, their names are joined
                    // with ", ".
                    if (first) first = false;
                    else output.Append(", ");

                    output.Append(parts[0]);
                }

                return output.ToString();
            }
            catch(Exception e)
            {
                return "Cannot fetch OS" + ": " + e.Message;
            }
        }

        private static IEnumerable<string> GetProcesses()
        {
            // The iterator is lazy, so nothing is queried until the caller enumerates it. Each
            // process gives one line of the form "path (name) - id".
            foreach (Process p in Process.GetProcesses())
            {
                string path = "<unknown>";
                try
                {
                    // The path is only read for processes in this process's session; if MainModule
                    // throws, the path stays "<unknown>".
                    if (p.SessionId == Process.GetCurrentProcess().SessionId)
                        path = p.MainModule.FileName;
                }
                catch { }

                yield return string.Format("{0} ({1}) - {2}", path, p.ProcessName, p.Id);
            }
        }

        private static IEnumerable<KeyValuePair<string, string>> GetCPUInfo()
        {
            var searcher = GetSystemMOS("Processor");

            foreach (ManagementObject mo in searcher.Get())
            {
                yield return new KeyValuePair<string, string>(mo["name"].ToString(), mo["value"].ToString());
            }
        }

        private static ManagementObjectSearcher GetSystemMOS(string WmiClass)
        {
            // The class name is appended to "win32_", so "OperatingSystem" queries
            // win32_OperatingSystem. The query only runs when Get() is called on the searcher.
            WqlObjectQuery query = new WqlObjectQuery("select * from win32_" + WmiClass);
            return new ManagementObjectSearcher(query);
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // Send is disabled before posting so a second click cannot submit the report twice.
            btnSend.Enabled = false;
            Cursor = Cursors.WaitCursor;

            CompileAndSendReport();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which asks for confirmation if the message has been
            // edited.
            Close();
        }

        private void CompileAndSendReport()
        {
            // The cast throws if Program.Transport isn't a WelrevoTransport, and this method has
            // no catch around it.
            WelrevoTransport transport = (WelrevoTransport)Program.Transport;
            ParamList post = new ParamList();

            post.Add("subject", txtSubject.Text);
            post.Add("message", txtReport.Text);
            // Program.p and its Self are dereferenced without a null check.
            post.Add("fullname", Program.p.Self.Fullname);
            post.Add("username", Program.p.Email);
            post.Add("version", AppVersion.GetCurrentPrintableVersion());
            post.Add("log_system", reportSystemLog.ToString());
            post.Add("log_error", reportErrorLog.ToString());

            transport.PostHTTPRequest(Properties.Settings.Default.BugReportUrl, post);
            // DirtyReport is cleared before Close so the discard prompt is skipped. BuildingReport
            // is already false, because Send is only enabled after InitializeReport.
            Action act = new Action(() =>
            {
                DirtyReport = false;
                Close();
            });
            // The send runs from the Click handler on the UI thread, so Invoke runs the action
            // synchronously there.
            this.Invoke(act);
        }
    }
}
