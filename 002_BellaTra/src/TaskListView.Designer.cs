using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BellaTra
{
    partial class TaskListView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblEmptyList = new CoolControls.CoolLabel();
            this.sbRight = new System.Windows.Forms.VScrollBar();
            this.cxContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cxBulkComplete = new System.Windows.Forms.ToolStripMenuItem();
            this.cxBulkNotComplete = new System.Windows.Forms.ToolStripMenuItem();
            this.cxBulkStars = new System.Windows.Forms.ToolStripMenuItem();
            this.cxBulkSchedule = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDueToday = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDueTomorrow = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDueNextWeek = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDueNextMonth = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.cxDueNone = new System.Windows.Forms.ToolStripMenuItem();
            this.cxBulkUsers = new System.Windows.Forms.ToolStripMenuItem();
            this.cxBulkLabels = new System.Windows.Forms.ToolStripMenuItem();
            this.cxBulkDashboards = new System.Windows.Forms.ToolStripMenuItem();
            this.cxBulkReminder = new System.Windows.Forms.ToolStripMenuItem();
            this.cxReminderNone = new System.Windows.Forms.ToolStripMenuItem();
            this.cxReminder5Minutes = new System.Windows.Forms.ToolStripMenuItem();
            this.cxReminder15Minutes = new System.Windows.Forms.ToolStripMenuItem();
            this.cxReminder30Minutes = new System.Windows.Forms.ToolStripMenuItem();
            this.cxReminder1Hour = new System.Windows.Forms.ToolStripMenuItem();
            this.cxReminder2Hours = new System.Windows.Forms.ToolStripMenuItem();
            this.cxReminder1Day = new System.Windows.Forms.ToolStripMenuItem();
            this.cxReminder2Days = new System.Windows.Forms.ToolStripMenuItem();
            this.cxReminderOnDate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.cxBulkRename = new System.Windows.Forms.ToolStripMenuItem();
            this.cxBulkDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.ttTitle = new System.Windows.Forms.ToolTip(this.components);
            this.cxStars = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cxUsers = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cxLabels = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cxContext.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblEmptyList
            // 
            this.lblEmptyList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEmptyList.Font = new System.Drawing.Font("Calibri", 8.25F);
            this.lblEmptyList.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblEmptyList.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblEmptyList.Location = new System.Drawing.Point(0, 0);
            this.lblEmptyList.Margin = new System.Windows.Forms.Padding(0);
            this.lblEmptyList.Name = "lblEmptyList";
            this.lblEmptyList.Padding = new System.Windows.Forms.Padding(10);
            this.lblEmptyList.Size = new System.Drawing.Size(590, 291);
            this.lblEmptyList.TabIndex = 1;
            this.lblEmptyList.Text = "There are no active tasks in this view.";
            this.lblEmptyList.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblEmptyList.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // 
            // sbRight
            // 
            this.sbRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.sbRight.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sbRight.LargeChange = 10;
            this.sbRight.Location = new System.Drawing.Point(568, 0);
            this.sbRight.Maximum = 100;
            this.sbRight.Minimum = 0;
            this.sbRight.Name = "sbRight";
            this.sbRight.Padding = new System.Windows.Forms.Padding(6);
            this.sbRight.Size = new System.Drawing.Size(22, 291);
            this.sbRight.SmallChange = 1;
            this.sbRight.TabIndex = 0;
            this.sbRight.Value = 0;
            this.sbRight.ValueChanged += new System.EventHandler(this.sbRight_ValueChanged);
            // 
            // cxContext
            // 
            this.cxContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cxBulkComplete,
            this.cxBulkNotComplete,
            this.cxBulkStars,
            this.cxBulkSchedule,
            this.cxBulkUsers,
            this.cxBulkLabels,
            this.cxBulkDashboards,
            this.cxBulkReminder,
            this.toolStripMenuItem2,
            this.cxBulkRename,
            this.cxBulkDelete});
            this.cxContext.Name = "cxMenu";
            this.cxContext.Size = new System.Drawing.Size(164, 252);
            this.cxContext.Opening += new System.ComponentModel.CancelEventHandler(this.cxContext_Opening);
            // 
            // cxBulkComplete
            // 
            this.cxBulkComplete.Image = global::BellaTra.Properties.Resources.context_done;
            this.cxBulkComplete.Name = "cxBulkComplete";
            this.cxBulkComplete.Size = new System.Drawing.Size(163, 22);
            this.cxBulkComplete.Text = "&Complete";
            this.cxBulkComplete.Click += new System.EventHandler(this.cxBulkComplete_Click);
            // 
            // cxBulkNotComplete
            // 
            this.cxBulkNotComplete.Image = global::BellaTra.Properties.Resources.context_undone;
            this.cxBulkNotComplete.Name = "cxBulkNotComplete";
            this.cxBulkNotComplete.Size = new System.Drawing.Size(163, 22);
            this.cxBulkNotComplete.Text = "Not &Complete";
            this.cxBulkNotComplete.Click += new System.EventHandler(this.cxBulkNotComplete_Click);
            // 
            // cxBulkStars
            // 
            this.cxBulkStars.Image = global::BellaTra.Properties.Resources.context_star;
            this.cxBulkStars.Name = "cxBulkStars";
            this.cxBulkStars.Size = new System.Drawing.Size(163, 22);
            this.cxBulkStars.Text = "&Starring";
            // 
            // cxBulkSchedule
            // 
            this.cxBulkSchedule.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cxDueToday,
            this.cxDueTomorrow,
            this.cxDueNextWeek,
            this.cxDueNextMonth,
            this.toolStripMenuItem1,
            this.cxDueNone});
            this.cxBulkSchedule.Image = global::BellaTra.Properties.Resources.context_schedule;
            this.cxBulkSchedule.Name = "cxBulkSchedule";
            this.cxBulkSchedule.Size = new System.Drawing.Size(163, 22);
            this.cxBulkSchedule.Text = "Sch&edule";
            // 
            // cxDueToday
            // 
            this.cxDueToday.Name = "cxDueToday";
            this.cxDueToday.Size = new System.Drawing.Size(137, 22);
            this.cxDueToday.Text = "Today";
            this.cxDueToday.Click += new System.EventHandler(this.cxDueToday_Click);
            // 
            // cxDueTomorrow
            // 
            this.cxDueTomorrow.Name = "cxDueTomorrow";
            this.cxDueTomorrow.Size = new System.Drawing.Size(137, 22);
            this.cxDueTomorrow.Text = "Tomorrow";
            this.cxDueTomorrow.Click += new System.EventHandler(this.cxDueTomorrow_Click);
            // 
            // cxDueNextWeek
            // 
            this.cxDueNextWeek.Name = "cxDueNextWeek";
            this.cxDueNextWeek.Size = new System.Drawing.Size(137, 22);
            this.cxDueNextWeek.Text = "Next Week";
            this.cxDueNextWeek.Click += new System.EventHandler(this.cxDueNextWeek_Click);
            // 
            // cxDueNextMonth
            // 
            this.cxDueNextMonth.Name = "cxDueNextMonth";
            this.cxDueNextMonth.Size = new System.Drawing.Size(137, 22);
            this.cxDueNextMonth.Text = "Next Month";
            this.cxDueNextMonth.Click += new System.EventHandler(this.cxDueNextMonth_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(134, 6);
            // 
            // cxDueNone
            // 
            this.cxDueNone.Name = "cxDueNone";
            this.cxDueNone.Size = new System.Drawing.Size(137, 22);
            this.cxDueNone.Text = "None";
            this.cxDueNone.Click += new System.EventHandler(this.cxDueNone_Click);
            // 
            // cxBulkUsers
            // 
            this.cxBulkUsers.Image = global::BellaTra.Properties.Resources.context_assign;
            this.cxBulkUsers.Name = "cxBulkUsers";
            this.cxBulkUsers.Size = new System.Drawing.Size(163, 22);
            this.cxBulkUsers.Text = "Assign To";
            // 
            // cxBulkLabels
            // 
            this.cxBulkLabels.Image = global::BellaTra.Properties.Resources.context_label;
            this.cxBulkLabels.Name = "cxBulkLabels";
            this.cxBulkLabels.Size = new System.Drawing.Size(163, 22);
            this.cxBulkLabels.Text = "Labels";
            this.cxBulkLabels.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cxBulkLabels_DropDownItemClicked);
            // 
            // cxBulkDashboards
            // 
            this.cxBulkDashboards.Image = global::BellaTra.Properties.Resources.context_project;
            this.cxBulkDashboards.Name = "cxBulkDashboards";
            this.cxBulkDashboards.Size = new System.Drawing.Size(163, 22);
            this.cxBulkDashboards.Text = "Workspace";
            // 
            // cxBulkReminder
            // 
            this.cxBulkReminder.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cxReminderNone,
            this.cxReminder5Minutes,
            this.cxReminder15Minutes,
            this.cxReminder30Minutes,
            this.cxReminder1Hour,
            this.cxReminder2Hours,
            this.cxReminder1Day,
            this.cxReminder2Days,
            this.cxReminderOnDate});
            this.cxBulkReminder.Name = "cxBulkReminder";
            this.cxBulkReminder.Size = new System.Drawing.Size(163, 22);
            this.cxBulkReminder.Text = "Reminder";
            this.cxBulkReminder.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cxBulkReminder_DropDownItemClicked);
            // 
            // cxReminderNone
            // 
            this.cxReminderNone.Name = "cxReminderNone";
            this.cxReminderNone.Size = new System.Drawing.Size(169, 22);
            this.cxReminderNone.Text = "None";
            // 
            // cxReminder5Minutes
            // 
            this.cxReminder5Minutes.Name = "cxReminder5Minutes";
            this.cxReminder5Minutes.Size = new System.Drawing.Size(169, 22);
            this.cxReminder5Minutes.Text = "5 minutes before";
            //
            // cxReminder15Minutes
            // 
            this.cxReminder15Minutes.Name = "cxReminder15Minutes";
            this.cxReminder15Minutes.Size = new System.Drawing.Size(169, 22);
            this.cxReminder15Minutes.Text = "15 minutes before";
            //
            // cxReminder30Minutes
            // 
            this.cxReminder30Minutes.Name = "cxReminder30Minutes";
            this.cxReminder30Minutes.Size = new System.Drawing.Size(169, 22);
            this.cxReminder30Minutes.Text = "30 minutes before";
            //
            // cxReminder1Hour
            // 
            this.cxReminder1Hour.Name = "cxReminder1Hour";
            this.cxReminder1Hour.Size = new System.Drawing.Size(169, 22);
            this.cxReminder1Hour.Text = "1 hour before";
            // 
            // cxReminder2Hours
            // 
            this.cxReminder2Hours.Name = "cxReminder2Hours";
            this.cxReminder2Hours.Size = new System.Drawing.Size(169, 22);
            this.cxReminder2Hours.Text = "2 hours before";
            //
            // cxReminder1Day
            // 
            this.cxReminder1Day.Name = "cxReminder1Day";
            this.cxReminder1Day.Size = new System.Drawing.Size(169, 22);
            this.cxReminder1Day.Text = "1 day before";
            //
            // cxReminder2Days
            // 
            this.cxReminder2Days.Name = "cxReminder2Days";
            this.cxReminder2Days.Size = new System.Drawing.Size(169, 22);
            this.cxReminder2Days.Text = "2 days before";
            //
            // cxReminderOnDate
            // 
            this.cxReminderOnDate.Name = "cxReminderOnDate";
            this.cxReminderOnDate.Size = new System.Drawing.Size(169, 22);
            this.cxReminderOnDate.Text = "On date of event";
            //
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(160, 6);
            //
            // cxBulkRename
            // 
            this.cxBulkRename.Name = "cxBulkRename";
            this.cxBulkRename.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.cxBulkRename.Size = new System.Drawing.Size(163, 22);
            this.cxBulkRename.Text = "&Rename Task";
            this.cxBulkRename.Click += new System.EventHandler(this.cxBulkRename_Click);
            // 
            // cxBulkDelete
            // 
            this.cxBulkDelete.Image = global::BellaTra.Properties.Resources.context_delete;
            this.cxBulkDelete.Name = "cxBulkDelete";
            this.cxBulkDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.cxBulkDelete.Size = new System.Drawing.Size(163, 22);
            this.cxBulkDelete.Text = "&Delete Task";
            this.cxBulkDelete.Click += new System.EventHandler(this.cxDelete_Click);
            // 
            // cxStars
            // 
            this.cxStars.Name = "cxStars";
            this.cxStars.Size = new System.Drawing.Size(61, 4);
            this.cxStars.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cxStars_ItemClicked);
            // 
            // cxUsers
            // 
            this.cxUsers.Name = "contextMenuStrip1";
            this.cxUsers.Size = new System.Drawing.Size(61, 4);
            this.cxUsers.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cxUsers_ItemClicked);
            // 
            // cxLabels
            // 
            this.cxLabels.Name = "contextMenuStrip1";
            this.cxLabels.Size = new System.Drawing.Size(61, 4);
            this.cxLabels.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.cxLabels_Closing);
            this.cxLabels.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cxLabels_ItemClicked);
            // 
            // TaskListView
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.sbRight);
            this.Controls.Add(this.lblEmptyList);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Calibri", 8.25F);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "TaskListView";
            this.Size = new System.Drawing.Size(590, 291);
            this.Load += new System.EventHandler(this.TaskListView_Load);
            this.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.TaskListView_ControlAdded);
            this.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.TaskListView_ControlRemoved);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TaskListView_Paint);
            this.Enter += new System.EventHandler(this.TaskListView_Enter);
            this.Leave += new System.EventHandler(this.TaskListView_Leave);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TaskListView_MouseClick);
            this.MouseLeave += new System.EventHandler(this.TaskListView_MouseLeave);
            this.MouseHover += new System.EventHandler(this.TaskListView_MouseHover);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TaskListView_MouseMove);
            this.Resize += new System.EventHandler(this.TaskListView_Resize);
            this.cxContext.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
