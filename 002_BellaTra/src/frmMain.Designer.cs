namespace BellaTra
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menubar = new BellaTra.Menubar();
            this.sidebar = new BellaTra.ctlSidebar();
            this.splitTaskView = new CoolControls.DoubleBufferedSplitPanel();
            this.taskSort = new BellaTra.TaskSort();
            this.taskList = new BellaTra.TaskListView();
            this.pnlTaskAdd = new System.Windows.Forms.Panel();
            this.txtTaskAdd = new CoolControls.CoolTextBox();
            this.taskTag = new BellaTra.Controls.TaskTag();
            this.taskView = new BellaTra.ctlTaskView();
            this.footer = new System.Windows.Forms.StatusStrip();
            this.lblNotifications = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblSpring = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblNetwork = new System.Windows.Forms.ToolStripStatusLabel();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.cxTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cxTrayOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.cxTrayExit = new System.Windows.Forms.ToolStripMenuItem();
            this.timerReminders = new System.Windows.Forms.Timer(this.components);
            this.splitTaskView.Panel1.SuspendLayout();
            this.splitTaskView.Panel2.SuspendLayout();
            this.splitTaskView.SuspendLayout();
            this.footer.SuspendLayout();
            this.cxTray.SuspendLayout();
            this.SuspendLayout();
            //
            // menubar
            //
            this.menubar.Dock = System.Windows.Forms.DockStyle.Top;
            this.menubar.Name = "menubar";
            this.menubar.TabIndex = 0;
            //
            // sidebar
            //
            this.sidebar.Dock = System.Windows.Forms.DockStyle.Left;
            this.sidebar.Name = "sidebar";
            this.sidebar.Size = new System.Drawing.Size(230, 500);
            this.sidebar.TabIndex = 1;
            //
            // splitTaskView
            //
            this.splitTaskView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitTaskView.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitTaskView.Name = "splitTaskView";
            this.splitTaskView.Panel1.Controls.Add(this.taskList);
            this.splitTaskView.Panel1.Controls.Add(this.pnlTaskAdd);
            this.splitTaskView.Panel1.Controls.Add(this.taskSort);
            this.splitTaskView.Panel2.Controls.Add(this.taskView);
            this.splitTaskView.Size = new System.Drawing.Size(770, 500);
            this.splitTaskView.SplitterDistance = 420;
            this.splitTaskView.TabIndex = 2;
            //
            // taskSort
            //
            this.taskSort.Dock = System.Windows.Forms.DockStyle.Top;
            this.taskSort.Name = "taskSort";
            this.taskSort.TabIndex = 0;
            //
            // taskList
            //
            this.taskList.BackColor = System.Drawing.Color.White;
            this.taskList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taskList.Name = "taskList";
            this.taskList.TabIndex = 1;
            //
            // pnlTaskAdd
            //
            this.pnlTaskAdd.Controls.Add(this.txtTaskAdd);
            this.pnlTaskAdd.Controls.Add(this.taskTag);
            this.pnlTaskAdd.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlTaskAdd.Name = "pnlTaskAdd";
            this.pnlTaskAdd.Size = new System.Drawing.Size(420, 42);
            this.pnlTaskAdd.TabIndex = 2;
            //
            // taskTag
            //
            this.taskTag.Dock = System.Windows.Forms.DockStyle.Right;
            this.taskTag.Name = "taskTag";
            this.taskTag.Padding = new System.Windows.Forms.Padding(0, 6, 4, 6);
            this.taskTag.Textbox = this.txtTaskAdd;
            //
            // txtTaskAdd
            //
            this.txtTaskAdd.AllowActionTrigger = true;
            this.txtTaskAdd.BackColor = System.Drawing.Color.Transparent;
            this.txtTaskAdd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtTaskAdd.FieldDescription = "Add a new task, e.g. \"Call the bank 12/20/2026\"";
            this.txtTaskAdd.Font = new System.Drawing.Font("Calibri", 12F);
            this.txtTaskAdd.ForeColor = System.Drawing.Color.Black;
            this.txtTaskAdd.GlowDistance = 5;
            this.txtTaskAdd.Name = "txtTaskAdd";
            this.txtTaskAdd.Padding = new System.Windows.Forms.Padding(6);
            this.txtTaskAdd.Size = new System.Drawing.Size(420, 42);
            this.txtTaskAdd.TabIndex = 2;
            this.txtTaskAdd.ActionTriggered += new System.EventHandler(this.txtTaskAdd_ActionTriggered);
            //
            // taskView
            //
            this.taskView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taskView.Name = "taskView";
            this.taskView.TabIndex = 0;
            //
            // footer
            //
            this.footer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblNotifications,
            this.lblSpring,
            this.lblNetwork});
            this.footer.Name = "footer";
            this.footer.TabIndex = 3;
            //
            // lblNotifications
            //
            this.lblNotifications.IsLink = true;
            this.lblNotifications.Name = "lblNotifications";
            this.lblNotifications.Text = "0 unread notifications";
            this.lblNotifications.Click += new System.EventHandler(this.lblNotifications_Click);
            //
            // lblSpring
            //
            this.lblSpring.Name = "lblSpring";
            this.lblSpring.Spring = true;
            //
            // lblNetwork
            //
            this.lblNetwork.Image = global::BellaTra.Properties.Resources.sb_network_offline;
            this.lblNetwork.Name = "lblNetwork";
            this.lblNetwork.Text = "Offline";
            //
            // notifyIcon
            //
            this.notifyIcon.ContextMenuStrip = this.cxTray;
            this.notifyIcon.Text = "Task Manager";
            this.notifyIcon.Visible = true;
            this.notifyIcon.DoubleClick += new System.EventHandler(this.RestoreFromTray);
            //
            // cxTray
            //
            this.cxTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cxTrayOpen,
            this.cxTrayExit});
            this.cxTray.Name = "cxTray";
            //
            // cxTrayOpen
            //
            this.cxTrayOpen.Name = "cxTrayOpen";
            this.cxTrayOpen.Text = "&Open";
            this.cxTrayOpen.Click += new System.EventHandler(this.RestoreFromTray);
            //
            // cxTrayExit
            //
            this.cxTrayExit.Name = "cxTrayExit";
            this.cxTrayExit.Text = "E&xit";
            this.cxTrayExit.Click += new System.EventHandler(this.cxTrayExit_Click);
            //
            // timerReminders
            //
            this.timerReminders.Enabled = true;
            this.timerReminders.Interval = 30000;
            this.timerReminders.Tick += new System.EventHandler(this.timerReminders_Tick);
            //
            // frmMain
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Controls.Add(this.splitTaskView);
            this.Controls.Add(this.sidebar);
            this.Controls.Add(this.footer);
            this.Controls.Add(this.menubar);
            this.MinimumSize = new System.Drawing.Size(800, 450);
            this.Name = "frmMain";
            this.Text = "Task Manager";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.splitTaskView.Panel1.ResumeLayout(false);
            this.splitTaskView.Panel2.ResumeLayout(false);
            this.splitTaskView.ResumeLayout(false);
            this.footer.ResumeLayout(false);
            this.footer.PerformLayout();
            this.cxTray.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public BellaTra.Menubar menubar;
        public BellaTra.ctlSidebar sidebar;
        private CoolControls.DoubleBufferedSplitPanel splitTaskView;
        public BellaTra.TaskSort taskSort;
        public BellaTra.TaskListView taskList;
        private System.Windows.Forms.Panel pnlTaskAdd;
        public CoolControls.CoolTextBox txtTaskAdd;
        private BellaTra.Controls.TaskTag taskTag;
        public BellaTra.ctlTaskView taskView;
        private System.Windows.Forms.StatusStrip footer;
        private System.Windows.Forms.ToolStripStatusLabel lblNotifications;
        private System.Windows.Forms.ToolStripStatusLabel lblSpring;
        private System.Windows.Forms.ToolStripStatusLabel lblNetwork;
        public System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip cxTray;
        private System.Windows.Forms.ToolStripMenuItem cxTrayOpen;
        private System.Windows.Forms.ToolStripMenuItem cxTrayExit;
        private System.Windows.Forms.Timer timerReminders;
    }
}
