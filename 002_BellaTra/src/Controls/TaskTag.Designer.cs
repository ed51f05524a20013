namespace BellaTra.Controls
{
    partial class TaskTag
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskTag));
            this.btnTagResp = new CoolControls.CoolDropdownButton();
            this.cxUsers = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnTagLabel = new CoolControls.CoolDropdownButton();
            this.cxLabels = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnTagDeadline = new CoolControls.CoolDropdownButton();
            this.cxDeadline = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cxDeadlineTomorrow = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDeadlineNextWeek = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDeadlineNextMonth = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDeadlineMonday = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDeadlineTuesday = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDeadlineWednesday = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDeadlineThursday = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDeadlineFriday = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDeadlineSaturday = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDeadlineSunday = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDeadline11am = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDeadline12pm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.cxDeadlineCustomize = new System.Windows.Forms.ToolStripMenuItem();
            this.btnTagStar = new CoolControls.CoolDropdownButton();
            this.cxStars = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cxDeadline.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnTagResp
            // 
            this.btnTagResp.BackColor = System.Drawing.Color.Transparent;
            this.btnTagResp.BackgroundFade = true;
            this.btnTagResp.BackgroundTransparent = true;
            this.btnTagResp.ContextMenuStrip = this.cxUsers;
            this.btnTagResp.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnTagResp.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnTagResp.DisplayDownArrow = false;
            this.btnTagResp.DisplayImage = true;
            this.btnTagResp.DisplayText = false;
            this.btnTagResp.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTagResp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnTagResp.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.btnTagResp.HoverImage = null;
            this.btnTagResp.Image = ((System.Drawing.Image)(resources.GetObject("btnTagResp.Image")));
            this.btnTagResp.Location = new System.Drawing.Point(0, 0);
            this.btnTagResp.MaximumSize = new System.Drawing.Size(32, 29);
            this.btnTagResp.MinimumSize = new System.Drawing.Size(32, 29);
            this.btnTagResp.Name = "btnTagResp";
            this.btnTagResp.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(206)))), ((int)(((byte)(219)))));
            this.btnTagResp.Size = new System.Drawing.Size(32, 29);
            this.btnTagResp.TabIndex = 0;
            this.btnTagResp.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            // 
            // cxUsers
            // 
            this.cxUsers.Name = "cxUsers";
            this.cxUsers.Size = new System.Drawing.Size(61, 4);
            this.cxUsers.Opening += new System.ComponentModel.CancelEventHandler(this.cxUsers_Opening);
            this.cxUsers.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cxUsers_ItemClicked);
            // 
            // btnTagLabel
            // 
            this.btnTagLabel.BackColor = System.Drawing.Color.Transparent;
            this.btnTagLabel.BackgroundFade = true;
            this.btnTagLabel.BackgroundTransparent = true;
            this.btnTagLabel.ContextMenuStrip = this.cxLabels;
            this.btnTagLabel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnTagLabel.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnTagLabel.DisplayDownArrow = false;
            this.btnTagLabel.DisplayImage = true;
            this.btnTagLabel.DisplayText = false;
            this.btnTagLabel.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTagLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnTagLabel.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.btnTagLabel.HoverImage = null;
            this.btnTagLabel.Image = ((System.Drawing.Image)(resources.GetObject("btnTagLabel.Image")));
            this.btnTagLabel.Location = new System.Drawing.Point(38, 0);
            this.btnTagLabel.MaximumSize = new System.Drawing.Size(32, 29);
            this.btnTagLabel.MinimumSize = new System.Drawing.Size(32, 29);
            this.btnTagLabel.Name = "btnTagLabel";
            this.btnTagLabel.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(206)))), ((int)(((byte)(219)))));
            this.btnTagLabel.Size = new System.Drawing.Size(32, 29);
            this.btnTagLabel.TabIndex = 1;
            this.btnTagLabel.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            // 
            // cxLabels
            // 
            this.cxLabels.Name = "cxLabels";
            this.cxLabels.Size = new System.Drawing.Size(61, 4);
            this.cxLabels.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.cxLabels_Closing);
            this.cxLabels.Opening += new System.ComponentModel.CancelEventHandler(this.cxLabels_Opening);
            this.cxLabels.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cxLabels_ItemClicked);
            // 
            // btnTagDeadline
            // 
            this.btnTagDeadline.BackColor = System.Drawing.Color.Transparent;
            this.btnTagDeadline.BackgroundFade = true;
            this.btnTagDeadline.BackgroundTransparent = true;
            this.btnTagDeadline.ContextMenuStrip = this.cxDeadline;
            this.btnTagDeadline.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnTagDeadline.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnTagDeadline.DisplayDownArrow = false;
            this.btnTagDeadline.DisplayImage = true;
            this.btnTagDeadline.DisplayText = false;
            this.btnTagDeadline.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTagDeadline.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnTagDeadline.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.btnTagDeadline.HoverImage = null;
            this.btnTagDeadline.Image = ((System.Drawing.Image)(resources.GetObject("btnTagDeadline.Image")));
            this.btnTagDeadline.Location = new System.Drawing.Point(76, 0);
            this.btnTagDeadline.MaximumSize = new System.Drawing.Size(32, 29);
            this.btnTagDeadline.MinimumSize = new System.Drawing.Size(32, 29);
            this.btnTagDeadline.Name = "btnTagDeadline";
            this.btnTagDeadline.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(206)))), ((int)(((byte)(219)))));
            this.btnTagDeadline.Size = new System.Drawing.Size(32, 29);
            this.btnTagDeadline.TabIndex = 2;
            this.btnTagDeadline.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            // 
            // cxDeadline
            // 
            this.cxDeadline.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cxDeadlineTomorrow,
            this.cxDeadlineNextWeek,
            this.cxDeadlineNextMonth,
            this.cxDeadlineMonday,
            this.cxDeadlineTuesday,
            this.cxDeadlineWednesday,
            this.cxDeadlineThursday,
            this.cxDeadlineFriday,
            this.cxDeadlineSaturday,
            this.cxDeadlineSunday,
            this.cxDeadline11am,
            this.cxDeadline12pm,
            this.toolStripMenuItem2,
            this.cxDeadlineCustomize});
            this.cxDeadline.Name = "cxDeadline";
            this.cxDeadline.Size = new System.Drawing.Size(153, 318);
            // 
            // cxDeadlineTomorrow
            // 
            this.cxDeadlineTomorrow.Name = "cxDeadlineTomorrow";
            this.cxDeadlineTomorrow.Size = new System.Drawing.Size(152, 22);
            this.cxDeadlineTomorrow.Text = "tomorrow";
            this.cxDeadlineTomorrow.Click += new System.EventHandler(this.cxDeadlineTomorrow_Click);
            // 
            // cxDeadlineNextWeek
            // 
            this.cxDeadlineNextWeek.Name = "cxDeadlineNextWeek";
            this.cxDeadlineNextWeek.Size = new System.Drawing.Size(152, 22);
            this.cxDeadlineNextWeek.Text = "next week";
            this.cxDeadlineNextWeek.Click += new System.EventHandler(this.cxDeadlineNextWeek_Click);
            // 
            // cxDeadlineNextMonth
            // 
            this.cxDeadlineNextMonth.Name = "cxDeadlineNextMonth";
            this.cxDeadlineNextMonth.Size = new System.Drawing.Size(152, 22);
            this.cxDeadlineNextMonth.Text = "next month";
            this.cxDeadlineNextMonth.Click += new System.EventHandler(this.cxDeadlineNextMonth_Click);
            // 
            // cxDeadlineMonday
            // 
            this.cxDeadlineMonday.Name = "cxDeadlineMonday";
            this.cxDeadlineMonday.Size = new System.Drawing.Size(152, 22);
            this.cxDeadlineMonday.Text = "monday";
            this.cxDeadlineMonday.Click += new System.EventHandler(this.cxDeadlineMonday_Click);
            // 
            // cxDeadlineTuesday
            // 
            this.cxDeadlineTuesday.Name = "cxDeadlineTuesday";
            this.cxDeadlineTuesday.Size = new System.Drawing.Size(152, 22);
            this.cxDeadlineTuesday.Text = "tuesday";
            this.cxDeadlineTuesday.Click += new System.EventHandler(this.cxDeadlineTuesday_Click);
            // 
            // cxDeadlineWednesday
            // 
            this.cxDeadlineWednesday.Name = "cxDeadlineWednesday";
            this.cxDeadlineWednesday.Size = new System.Drawing.Size(152, 22);
            this.cxDeadlineWednesday.Text = "wednesday";
            this.cxDeadlineWednesday.Click += new System.EventHandler(this.cxDeadlineWednesday_Click);
            // 
            // cxDeadlineThursday
            // 
            this.cxDeadlineThursday.Name = "cxDeadlineThursday";
            this.cxDeadlineThursday.Size = new System.Drawing.Size(152, 22);
            this.cxDeadlineThursday.Text = "thursday";
            this.cxDeadlineThursday.Click += new System.EventHandler(this.cxDeadlineThursday_Click);
            // 
            // cxDeadlineFriday
            // 
            this.cxDeadlineFriday.Name = "cxDeadlineFriday";
            this.cxDeadlineFriday.Size = new System.Drawing.Size(152, 22);
            this.cxDeadlineFriday.Text = "friday";
            this.cxDeadlineFriday.Click += new System.EventHandler(this.cxDeadlineFriday_Click);
            // 
            // cxDeadlineSaturday
            // 
            this.cxDeadlineSaturday.Name = "cxDeadlineSaturday";
            this.cxDeadlineSaturday.Size = new System.Drawing.Size(152, 22);
            this.cxDeadlineSaturday.Text = "saturday";
            this.cxDeadlineSaturday.Click += new System.EventHandler(this.cxDeadlineSaturday_Click);
            // 
            // cxDeadlineSunday
            // 
            this.cxDeadlineSunday.Name = "cxDeadlineSunday";
            this.cxDeadlineSunday.Size = new System.Drawing.Size(152, 22);
            this.cxDeadlineSunday.Text = "sunday";
            this.cxDeadlineSunday.Click += new System.EventHandler(this.cxDeadlineSunday_Click);
            // 
            // cxDeadline11am
            // 
            this.cxDeadline11am.Name = "cxDeadline11am";
            this.cxDeadline11am.Size = new System.Drawing.Size(152, 22);
            this.cxDeadline11am.Text = "11 am";
            this.cxDeadline11am.Click += new System.EventHandler(this.cxDeadline11am_Click);
            // 
            // cxDeadline12pm
            // 
            this.cxDeadline12pm.Name = "cxDeadline12pm";
            this.cxDeadline12pm.Size = new System.Drawing.Size(152, 22);
            this.cxDeadline12pm.Text = "12 pm";
            this.cxDeadline12pm.Click += new System.EventHandler(this.cxDeadline12pm_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(149, 6);
            // 
            // cxDeadlineCustomize
            // 
            this.cxDeadlineCustomize.Name = "cxDeadlineCustomize";
            this.cxDeadlineCustomize.Size = new System.Drawing.Size(152, 22);
            this.cxDeadlineCustomize.Text = "Customize...";
            this.cxDeadlineCustomize.Click += new System.EventHandler(this.cxDeadlineCustomize_Click);
            // 
            // btnTagStar
            // 
            this.btnTagStar.BackColor = System.Drawing.Color.Transparent;
            this.btnTagStar.BackgroundFade = true;
            this.btnTagStar.BackgroundTransparent = true;
            this.btnTagStar.ContextMenuStrip = this.cxStars;
            this.btnTagStar.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnTagStar.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnTagStar.DisplayDownArrow = false;
            this.btnTagStar.DisplayImage = true;
            this.btnTagStar.DisplayText = false;
            this.btnTagStar.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTagStar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnTagStar.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.btnTagStar.HoverImage = null;
            this.btnTagStar.Image = ((System.Drawing.Image)(resources.GetObject("btnTagStar.Image")));
            this.btnTagStar.Location = new System.Drawing.Point(114, 0);
            this.btnTagStar.MaximumSize = new System.Drawing.Size(32, 29);
            this.btnTagStar.MinimumSize = new System.Drawing.Size(32, 29);
            this.btnTagStar.Name = "btnTagStar";
            this.btnTagStar.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(206)))), ((int)(((byte)(219)))));
            this.btnTagStar.Size = new System.Drawing.Size(32, 29);
            this.btnTagStar.TabIndex = 3;
            this.btnTagStar.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            // 
            // cxStars
            // 
            this.cxStars.Name = "cxStars";
            this.cxStars.Size = new System.Drawing.Size(61, 4);
            this.cxStars.Opening += new System.ComponentModel.CancelEventHandler(this.cxStars_Opening);
            this.cxStars.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cxStars_ItemClicked);
            // 
            // TaskTag
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.btnTagStar);
            this.Controls.Add(this.btnTagDeadline);
            this.Controls.Add(this.btnTagLabel);
            this.Controls.Add(this.btnTagResp);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(146, 29);
            this.Name = "TaskTag";
            this.Size = new System.Drawing.Size(146, 29);
            this.cxDeadline.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CoolControls.CoolDropdownButton btnTagResp;
        private CoolControls.CoolDropdownButton btnTagLabel;
        private CoolControls.CoolDropdownButton btnTagDeadline;
        private CoolControls.CoolDropdownButton btnTagStar;
        private System.Windows.Forms.ContextMenuStrip cxUsers;
        private System.Windows.Forms.ContextMenuStrip cxLabels;
        private System.Windows.Forms.ContextMenuStrip cxStars;
        private System.Windows.Forms.ContextMenuStrip cxDeadline;
        private System.Windows.Forms.ToolStripMenuItem cxDeadlineTomorrow;
        private System.Windows.Forms.ToolStripMenuItem cxDeadlineNextWeek;
        private System.Windows.Forms.ToolStripMenuItem cxDeadlineNextMonth;
        private System.Windows.Forms.ToolStripMenuItem cxDeadlineMonday;
        private System.Windows.Forms.ToolStripMenuItem cxDeadlineTuesday;
        private System.Windows.Forms.ToolStripMenuItem cxDeadlineWednesday;
        private System.Windows.Forms.ToolStripMenuItem cxDeadlineThursday;
        private System.Windows.Forms.ToolStripMenuItem cxDeadlineFriday;
        private System.Windows.Forms.ToolStripMenuItem cxDeadlineSaturday;
        private System.Windows.Forms.ToolStripMenuItem cxDeadlineSunday;
        private System.Windows.Forms.ToolStripMenuItem cxDeadline11am;
        private System.Windows.Forms.ToolStripMenuItem cxDeadline12pm;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem cxDeadlineCustomize;
    }
}
