using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using BellaTra.Collections;
using BellaTra.Model;
using BellaTra.Queue;
using BellaTra.Queue.Actions.Base;

namespace BellaTra
{
    /// <summary>
    /// Everything the program holds for the signed-in account. It is saved to a file named after
    /// the account (Program.GetProfileName) and read back at the next login, so the data shows
    /// before the first sync ends and queued actions that were not sent yet are sent then.
    /// </summary>
    [Serializable]
    public class Profile
    {
        /// <summary>
        /// The queue lives as long as the program, so handlers tied to it stay; its pending
        /// actions are saved through PendingActions.
        /// </summary>
        [NonSerialized]
        private ApiQueue _Queue = new ApiQueue();
        private List<IQueueAction> PendingActions = new List<IQueueAction>();

        public ApiQueue Queue
        {
            get { return _Queue; }
        }

        /// <summary>
        /// The token of the latest login, kept by the queue that signs every call with it.
        /// </summary>
        public string Token
        {
            get { return Queue.Token; }
            set { Queue.Token = value; }
        }

        public string Email;
        public User Self = new User();
        public MasterUserList Users = new MasterUserList();
        public MasterDashboardList Dashboards = new MasterDashboardList();
        public MasterLabelList Labels = new MasterLabelList();
        public MasterTaskList Tasks = new MasterTaskList();
        public ActivityList Activities = new ActivityList();
        public ActivityList Notifications = new ActivityList();
        public DateTime LastSyncTime = DateTime.MinValue;

        /// <summary>
        /// Avatar caches by user id; entry 0 is the default image. They are not saved.
        /// </summary>
        [NonSerialized]
        public Dictionary<long, Bitmap> UserAvatarFull = new Dictionary<long, Bitmap>();
        [NonSerialized]
        public Dictionary<long, Bitmap> UserAvatar16 = new Dictionary<long, Bitmap>();
        [NonSerialized]
        public Dictionary<long, Bitmap> UserAvatar32 = new Dictionary<long, Bitmap>();
        [NonSerialized]
        public Dictionary<long, Bitmap> UserAvatar48 = new Dictionary<long, Bitmap>();

        public void SaveProfile(string ProfileName)
        {
            lock (Queue)
            {
                PendingActions = new List<IQueueAction>(Queue);
                using (FileStream fs = new FileStream(ProfileName, FileMode.Create))
                    new BinaryFormatter().Serialize(fs, this);
            }
        }

        /// <summary>
        /// Reads the saved profile into this one; the token and the avatar caches stay as they
        /// are, and the saved pending actions are queued again with their own ids.
        /// </summary>
        public void LoadProfile(string ProfileName)
        {
            Profile saved;
            using (FileStream fs = new FileStream(ProfileName, FileMode.Open))
                saved = (Profile)new BinaryFormatter().Deserialize(fs);

            Email = saved.Email;
            Self = saved.Self;
            Users = saved.Users;
            Dashboards = saved.Dashboards;
            Labels = saved.Labels;
            Tasks = saved.Tasks;
            Activities = saved.Activities;
            Notifications = saved.Notifications;
            LastSyncTime = saved.LastSyncTime;
            lock (Queue)
                Queue.AddRange(saved.PendingActions);
        }

        /// <summary>
        /// Forgets the account's data, its token and the actions not sent yet.
        /// </summary>
        public void ClearProfile()
        {
            Queue.Logout();
            lock (Queue)
                Queue.Clear();
            Email = null;
            Self = new User();
            Users = new MasterUserList();
            Dashboards = new MasterDashboardList();
            Labels = new MasterLabelList();
            Tasks = new MasterTaskList();
            Activities = new ActivityList();
            Notifications = new ActivityList();
            LastSyncTime = DateTime.MinValue;

            if (Program.MainWindow != null && !Program.MainWindow.IsDisposed)
            {
                Program.MainWindow.InvalidateViewDashboard();
                Program.MainWindow.InvalidateViewLabel();
                Program.MainWindow.InvalidateViewTask();
            }
        }
    }
}
