/*
 * Calls the passed workspace's own methods: SetTitle, InviteUser, SetAsDefault, Leave and Delete.
 * Results appear in lblMessage while the form stays open. A successful rename closes the form. A
 * successful leave or delete first moves the sidebar to the default workspace, then closes the
 * form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BellaTra.Model;
using Label = System.Windows.Forms.Label;

namespace BellaTra
{
    /// <summary>
    /// Edits a workspace: rename it, invite a user by email, make it the default, leave it or
    /// delete it.
    /// </summary>
    public class frmEditDashboard : Form
    {
        private Dashboard Dashboard;

        public frmEditDashboard(Dashboard Dashboard)
        {
            this.Dashboard = Dashboard;
            InitializeComponent();
            txtTitle.Text = Dashboard.Title;
            this.Text = "Workspace - " + Dashboard.Title;
        }

        private void btnRename_Click(object sender, EventArgs e)
        {
            // Blank titles fail before any call is made; other titles are trimmed, so "  Home  "
            // is saved as "Home".
            if (String.IsNullOrWhiteSpace(txtTitle.Text) || !Dashboard.SetTitle(txtTitle.Text.Trim()))
                lblMessage.Text = "The workspace could not be renamed.";
            else
                Close();
        }

        private void btnInvite_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrWhiteSpace(txtEmail.Text))
                return;
            Dashboard.InviteUser(txtEmail.Text.Trim());
            lblMessage.Text = "An invitation is on its way to " + txtEmail.Text.Trim() + ".";
            // The box is emptied so another address can be typed while the form stays open.
            txtEmail.Text = "";
        }

        private void btnDefault_Click(object sender, EventArgs e)
        {
            Dashboard.SetAsDefault();
            lblMessage.Text = "This is now your default workspace.";
        }

        private void btnLeave_Click(object sender, EventArgs e)
        {
            // Leave and delete both ask first; a No returns without touching the workspace.
            if (!UserConfirmation.ConfirmAction("Are you sure you want to leave this workspace?"))
                return;
            if (Dashboard.Leave())
                Leaving();
            else
                lblMessage.Text = "You can't leave your only workspace.";
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!UserConfirmation.ConfirmAction("Are you sure you want to delete this workspace and its tasks?"))
                return;
            if (Dashboard.Delete())
                Leaving();
            else
                lblMessage.Text = "Only the creator can delete a workspace, and not the only one.";
        }

        /// <summary>
        /// The workspace is gone from the list, so the sidebar shows the default one.
        /// </summary>
        private void Leaving()
        {
            // The default is looked up after Leave or Delete has run, so the sidebar gets
            // whichever workspace Program.p.Self reports at that point.
            Program.MainWindow.sidebar.SwitchDashboard(Program.p.Self.GetDefaultDashboard());
            Close();
        }

        #region Designer
        private void InitializeComponent()
        {
            this.txtTitle = new TextBox();
            this.btnRename = new Button();
            this.txtEmail = new TextBox();
            this.btnInvite = new Button();
            this.btnDefault = new Button();
            this.btnLeave = new Button();
            this.btnDelete = new Button();
            this.lblMessage = new Label();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.txtTitle.Location = new Point(10, 12);
            this.txtTitle.Size = new Size(250, 20);
            this.btnRename.Location = new Point(270, 10);
            this.btnRename.Size = new Size(110, 26);
            this.btnRename.Text = "Rename";
            this.btnRename.Click += new EventHandler(this.btnRename_Click);
            this.txtEmail.Location = new Point(10, 48);
            this.txtEmail.Size = new Size(250, 20);
            this.btnInvite.Location = new Point(270, 46);
            this.btnInvite.Size = new Size(110, 26);
            this.btnInvite.Text = "Invite by email";
            this.btnInvite.Click += new EventHandler(this.btnInvite_Click);
            this.btnDefault.Location = new Point(10, 84);
            this.btnDefault.Size = new Size(120, 26);
            this.btnDefault.Text = "Make default";
            this.btnDefault.Click += new EventHandler(this.btnDefault_Click);
            this.btnLeave.Location = new Point(140, 84);
            this.btnLeave.Size = new Size(110, 26);
            this.btnLeave.Text = "Leave";
            this.btnLeave.Click += new EventHandler(this.btnLeave_Click);
            this.btnDelete.Location = new Point(270, 84);
            this.btnDelete.Size = new Size(110, 26);
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.lblMessage.Location = new Point(10, 120);
            this.lblMessage.Size = new Size(370, 20);
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(270, 146);
            this.btnClose.Size = new Size(110, 26);
            this.btnClose.Text = "Close";
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(390, 182);
            this.Controls.AddRange(new Control[] { this.txtTitle, this.btnRename, this.txtEmail, this.btnInvite, this.btnDefault, this.btnLeave, this.btnDelete, this.lblMessage, this.btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditDashboard";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private TextBox txtTitle;
        private Button btnRename;
        private TextBox txtEmail;
        private Button btnInvite;
        private Button btnDefault;
        private Button btnLeave;
        private Button btnDelete;
        private Label lblMessage;
        private Button btnClose;
        #endregion
    }
}
