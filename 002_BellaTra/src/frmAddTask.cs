/*
 * Builds a fixed-size dialog in code: a text box for the task, a TaskTag bound to that box, and
 * Create and Cancel buttons. Creating is handed to Program.MainWindow.CreateTaskFromText with the
 * box's text, and the dialog closes only when that call returns true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CoolControls;
using BellaTra.Controls;

namespace BellaTra
{
    /// <summary>
    /// Creates a task from a title and the tags the TaskTag buttons add to it (person, labels,
    /// stars and deadline words), in the workspace shown.
    /// </summary>
    public class frmAddTask : Form
    {
        private CoolTextBox txtTask;
        private TaskTag taskTag;
        private Button btnCreate;
        private Button btnCancel;

        public frmAddTask()
        {
            this.txtTask = new CoolTextBox();
            this.taskTag = new TaskTag();
            this.btnCreate = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.txtTask.BackColor = Color.Transparent;
            this.txtTask.FieldDescription = "What needs to be done?";
            this.txtTask.Font = new Font("Calibri", 12F);
            this.txtTask.GlowDistance = 5;
            this.txtTask.Location = new Point(4, 8);
            this.txtTask.Padding = new Padding(6);
            this.txtTask.Size = new Size(420, 40);
            this.txtTask.TabIndex = 0;
            this.taskTag.Location = new Point(10, 56);
            // TaskTag works on this box, so whatever it adds becomes part of the text that
            // btnCreate_Click sends.
            this.taskTag.Textbox = this.txtTask;
            this.btnCreate.Location = new Point(314, 56);
            this.btnCreate.Size = new Size(100, 29);
            this.btnCreate.TabIndex = 1;
            this.btnCreate.Text = "Create Task";
            this.btnCreate.Click += new EventHandler(btnCreate_Click);
            // A button with DialogResult Cancel closes the modal dialog on click without a
            // handler; set as CancelButton, it also answers Escape.
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(208, 56);
            this.btnCancel.Size = new Size(100, 29);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // Enter anywhere in the dialog presses Create.
            this.AcceptButton = this.btnCreate;
            this.BackgroundImage = Properties.Resources.background;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(428, 96);
            this.Controls.AddRange(new Control[] { this.txtTask, this.taskTag, this.btnCreate, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddTask";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New Task";
            this.ResumeLayout(false);
        }

        void btnCreate_Click(object sender, EventArgs e)
        {
            // On false the dialog stays open with the text kept, so the user can correct it and
            // try again.
            if (Program.MainWindow.CreateTaskFromText(txtTask.Text))
                Close();
        }
    }
}
