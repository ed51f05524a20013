/*
 * A test form that pushes sample messages into a notification queue: each of its three buttons
 * adds a randomly picked message under its own box type, Late, Notification or Reminder. The
 * overdue and reminder buttons draw from the task titles, and the notification button draws from
 * the activity messages.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CoolControls;
using BellaTra.Model;
using BellaTra.Controllers;

namespace BellaTra
{
    public partial class frmTestNotify : Form
    {
        /// <summary>
        /// One queue for the life of the form, shared by all three button handlers.
        /// </summary>
        NotificationsQueue notifications = new NotificationsQueue();
        public frmTestNotify()
        {
            InitializeComponent();

            // Glass is applied only when Services.DwmApi reports support; reading this.Handle
            // forces the window handle to be created already in the constructor.
            if (Services.DwmApi.IsGlassSupported())
            {
                Services.DwmApi.DwmExtendFrameIntoClientArea(this.Handle, new Services.DwmApi.MARGINS(-1, 0, 0, 0));
            }
        }

        string[] Tasks = new string[] { 
            "Mow the lawn",
            "Do the dishes",
            "more information on taskview: creator, task URL, workspace, privacy [3h]",
            "Every time a sync occurs, tasks reappear in the tasklist [1-3h]",
            "Deadline functionality: add and parse settings for time, repetition, reminders [2h]",
            "Method to get dependencies on a particular action in the queue [6h]",
            "Main application menu [<1h]" };

        string[] Notifications = new string[] { 
            @"Alex B. added the note, ""match the windows application"" to ""Main application menu [<1h]""",
        @"Jordan M. assigned You the task: ""Snapshots""",
        @"Alex B. joined the workspace",
        @"Jordan M. completed the task ""Snapshots""" };

        private void btnOverdue_Click(object sender, EventArgs e)
        {
            notifications.Add(
                GetMessage(),
                NotificationBoxType.Late
            );
        }

        private void btnNotification_Click(object sender, EventArgs e)
        {
            notifications.Add(
                GetMessage(true),
                NotificationBoxType.Notification
            );
        }

        private void btnReminder_Click(object sender, EventArgs e)
        {
            notifications.Add(
                GetMessage(),
                NotificationBoxType.Reminder
            );
        }

        /// <summary>
        /// Random.Next excludes its upper bound, so the index runs from 0 to Count-1 and always
        /// names an element; a new Random is created on each call.
        /// </summary>
        private string GetMessage(bool FromNotifications = false)
        {
            Random r = new Random();
            if (FromNotifications)
                return Notifications[r.Next(0, Notifications.Count())];
            else
                return Tasks[r.Next(0, Tasks.Count())];
        }


    }
}
