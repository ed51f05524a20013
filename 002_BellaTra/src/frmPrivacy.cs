/*
 * Dialog that lists the users allowed to view one task. The constructor finds the task by id and
 * builds an avatar image for each known user, keyed by user id. Load starts a background worker
 * that fetches the task's access list into Task.Privacy. When the worker finishes, that list fills
 * the ListView, and the current user's row is marked and scrolled into view.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using BellaTra.Model;
using BellaTra.Services;

namespace BellaTra
{
    public partial class frmPrivacy : Form
    {
        private Task Task;


        public frmPrivacy(long idTask)
        {
            InitializeComponent();

            // If the task is not found, this logs and calls Close, but the constructor still goes
            // on to build the avatars.
            if (!this.InitializeFromTask(idTask))
            {
                Program.Log.WriteLine(MethodBase.GetCurrentMethod().Name + "() -- Closing, not able to load task and/or associated dashboard.", LogErrorType.NULL);
                this.Close();
            }

            // Image keys are user id strings, and the rows added later use the same strings to
            // pick their icons.
            foreach (User user in Program.p.Users.Values)
                this.imlUserIcons.Images.Add(user.id.ToString(), Program.GetUserAvatar16(user.id, false));
        }


        private bool InitializeFromTask(long idTask)
        {
            if (Program.p.Tasks.ContainsKey(idTask))
            {
                this.Task = Program.p.Tasks[idTask];
                this.Text = this.Text + " - " + this.Task.Title;
                return true;
            }

            return false;
        }


        private void frmPrivacy_Load(object sender, EventArgs e)
        {
            this.bgwUsers.RunWorkerAsync();
        }


        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        private void bgwUsers_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Runs on the worker thread; the result is stored on the shared Task object, and a
                // failure is only logged, leaving Privacy as it was.
                this.Task.Privacy = Program.Api.Tasks_Access(Program.Transport, Program.p.Token, this.Task.id);
            }
            catch
            {
                Program.Log.WriteLine("Error retrieving Access user list on specified task [" + this.Task.id.ToString() + "]", LogErrorType.App);
            }
        }


        private void bgwUsers_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The completion handler runs on the UI thread, so the controls can be updated here.
            this.busyAnimation.Visible = false;

            bool isSelf;
            foreach (User user in this.Task.Privacy)
            {
                isSelf = false;
                if (user.id == Program.p.Self.id)
                    isSelf = true;

                string key = user.id.ToString();
                // The id string serves as the item key, the image key and, below, the Tag, so the
                // row can be looked up again by the key.
                this.lvUserList.Items.Add(key, user.Fullname + (isSelf ? " (me)" : ""), key);
                this.lvUserList.Items[key].SubItems.Add(user.Email);
                this.lvUserList.Items[key].Tag = key;

                // Scrolls the current user's row into view.
                if (isSelf)
                    this.lvUserList.Items[key].EnsureVisible();
            }
        }
    }
}
