using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BellaTra.Controllers;
using BellaTra.Model;
using BellaTra.Properties;
using BellaTra.Queue.Actions;
using BellaTra.Services;

namespace BellaTra
{
    /// <summary>
    /// The main window: menu bar on top, sidebar on the left, the sort bar, task list and quick-add
    /// box in the middle, the task detail on the right and the footer below.
    /// </summary>
    public partial class frmMain : Form
    {
        public frmMain()
        {
            InitializeComponent();

            // The window comes back where and how the user left it.
            if (Settings.Default.WindowPosition.Width > 0 && Settings.Default.WindowPosition.Height > 0)
            {
                this.StartPosition = FormStartPosition.Manual;
                this.Bounds = Settings.Default.WindowPosition;
            }
            if (Settings.Default.WindowState != FormWindowState.Minimized)
                this.WindowState = Settings.Default.WindowState;
            splitTaskView.Panel2Collapsed = !Settings.Default.ShowTaskView;
            notifyIcon.Icon = Icon.FromHandle(Resources.taskin_64.GetHicon());

            Program.p.Queue.QueueActionCompleted += Queue_QueueActionCompleted;
            Program.p.Queue.QueuePaused += Queue_QueuePaused;
        }

        #region View updates
        /// <summary>
        /// Shows the tasks as they stand in Program.p: the list is filtered again when a task came,
        /// went or was replaced by a newer copy, and only redrawn when tasks merely changed.
        /// </summary>
        public void InvalidateViewTask()
        {
            if (!RunOnWindowThread(InvalidateViewTask))
                return;

            bool gone = taskList.Items.Any(i => !Program.p.Tasks.ContainsKey(i.id) || !ReferenceEquals(Program.p.Tasks[i.id], i));
            if (gone || Program.p.Tasks.GetTasks(Program.CurrentFilter).Any(t => !taskList.Items.Any(i => ReferenceEquals(i, t))))
            {
                long idOpen = taskView.idCurrent;
                taskList.ReapplyFilter();
                if (Program.p.Tasks.ContainsKey(idOpen))
                    taskView.OpenTask(idOpen);
            }
            else
            {
                taskList.UpdateInterface();
                taskView.OpenTask(taskView.idCurrent);
            }
        }

        public void InvalidateViewLabel()
        {
            if (!RunOnWindowThread(InvalidateViewLabel))
                return;

            sidebar.UpdateFilters();
            taskList.UpdateInterface();
        }

        public void InvalidateViewDashboard()
        {
            if (!RunOnWindowThread(InvalidateViewDashboard))
                return;

            // A workspace shown that is gone is replaced by another, whose tasks then show.
            long shown = Program.CurrentFilter.idCurrentDashboard;
            sidebar.UpdateDashboardList();
            sidebar.UpdateCurrentDashboard();
            sidebar.UpdateFilters();
            if (shown != Program.CurrentFilter.idCurrentDashboard)
                taskList.ReapplyFilter();
        }

        /// <summary>
        /// The queue calls from its own thread; the update is then posted to the window's thread.
        /// Returns true when the caller is already on that thread and should go on.
        /// </summary>
        private bool RunOnWindowThread(Action Update)
        {
            if (IsDisposed || !IsHandleCreated)
                return false;
            if (!InvokeRequired)
                return true;
            BeginInvoke(Update);
            return false;
        }

        public void UpdateFooterNotifications()
        {
            int unread = Program.p.Notifications.Count(s => !s.Read);
            lblNotifications.Text = unread + " unread notification" + (unread == 1 ? "" : "s");
        }

        private void SetOnline(bool Online)
        {
            lblNetwork.Image = Online ? Resources.sb_network : Resources.sb_network_offline;
            lblNetwork.Text = Online ? "Online" : "Offline";
        }
        #endregion

        #region Commands
        public void ToggleTaskView()
        {
            splitTaskView.Panel2Collapsed = !splitTaskView.Panel2Collapsed;
        }

        public void ShowNotificationDialog()
        {
            new frmNotifications().ShowDialog(this);
            // What the list showed as new is read now, up to the newest notification shown.
            var unread = Program.p.Notifications.Where(s => !s.Read).ToList();
            if (unread.Count > 0)
            {
                Program.p.Queue.Add(new ActivityNotificationsSetReadAction(new Activity { idSince = Program.p.Notifications.Max(s => s.id) }));
                unread.ForEach(s => s.Read = true);
            }
            UpdateFooterNotifications();
        }

        private void txtTaskAdd_ActionTriggered(object sender, EventArgs e)
        {
            if (CreateTaskFromText(txtTaskAdd.Text))
                txtTaskAdd.Text = "";
        }

        /// <summary>
        /// Turns typed text into a task in the workspace shown, through the language parser;
        /// text with no title, or no workspace shown, is refused with a message.
        /// </summary>
        public bool CreateTaskFromText(string Text)
        {
            Task task = (Task)new NLP().TaskFromString(Text ?? "");
            string refusal = String.IsNullOrWhiteSpace(task.Title) ? "Please give the task a title."
                : !Program.p.Dashboards.ContainsKey(Program.CurrentFilter.idCurrentDashboard) ? "Please choose the workspace to add the task to."
                : null;
            if (refusal != null)
            {
                MessageBox.Show(this, refusal, "New Task");
                return false;
            }

            task.idDashboard = Program.CurrentFilter.idCurrentDashboard;
            task.idCreator = Program.p.Self.id;
            if (task.idResponsible == 0)
                task.idResponsible = Program.p.Self.id;
            task.Status = Model.Base.TaskStatusValue.Undone;
            task.TimeCreated = new Model.Base.ApiDateTime(Program.ServerTimeEstimated);
            task.TimeLastChange = task.TimeCreated;
            TaskController.CreateTask(task);
            return true;
        }
        #endregion

        #region Queue events
        private void Queue_QueueActionCompleted(object sender, EventArgs e)
        {
            if (IsDisposed || !IsHandleCreated)
                return;
            BeginInvoke(new Action(() => SetOnline(true)));

            SynchronizeAction sync = sender as SynchronizeAction;
            if (sync == null)
                return;
            Program.SyncUpdatesView(sync);
            BeginInvoke(new Action(() =>
            {
                // The first sync of a new account brings its workspaces; one is opened for it.
                if (!Program.p.Dashboards.ContainsKey(Program.CurrentFilter.idCurrentDashboard))
                    sidebar.SwitchDashboard(Program.p.Self.GetDefaultDashboard());
                menubar.UpdateAccountButton();
                ReminderNotifications.SweepTasks();
            }));
        }

        private void Queue_QueuePaused(object sender, EventArgs e)
        {
            if (!IsDisposed && IsHandleCreated)
                BeginInvoke(new Action(() => SetOnline(false)));
        }
        #endregion

        #region Window events
        private void frmMain_Shown(object sender, EventArgs e)
        {
            splitTaskView.SplitterDistance = Math.Max(splitTaskView.Panel1MinSize, splitTaskView.Width - Settings.Default.TaskViewSize);

            // What the profile holds shows at once; the full sync then brings the current state.
            sidebar.SwitchDashboard(Program.p.Self.GetDefaultDashboard());
            UpdateFooterNotifications();
            SyncController.FullSynchronize();

            // Updates are looked for at most once a day.
            if (Settings.Default.CheckForUpdates && DateTime.Now - Settings.Default.LastUpdateCheck > TimeSpan.FromDays(1))
                AutoUpdate.AutoUpdater.CheckForUpdatesAsync();
        }

        private void frmMain_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized && Settings.Default.MinimizeToTray)
                HideToTray();
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!Program.appClosingFlag && e.CloseReason == CloseReason.UserClosing && Settings.Default.CloseToTray)
            {
                e.Cancel = true;
                HideToTray();
                return;
            }

            if (WindowState != FormWindowState.Minimized)
                Settings.Default.WindowState = WindowState;
            Settings.Default.WindowPosition = (WindowState == FormWindowState.Normal) ? Bounds : RestoreBounds;
            Settings.Default.ShowTaskView = !splitTaskView.Panel2Collapsed;
            Settings.Default.TaskViewSize = splitTaskView.Width - splitTaskView.SplitterDistance;
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            Program.p.Queue.QueueActionCompleted -= Queue_QueueActionCompleted;
            Program.p.Queue.QueuePaused -= Queue_QueuePaused;
            notifyIcon.Visible = false;
            // Closing the window other than by Log Out or Exit ends the program as Exit does.
            if (!Program.appClosingFlag)
                Program.Shutdown();
        }

        private void HideToTray()
        {
            Hide();
            if (!Settings.Default.MinimizeToolTipShowed)
            {
                notifyIcon.ShowBalloonTip(3000, Text, "The task manager is still running here. Double-click the icon to open it.", ToolTipIcon.Info);
                Settings.Default.MinimizeToolTipShowed = true;
            }
        }

        private void RestoreFromTray(object sender, EventArgs e)
        {
            Show();
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
            Activate();
        }

        private void cxTrayExit_Click(object sender, EventArgs e)
        {
            Program.Shutdown();
        }

        private void timerReminders_Tick(object sender, EventArgs e)
        {
            ReminderNotifications.SweepTasks();
        }

        private void lblNotifications_Click(object sender, EventArgs e)
        {
            ShowNotificationDialog();
        }
        #endregion
    }
}
