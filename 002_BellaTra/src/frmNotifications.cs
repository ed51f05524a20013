/*
 * Dialog that lists the program's notifications in a details view, split into New and Read groups.
 * Loading the form fills the list once. Each message has its HTML tags stripped and its creation
 * time shown relative to now, and the Close button just closes the form.
 */
using System;
using System.Windows.Forms;
using BellaTra.Properties;
using BellaTra.Queue.Actions;
using BellaTra.Queue;
using BellaTra.Exceptions;
using BellaTra.Model.Base;
using BellaTra.Services;
using BellaTra.Model;
using BellaTra.Transport;
using Newtonsoft.Json;

namespace BellaTra
{
    public partial class frmNotifications : Form
    {
        //---------------------------------------------------------------------
        public frmNotifications()
        {
            InitializeComponent();
        }

        //---------------------------------------------------------------------
        public void RefreshNotifications()
        {
            DateTime start = DateTime.Now;
            bool showGroups = false;
            ListViewItem lvi;
            foreach (Activity act in Program.p.Notifications)
            {
                lvi = new ListViewItem(StripHTML(act.Message));
                lvi.SubItems.Add(act.TimeCreate.ToFriendlyTimeAgo());
                // The group is picked by its key name as set in the designer: lvgRead for read
                // items, lvgNew otherwise.
                lvi.Group = lstNotifications.Groups[(act.Read ? "lvgRead" : "lvgNew")];
				lvi.Tag = act.id.ToString();
                    // Type doubles as an image index. Only values from 1 to one less than the
                    // image count get an icon, so type 0 and out-of-range types show none.
                    if (act.Type < imlActivities.Images.Count && act.Type > 0) lvi.ImageIndex = act.Type;
                if (!act.Read) showGroups = true;
                lstNotifications.Items.Add(lvi);
            }
            // Groups are shown only when at least one notification is unread; when all are read
            // the list has no group headers.
            lstNotifications.ShowGroups = showGroups;
            double ms = (DateTime.Now - start).TotalMilliseconds;
            // If it takes more than 50ms to update notifications, log it.
            if (ms > 50.0)
            {
                // Only fills slower than 50 ms are logged, under the Perf type.
                Program.Log.WriteLine(string.Format("Displaying notifications took {0} ms", ms), LogErrorType.Perf);
            }
        }

        //---------------------------------------------------------------------
        #region Private functions
        //---------------------------------------------------------------------
        public static string StripHTML(string Source)
        {
            // The output can't be longer than the input, so a buffer of Source's length is enough.
            // Text is copied until '<' and resumes after the next '>', so "<b>Hi</b> all" gives
            // "Hi all". A '<' with no later '>' drops the rest of the string, and a stray '>' is
            // dropped by itself.
            char[] array = new char[Source.Length];
            int arrayIndex = 0;
            bool inside = false;

            for (int i = 0; i < Source.Length; i++)
            {
                char let = Source[i];
                if (let == '<')
                {
                    inside = true;
                    continue;
                }
                if (let == '>')
                {
                    inside = false;
                    continue;
                }
                if (!inside)
                {
                    array[arrayIndex] = let;
                    arrayIndex++;
                }
            }
            return new string(array, 0, arrayIndex);
        }

        #endregion
        //---------------------------------------------------------------------
        #region event handlers
        //---------------------------------------------------------------------

        private void frmNotifications_Load(object sender, EventArgs e)
        {
            RefreshNotifications();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

    }
}
