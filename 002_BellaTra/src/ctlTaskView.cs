/*
 * Shows one task at a time and lets the user edit it. OpenTask fills the labels and repeat
 * controls from Program.p.Tasks and loads the task's notes into Notes. pnlNotes_Paint then draws
 * those notes as stacked bitmaps and records where each one lands in NoteBounds, which the
 * right-click menu uses to find the note under the mouse. The repeat, note-adding and privacy
 * commands look the task up again through CurrentTask, so they do nothing once the task has left
 * Program.p.Tasks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BellaTra.Controllers;
using BellaTra.Model;
using BellaTra.Model.Base;
using BellaTra.Renderers;
using Label = System.Windows.Forms.Label;

namespace BellaTra
{
    /// <summary>
    /// The task detail: the opened task's title, deadline, repeat, person responsible and labels,
    /// its notes (drawn by the notes themselves), and the note, repeat and privacy commands.
    /// </summary>
    public class ctlTaskView : UserControl
    {
        /// <summary>
        /// Id of the task shown, -1 when none is.
        /// </summary>
        public long idCurrent = -1;

        /// <summary>
        /// The open task's notes in display order. NoteBounds holds, at the same index, the
        /// rectangle each note was drawn at in the last paint, so a hit in NoteBounds[i] means
        /// Notes[i].
        /// </summary>
        private RenderableList Notes = new RenderableList();
        private List<Rectangle> NoteBounds = new List<Rectangle>();
        /// <summary>
        /// File picked for the next note, or null for a note of text alone.
        /// </summary>
        private string AttachmentPath = null;
        /// <summary>
        /// True while OpenTask writes into the repeat controls, so the ValueChanged raised by
        /// setting numRepeatValue is not sent back to the task as a user change.
        /// </summary>
        private bool Loading = false;

        public ctlTaskView()
        {
            InitializeComponent();

            // Item 0 means no repeat, and every later item is a TaskRepeatingIntervalValue other
            // than NULL. That lets SetRepeat treat index 0 as unset and cast any later item.
            cmbRepeat.Items.Add("Does not repeat");
            foreach (TaskRepeatingIntervalValue v in Enum.GetValues(typeof(TaskRepeatingIntervalValue)))
                if (v != TaskRepeatingIntervalValue.NULL)
                    cmbRepeat.Items.Add(v);
            OpenTask(-1);
        }

        private Task CurrentTask
        {
            // Looked up on each use rather than kept, so it turns null once the task is gone from
            // Program.p.Tasks.
            get { return Program.p.Tasks.ContainsKey(idCurrent) ? Program.p.Tasks[idCurrent] : null; }
        }

        /// <summary>
        /// Shows the task with that id; -1, or an id the program doesn't hold, shows no task.
        /// </summary>
        public void OpenTask(long idTask)
        {
            idCurrent = idTask;
            Task task = CurrentTask;
            pnlDetails.Visible = task != null;
            picEmpty.Visible = task == null;
            if (task == null)
            {
                idCurrent = -1;
                return;
            }

            Loading = true;
            lblTitle.Text = task.Title;
            lblDeadline.Text = task.Deadline.Valid ? task.FriendlyDeadline : "No deadline";
            lblResponsible.Text = Program.p.Users.ContainsKey(task.idResponsible) ? Program.p.Users[task.idResponsible].Fullname : "Nobody";
            // Label ids with no entry in Program.p.Labels are skipped: ids 3 and 9, with only 3
            // known, show just the title of label 3.
            lblLabels.Text = "Labels: " + String.Join(", ", task.idLabels.Where(s => Program.p.Labels.ContainsKey(s)).Select(s => Program.p.Labels[s].Title).ToArray());
            // A repeat counts only with an interval other than NULL and a value above zero; a
            // value of 2 shows as "Every 2 " followed by the lowercased interval name.
            bool repeats = task.RepeatingInterval != TaskRepeatingIntervalValue.NULL && task.RepeatingValue > 0;
            lblRepeat.Text = repeats ? "Every " + task.RepeatingValue + " " + task.RepeatingInterval.ToString().ToLower() : "Does not repeat";
            cmbRepeat.SelectedItem = repeats ? (object)task.RepeatingInterval : cmbRepeat.Items[0];
            // Clamped into the control's 1 to 365 range, since an out-of-range Value throws: a
            // stored 0 shows 1, and a stored 500 shows 365.
            numRepeatValue.Value = Math.Max(1, Math.Min(numRepeatValue.Maximum, task.RepeatingValue));
            Loading = false;

            Notes.Clear();
            foreach (Note note in task.Notes)
            {
                note.Invalidate();
                Notes.Add(note);
            }
            pnlNotes.Invalidate();
        }

        #region Notes
        private void pnlNotes_Paint(object sender, PaintEventArgs e)
        {
            Notes.Viewport = new Rectangle(0, 0, pnlNotes.ClientSize.Width - 10, 0);
            NoteBounds.Clear();
            // Notes stack downward with 5-pixel gaps: bitmaps 40 and 60 high land at tops 5 and
            // 50, and each rectangle is kept for hit testing.
            int top = 5;
            foreach (IRenderableListItem item in Notes)
            {
                Bitmap bmp = item.DrawListItem(Notes.Viewport.Size);
                e.Graphics.DrawImage(bmp, 5, top);
                NoteBounds.Add(new Rectangle(5, top, bmp.Width, bmp.Height));
                top += bmp.Height + 5;
            }
        }

        private void pnlNotes_MouseUp(object sender, MouseEventArgs e)
        {
            // FindIndex gives -1 outside every note, so clicks on empty space open nothing.
            int index = NoteBounds.FindIndex(s => s.Contains(e.Location));
            if (e.Button == MouseButtons.Right && index >= 0)
            {
                // The clicked note rides in the menu's Tag for cxDeleteNote_Click to pick up.
                cxNote.Tag = Notes[index];
                cxNote.Show(pnlNotes, e.Location);
            }
        }

        private void cxDeleteNote_Click(object sender, EventArgs e)
        {
            Note note = cxNote.Tag as Note;
            if (note != null && UserConfirmation.ConfirmAction("Are you sure you want to delete this note?"))
            {
                if (!TaskController.DeleteNote(note))
                    Program.Log.ErrorSingleActionFailure();
                // Reopening reloads the notes from the task whether or not the delete succeeded.
                OpenTask(idCurrent);
            }
        }

        private void btnAttach_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    AttachmentPath = dlg.FileName;
                    lblAttachment.Text = System.IO.Path.GetFileName(AttachmentPath);
                }
            }
        }

        private void btnAddNote_Click(object sender, EventArgs e)
        {
            Task task = CurrentTask;
            // A note needs text or a file; whitespace-only text is accepted when a file is
            // attached.
            if (task == null || (String.IsNullOrWhiteSpace(txtNote.Text) && AttachmentPath == null))
                return;

            Note note = (AttachmentPath == null) ? new Note(txtNote.Text) : new Note(txtNote.Text, AttachmentPath);
            if (task.CreateNote(note))
            {
                // The server's copy, with its id and file address, comes back with the task.
                task.Refresh();
                // The inputs are cleared only on success, so a failed note stays in the boxes to
                // try again.
                txtNote.Text = "";
                AttachmentPath = null;
                lblAttachment.Text = "";
            }
            else
                Program.Log.ErrorSingleActionFailure();
        }
        #endregion

        private void cmbRepeat_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SetRepeat();
        }

        private void numRepeatValue_ValueChanged(object sender, EventArgs e)
        {
            // Ignored while OpenTask loads and while "Does not repeat" is selected, since a count
            // alone sets nothing.
            if (!Loading && cmbRepeat.SelectedIndex > 0)
                SetRepeat();
        }

        private void SetRepeat()
        {
            Task task = CurrentTask;
            if (task == null)
                return;

            // Index 0, and -1 for no selection, both unset the repeat; any other index is an
            // interval, sent with the current count.
            bool done = (cmbRepeat.SelectedIndex <= 0)
                ? task.UnsetRepeating()
                : task.SetRepeating((TaskRepeatingIntervalValue)cmbRepeat.SelectedItem, (long)numRepeatValue.Value);
            if (!done)
                Program.Log.NotifyUser(Properties.Resources.Error_No_Perm, Services.NotificationType.Warning);
        }

        private void btnPrivacy_Click(object sender, EventArgs e)
        {
            if (CurrentTask != null)
                new frmPrivacy(idCurrent).ShowDialog(this);
        }

        #region Designer
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.picEmpty = new PictureBox();
            this.pnlDetails = new Panel();
            this.lblTitle = new Label();
            this.lblDeadline = new Label();
            this.lblRepeat = new Label();
            this.lblResponsible = new Label();
            this.lblLabels = new Label();
            this.cmbRepeat = new ComboBox();
            this.numRepeatValue = new NumericUpDown();
            this.btnPrivacy = new Button();
            this.pnlNotes = new Panel();
            this.txtNote = new TextBox();
            this.btnAttach = new Button();
            this.lblAttachment = new Label();
            this.btnAddNote = new Button();
            this.cxNote = new ContextMenuStrip(this.components);
            this.cxDeleteNote = new ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)this.numRepeatValue).BeginInit();
            this.SuspendLayout();
            //
            // picEmpty
            //
            this.picEmpty.Dock = DockStyle.Fill;
            this.picEmpty.Image = Properties.Resources.task_details_empty;
            this.picEmpty.SizeMode = PictureBoxSizeMode.CenterImage;
            //
            // pnlDetails
            //
            this.pnlDetails.Dock = DockStyle.Fill;
            this.pnlDetails.Controls.AddRange(new Control[] {
                this.pnlNotes, this.btnAddNote, this.lblAttachment, this.btnAttach, this.txtNote, this.btnPrivacy,
                this.numRepeatValue, this.cmbRepeat, this.lblLabels, this.lblResponsible, this.lblRepeat, this.lblDeadline, this.lblTitle });
            //
            // lblTitle
            //
            this.lblTitle.Dock = DockStyle.Top;
            this.lblTitle.Font = new Font("Calibri", 14F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.FromArgb(34, 65, 101);
            this.lblTitle.Height = 48;
            this.lblTitle.Padding = new Padding(8, 8, 8, 0);
            //
            // lblDeadline, lblRepeat, lblResponsible
            //
            this.lblDeadline.Image = Properties.Resources.detail_deadline_icon;
            this.lblRepeat.Image = Properties.Resources.detail_repeating_icon;
            this.lblResponsible.Image = Properties.Resources.detail_responsible_icon;
            foreach (Label l in new Label[] { this.lblDeadline, this.lblRepeat, this.lblResponsible, this.lblLabels })
            {
                l.Dock = DockStyle.Top;
                l.Font = new Font("Calibri", 11F);
                l.Height = 24;
                l.ImageAlign = ContentAlignment.MiddleLeft;
                l.Padding = new Padding(8, 0, 0, 0);
                l.TextAlign = ContentAlignment.MiddleLeft;
            }
            this.lblDeadline.Padding = this.lblRepeat.Padding = this.lblResponsible.Padding = new Padding(30, 0, 0, 0);
            //
            // cmbRepeat
            //
            this.cmbRepeat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRepeat.Dock = DockStyle.Top;
            this.cmbRepeat.SelectionChangeCommitted += new EventHandler(this.cmbRepeat_SelectionChangeCommitted);
            //
            // numRepeatValue
            //
            this.numRepeatValue.Dock = DockStyle.Top;
            this.numRepeatValue.Minimum = 1;
            this.numRepeatValue.Maximum = 365;
            this.numRepeatValue.ValueChanged += new EventHandler(this.numRepeatValue_ValueChanged);
            //
            // btnPrivacy
            //
            this.btnPrivacy.Dock = DockStyle.Top;
            this.btnPrivacy.Text = "Who can see this task";
            this.btnPrivacy.Click += new EventHandler(this.btnPrivacy_Click);
            //
            // txtNote
            //
            this.txtNote.Dock = DockStyle.Top;
            this.txtNote.Height = 50;
            this.txtNote.Multiline = true;
            //
            // btnAttach
            //
            this.btnAttach.Dock = DockStyle.Top;
            this.btnAttach.Image = Properties.Resources.attachment;
            this.btnAttach.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnAttach.Text = "Attach a file...";
            this.btnAttach.Click += new EventHandler(this.btnAttach_Click);
            //
            // lblAttachment
            //
            this.lblAttachment.Dock = DockStyle.Top;
            this.lblAttachment.Height = 20;
            //
            // btnAddNote
            //
            this.btnAddNote.Dock = DockStyle.Top;
            this.btnAddNote.Text = "Add Note";
            this.btnAddNote.Click += new EventHandler(this.btnAddNote_Click);
            //
            // pnlNotes
            //
            this.pnlNotes.BackColor = Color.White;
            this.pnlNotes.Dock = DockStyle.Fill;
            this.pnlNotes.Paint += new PaintEventHandler(this.pnlNotes_Paint);
            this.pnlNotes.MouseUp += new MouseEventHandler(this.pnlNotes_MouseUp);
            this.pnlNotes.Resize += (s, e) => this.pnlNotes.Invalidate();
            //
            // cxNote
            //
            this.cxNote.Items.Add(this.cxDeleteNote);
            this.cxDeleteNote.Image = Properties.Resources.context_delete;
            this.cxDeleteNote.Text = "&Delete Note";
            this.cxDeleteNote.Click += new EventHandler(this.cxDeleteNote_Click);
            //
            // ctlTaskView
            //
            this.BackColor = Color.White;
            this.Controls.Add(this.pnlDetails);
            this.Controls.Add(this.picEmpty);
            this.Name = "ctlTaskView";
            this.Size = new Size(340, 500);
            ((System.ComponentModel.ISupportInitialize)this.numRepeatValue).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private PictureBox picEmpty;
        private Panel pnlDetails;
        private Label lblTitle;
        private Label lblDeadline;
        private Label lblRepeat;
        private Label lblResponsible;
        private Label lblLabels;
        private ComboBox cmbRepeat;
        private NumericUpDown numRepeatValue;
        private Button btnPrivacy;
        private Panel pnlNotes;
        private TextBox txtNote;
        private Button btnAttach;
        private Label lblAttachment;
        private Button btnAddNote;
        private ContextMenuStrip cxNote;
        private ToolStripMenuItem cxDeleteNote;

        protected override void Dispose(bool disposing)
        {
            // components owns cxNote, so the context menu is disposed with the control.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion
    }
}
