/*
 * A sort bar for the main task list: one drop-down button picks the field and a second button
 * toggles the direction, and either change goes through the CurrentSortOrder or
 * CurrentSortAscending setter into UpdateSortBy. UpdateSortBy refreshes both button captions, then
 * sorts Program.MainWindow.taskList.Items in place and asks the list to redraw. Its comparison
 * orders tasks by status first, then by the chosen field, then by id. Load sets the colours, lays
 * out the buttons and calls ResetViewState, which starts the view sorted by title, descending.
 * Resize recomputes the layout and the gradient brushes that Paint uses to draw a fading line
 * along the bottom edge.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using CoolControls;

namespace BellaTra
{
    public class TaskSort : UserControl
    {
        #region Controls
        private ContextMenuStrip cxSortBy;
        private ToolStripMenuItem cxDateCreated;
        private ToolStripMenuItem cxDeadline;
        private ToolStripMenuItem cxLastChanged;
        private ToolStripMenuItem cxManager;
        private ToolStripMenuItem cxTitle;
        private ToolStripMenuItem cxPriority;
        private CoolDropdownButton btnSortBy;
        private CoolDropdownButton btnSortDir;
        #endregion

        /// <summary>
        /// The values mirror the six context menu items; in UpdateSortBy, any value no case matches
        /// falls to the deadline branches.
        /// </summary>
        public enum SortBy
        {
            DateCreated = 0,
            Deadline = 1,
            LastChanged = 2,
            Manager = 3,
            Priority = 4,
            Title = 5
        }

        public SortBy CurrentSortOrder
        {
            get { return _CurrentSortOrder; }
            set
            {
                // Only a real change triggers a re-sort, so picking the menu item that is already
                // active does nothing.
                if (_CurrentSortOrder != value)
                {
                    _CurrentSortOrder = value;
                    UpdateSortBy();
                }
            }
        }

        public bool CurrentSortAscending
        {
            get { return _CurrentSortAscending; }
            set
            {
                if (_CurrentSortAscending != value)
                {
                    _CurrentSortAscending = value;
                    UpdateSortBy();
                }
            }
        }

        /// <summary>
        /// The order starts as deadline, ascending; ResetViewState on Load changes both values,
        /// which triggers two sorts.
        /// </summary>
        private SortBy _CurrentSortOrder = SortBy.Deadline;
        private bool _CurrentSortAscending = true;

        /// <summary>
        /// These brushes are created in Resize and read in Paint, and they stay null until the
        /// first Resize.
        /// </summary>
        private System.Drawing.Drawing2D.LinearGradientBrush lgbBottomLineLeft = null;
        private System.Drawing.Drawing2D.LinearGradientBrush lgbBottomLineRight = null;


        public TaskSort()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #region Form Initialization Handling
        private void TaskSort_Load(object sender, EventArgs e)
        {
            btnSortBy.Text = "";
            ForeColor = Color.FromArgb(96, 96, 96);
            btnSortBy.ForeColor = ForeColor;
            btnSortDir.ForeColor = ForeColor;
            btnSortBy.Left = 2;
            // Lays out the buttons and builds the brushes without waiting for a Resize event.
            TaskSort_Resize(sender, e);
            ResetViewState();
        }

        private void TaskSort_Resize(object sender, EventArgs e)
        {
            btnSortDir_SizeChanged(sender, e);
            // Both buttons sit 3 pixels above the bottom edge. The height is then made to fit the
            // button plus the vertical padding; with the designer's values that is 20 + 0 + 25 =
            // 45.
            btnSortDir.Top = btnSortBy.Top = ClientRectangle.Height - btnSortDir.Height - 3;
            Height = Padding.Top + Padding.Bottom + btnSortDir.Height;
            // Set up the LinearGradientBrushes. Since the same Color/Rectangle is used for all 2 unique lines, just set it up here once.
            lgbBottomLineLeft = new LinearGradientBrush(new Point(0, 0), new Point((ClientRectangle.Width / 2), 0),
                Color.FromArgb(255, 255, 255), Color.FromArgb(209, 209, 209));
            // The right brush runs grey to white over the same 0 to Width/2 span. A gradient brush
            // tiles beyond its span, so drawn from Width/2 to Width it again goes grey to white.
            // The full line is therefore white at both ends and grey in the middle.
            lgbBottomLineRight = new LinearGradientBrush(new Point(0, 0), new Point((ClientRectangle.Width / 2), 0), 
                Color.FromArgb(209, 209, 209), Color.FromArgb(255, 255, 255));

            // Repaints only the strip where the line lies, starting at the last pixel row.
            Invalidate(new Rectangle(0, ClientRectangle.Height - 1, ClientRectangle.Width, ClientRectangle.Height), false);
        }

        private void TaskSort_Paint(object sender, PaintEventArgs e)
        {
            // Painting of the line is skipped until Resize has created the brushes.
            if (lgbBottomLineLeft != null && lgbBottomLineRight != null)
            {
                // The left segment ends one pixel past the midpoint, so it overlaps the right
                // segment by one pixel.
                using (Pen lineLeft = new Pen(lgbBottomLineLeft))
                    e.Graphics.DrawLine(lineLeft, new Point(0, ClientRectangle.Height - 1), new Point(ClientRectangle.Width / 2 + 1, ClientRectangle.Height - 1));
                using (Pen lineRight = new Pen(lgbBottomLineRight))
                    e.Graphics.DrawLine(lineRight, new Point(ClientRectangle.Width / 2, ClientRectangle.Height - 1), new Point(ClientRectangle.Width, ClientRectangle.Height - 1));
            }
        }
        #endregion

        #region Form Initialization Handling

        private void cxTitle_Click(object sender, EventArgs e)
        {
            CurrentSortOrder = SortBy.Title;
        }

        private void cxDateCreated_Click(object sender, EventArgs e)
        {
            CurrentSortOrder = SortBy.DateCreated;
        }

        private void cxDeadline_Click(object sender, EventArgs e)
        {
            CurrentSortOrder = SortBy.Deadline;
        }

        private void cxLastChanged_Click(object sender, EventArgs e)
        {
            CurrentSortOrder = SortBy.LastChanged;
        }

        private void cxManager_Click(object sender, EventArgs e)
        {
            CurrentSortOrder = SortBy.Manager;
        }

        private void cxPriority_Click(object sender, EventArgs e)
        {
            CurrentSortOrder = SortBy.Priority;
        }

        private void cxSortBy_Opening(object sender, CancelEventArgs e)
        {
            // Ticks only the item matching the current order; each SortBy value has its own item,
            // so one is checked at a time.
            cxTitle.Checked       = _CurrentSortOrder == SortBy.Title;
            cxDateCreated.Checked = _CurrentSortOrder == SortBy.DateCreated;
            cxDeadline.Checked    = _CurrentSortOrder == SortBy.Deadline;
            cxLastChanged.Checked = _CurrentSortOrder == SortBy.LastChanged;
            cxManager.Checked     = _CurrentSortOrder == SortBy.Manager;
            cxPriority.Checked    = _CurrentSortOrder == SortBy.Priority;
        }

        private void btnSortDir_Click(object sender, EventArgs e)
        {
            // The toggle goes through the property, so the list is re-sorted in the new direction.
            CurrentSortAscending = !CurrentSortAscending;
        }

        private void btnSortDir_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the direction button flush with the right edge while its auto-sized width
            // follows its text.
            btnSortDir.Left = ClientRectangle.Width - btnSortDir.Width;
        }
        #endregion

        #region Controls: Update Text/States

        /// <summary>
        /// Sets the direction button's caption and its normal and hover images from
        /// _CurrentSortAscending.
        /// </summary>
        private void UpdateSortButton()
        {
            CurrentSortAscending = _CurrentSortAscending;
            if (CurrentSortAscending == true)
            {
                btnSortDir.Text = "Ascending";
                btnSortDir.Image = BellaTra.Properties.Resources.sort_asc_inactive;
                btnSortDir.HoverImage = BellaTra.Properties.Resources.sort_asc_active;
            }
            else
            {
                btnSortDir.Text = "Descending";
                btnSortDir.Image = BellaTra.Properties.Resources.sort_desc_inactive;
                btnSortDir.HoverImage = BellaTra.Properties.Resources.sort_desc_active;
            }
        }


        public void UpdateSortBy()
        {
            Comparison<BellaTra.Model.Task> TaskComparison = null;
            UpdateSortButton();
            // In the designer, neither the captions nor the task list are touched.
            if (!DesignMode)
            {
                switch (_CurrentSortOrder)
                {
                    case SortBy.DateCreated:
                        btnSortBy.Text = "Sort by: " + cxDateCreated.Text;
                        break;
                    case SortBy.LastChanged:
                        btnSortBy.Text = "Sort by: " + cxLastChanged.Text;
                        break;
                    case SortBy.Manager:
                        btnSortBy.Text = "Sort by: " + cxManager.Text;
                        break;
                    case SortBy.Priority:
                        btnSortBy.Text = "Sort by: " + cxPriority.Text;
                        break;
                    case SortBy.Title:
                        btnSortBy.Text = "Sort by: " + cxTitle.Text;
                        break;
                    default:
                        btnSortBy.Text = "Sort by: " + cxDeadline.Text;
                        break;
                }
                // Sorting needs a main window with a non-empty task list; otherwise only the
                // captions change.
                if (Program.MainWindow != null && Program.MainWindow.taskList != null && 
                    Program.MainWindow.taskList.Items != null && Program.MainWindow.taskList.Items.Count > 0)
                {
                    BellaTra.Collections.TaskList list = Program.MainWindow.taskList.Items;
                    if (TaskComparison == null) TaskComparison = (t1, t2) =>
                    {
                        #region Format Task Comparison Method

                        int diff = 0;
                        // Flips the sign of each field comparison for descending order; ascending
                        // order puts smaller values first.
                        int ascDescAdj = _CurrentSortAscending ? 1 : -1;

                        #region First compare tasks based on status
                        // Status is compared before the direction flag is applied, so tasks keep
                        // the same status grouping whether the order is ascending or descending.
                        if (t1.Status != t2.Status)
                            return t1.Status.CompareTo(t2.Status);

                        #endregion
                        #region If status are the same, compare on the sort method (date/priority/etc)

                        // For example, with Title descending, ascDescAdj is -1. "Apple" against
                        // "Bread" compares to a negative number, and times -1 that becomes
                        // positive, so "Bread" is placed first.
                        switch (_CurrentSortOrder)
                        {
                            case SortBy.DateCreated:
                                if ((diff = Comparer<DateTime>.Default.Compare(t1.TimeCreated.Value, t2.TimeCreated.Value)) != 0)
                                    return diff * ascDescAdj;
                                break;
                            case SortBy.LastChanged:
                                if ((diff = Comparer<DateTime>.Default.Compare(t1.TimeLastChange.Value, t2.TimeLastChange.Value)) != 0)
                                    return diff * ascDescAdj;
                                break;
                            case SortBy.Title:
                                if ((diff = Comparer<string>.Default.Compare(t1.Title, t2.Title)) != 0)
                                    return diff * ascDescAdj;
                                break;
                            case SortBy.Manager:
                                if ((diff = Comparer<long>.Default.Compare(t1.idCreator, t2.idCreator)) != 0)
                                    return diff * ascDescAdj;
                                break;
                            case SortBy.Priority:
                                // The star comparison is negated, so ascending puts higher stars
                                // first. Star 3 against 1 compares to 1, which is negated to -1,
                                // so the 3-star task leads. Equal stars fall back to the deadline,
                                // which is also reversed.
                                if ((diff = -Comparer<float>.Default.Compare(t1.Star, t2.Star)) != 0)
                                    return diff * ascDescAdj;
                                if ((diff = -Comparer<DateTime>.Default.Compare(t1.Deadline.Value, t2.Deadline.Value)) != 0)
                                    return diff * ascDescAdj;
                                break;
                            default:
                                // A task without a valid deadline returns ascDescAdj, so in
                                // ascending order it goes after every dated task, and in
                                // descending order before them.
                                if (!t1.Deadline.Valid && t2.Deadline.Valid)
                                    return ascDescAdj;
                                if (t1.Deadline.Valid && !t2.Deadline.Valid)
                                    return -ascDescAdj;
                                // When both deadlines have the same validity, tasks compare by
                                // date and then by star, each scaled by the direction.
                                if ((diff = Comparer<DateTime>.Default.Compare(t1.Deadline.Value, t2.Deadline.Value)) != 0)
                                    return diff * ascDescAdj;
                                if ((diff = Comparer<float>.Default.Compare(t1.Star, t2.Star)) != 0)
                                    return diff * ascDescAdj;
                                break;
                        }

                        #endregion

                        // The id tie-break gives a definite order to tasks that are equal on every
                        // other key.
                        return Comparer<long>.Default.Compare(t1.id, t2.id) * ascDescAdj;

                        #endregion
                    };
                    // Sorts the shared list in place, then has the task list control redraw in the
                    // new order.
                    list.Sort(TaskComparison);
                    Program.MainWindow.taskList.UpdateInterface();
                }
            }
        }

        #endregion

        public void ResetViewState()
        {
            // Each setter re-sorts only if its value changes; UpdateSortButton then refreshes the
            // direction button even when neither value changed.
            CurrentSortOrder = SortBy.Title;
            CurrentSortAscending = false;
            UpdateSortButton();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing the designer container also disposes the context menu, which was created
            // with that container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cxSortBy = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cxDateCreated = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDeadline = new System.Windows.Forms.ToolStripMenuItem();
            this.cxLastChanged = new System.Windows.Forms.ToolStripMenuItem();
            this.cxManager = new System.Windows.Forms.ToolStripMenuItem();
            this.cxPriority = new System.Windows.Forms.ToolStripMenuItem();
            this.cxTitle = new System.Windows.Forms.ToolStripMenuItem();
            this.btnSortDir = new CoolControls.CoolDropdownButton();
            this.btnSortBy = new CoolControls.CoolDropdownButton();
            this.cxSortBy.SuspendLayout();
            this.SuspendLayout();
            // 
            // cxSortBy
            // 
            this.cxSortBy.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cxDateCreated,
            this.cxDeadline,
            this.cxLastChanged,
            this.cxManager,
            this.cxPriority,
            this.cxTitle});
            this.cxSortBy.Name = "cxSortBy";
            this.cxSortBy.Size = new System.Drawing.Size(147, 136);
            this.cxSortBy.Opening += new System.ComponentModel.CancelEventHandler(this.cxSortBy_Opening);
            // 
            // cxDateCreated
            // 
            this.cxDateCreated.Name = "cxDateCreated";
            this.cxDateCreated.Size = new System.Drawing.Size(146, 22);
            this.cxDateCreated.Text = "Date Created";
            this.cxDateCreated.Click += new System.EventHandler(this.cxDateCreated_Click);
            // 
            // cxDeadline
            // 
            this.cxDeadline.Name = "cxDeadline";
            this.cxDeadline.Size = new System.Drawing.Size(146, 22);
            this.cxDeadline.Text = "Deadline";
            this.cxDeadline.Click += new System.EventHandler(this.cxDeadline_Click);
            // 
            // cxLastChanged
            // 
            this.cxLastChanged.Name = "cxLastChanged";
            this.cxLastChanged.Size = new System.Drawing.Size(146, 22);
            this.cxLastChanged.Text = "Last Changed";
            this.cxLastChanged.Click += new System.EventHandler(this.cxLastChanged_Click);
            // 
            // cxManager
            // 
            this.cxManager.Name = "cxManager";
            this.cxManager.Size = new System.Drawing.Size(146, 22);
            this.cxManager.Text = "Manager";
            this.cxManager.Click += new System.EventHandler(this.cxManager_Click);
            // 
            // cxPriority
            // 
            this.cxPriority.Name = "cxPriority";
            this.cxPriority.Size = new System.Drawing.Size(146, 22);
            this.cxPriority.Text = "Priority";
            this.cxPriority.Click += new System.EventHandler(this.cxPriority_Click);
            // 
            // cxTitle
            // 
            this.cxTitle.Name = "cxTitle";
            this.cxTitle.Size = new System.Drawing.Size(146, 22);
            this.cxTitle.Text = "Title";
            this.cxTitle.Click += new System.EventHandler(this.cxTitle_Click);
            // 
            // btnSortDir
            // 
            this.btnSortDir.AutoSize = true;
            this.btnSortDir.BackColor = System.Drawing.Color.Transparent;
            this.btnSortDir.BackgroundTransparent = true;
            this.btnSortDir.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSortDir.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnSortDir.DisplayDownArrow = false;
            this.btnSortDir.DisplayImage = true;
            this.btnSortDir.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSortDir.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSortDir.HoverImage = null;
            this.btnSortDir.Image = null;
            this.btnSortDir.Location = new System.Drawing.Point(434, 20);
            this.btnSortDir.Name = "btnSortDir";
            this.btnSortDir.Size = new System.Drawing.Size(93, 25);
            this.btnSortDir.TabIndex = 1;
            this.btnSortDir.Text = "Sort Direction";
            this.btnSortDir.TextBeforeImage = true;
            this.btnSortDir.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnSortDir.Click += new System.EventHandler(this.btnSortDir_Click);
            this.btnSortDir.SizeChanged += new System.EventHandler(this.btnSortDir_SizeChanged);
            // 
            // btnSortBy
            // 
            this.btnSortBy.AutoSize = true;
            this.btnSortBy.BackColor = System.Drawing.Color.Transparent;
            this.btnSortBy.BackgroundTransparent = true;
            this.btnSortBy.ContextMenuStrip = this.cxSortBy;
            this.btnSortBy.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSortBy.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnSortBy.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSortBy.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSortBy.HoverImage = null;
            this.btnSortBy.Image = null;
            this.btnSortBy.Location = new System.Drawing.Point(8, 20);
            this.btnSortBy.Name = "btnSortBy";
            this.btnSortBy.Size = new System.Drawing.Size(70, 25);
            this.btnSortBy.TabIndex = 1;
            this.btnSortBy.Text = "Sort By";
            this.btnSortBy.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            // 
            // TaskSort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnSortDir);
            this.Controls.Add(this.btnSortBy);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(100, 50);
            this.Name = "TaskSort";
            this.Padding = new System.Windows.Forms.Padding(8, 20, 8, 0);
            this.Size = new System.Drawing.Size(553, 50);
            this.Load += new System.EventHandler(this.TaskSort_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TaskSort_Paint);
            this.Resize += new System.EventHandler(this.TaskSort_Resize);
            this.cxSortBy.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
