/*
 * Draws and runs the application's top toolbar: a menu strip, Sync, New and Account buttons, and a
 * task search box on the right. Menubar_Resize lays these out left to right and hides any button
 * that would reach into the search box's width, and it rebuilds the gradient brush that
 * Menubar_Paint fills the background with. The Task menu reads the main window's selected task
 * each time it opens, toggles its items, and rebuilds the star, user, label and dashboard submenus
 * into cached lists. The submenu click handlers then map the clicked item back to an id through
 * those caches and apply it to every selected task. Most other handlers forward to Program, the
 * main window's task list, or a modal form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using CoolControls;
using BellaTra.Model.Base;
using BellaTra.Controllers;
using BellaTra.Queue.Actions;
using BellaTra.Properties;
using BellaTra.Factories;
using BellaTra.Collections;
using BellaTra.Model;

namespace BellaTra {
    /// <summary>
    /// A UserControl hosted by the main window; it reads Program.MainWindow, Program.p and
    /// Program.CurrentFilter directly, so its handlers assume those exist once the program is
    /// running.
    /// </summary>
    public class Menubar : UserControl {
        // common position variables
        const Int32 pxElementPadding = 6;
	    /// <summary>
	    /// Gap between the menu strip and the Sync button, added on top of pxElementPadding.
	    /// </summary>
	    const Int32 pxElementBigPadding = 40;
        /// <summary>
        /// Top offset of the menu strip inside the bar.
        /// </summary>
        const Int32 pxElementEdge    = 5;
        /// <summary>
        /// Width of the separator bitmap and the extra gap left beside each button so that bitmap
        /// fits.
        /// </summary>
        const Int32 pxElementSplitter = 3;

        // design-time control positions
        private CoolDropdownButton btnSync;
        private CoolDropdownButton btnNew;
        private ContextMenuStrip cxNew;
        private ToolStripMenuItem cxAddDashboard;
        public CoolDropdownButton btnAccount;
        public ContextMenuStrip cxAccount;
        private MenuStrip menuStrip;
        private ToolStripMenuItem fileToolStripMenuItem1;
        private ToolStripMenuItem cxEdit;
        private ToolStripMenuItem cxSelectAll;
        private ToolStripMenuItem cxPref;
        private ToolStripMenuItem cxOptions;
        private ToolStripMenuItem cxHelp;
        private ToolStripMenuItem cxOnlineHelp;
        private ToolStripMenuItem logoutToolStripMenuItem;
        private ToolStripMenuItem cxView;
	    public CoolTextBox taskSearch;
        private ToolStripMenuItem cxAddLabel;
        private ToolStripMenuItem cxNewTask;
        private ToolStripMenuItem cxNewDashboard;
        private ToolStripMenuItem cxNewLabel;
        private ToolStripMenuItem cxNewPerson;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem cxFullSync;
        private ToolStripMenuItem cxResetData;
        private ToolStripMenuItem cxLogOut;
        private ToolStripMenuItem cxExit;
        private ToolStripMenuItem cxFind;
        private ToolStripMenuItem cxTask;
        private ToolStripMenuItem cxDone;
        private ToolStripMenuItem cxDeadline;
        private ToolStripMenuItem cxStar;
        private ToolStripMenuItem cxAssignTo;
        private ToolStripMenuItem cxLabels;
        private ToolStripMenuItem cxDashboard;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem cxDelete;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem cxTaskLink;
        private ToolStripMenuItem cxHideTaskInfo;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem cxShowNotifications;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem cxHomePage;
        private ToolStripMenuItem cxAccountSettings;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem cxShowTaskInfo;
        private ToolStripMenuItem cxNotDone;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem cxVer;
        private ToolStripMenuItem cxDueToday;
        private ToolStripMenuItem cxDueTomorrow;
        private ToolStripMenuItem cxDueNextWeek;
        private ToolStripMenuItem cxDueNextMonth;
        private ToolStripSeparator toolStripMenuItem8;
        private ToolStripMenuItem cxDueNone;
        private ToolStripMenuItem cxAddTask;
        private ToolStripMenuItem cxBugReport;
        private IContainer components = null;
        /// <summary>
        /// Disposing components also disposes the two context menus, since both were created with
        /// this.components as their container.
        /// </summary>
        protected override void Dispose(bool disposing) {
		    if (disposing && (components != null)) {
			    components.Dispose();
		    }
		    base.Dispose(disposing);
	    }
	    /// <summary>
	    /// Builds the static controls and hooks every handler in this file. cxNew and the File menu
	    /// reach the same dialogs through separate items. On cxSelectAll and cxDelete,
	    /// ShortcutKeyDisplayString only shows the key text and binds no key.
	    /// </summary>
	    private void InitializeComponent() {
		    this.components = new System.ComponentModel.Container();
            this.cxAccount = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.logoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cxNew = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cxAddTask = new System.Windows.Forms.ToolStripMenuItem();
            this.cxAddLabel = new System.Windows.Forms.ToolStripMenuItem();
            this.cxAddDashboard = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.cxNewTask = new System.Windows.Forms.ToolStripMenuItem();
            this.cxNewDashboard = new System.Windows.Forms.ToolStripMenuItem();
            this.cxNewLabel = new System.Windows.Forms.ToolStripMenuItem();
            this.cxNewPerson = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.cxFullSync = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.cxResetData = new System.Windows.Forms.ToolStripMenuItem();
            this.cxLogOut = new System.Windows.Forms.ToolStripMenuItem();
            this.cxExit = new System.Windows.Forms.ToolStripMenuItem();
            this.cxEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.cxSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.cxFind = new System.Windows.Forms.ToolStripMenuItem();
            this.cxTask = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDone = new System.Windows.Forms.ToolStripMenuItem();
            this.cxNotDone = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDeadline = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDueToday = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDueTomorrow = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDueNextWeek = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDueNextMonth = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.cxDueNone = new System.Windows.Forms.ToolStripMenuItem();
            this.cxStar = new System.Windows.Forms.ToolStripMenuItem();
            this.cxAssignTo = new System.Windows.Forms.ToolStripMenuItem();
            this.cxLabels = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDashboard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.cxDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.cxTaskLink = new System.Windows.Forms.ToolStripMenuItem();
            this.cxView = new System.Windows.Forms.ToolStripMenuItem();
            this.cxHideTaskInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.cxShowTaskInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.cxShowNotifications = new System.Windows.Forms.ToolStripMenuItem();
            this.cxPref = new System.Windows.Forms.ToolStripMenuItem();
            this.cxOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.cxHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.cxOnlineHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.cxBugReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.cxHomePage = new System.Windows.Forms.ToolStripMenuItem();
            this.cxAccountSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.cxVer = new System.Windows.Forms.ToolStripMenuItem();
            this.taskSearch = new CoolControls.CoolTextBox();
            this.btnNew = new CoolControls.CoolDropdownButton();
            this.btnAccount = new CoolControls.CoolDropdownButton();
            this.btnSync = new CoolControls.CoolDropdownButton();
            this.cxAccount.SuspendLayout();
            this.cxNew.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // cxAccount
            // 
            this.cxAccount.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.logoutToolStripMenuItem});
            this.cxAccount.Name = "cxUsers";
            this.cxAccount.Size = new System.Drawing.Size(113, 26);
            // 
            // logoutToolStripMenuItem
            // 
            this.logoutToolStripMenuItem.Name = "logoutToolStripMenuItem";
            this.logoutToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.logoutToolStripMenuItem.Text = "Logout";
            this.logoutToolStripMenuItem.Click += new System.EventHandler(this.logoutToolStripMenuItem_Click);
            // 
            // cxNew
            // 
            this.cxNew.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cxAddTask,
            this.cxAddLabel,
            this.cxAddDashboard});
            this.cxNew.Name = "cxNew";
            this.cxNew.Size = new System.Drawing.Size(187, 92);
            // 
            // cxAddTask
            // 
            this.cxAddTask.Name = "cxAddTask";
            this.cxAddTask.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.cxAddTask.Size = new System.Drawing.Size(186, 22);
            this.cxAddTask.Text = "Task...";
            this.cxAddTask.Click += new System.EventHandler(this.cxAddTask_Click);
            // 
            // cxAddLabel
            // 
            this.cxAddLabel.Name = "cxAddLabel";
            this.cxAddLabel.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
            this.cxAddLabel.Size = new System.Drawing.Size(186, 22);
            this.cxAddLabel.Text = "Label...";
            this.cxAddLabel.Click += new System.EventHandler(this.cxAddLabel_Click);
            // 
            // cxAddDashboard
            // 
            this.cxAddDashboard.Name = "cxAddDashboard";
            this.cxAddDashboard.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W)));
            this.cxAddDashboard.Size = new System.Drawing.Size(186, 22);
            this.cxAddDashboard.Text = "Workspace...";
            this.cxAddDashboard.Click += new System.EventHandler(this.cxAddDashboard_Click);
            // 
            // menuStrip
            // 
            this.menuStrip.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem1,
            this.cxEdit,
            this.cxTask,
            this.cxView,
            this.cxPref,
            this.cxHelp});
            this.menuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip.Location = new System.Drawing.Point(0, 12);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(387, 24);
            this.menuStrip.TabIndex = 10;
            this.menuStrip.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem1
            // 
            this.fileToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cxNewTask,
            this.cxNewDashboard,
            this.cxNewLabel,
            this.cxNewPerson,
            this.toolStripMenuItem1,
            this.cxFullSync,
            this.toolStripMenuItem6,
            this.cxResetData,
            this.cxLogOut,
            this.cxExit});
            this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
            this.fileToolStripMenuItem1.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem1.Text = "&File";
            // 
            // cxNewTask
            // 
            this.cxNewTask.Name = "cxNewTask";
            this.cxNewTask.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.cxNewTask.Size = new System.Drawing.Size(174, 22);
            this.cxNewTask.Text = "New Task";
            this.cxNewTask.Click += new System.EventHandler(this.cxNewTask_Click);
            // 
            // cxNewDashboard
            // 
            this.cxNewDashboard.Name = "cxNewDashboard";
            this.cxNewDashboard.Size = new System.Drawing.Size(174, 22);
            this.cxNewDashboard.Text = "New Workspace";
            this.cxNewDashboard.Click += new System.EventHandler(this.cxNewDashboard_Click);
            // 
            // cxNewLabel
            // 
            this.cxNewLabel.Name = "cxNewLabel";
            this.cxNewLabel.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
            this.cxNewLabel.Size = new System.Drawing.Size(174, 22);
            this.cxNewLabel.Text = "New Label";
            this.cxNewLabel.Click += new System.EventHandler(this.cxNewLabel_Click);
            // 
            // cxNewPerson
            // 
            this.cxNewPerson.Enabled = false;
            this.cxNewPerson.Name = "cxNewPerson";
            this.cxNewPerson.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
            this.cxNewPerson.Size = new System.Drawing.Size(174, 22);
            this.cxNewPerson.Text = "New Person";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(171, 6);
            // 
            // cxFullSync
            // 
            this.cxFullSync.Name = "cxFullSync";
            this.cxFullSync.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F5)));
            this.cxFullSync.Size = new System.Drawing.Size(174, 22);
            this.cxFullSync.Text = "&Refresh";
            this.cxFullSync.Click += new System.EventHandler(this.cxFullSync_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(171, 6);
            // 
            // cxResetData
            // 
            this.cxResetData.Name = "cxResetData";
            this.cxResetData.Size = new System.Drawing.Size(174, 22);
            this.cxResetData.Text = "Reset Data";
            this.cxResetData.Click += new System.EventHandler(this.cxResetData_Click);
            // 
            // cxLogOut
            // 
            this.cxLogOut.Name = "cxLogOut";
            this.cxLogOut.Size = new System.Drawing.Size(174, 22);
            this.cxLogOut.Text = "&Log Out";
            this.cxLogOut.Click += new System.EventHandler(this.cxLogOut_Click);
            // 
            // cxExit
            // 
            this.cxExit.Name = "cxExit";
            this.cxExit.Size = new System.Drawing.Size(174, 22);
            this.cxExit.Text = "E&xit";
            this.cxExit.Click += new System.EventHandler(this.cxExit_Click);
            // 
            // cxEdit
            // 
            this.cxEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cxSelectAll,
            this.cxFind});
            this.cxEdit.Name = "cxEdit";
            this.cxEdit.Size = new System.Drawing.Size(39, 20);
            this.cxEdit.Text = "&Edit";
            // 
            // cxSelectAll
            // 
            this.cxSelectAll.Name = "cxSelectAll";
            this.cxSelectAll.ShortcutKeyDisplayString = "Ctrl+A";
            this.cxSelectAll.Size = new System.Drawing.Size(164, 22);
            this.cxSelectAll.Text = "Select &All";
            this.cxSelectAll.Click += new System.EventHandler(this.cxSelectAll_Click);
            // 
            // cxFind
            // 
            this.cxFind.Name = "cxFind";
            this.cxFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.cxFind.Size = new System.Drawing.Size(164, 22);
            this.cxFind.Text = "&Find...";
            this.cxFind.Click += new System.EventHandler(this.cxFind_Click);
            // 
            // cxTask
            // 
            this.cxTask.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cxDone,
            this.cxNotDone,
            this.cxDeadline,
            this.cxStar,
            this.cxAssignTo,
            this.cxLabels,
            this.cxDashboard,
            this.toolStripMenuItem2,
            this.cxDelete,
            this.toolStripMenuItem3,
            this.cxTaskLink});
            this.cxTask.Name = "cxTask";
            this.cxTask.Size = new System.Drawing.Size(43, 20);
            this.cxTask.Text = "&Task";
            this.cxTask.DropDownOpening += new System.EventHandler(this.cxTask_DropDownOpening);
            // 
            // cxDone
            // 
            this.cxDone.Name = "cxDone";
            this.cxDone.Size = new System.Drawing.Size(279, 22);
            this.cxDone.Text = "&Done";
            this.cxDone.Click += new System.EventHandler(this.cxDone_Click);
            // 
            // cxNotDone
            // 
            this.cxNotDone.Name = "cxNotDone";
            this.cxNotDone.Size = new System.Drawing.Size(279, 22);
            this.cxNotDone.Text = "Not &Done";
            this.cxNotDone.Click += new System.EventHandler(this.cxNotDone_Click);
            // 
            // cxDeadline
            // 
            this.cxDeadline.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cxDueToday,
            this.cxDueTomorrow,
            this.cxDueNextWeek,
            this.cxDueNextMonth,
            this.toolStripMenuItem8,
            this.cxDueNone});
            this.cxDeadline.Name = "cxDeadline";
            this.cxDeadline.Size = new System.Drawing.Size(279, 22);
            this.cxDeadline.Text = "D&eadline";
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
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(134, 6);
            // 
            // cxDueNone
            // 
            this.cxDueNone.Name = "cxDueNone";
            this.cxDueNone.Size = new System.Drawing.Size(137, 22);
            this.cxDueNone.Text = "None";
            this.cxDueNone.Click += new System.EventHandler(this.cxDueNone_Click);
            // 
            // cxStar
            // 
            this.cxStar.Name = "cxStar";
            this.cxStar.Size = new System.Drawing.Size(279, 22);
            this.cxStar.Text = "&Star";
            this.cxStar.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cxStar_DropDownItemClicked);
            // 
            // cxAssignTo
            // 
            this.cxAssignTo.Name = "cxAssignTo";
            this.cxAssignTo.Size = new System.Drawing.Size(279, 22);
            this.cxAssignTo.Text = "&Assign To";
            this.cxAssignTo.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cxAssignTo_DropDownItemClicked);
            // 
            // cxLabels
            // 
            this.cxLabels.Name = "cxLabels";
            this.cxLabels.Size = new System.Drawing.Size(279, 22);
            this.cxLabels.Text = "&Labels";
            this.cxLabels.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cxLabels_DropDownItemClicked);
            // 
            // cxDashboard
            // 
            this.cxDashboard.Name = "cxDashboard";
            this.cxDashboard.Size = new System.Drawing.Size(279, 22);
            this.cxDashboard.Text = "&Move To";
            this.cxDashboard.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cxDashboard_DropDownItemClicked);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(276, 6);
            // 
            // cxDelete
            // 
            this.cxDelete.Name = "cxDelete";
            this.cxDelete.ShortcutKeyDisplayString = "Del";
            this.cxDelete.Size = new System.Drawing.Size(279, 22);
            this.cxDelete.Text = "Delete";
            this.cxDelete.Click += new System.EventHandler(this.cxDelete_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(276, 6);
            // 
            // cxTaskLink
            // 
            this.cxTaskLink.Name = "cxTaskLink";
            this.cxTaskLink.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.P)));
            this.cxTaskLink.Size = new System.Drawing.Size(279, 22);
            this.cxTaskLink.Text = "View on &Tasktracker.example";
            this.cxTaskLink.Click += new System.EventHandler(this.cxTaskLink_Click);
            // 
            // cxView
            // 
            this.cxView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cxHideTaskInfo,
            this.cxShowTaskInfo,
            this.toolStripMenuItem4,
            this.cxShowNotifications});
            this.cxView.Name = "cxView";
            this.cxView.Size = new System.Drawing.Size(44, 20);
            this.cxView.Text = "&View";
            this.cxView.DropDownOpening += new System.EventHandler(this.cxView_DropDownOpening);
            // 
            // cxHideTaskInfo
            // 
            this.cxHideTaskInfo.Name = "cxHideTaskInfo";
            this.cxHideTaskInfo.Size = new System.Drawing.Size(217, 22);
            this.cxHideTaskInfo.Text = "Hide Task Info";
            this.cxHideTaskInfo.Click += new System.EventHandler(this.cxHideTaskInfo_Click);
            // 
            // cxShowTaskInfo
            // 
            this.cxShowTaskInfo.Name = "cxShowTaskInfo";
            this.cxShowTaskInfo.Size = new System.Drawing.Size(217, 22);
            this.cxShowTaskInfo.Text = "Show Task Info";
            this.cxShowTaskInfo.Click += new System.EventHandler(this.cxShowTaskInfo_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(214, 6);
            // 
            // cxShowNotifications
            // 
            this.cxShowNotifications.Name = "cxShowNotifications";
            this.cxShowNotifications.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.N)));
            this.cxShowNotifications.Size = new System.Drawing.Size(217, 22);
            this.cxShowNotifications.Text = "Notifications";
            this.cxShowNotifications.Click += new System.EventHandler(this.cxShowNotifications_Click);
            // 
            // cxPref
            // 
            this.cxPref.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cxOptions});
            this.cxPref.Name = "cxPref";
            this.cxPref.Size = new System.Drawing.Size(80, 20);
            this.cxPref.Text = "&Preferences";
            // 
            // cxOptions
            // 
            this.cxOptions.Name = "cxOptions";
            this.cxOptions.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.K)));
            this.cxOptions.Size = new System.Drawing.Size(157, 22);
            this.cxOptions.Text = "&Options";
            this.cxOptions.Click += new System.EventHandler(this.cxOptions_Click);
            // 
            // cxHelp
            // 
            this.cxHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cxOnlineHelp,
            this.cxBugReport,
            this.toolStripMenuItem5,
            this.cxHomePage,
            this.cxAccountSettings,
            this.toolStripMenuItem7,
            this.cxVer});
            this.cxHelp.Name = "cxHelp";
            this.cxHelp.Size = new System.Drawing.Size(44, 20);
            this.cxHelp.Text = "&Help";
            // 
            // cxOnlineHelp
            // 
            this.cxOnlineHelp.Name = "cxOnlineHelp";
            this.cxOnlineHelp.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F1)));
            this.cxOnlineHelp.Size = new System.Drawing.Size(234, 22);
            this.cxOnlineHelp.Text = "&Online Help...";
            this.cxOnlineHelp.Click += new System.EventHandler(this.cxOnlineHelp_Click);
            // 
            // cxBugReport
            // 
            this.cxBugReport.Name = "cxBugReport";
            this.cxBugReport.Size = new System.Drawing.Size(234, 22);
            this.cxBugReport.Text = "Report an Issue...";
            this.cxBugReport.Click += new System.EventHandler(this.cxBugReport_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(231, 6);
            // 
            // cxHomePage
            // 
            this.cxHomePage.Name = "cxHomePage";
            this.cxHomePage.Size = new System.Drawing.Size(234, 22);
            this.cxHomePage.Text = "Go to Tasktracker.example...";
            this.cxHomePage.Click += new System.EventHandler(this.cxHomePage_Click);
            // 
            // cxAccountSettings
            // 
            this.cxAccountSettings.Name = "cxAccountSettings";
            this.cxAccountSettings.Size = new System.Drawing.Size(234, 22);
            this.cxAccountSettings.Text = "Go to Account Settings Page...";
            this.cxAccountSettings.Click += new System.EventHandler(this.cxAccountSettings_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(231, 6);
            // 
            // cxVer
            // 
            this.cxVer.Name = "cxVer";
            this.cxVer.Size = new System.Drawing.Size(234, 22);
            this.cxVer.Text = "About Welrevo Windows v";
            this.cxVer.Click += new System.EventHandler(this.cxVer_Click);
            // 
            // taskSearch
            // 
            this.taskSearch.AllowActionTrigger = true;
            this.taskSearch.BackColor = System.Drawing.Color.Transparent;
            this.taskSearch.FieldDescription = "Search for a task";
            this.taskSearch.Font = new System.Drawing.Font("Calibri", 9F);
            this.taskSearch.ForeColor = System.Drawing.Color.Black;
            this.taskSearch.GlowDistance = 10;
            this.taskSearch.Icon = global::BellaTra.Properties.Resources.magnifier;
            this.taskSearch.Location = new System.Drawing.Point(752, -1);
            this.taskSearch.Margin = new System.Windows.Forms.Padding(0);
            this.taskSearch.MinimumSize = new System.Drawing.Size(100, 0);
            this.taskSearch.Name = "taskSearch";
            this.taskSearch.Padding = new System.Windows.Forms.Padding(10);
            this.taskSearch.Size = new System.Drawing.Size(282, 43);
            this.taskSearch.TabIndex = 10;
            this.taskSearch.ActionTriggered += new System.EventHandler(this.taskSearch_ActionTriggered);
            this.taskSearch.TextChanged += new System.EventHandler(this.taskSearch_TextChanged);
            this.taskSearch.KeyPress += new System.Windows.Forms.KeyEventHandler(this.taskSearch_KeyPress);
            this.taskSearch.IconClick += new System.EventHandler(this.taskSearch_IconClick);
            // 
            // btnNew
            // 
            this.btnNew.AutoSize = true;
            this.btnNew.BackColor = System.Drawing.Color.Transparent;
            this.btnNew.BackgroundTransparent = true;
            this.btnNew.ContextMenuStrip = this.cxNew;
            this.btnNew.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnNew.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnNew.DisplayImage = true;
            this.btnNew.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.btnNew.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnNew.HoverImage = null;
            this.btnNew.Image = global::BellaTra.Properties.Resources.tb_new;
            this.btnNew.Location = new System.Drawing.Point(394, 11);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(78, 25);
            this.btnNew.TabIndex = 7;
            this.btnNew.Text = "New";
            this.btnNew.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            // 
            // btnAccount
            // 
            this.btnAccount.AutoSize = true;
            this.btnAccount.BackColor = System.Drawing.Color.Transparent;
            this.btnAccount.BackgroundTransparent = true;
            this.btnAccount.ContextMenuStrip = this.cxAccount;
            this.btnAccount.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAccount.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnAccount.DisplayImage = true;
            this.btnAccount.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.btnAccount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAccount.HoverImage = null;
            this.btnAccount.Image = null;
            this.btnAccount.Location = new System.Drawing.Point(478, 11);
            this.btnAccount.Name = "btnAccount";
            this.btnAccount.Size = new System.Drawing.Size(76, 25);
            this.btnAccount.TabIndex = 9;
            this.btnAccount.Text = "Account";
            this.btnAccount.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            // 
            // btnSync
            // 
            this.btnSync.AutoSize = true;
            this.btnSync.BackColor = System.Drawing.Color.Transparent;
            this.btnSync.BackgroundTransparent = true;
            this.btnSync.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSync.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnSync.DisplayDownArrow = false;
            this.btnSync.DisplayImage = true;
            this.btnSync.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.btnSync.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSync.HoverImage = null;
            this.btnSync.Image = global::BellaTra.Properties.Resources.tb_sync;
            this.btnSync.Location = new System.Drawing.Point(323, 11);
            this.btnSync.Name = "btnSync";
            this.btnSync.Size = new System.Drawing.Size(65, 25);
            this.btnSync.TabIndex = 6;
            this.btnSync.Text = "Sync";
            this.btnSync.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
            // 
            // Menubar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(238)))), ((int)(((byte)(248)))));
            this.Controls.Add(this.menuStrip);
            this.Controls.Add(this.taskSearch);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnAccount);
            this.Controls.Add(this.btnSync);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.Name = "Menubar";
            this.Size = new System.Drawing.Size(1034, 39);
            this.Load += new System.EventHandler(this.Menubar_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Menubar_Paint);
            this.Resize += new System.EventHandler(this.Menubar_Resize);
            this.cxAccount.ResumeLayout(false);
            this.cxNew.ResumeLayout(false);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

	    }
	    // dynamic contols
        private CachedMenuList MenuCachedUsers;
        /// <summary>
        /// Each MenuCached list is rebuilt from the selected task whenever the Task menu opens, and
        /// the matching DropDownItemClicked handler looks clicked items up in it.
        /// </summary>
        private CachedMenuList MenuCachedLabels;
        private CachedMenuList MenuCachedStars;
        private CachedMenuList MenuCachedDashboards;

        // custom dynamic control drawing
        private Bitmap bmSeparator = null;
        /// <summary>
        /// Vertical gradient from pLight to pDark sized to the client height; null until the
        /// constructor's first Menubar_Resize call.
        /// </summary>
        private LinearGradientBrush lgbGradientBG = null;

        // toolbar look and feel
        private Pen pHighlight = new Pen(Color.FromArgb(252, 252, 255));
        private Pen pShadow    = new Pen(Color.FromArgb(224, 230, 241));
        private Pen pDark      = new Pen(Color.FromArgb(219, 226, 243));
        /// <summary>
        /// pLight and pDark supply the top and bottom colours of lgbGradientBG, not lines.
        /// </summary>
        private Pen pLight     = new Pen(Color.FromArgb(241, 246, 255));
        private Pen pOutline   = new Pen(Color.FromArgb(157, 167, 192));

        // keep track of what the search icon has been mapped to
        private Boolean SearchIconClear = false;


        /// <summary>
        /// InitializeComponent must run first because the resize call below reads the buttons and
        /// menu strip it creates.
        /// </summary>
        public Menubar() {
            this.InitializeComponent();
		    // generate separator gradient
		    this.bmSeparator = new Bitmap(pxElementSplitter, 20);
            // Each of the three DrawLine calls fills one pixel column of the 3x20 bitmap.
            Graphics g = Graphics.FromImage(this.bmSeparator);
            g.DrawLine(new Pen(Color.FromArgb(241, 244, 252)), 0, 0, 0,                        bmSeparator.Height - 1);
            g.DrawLine(new Pen(Color.FromArgb(176, 189, 210)), 1, 0, 1,                        bmSeparator.Height - 1);
            g.DrawLine(new Pen(Color.FromArgb(241, 244, 252)), 2, 0, 2,                        bmSeparator.Height - 1);
            g.Dispose();
		
		    // calculate initial size
		    this.Menubar_Resize(null, null);
		
		    // disable labels
		    this.cxLabels.Enabled = false;
		
		    // append the version number
		    this.cxVer.Text += Application.ProductVersion;
	    }
	    /// <summary>
	    /// Safe to call from any thread: off the UI thread it re-enters itself through Invoke,
	    /// which blocks until the UI thread has run it.
	    /// </summary>
	    public void UpdateAccountButton() {
		    if (this.InvokeRequired) {
                this.Invoke(new MethodInvoker(this.UpdateAccountButton));
		    } else {
			    // This sets Visible even when Menubar_Resize would hide the button for lack of
			    // room; the next resize recomputes it.
			    this.btnAccount.Visible = true;
                this.btnAccount.Text = Program.p.Self.Shortname;
			    this.btnAccount.Image = Program.GetUserAvatar16(Program.p.Self.id, true);
                this.btnAccount.AutoSize = true;
                this.btnAccount.DisplayImage = true;
                this.btnAccount.DisplayDownArrow = true;
		    }
	    }

        private void Menubar_Load(object sender, EventArgs e) {
            // Skipped in the designer, where Program's profile data is not available; otherwise it
            // asks the main window's menubar to show the current user's name and avatar.
            if (!this.DesignMode) {
                Program.MainWindow.menubar.UpdateAccountButton();
            }
        }

        public void UpdateInterface() {
            this.UpdateAccountButton();
	    }

        /// <summary>
        /// Rebuilds all four Task submenus from one task, so the cached id lists match the items
        /// that are shown.
        /// </summary>
        private void UpdateMenuCache(Task task) {
            this.UpdateMenuCacheStars(task);
            this.UpdateMenuCacheUsers(task);
            this.UpdateMenuCacheLabels(task);
            this.UpdateMenuCacheDashboards(task);
        }
        /// <summary>
        /// The label menu is built for the current dashboard with the task's labels passed in, and
        /// the old items are cleared before the new ones are added.
        /// </summary>
        private void UpdateMenuCacheLabels(Task task) {
            this.MenuCachedLabels = ListConversions.ToCachedMenuList(MenuFactory.GenerateLabelMenu(Program.CurrentFilter.idCurrentDashboard, task.idLabels, true));
            this.cxLabels.DropDownItems.Clear();
            this.cxLabels.DropDownItems.AddRange(this.MenuCachedLabels.Select<ApiObjectToolStripItem, ToolStripItem>(s => s.MenuItem).ToArray());
        }
        /// <summary>
        /// Users are listed for the current dashboard, with the task's responsible person passed
        /// in.
        /// </summary>
        private void UpdateMenuCacheUsers(Task task) {
            this.MenuCachedUsers = ListConversions.ToCachedMenuList(MenuFactory.GenerateUserMenu(Program.CurrentFilter.idCurrentDashboard, task.idResponsible));
            this.cxAssignTo.DropDownItems.Clear();
            this.cxAssignTo.DropDownItems.AddRange(this.MenuCachedUsers.Select<ApiObjectToolStripItem, ToolStripItem>(s => s.MenuItem).ToArray());
        }
        private void UpdateMenuCacheStars(Task task) {
            this.MenuCachedStars = ListConversions.ToCachedMenuList(MenuFactory.GenerateStarMenu(task.Star));
            this.cxStar.DropDownItems.Clear();
            this.cxStar.DropDownItems.AddRange(this.MenuCachedStars.Select<ApiObjectToolStripItem, ToolStripItem>(s => s.MenuItem).ToArray());
        }
        private void UpdateMenuCacheDashboards(Task task) {
            this.MenuCachedDashboards = ListConversions.ToCachedMenuList(MenuFactory.GenerateDashboardMenu(task.idDashboard, true));
            this.cxDashboard.DropDownItems.Clear();
            this.cxDashboard.DropDownItems.AddRange(this.MenuCachedDashboards.Select<ApiObjectToolStripItem, ToolStripItem>(s => s.MenuItem).ToArray());
        }

        /// <summary>
        /// Resets to the state with no selection: Done shown but disabled, Not Done hidden, and
        /// every task action greyed out.
        /// </summary>
        private void DisableTaskMenu() {
            this.cxDone.Visible = true;
            this.cxNotDone.Visible = false;
            this.cxDone.Enabled = false;
            this.cxNotDone.Enabled = false;
            this.cxDeadline.Enabled = false;
            this.cxStar.Enabled = false;
            this.cxAssignTo.Enabled = false;
            this.cxLabels.Enabled = false;
            this.cxDashboard.Enabled = false;
            this.cxDelete.Enabled = false;
            this.cxTaskLink.Enabled = false;
        }
        /// <summary>
        /// Only enables; which of Done or Not Done is visible is decided by the caller.
        /// </summary>
        private void EnableTaskMenu() {
            this.cxDone.Enabled = true;
            this.cxNotDone.Enabled = true;
            this.cxDeadline.Enabled = true;
            this.cxStar.Enabled = true;
            this.cxAssignTo.Enabled = true;
            this.cxDashboard.Enabled = true;
            this.cxDelete.Enabled = true;
            this.cxTaskLink.Enabled = true;
        }

        /// <summary>
        /// The bar hides the account button through this method.
        /// </summary>
        private void HideAccountButton() {
            this.btnAccount.Text = "";
            this.btnAccount.Image = null;
            this.btnAccount.Visible = false;
        }

        /// <summary>
        /// The filter must be updated before ReapplyFilter reads it; scrolling to the top
        /// afterwards keeps the first match in view.
        /// </summary>
        private void ApplySearchText() {
            Program.CurrentFilter.SearchCriteria = this.taskSearch.Text;
            Program.MainWindow.taskList.ReapplyFilter();
            Program.MainWindow.taskList.ScrollToTop();
        }

        private void Menubar_Resize(object sender, EventArgs e) {
            // With the designed 25 px account button this gives 25 + 6 + 10 = 41 px.
            this.Height = this.btnAccount.Height + (pxElementPadding*1) + 10;
            this.menuStrip.Top = pxElementEdge;
            foreach (Control c in new Control[] { this.btnSync, this.btnNew, this.btnAccount }) {
                // All three buttons share a fixed top of 11, so any change to the bar's height
                // needs this value changed as well.
                c.Top = 11; // center
            }
	
		    this.menuStrip.Left = 0;
		    // With the designed 387 px menu strip the buttons land at Sync 387 + 6 + 40 = 433, New
		    // 433 + 65 + 6 + 3 = 507 and Account 507 + 78 + 9 = 594.
		    this.btnSync.Left = (menuStrip.Left + menuStrip.Width) + (pxElementPadding*1) + pxElementBigPadding;
		    this.btnNew.Left = (this.btnSync.Left + this.btnSync.Width) + pxElementPadding + pxElementSplitter;
		    this.btnAccount.Left = (this.btnNew.Left + this.btnNew.Width) + pxElementPadding + pxElementSplitter;

            // The gradient brush depends on the client height, so it is rebuilt on every resize
            // before the next paint uses it; the old one is disposed.
            if (this.lgbGradientBG != null) this.lgbGradientBG.Dispose();
            this.lgbGradientBG = new LinearGradientBrush(new Point(0, 0), new Point(0, this.ClientRectangle.Height), this.pLight.Color, this.pDark.Color);

            // Right-aligned with a 3 px margin; at the designed 1034 px width this is 1034 - 282 -
            // 3 = 749.
            this.taskSearch.Left = this.ClientRectangle.Width - this.taskSearch.Width - (pxElementSplitter * 1);

            // A button is hidden when its right edge passes ClientWidth - taskSearch.Width; at
            // 1034 px that limit is 752, so Account (594 + 76 = 670) stays visible.
            if (this.btnSync.Left + this.btnSync.Width > this.ClientRectangle.Width - taskSearch.Width)
                this.btnSync.Visible = false;
            else
                this.btnSync.Visible = true;

            if (this.btnNew.Left + this.btnNew.Width > this.ClientRectangle.Width - taskSearch.Width)
                this.btnNew.Visible = false;
            else
                this.btnNew.Visible = true;

            if (this.btnAccount.Left + this.btnAccount.Width > this.ClientRectangle.Width - taskSearch.Width)
                this.btnAccount.Visible = false;
            else
                this.btnAccount.Visible = true;

            // The minimum width keeps room for the menu strip, the big gap and the search box: 387
            // + 0 + 40 + 282 = 709 px with the designed sizes.
            this.MinimumSize = new Size(this.menuStrip.Width + this.menuStrip.Left + pxElementBigPadding + this.taskSearch.Width, this.Height);
        }
        private void Menubar_Paint(object sender, PaintEventArgs e) {
            // Splits the bar into a low band under the menu strip and a full-height area to the
            // right, with x = middle marking where the outline curves up between them.
            Int32 middle = this.menuStrip.ClientRectangle.Width+12;
            GraphicsPath path = new GraphicsPath();
            // The path starts 3 px left of the control and ends 3 px below it, so the fill and
            // outline edges off-screen are clipped and never seen.
            path.AddLine(-3, this.ClientRectangle.Height-9, middle, this.ClientRectangle.Height-9);
            // This arc and the next form the S-curve that rises from the bottom band at y = Height
            // - 9 to the top edge at y = 3.
            path.AddArc(middle-10, this.ClientRectangle.Height-9-30, 30, 30, 90, -90);
            path.AddArc(middle+20, 3, 20, 20, 180, 90);
            path.AddLine(middle+40, 3, this.ClientRectangle.Width+3, 3);
            path.AddLine(this.ClientRectangle.Width+3, this.ClientRectangle.Height+3, 0, this.ClientRectangle.Height+3);

            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            e.Graphics.SmoothingMode     = SmoothingMode.HighQuality;

            // FillPath closes the open figure, so the gradient fills everything below the curved
            // edge.
            e.Graphics.FillPath(this.lgbGradientBG, path);
		
		    // the reason why we're drawing some of these things 2-3x or with an offset is primarily for a makeshift blur effect,
            // while it may look a bit odd, it looks a lot better to me than aliased edging for the things that get drawn
            // surrounding the edge of the toolbar
		    e.Graphics.DrawPath(pShadow, path);
		    // Each TranslateTransform adds to the previous one, so the highlight lands 1 px right
		    // and 2 px down from the shadow; ResetTransform clears that before the straight lines
		    // below.
		    e.Graphics.TranslateTransform(0.5f, 1f);
		    e.Graphics.DrawPath(this.pOutline, path);
		    e.Graphics.TranslateTransform(0.5f, 1f);
		    e.Graphics.DrawPath(this.pHighlight, path);
		    path.Dispose();
            e.Graphics.ResetTransform();
		
		    // Two full-width lines along the bottom: an outline-coloured line at Height - 2 and a
		    // white line at Height - 1.
		    e.Graphics.DrawLine(new Pen(new SolidBrush( Color.FromArgb(157, 167, 192) ), 1f), 0, this.ClientRectangle.Height-2, this.ClientRectangle.Width, this.ClientRectangle.Height-2);
		    e.Graphics.DrawLine(Pens.White, 0, this.ClientRectangle.Height-1, this.ClientRectangle.Width, this.ClientRectangle.Height-1);   // drop shadow
		
		    // toolbar buttons need separators
		    Int32 topEdge = this.btnSync.Top + (this.btnSync.Height - this.bmSeparator.Height) / 2;
		    // Drawn a splitter's width past the button's right edge, inside the gap Menubar_Resize
		    // leaves before the next button.
		    e.Graphics.DrawImage(this.bmSeparator, this.btnSync.Left + this.btnSync.ClientRectangle.Width + pxElementSplitter,     topEdge);
		    e.Graphics.DrawImage(this.bmSeparator, this.btnNew.Left + this.btnNew.ClientRectangle.Width + pxElementSplitter,       topEdge);
		
		    // the component graphics are a bit redundant but ultimately I don't think that it's possible to use most of this control
		    // as an actual control since it is anti-aliased from inside the toolbar (translucent literally) onward
		    if (this.btnAccount.Visible)
			    e.Graphics.DrawImage(this.bmSeparator, this.btnAccount.Left + this.btnAccount.ClientRectangle.Width + pxElementSplitter,     topEdge);
	    }

        /// <summary>
        /// The Refresh menu item (F5) and the Sync button share one path.
        /// </summary>
        private void cxFullSync_Click(object sender, EventArgs e) {
		    this.btnSync_Click(sender, e);
	    }
        private void btnSync_Click(object sender, EventArgs e) {
            // Starts a full synchronize, passing the profile's last sync time.
            SyncController.FullSynchronize(Program.p.LastSyncTime);
        }
        /// <summary>
        /// The Account menu's Logout and File &gt; Log Out both call Program.LogOut.
        /// </summary>
        private void logoutToolStripMenuItem_Click(object sender, EventArgs e) {
            Program.LogOut();
        }
        private void cxNewDashboard_Click(object sender, EventArgs e) {
            this.cxAddDashboard_Click(sender, e);
        }
        private void cxNewLabel_Click(object sender, EventArgs e) {
            this.cxAddLabel_Click(sender, e);
        }
        private void cxAddDashboard_Click(object sender, EventArgs e) {
            frmAddDashboard f = new frmAddDashboard();
            // Shown modally with this control as owner, so the call returns only after the dialog
            // closes.
            f.ShowDialog(this);
        }
        private void cxAddLabel_Click(object sender, EventArgs e) {
            frmAddLabel f = new frmAddLabel();
            f.ShowDialog(this);
        }
        private void cxFind_Click(object sender, EventArgs e) {
            this.taskSearch.Focus();
        }
        private void cxNewTask_Click(object sender, EventArgs e) {
            // simply focus the little edit box down at the bottom of the task manager
            Program.MainWindow.txtTaskAdd.Focus();
        }
        /// <summary>
        /// Only a Yes answer continues; No or closing the box changes nothing.
        /// </summary>
        private void cxResetData_Click(object sender, EventArgs e) {
            if (MessageBox.Show(Program.MainWindow, "Are you sure you want to delete all your profile data and resynchronize? (Note: this will also delete actions that have not been synchronized yet.)", "Reset Data", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
			    // The token is kept across ClearProfile and written back afterwards, so the
			    // session survives the reset; the queued full sync then refills the cleared data.
			    String lastToken = Program.p.Token;
			    Program.p.ClearProfile();
			    Program.p.Token = lastToken;
			    Program.p.Queue.Add(new FullSyncAction());
		    }
        }
        private void cxExit_Click(object sender, EventArgs e) {
            Program.Shutdown();
        }
        private void cxLogOut_Click(object sender, EventArgs e) {
            Program.LogOut();
        }
        private void cxSelectAll_Click(object sender, EventArgs e) {
		    Program.MainWindow.taskList.SelectAll();
	    }
        /// <summary>
        /// The menu's state is recomputed on every opening from the list's SelectedTask, so it
        /// follows the current selection even though the Done and other actions then apply to all
        /// SelectedItems.
        /// </summary>
        private void cxTask_DropDownOpening(object sender, EventArgs e) {
            Task t = Program.MainWindow.taskList.SelectedTask;
		    if (t != null) {
			    this.EnableTaskMenu();

                // Only one of Done and Not Done is shown: a task that is already done offers Not
                // Done, and any other status offers Done.
                if (t.Status == TaskStatusValue.Done) {
                    this.cxDone.Visible = false;
                    this.cxNotDone.Visible = true;
                } else {
                    this.cxDone.Visible = true;
                    this.cxNotDone.Visible = false;
                }

			    // refresh lists
			    this.UpdateMenuCache(t);
		    } else {
			    this.cxDone.Visible = true;
			    this.cxNotDone.Visible = false;
			    this.DisableTaskMenu();
		    }
	    }
        /// <summary>
        /// Only one of Hide and Show is visible at a time, chosen from the task view's current
        /// visibility; both handlers call the same ToggleTaskView.
        /// </summary>
        private void cxView_DropDownOpening(object sender, EventArgs e) {
            if (Program.MainWindow.taskView.Visible) {
			    this.cxHideTaskInfo.Visible = true;
			    this.cxShowTaskInfo.Visible = false;
		    } else {
			    this.cxHideTaskInfo.Visible = false;
			    this.cxShowTaskInfo.Visible = true;
		    }
        }
        private void cxHideTaskInfo_Click(object sender, EventArgs e) {
            Program.MainWindow.ToggleTaskView();
        }
        private void cxShowTaskInfo_Click(object sender, EventArgs e) {
            Program.MainWindow.ToggleTaskView();
        }
        private void cxShowNotifications_Click(object sender, EventArgs e) {
		    Program.MainWindow.ShowNotificationDialog();
	    }
        private void cxOnlineHelp_Click(object sender, EventArgs e) {
		    System.Diagnostics.Process.Start("http://support.tasktracker.example/");
	    }
        private void cxHomePage_Click(object sender, EventArgs e) {
            System.Diagnostics.Process.Start("https://www.tasktracker.example/");
        }
        private void cxAccountSettings_Click(object sender, EventArgs e) {
		    System.Diagnostics.Process.Start("https://www.tasktracker.example/preferences.php");
	    }
        /// <summary>
        /// Does nothing without a selected task; otherwise it opens the task's web link in the
        /// default browser and also writes the link to the console.
        /// </summary>
        private void cxTaskLink_Click(object sender, EventArgs e) {
		    ITask t = Program.MainWindow.taskList.SelectedTask;
		    if (t != null) {
			    if (t.Public) {
				    // task is shared, generate sharing link
				    TimeSpan timeStamp = t.TimeCreated.Value - new DateTime(1970, 1, 1);
				    Double asTimestamp = timeStamp.TotalSeconds;
				    String hashedTimestamp = Program.MD5( asTimestamp.ToString() ).Substring(0,5);
				    String url = "http://tasklink.example/t" + t.id.ToString() + "p" + hashedTimestamp;
				    System.Diagnostics.Process.Start(url);
				    System.Console.WriteLine("Starting browser: " + url);
			    } else {
				    // task is not shared, generate regular link
				    String url = "http://tasklink.example/t" + t.id.ToString();
				    System.Diagnostics.Process.Start(url);
				    System.Console.WriteLine("Starting browser: " + url);
			    }
		    }
        }

        /// <summary>
        /// ActionTriggered is the event raised by the CoolTextBox; this handler applies whatever
        /// text is in the box.
        /// </summary>
        private void taskSearch_ActionTriggered(object sender, EventArgs e) {
		    this.ApplySearchText();
	    }
        /// <summary>
        /// Typing into an empty box shows the clear icon; emptying the box brings the magnifier
        /// back, and other edits leave the icon as it is.
        /// </summary>
        private void taskSearch_TextChanged(object sender, EventArgs e) {
            // if search box has just started to receive text:
            // change from search icon to x icon
            if (String.IsNullOrEmpty(this.taskSearch.Text) && this.SearchIconClear) {
                this.SearchIconClear = false;
                this.taskSearch.Icon = Resources.magnifier;
            } else if (!String.IsNullOrEmpty(this.taskSearch.Text) && !this.SearchIconClear) {
                this.SearchIconClear = true;
                this.taskSearch.Icon = Resources.clear_search;
            }
        }
        private void taskSearch_KeyPress(object sender, KeyEventArgs e) {
            // Escape clears the search, re-runs the filter with empty criteria and moves focus
            // back to the task list.
            if (e.KeyCode == Keys.Escape) {  // allow to cancel out of the task search
                this.taskSearch.Text = "";
                this.ApplySearchText();
                Program.MainWindow.taskList.Focus();
            }
        }
        /// <summary>
        /// Clears and re-filters whichever icon is showing, so clicking the magnifier on an empty
        /// box just re-applies an empty search.
        /// </summary>
        private void taskSearch_IconClick(object sender, EventArgs e) {
            this.taskSearch.Text = "";
            this.ApplySearchText();
        }

        /// <summary>
        /// Done and Not Done apply to every selected task, not just the one that was checked when
        /// the menu opened.
        /// </summary>
        private void cxDone_Click(object sender, EventArgs e) {
		    Program.MainWindow.taskList.SelectedItems.SetStatus(TaskStatusValue.Done);
	    }
        private void cxNotDone_Click(object sender, EventArgs e) {
		    Program.MainWindow.taskList.SelectedItems.SetStatus(TaskStatusValue.Undone);
	    }

        /// <summary>
        /// Deadlines are set from DateTime.Today, local midnight, plus an offset.
        /// </summary>
        private void cxDueToday_Click(object sender, EventArgs e) {
		    Program.MainWindow.taskList.SelectedItems.SetDeadline(new ApiDateTime(DateTime.Today));
	    }
        private void cxDueTomorrow_Click(object sender, EventArgs e) {
		    Program.MainWindow.taskList.SelectedItems.SetDeadline(new ApiDateTime(DateTime.Today.AddDays(1)));
	    }
        private void cxDueNextWeek_Click(object sender, EventArgs e) {
		    Program.MainWindow.taskList.SelectedItems.SetDeadline(new ApiDateTime(DateTime.Today.AddDays(7)));
	    }
        /// <summary>
        /// AddMonths clamps to the month's last day, so 31 January becomes 28 or 29 February.
        /// </summary>
        private void cxDueNextMonth_Click(object sender, EventArgs e) {
		    Program.MainWindow.taskList.SelectedItems.SetDeadline(new ApiDateTime(DateTime.Today.AddMonths(1)));
	    }
        private void cxDueNone_Click(object sender, EventArgs e) {
		    Program.MainWindow.taskList.SelectedItems.UnsetDeadline();
	    }

        /// <summary>
        /// The id returned for the clicked item is cast to Int32 for SetStars; -1 means the item
        /// had no id and nothing is applied.
        /// </summary>
        private void cxStar_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
		    Int32 targetId = (Int32)this.MenuCachedStars.IdFromClicked(e.ClickedItem);
		    if (targetId != -1)
			    Program.MainWindow.taskList.SelectedItems.SetStars(targetId);
	    }
        /// <summary>
        /// A -1 id from the user cache is skipped; any other id becomes the responsible person of
        /// every selected task.
        /// </summary>
        private void cxAssignTo_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
		    Int64 targetId = this.MenuCachedUsers.IdFromClicked(e.ClickedItem);
		    if (targetId != -1L)
			    Program.MainWindow.taskList.SelectedItems.SetResponsible(targetId);
	    }
        private void cxLabels_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
		    Int64 targetId = this.MenuCachedLabels.IdFromClicked(e.ClickedItem);
	    }
        private void cxDashboard_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
		    Int64 targetId = this.MenuCachedDashboards.IdFromClicked(e.ClickedItem);
		    // After moving the tasks to another dashboard, the selection is cleared.
		    if (targetId != -1L) {
			    Program.MainWindow.taskList.SelectedItems.SetDashboard(targetId);
			    Program.MainWindow.taskList.ClearSelection(true);
		    }
	    }

        private void cxDelete_Click(object sender, EventArgs e) {
		    // The tasks are deleted only after the user confirms; a false return from Delete is
		    // reported through the program log.
		    if (UserConfirmation.ConfirmAction("Are you sure you want to delete the selected task(s)?")) {
                if (!Program.MainWindow.taskList.SelectedItems.Delete()) {
                    Program.Log.ErrorSingleActionFailure();
                }
            }
        }

        /// <summary>
        /// Unlike the dashboard and label dialogs, this one is shown without an owner window.
        /// </summary>
        private void cxAddTask_Click(object sender, EventArgs e) {
            frmAddTask f = new frmAddTask();
            f.ShowDialog();
        }

        private void cxOptions_Click(object sender, EventArgs e) {
            frmSettings f = new frmSettings();
            f.ShowDialog();
        }

        private void cxVer_Click(object sender, EventArgs e) {
            frmAbout f = new frmAbout();
            f.ShowDialog();
        }

        private void cxBugReport_Click(object sender, EventArgs e) {
            frmBugReport f = new frmBugReport();
            f.ShowDialog();
        }
    }
}
