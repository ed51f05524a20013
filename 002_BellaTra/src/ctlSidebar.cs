/*
 * Draws a scrollable, owner-painted sidebar of three categories (smart filters, labels and people)
 * below a workspace button, and turns mouse and keyboard input into filter selection, collapsing
 * and drag reordering. Load creates the categories and the fixed smart filters. UpdateFilters then
 * rebuilds labels and people from Program.p, sorts every list, stores each category's height and
 * offset, resizes the scrollbar and repaints. Paint and HitTest walk that same stacked layout, one
 * in client coordinates and one in content coordinates, so a change to one must be made in the
 * other. Selecting a row writes into Program.CurrentFilter and makes the main window's task list
 * refilter. While idCurrentDashboard is -1, only the first category is laid out, drawn and
 * hit-tested.
 */
using BellaTra.Controllers;
using BellaTra.Model;
using BellaTra.Model.Filters;
using BellaTra.Services;
using BellaTra.Factories;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BellaTra.Collections;

namespace BellaTra
{
    /// <summary>
    /// Owner-drawn sidebar. Only the two buttons and the scrollbar are child controls; every
    /// category and filter row is painted in ctlSidebar_Paint and located with HitTest.
    /// </summary>
    public class ctlSidebar : System.Windows.Forms.UserControl
    {
        //Static fields
        private const int pxCategoryPadding = 11;
        /// <summary>
        /// Vertical padding added to every filter row. One row step, pxFilterHeight +
        /// pxFilterPadding, is the unit that layout, painting, hit testing and scrolling all share.
        /// </summary>
        private const int pxFilterPadding = 9;
        /// <summary>
        /// Left margin of the button and of the painted rows, and part of the width taken off
        /// pxUsableArea on each side.
        /// </summary>
        private const int pxControlPaddingSide = 12;
        /// <summary>
        /// Gap above the workspace button. Twice this value also separates the button from the
        /// scrolling content.
        /// </summary>
        private const int pxControlPaddingTop = 7;
        /// <summary>
        /// Indent of filter rows under their category heading. Hidden rows get it twice, so they
        /// sit one level deeper than visible rows.
        /// </summary>
        private const int pxLevelIndent = 20;
        /// <summary>
        /// Horizontal room kept to the left of a row's text for its 16-pixel icon.
        /// </summary>
        private const int pxIconIndent = 28;

        //Instance variables
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Positions are fixed by Load: 0 smart filters, 1 labels, 2 people. SelectFilter, HitTest,
        /// ctlSidebar_MouseClick and the paint loop all rely on these indexes.
        /// </summary>
        public List<SidebarCategory> catCategories = new List<SidebarCategory>();

        /// <summary>
        /// The two fonts also set the layout. Load measures a line of each to get pxCategoryHeight
        /// and pxFilterHeight.
        /// </summary>
        private Font fonCategory = new Font("Calibri", 13.25f);
        private Font fonFilter = new Font("Calibri", 12f);

        private Brush bCategory = new SolidBrush(Color.FromArgb(28, 47, 85));
        private Brush bFilter = new SolidBrush(Color.FromArgb(70, 74, 83));

        private Pen pDeselector = new Pen(Color.FromArgb(64, 64, 64));

        /// <summary>
        /// Label row whose context menu is open. Paint keeps it highlighted until
        /// cxLabelAction_Closed clears it.
        /// </summary>
        private HitTestResult LabelMenuHighlight = new HitTestResult();
        /// <summary>
        /// Filter row that was under the pointer when the left button went down. A HitType of NULL
        /// means no drag is pending.
        /// </summary>
        private HitTestResult Dragging = new HitTestResult();
        /// <summary>
        /// Row or "More" entry under the pointer during an active drag. It is limited to the
        /// dragged row's category, and it is cleared when the pointer is elsewhere.
        /// </summary>
        private HitTestResult DropTarget = new HitTestResult();

        /// <summary>
        /// Generated dashboard menu, kept so cxDashboards_ItemClicked can map a clicked item back
        /// to a workspace id.
        /// </summary>
        private CachedMenuList MenuCachedDashboards;

        /// <summary>
        /// Total content height from UpdateFilters. UpdateScrollbar compares it with
        /// pxUsableArea.Height to decide whether scrolling is needed.
        /// </summary>
        private int pxSidebarHeight;
        private int pxCategoryHeight;
        private int pxFilterHeight;
        /// <summary>
        /// Area below the buttons where content is drawn. Top is the content origin, and Width
        /// leaves out the side padding and the scrollbar when the scrollbar is visible.
        /// </summary>
        private System.Drawing.Rectangle pxUsableArea;

        /// <summary>
        /// Id of the label that was right-clicked. It is captured at click time, so Edit and Delete
        /// act on that label even after the highlight moves.
        /// </summary>
        private long idLastRightClickedLabel = -1;

        /// <summary>
        /// Becomes true only once the pointer has moved more than 10 pixels from ptMouseDownPoint.
        /// Until then, releasing the button counts as an ordinary click.
        /// </summary>
        private bool ActiveDragging = false;
        private Point ptMouseDownPoint = new Point(-1, -1);

        private HitTestResult _Highlight = new HitTestResult();
        /// <summary>
        /// Starts on the first smart filter, the same row that SwitchDashboard selects after a
        /// workspace change.
        /// </summary>
        private HitTestResult _Selected = new HitTestResult(HitTestResultType.Filter, 0, 0);

        /// <summary>
        /// Set for the length of ctlSidebar_Paint so that TriggerRedraw calls made while painting
        /// do not queue another paint.
        /// </summary>
        private bool bDrawing = false;

        public CoolControls.CoolDropdownButton btnDashboard;
        private VScrollBar sbRight;
        private ToolTip ttHover;
        public ContextMenuStrip cxDashboards;
        private CoolControls.CoolDropdownButton btnConfig;
        private ContextMenuStrip cxLabelAction;
        private ToolStripMenuItem cxEdit;
        private ToolStripMenuItem cxAdd;
        private ToolStripMenuItem cxDelete;
        private ToolStripSeparator toolStripMenuItem1;

        public ctlSidebar()
        {
            // The designer controls and handlers must exist before the extra event wiring below.
            InitializeComponent();
            // The mouse wheel drives sbRight directly; see ctlSidebar_MouseWheel.
            this.MouseWheel += new MouseEventHandler(ctlSidebar_MouseWheel);
            // Focus handlers attach only when a Parent is already set and the control is not in
            // design mode. They only request a repaint.
            if (!this.DesignMode && this.Parent != null)
            {
                this.Parent.LostFocus += new EventHandler(ctlSidebar_FocusChange);
                this.Parent.GotFocus += new EventHandler(ctlSidebar_FocusChange);
                this.Parent.Leave += new EventHandler(ctlSidebar_FocusChange);
                this.Parent.Enter += new EventHandler(ctlSidebar_FocusChange);
                this.LostFocus += new EventHandler(ctlSidebar_FocusChange);
                this.GotFocus += new EventHandler(ctlSidebar_FocusChange);
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns the context menus and the tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. The button and scrollbar positions set here are replaced by
        /// UpdateElementPositions whenever the scrollbar is updated.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlSidebar));
            this.cxDashboards = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.sbRight = new System.Windows.Forms.VScrollBar();
            this.ttHover = new System.Windows.Forms.ToolTip(this.components);
            this.cxLabelAction = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cxEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.cxDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.cxAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.btnDashboard = new CoolControls.CoolDropdownButton();
            this.btnConfig = new CoolControls.CoolDropdownButton();
            this.cxLabelAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // cxDashboards
            // 
            this.cxDashboards.Name = "cxDashboards";
            this.cxDashboards.Size = new System.Drawing.Size(61, 4);
            this.cxDashboards.Opening += new System.ComponentModel.CancelEventHandler(this.cxDashboards_Opening);
            this.cxDashboards.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cxDashboards_ItemClicked);
            // 
            // sbRight
            // 
            this.sbRight.LargeChange = 10;
            this.sbRight.Location = new System.Drawing.Point(220, 0);
            this.sbRight.Maximum = 100;
            this.sbRight.Minimum = 0;
            this.sbRight.Name = "sbRight";
            this.sbRight.Padding = new System.Windows.Forms.Padding(6);
            this.sbRight.Size = new System.Drawing.Size(21, 424);
            this.sbRight.SmallChange = 1;
            this.sbRight.TabIndex = 1;
            this.sbRight.Value = 0;
            this.sbRight.ValueChanged += new System.EventHandler(this.sbRight_ValueChanged);
            // 
            // ttHover
            // 
            this.ttHover.AutoPopDelay = 5000;
            this.ttHover.InitialDelay = 1000;
            this.ttHover.ReshowDelay = 0;
            // 
            // cxLabelAction
            // 
            this.cxLabelAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cxEdit,
            this.cxDelete,
            this.toolStripMenuItem1,
            this.cxAdd});
            this.cxLabelAction.Name = "cxLabelAction";
            this.cxLabelAction.Size = new System.Drawing.Size(155, 76);
            this.cxLabelAction.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.cxLabelAction_Closed);
            // 
            // cxEdit
            // 
            this.cxEdit.Name = "cxEdit";
            this.cxEdit.Size = new System.Drawing.Size(154, 22);
            this.cxEdit.Text = "Edit Label";
            this.cxEdit.Click += new System.EventHandler(this.cxEdit_Click);
            // 
            // cxDelete
            // 
            this.cxDelete.Image = global::BellaTra.Properties.Resources.context_delete;
            this.cxDelete.Name = "cxDelete";
            this.cxDelete.Size = new System.Drawing.Size(154, 22);
            this.cxDelete.Text = "Delete Label";
            this.cxDelete.Click += new System.EventHandler(this.cxDelete_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(151, 6);
            // 
            // cxAdd
            // 
            this.cxAdd.Image = global::BellaTra.Properties.Resources.tb_new;
            this.cxAdd.Name = "cxAdd";
            this.cxAdd.Size = new System.Drawing.Size(154, 22);
            this.cxAdd.Text = "Add New Label";
            this.cxAdd.Click += new System.EventHandler(this.cxAdd_Click);
            // 
            // btnDashboard
            // 
            this.btnDashboard.BackColor = System.Drawing.Color.Transparent;
            this.btnDashboard.ButtonPart = CoolControls.CoolDropdownButton.ButtonPartType.Left;
            this.btnDashboard.ContextMenuStrip = this.cxDashboards;
            this.btnDashboard.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnDashboard.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnDashboard.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDashboard.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDashboard.HoverImage = null;
            this.btnDashboard.Image = null;
            this.btnDashboard.Location = new System.Drawing.Point(0, 9);
            this.btnDashboard.Margin = new System.Windows.Forms.Padding(8, 9, 8, 9);
            this.btnDashboard.Name = "btnDashboard";
            this.btnDashboard.Size = new System.Drawing.Size(161, 39);
            this.btnDashboard.TabIndex = 0;
            this.btnDashboard.Text = "Loading Workspaces...";
            this.btnDashboard.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnDashboard.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnDashboard_MouseDown);
            // 
            // btnConfig
            // 
            this.btnConfig.BackColor = System.Drawing.Color.Transparent;
            this.btnConfig.BackgroundFade = true;
            this.btnConfig.ButtonPart = CoolControls.CoolDropdownButton.ButtonPartType.Right;
            this.btnConfig.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnConfig.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnConfig.DisplayDownArrow = false;
            this.btnConfig.DisplayImage = true;
            this.btnConfig.DisplayText = false;
            this.btnConfig.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConfig.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnConfig.HoverColor = System.Drawing.Color.Silver;
            this.btnConfig.HoverImage = null;
            this.btnConfig.Image = ((System.Drawing.Image)(resources.GetObject("btnConfig.Image")));
            this.btnConfig.Location = new System.Drawing.Point(159, 9);
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnConfig.Size = new System.Drawing.Size(47, 39);
            this.btnConfig.TabIndex = 2;
            this.btnConfig.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
            // 
            // ctlSidebar
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::BellaTra.Properties.Resources.bg;
            this.Controls.Add(this.btnDashboard);
            this.Controls.Add(this.btnConfig);
            this.Controls.Add(this.sbRight);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ctlSidebar";
            this.Size = new System.Drawing.Size(241, 693);
            this.Load += new System.EventHandler(this.ctlSidebar_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ctlSidebar_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ctlSidebar_MouseClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ctlSidebar_MouseDown);
            this.MouseLeave += new System.EventHandler(this.ctlSidebar_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ctlSidebar_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ctlSidebar_MouseUp);
            this.Resize += new System.EventHandler(this.ctlSidebar_Resize);
            this.cxLabelAction.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The setter repaints only when the value changes. Entering a filter row pops a tooltip
        /// with the row's full title, because Paint cuts long titles off with an ellipsis.
        /// </summary>
        private HitTestResult Highlighted
        {
            get { return _Highlight; }
            set
            {
                if (_Highlight != value)
                {
                    _Highlight = value;
                    if (value.HitType == HitTestResultType.Filter)
                    {
                        // Hiding the tooltip and toggling Active restarts it, so the tip follows
                        // the new row.
                        ttHover.Hide(this);
                        ttHover.Active = false;
                        ttHover.Active = true;
                        ttHover.Show(catCategories[value.CategoryIndex].Filters[value.FilterIndex].Title, this);
                    }
                    TriggerRedraw();
                }
                // This runs even when the value is unchanged, so leaving every row always hides
                // the tooltip.
                if (value.HitType == HitTestResultType.NULL)
                {
                    ttHover.Hide(this);
                }
            }
        }
        /// <summary>
        /// The setter compares the three fields one by one, so a new HitTestResult at the same
        /// position does not run SelectFilter or refilter again.
        /// </summary>
        private HitTestResult Selected
        {
            get { return _Selected; }

            set
            {
                if (_Selected.CategoryIndex != value.CategoryIndex
                    || _Selected.FilterIndex != value.FilterIndex
                    || _Selected.HitType != value.HitType)
                {
                    _Selected = value;
                    SelectFilter(_Selected);
                    TriggerRedraw();
                }
            }
        }

        /// <summary>
        /// Resets the shared filter and then sets exactly one criterion from the category index: 0
        /// casts idFilter back to SmartFilterValue, 1 is a label id, 2 is a user id. After that it
        /// scrolls the task list to the top, reapplies the filter, clears the selection, refreshes
        /// the list and updates the sort, in that order.
        /// </summary>
        public void SelectFilter(HitTestResult FilterResult)
        {
            Program.CurrentFilter.Reset();
            if (FilterResult.CategoryIndex == 0)
                Program.CurrentFilter.SmartFilterValue
                    = (SmartFilterValue)(int)catCategories[0].Filters[FilterResult.FilterIndex].idFilter;
            else if (FilterResult.CategoryIndex == 1)
                Program.CurrentFilter.idCurrentLabel = catCategories[1].Filters[FilterResult.FilterIndex].idFilter;
            else if (FilterResult.CategoryIndex == 2)
                Program.CurrentFilter.idCurrentUser = catCategories[2].Filters[FilterResult.FilterIndex].idFilter;
            Program.MainWindow.taskList.ScrollToTop();
            Program.MainWindow.taskList.ReapplyFilter();
            Program.MainWindow.taskList.ClearSelection(false);
            Program.MainWindow.taskList.UpdateInterface();
            Program.MainWindow.taskSort.UpdateSortBy();
        }

        /// <summary>
        /// Sets the workspace button text, marshalling to the UI thread first when needed. An id of
        /// -1 shows "Overview". An id that is no longer in Dashboards gets one recovery attempt;
        /// bDashboardRecoverFlag stops the recursion through AttemptDashboardViewRecovery, and if
        /// that nested call finds the id missing again, an unrecoverable error is logged instead.
        /// </summary>
        public void UpdateCurrentDashboard()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(UpdateCurrentDashboard));
            }
            else
            {
                if (Program.CurrentFilter.idCurrentDashboard == -1)
                {
                    btnDashboard.Text = "Overview";
                }
                else
                {
                    if (Program.p.Dashboards.ContainsKey(Program.CurrentFilter.idCurrentDashboard))
                    {
                        btnDashboard.Text = Program.p.Dashboards[Program.CurrentFilter.idCurrentDashboard].Title;
                    }
                    else
                    {
                        if (!bDashboardRecoverFlag)
                        {
                            bDashboardRecoverFlag = true;
                            AttemptDashboardViewRecovery();
                            bDashboardRecoverFlag = false;
                        }
                        else
                        {
                            Program.Log.ErrorUnrecoverable(MethodBase.GetCurrentMethod().Name + "() -- Sidebar second chance exception. Cannot recover from this error.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only while AttemptDashboardViewRecovery is running inside UpdateCurrentDashboard.
        /// </summary>
        private bool bDashboardRecoverFlag = false;

        /// <summary>
        /// Switches to the first entry in Dashboards. If none can be read, the catch falls back to
        /// -1, the overview. It then calls UpdateCurrentDashboard again, which shows the new title
        /// while the recovery flag is still set.
        /// </summary>
        private void AttemptDashboardViewRecovery()
        {
            Program.Log.WriteLine(MethodBase.GetCurrentMethod().Name + "() -- ctlSidebar::UpdateCurrentDashboard() first chance exception: Attempting to update current dashboard but dashboard no longer exists.", LogErrorType.Crit);
            try
            {
                var d = Program.p.Dashboards.FirstOrDefault().Value;
                Program.CurrentFilter.idCurrentDashboard = d.id;
            }
            catch
            {
                Program.CurrentFilter.idCurrentDashboard = -1;
            }
            UpdateCurrentDashboard();

            Program.Log.WriteLine(MethodBase.GetCurrentMethod().Name + "() -- Sidebar recovered from this state by switching to dashboard: " + Program.CurrentFilter.idCurrentDashboard, LogErrorType.Crit);
        }

        /// <summary>
        /// Fills category 0 with a fixed list, once at Load. The first five entries are visible and
        /// the rest are Hidden, so they sit under "More". idFilter stores the SmartFilterValue as
        /// an int, which SelectFilter casts back.
        /// </summary>
        private void BuildSmartFilters()
        {
            //Create smart filters
            catCategories[0].Filters.Clear();

            var f = new SidebarFilter();
            f.idFilter = (int)SmartFilterValue.AllMyTasks;
            f.Title = "All my tasks";
            f.Icon = Properties.Resources.filter_all_my_task;
            f.Order = 0;
            catCategories[0].Filters.Add(f);

            f = new SidebarFilter();
            f.idFilter = (int)SmartFilterValue.Inbox;
            f.Title = "Inbox";
            f.Icon = Properties.Resources.filter_inbox;
            f.Order = 1;
            catCategories[0].Filters.Add(f);

            f = new SidebarFilter();
            f.idFilter = (int)SmartFilterValue.Starred;
            f.Title = "Starred";
            f.Icon = Properties.Resources.filter_star;
            f.Order = 2;
            catCategories[0].Filters.Add(f);

            f = new SidebarFilter();
            f.idFilter = (int)SmartFilterValue.Completed;
            f.Title = "Completed";
            f.Icon = Properties.Resources.filter_completed;
            f.Order = 3;
            catCategories[0].Filters.Add(f);

            f = new SidebarFilter();
            f.idFilter = (int)SmartFilterValue.DueToday;
            f.Title = "Due Today";
            f.Icon = Properties.Resources.filter_due_today;
            f.Order = 4;
            catCategories[0].Filters.Add(f);

            f = new SidebarFilter();
            f.idFilter = (int)SmartFilterValue.Hot;
            f.Hidden = true;
            f.Title = "Hot!";
            f.Icon = Properties.Resources.filter_hot;
            f.Order = 5;
            catCategories[0].Filters.Add(f);

            f = new SidebarFilter();
            f.idFilter = (int)SmartFilterValue.Late;
            f.Hidden = true;
            f.Title = "Late";
            f.Icon = Properties.Resources.filter_late;
            f.Order = 6;
            catCategories[0].Filters.Add(f);

            f = new SidebarFilter();
            f.idFilter = (int)SmartFilterValue.AssignedToMe;
            f.Hidden = true;
            f.Title = "Assigned to me";
            f.Icon = Properties.Resources.filter_assigned_to_me;
            f.Order = 7;
            catCategories[0].Filters.Add(f);

            f = new SidebarFilter();
            f.idFilter = (int)SmartFilterValue.AssignedByMe;
            f.Hidden = true;
            f.Title = "Assigned by me";
            f.Icon = Properties.Resources.filter_assigned_by_me;
            f.Order = 8;
            catCategories[0].Filters.Add(f);

            f = new SidebarFilter();
            f.idFilter = (int)SmartFilterValue.TeamTasks;
            f.Hidden = true;
            f.Title = "Team Tasks";
            f.Icon = Properties.Resources.filter_team_tasks;
            f.Order = 9;
            catCategories[0].Filters.Add(f);
        }

        /// <summary>
        /// Rebuilds category 1 from labels that are not deleted and that are either global
        /// (idDashboard -1) or belong to the current workspace. The previous list is kept in
        /// before, so drag-set Order and Hidden values carry over into the new list.
        /// </summary>
        private void BuildLabelFilters()
        {
            List<SidebarFilter> before = catCategories[1].Filters;
            catCategories[1].Filters = new List<SidebarFilter>();
            foreach (BellaTra.Model.Label l in
              from s in Program.p.Labels.AsParallel().AsOrdered() where s.Value.Deleted == false
               && (s.Value.idDashboard == -1 || s.Value.idDashboard == Program.CurrentFilter.idCurrentDashboard)                      
               select s.Value)
            {
                SidebarFilter f = new SidebarFilter();
                f.Title = l.Title;
                f.Order = l.OrderPosition;
                f.idFilter = l.id;
                f.Hidden = false;

                // Each label gets a fresh 16x16 icon on every rebuild. It is a vertical gradient
                // from the label colour blended slightly toward white down to the colour itself,
                // with rounded corner pixels.
                Bitmap b = new Bitmap(16, 16);
                Graphics g = Graphics.FromImage(b);
                g.FillRectangle(new LinearGradientBrush(
                    new Point(0, 0),
                    new Point(0, b.Height - 1),
                    GDIHelper.BlendColors(l.Color, Color.White, .1f),
                    l.Color),
                  new Rectangle(new Point(0, 0), b.Size));
                g.Dispose();

                GDIHelper.SinglePixelRoundedCorner(ref b);

                f.Icon = b;

                // Only the first five labels in the profile's order start out visible and the rest
                // go under "More"; AsOrdered keeps that order through the parallel query.
                if (catCategories[1].Filters.Count >= 5)
                    f.Hidden = true;
                // A label already listed keeps the place and group a drag gave it.
                SidebarFilter was = before?.FirstOrDefault(s => s.idFilter == l.id);
                if (was != null) { f.Order = was.Order; f.Hidden = was.Hidden; }

                catCategories[1].Filters.Add(f);
            }
        }

        /// <summary>
        /// Rebuilds category 2 from the users of the current workspace. A null dashboard is passed
        /// when the id is not in Dashboards, for example -1. The previous list is kept so drag-set
        /// Order and Hidden values survive.
        /// </summary>
        private void BuildUserFilters()
        {
            List<SidebarFilter> before = catCategories[2].Filters;
            catCategories[2].Filters = new List<SidebarFilter>();
            UserList users = Program.p.Users.GetList(Program.p.Dashboards.ContainsKey(Program.CurrentFilter.idCurrentDashboard) ? Program.p.Dashboards[Program.CurrentFilter.idCurrentDashboard] : null);
            foreach (User user in users)
            {
                // A user id already added is skipped, so each person appears once even if the list
                // repeats them.
                if (!catCategories[2].Filters.Any(u => u.idFilter == user.id))
                {
                    var filter = new SidebarFilter();
                    filter.Title = user.Fullname;
                    filter.Icon = Program.GetUserAvatar16(user.id, true);
                    filter.idFilter = user.id;
                    // A person already listed keeps the place and group a drag gave them.
                    SidebarFilter was = before?.FirstOrDefault(s => s.idFilter == user.id);
                    if (was != null) { filter.Order = was.Order; filter.Hidden = was.Hidden; }

                    catCategories[2].Filters.Add(filter);
                }
            }
        }

        /// <summary>
        /// Rebuilds the workspace menu from MenuFactory. The cached list is kept so that
        /// ItemClicked can turn a clicked item back into an id.
        /// </summary>
        public void UpdateDashboardList()
        {
            //Regenerate dashboard menu
            MenuCachedDashboards = MenuFactory.GenerateDashboardMenu(Program.CurrentFilter.idCurrentDashboard, false).ToCachedMenuList();
            cxDashboards.Items.Clear();
            cxDashboards.Items.AddRange(MenuCachedDashboards.Select(s => s.MenuItem).ToArray());
        }

        /// <summary>
        /// Lays out the sidebar. Labels and people are rebuilt, every category is sorted, and each
        /// category's offset and height are stored. For example, with a 22 px heading, 28 px rows,
        /// five visible rows and collapsed hidden rows, the height is 22 + 5*28 + 28 for "More" =
        /// 190, plus 11 padding = 201.
        /// </summary>
        public void UpdateFilters()
        {
            BuildLabelFilters();
            BuildUserFilters();

            int pxTotalOffset = 0;

            foreach (var c in catCategories)
            {
                // Sorting must come before CalculateCategoryHeight, because that method renumbers
                // Order from the sorted positions. This closes the gaps left by drag moves.
                c.Filters.Sort(SidebarFilterSort());

                c.pxCurrentOffset = pxTotalOffset;

                int pxCategoryOffset = CalculateCategoryHeight(c);
                pxCategoryOffset += pxCategoryPadding;
                c.pxCurrentHeight = pxCategoryOffset;

                pxTotalOffset += pxCategoryOffset;

                // In overview mode only the smart filters are laid out, so pxSidebarHeight covers
                // that category alone.
                if (Program.CurrentFilter.idCurrentDashboard == -1) break;
            }

            pxSidebarHeight = pxTotalOffset;

            UpdateSmartFilterCounts();
            UpdateScrollbar();
            TriggerRedraw();
        }

        /// <summary>
        /// Recalculates the rendering offsets for page scrolling
        /// </summary>
        private int CalculateCategoryHeight(SidebarCategory category)
        {
            // These are reset on each pass. UpdateFilters then sets pxCurrentHeight to the
            // returned value plus padding.
            category.pxCurrentHeight = 0;
            category.pxSubHiddenHeight = 0;
            category.pxSubShownHeight = 0;
            int pxCategoryOffset = pxCategoryHeight;

            if (!category.Collapsed)
            {
                for (int index = 0; index < category.Filters.Count; index++)
                {
                    category.Filters[index].Order = index;

                    if (!category.Filters[index].Hidden)
                    {
                        category.pxSubShownHeight += pxFilterHeight + pxFilterPadding;
                        pxCategoryOffset += pxFilterHeight + pxFilterPadding;
                    }
                    else
                    {
                        // Hidden rows always add to pxSubHiddenHeight, but they add to the
                        // category's height only while the "More" group is expanded.
                        category.pxSubHiddenHeight += pxFilterHeight + pxFilterPadding;
                        if (!category.SubCollapsed)
                        {
                            pxCategoryOffset += pxFilterHeight + pxFilterPadding;
                        }
                    }

                }

                //Add the extra padding for the "More" button
                pxCategoryOffset += pxFilterHeight + pxFilterPadding;
            }

            // The result includes one extra row step for the "More" entry whenever the category is
            // expanded, even if it has no filters, in which case "[None]" is drawn.
            return pxCategoryOffset;
        }

        /// <summary>
        /// Orders visible rows before hidden ones (false sorts before true), then by Order, then by
        /// Title. For example, a visible row with Order 3 comes before a hidden row with Order 0.
        /// </summary>
        private static Comparison<SidebarFilter> SidebarFilterSort()
        {
            return (f1, f2) =>
            {
                if (f1.Hidden == f2.Hidden)
                {
                    if (f1.Order != f2.Order)
                    {
                        return f1.Order.CompareTo(f2.Order);
                    }
                    else
                    {
                        return f1.Title.CompareTo(f2.Title);
                    }
                }
                else
                    return f1.Hidden.CompareTo(f2.Hidden);
            };
        }

        private void UpdateSmartFilterCounts()
        {
        }

        /// <summary>
        /// Public entry point that performs a full layout and repaint.
        /// </summary>
        public void UpdateInterface()
        {
            UpdateFilters();
        }
        /// <summary>
        /// Sizes the scrollbar so that its top value equals the scrollable distance. For example,
        /// 600 px of content in a 450 px area gives a distance of 150, LargeChange = min(150, 5
        /// rows), and Maximum = 150 + LargeChange. The current Value is pulled back if it is past
        /// the new end.
        /// </summary>
        private void UpdateScrollbar()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(UpdateScrollbar));
            }
            else
            {
                int pxScrollableDistance = pxSidebarHeight - pxUsableArea.Height;

                if (pxScrollableDistance > 0)
                {
                    if (!sbRight.Visible)
                        sbRight.Visible = true;

                    sbRight.LargeChange = Math.Min(pxScrollableDistance, pxFilterHeight * 5);
                    sbRight.SmallChange = pxFilterHeight;

                    sbRight.Maximum = pxScrollableDistance + sbRight.LargeChange;

                    if (sbRight.Value > sbRight.Maximum - sbRight.LargeChange)
                        sbRight.Value = Math.Max(0, sbRight.Maximum - sbRight.LargeChange);

                    TriggerRedraw();
                }
                else if (sbRight.Visible)
                {
                    sbRight.Maximum = 0;
                    sbRight.Visible = false;
                    TriggerRedraw();
                }

                // Runs last because pxUsableArea.Width depends on whether the scrollbar was just
                // shown or hidden.
                UpdateElementPositions();
            }
        }

        /// <summary>
        /// Invalidate(false) repaints this control without invalidating the child buttons and
        /// scrollbar.
        /// </summary>
        private void TriggerRedraw()
        {
            if (!bDrawing)
            {
                Invalidate(false);
            }
        }

        /// <summary>
        /// Puts the config button one pixel over the right edge of the workspace button and places
        /// both at the top. The content area starts below them with twice the top padding. For
        /// example, a 39 px button at Top 7 gives Y = 39 + 7 + 14 = 60. On a 241 px wide control
        /// with a visible 21 px scrollbar, Width is 241 - 21 - 24 = 196.
        /// </summary>
        private void UpdateElementPositions()
        {

            btnConfig.Height = btnDashboard.Height;
            btnConfig.Width = 34;

            btnDashboard.Left = pxControlPaddingSide;
            btnDashboard.Width = ClientRectangle.Width - pxControlPaddingSide - btnConfig.Width;
            btnConfig.Left = btnDashboard.Left + btnDashboard.Width - 1;

            btnConfig.Top = btnDashboard.Top = pxControlPaddingTop;

            pxUsableArea = new Rectangle();
            pxUsableArea.Y = btnDashboard.Height + btnDashboard.Top + 2 * pxControlPaddingTop;
            pxUsableArea.Width = ClientRectangle.Width - (sbRight.Visible ? sbRight.Width : 0) - 2 * pxControlPaddingSide;
            pxUsableArea.Height = ClientRectangle.Height - pxUsableArea.Top;

            sbRight.Left = ClientRectangle.Width - sbRight.Width;
            sbRight.Top = 2 * pxControlPaddingTop + btnDashboard.Height + btnDashboard.Top;
            sbRight.Height = ClientRectangle.Height - sbRight.Top;
        }
        /// <summary>
        /// Acts on _Highlight, the result of the last mouse move, not on e.Location. A heading
        /// toggles Collapsed and "More" toggles SubCollapsed, and both need a full relayout. A
        /// filter row goes through the Selected setter.
        /// </summary>
        void ClickFilter(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (_Highlight.HitType == HitTestResultType.Category)
                {
                    catCategories[_Highlight.CategoryIndex].Collapsed = !catCategories[_Highlight.CategoryIndex].Collapsed;
                    UpdateFilters();
                }

                else if (_Highlight.HitType == HitTestResultType.More)
                {
                    catCategories[_Highlight.CategoryIndex].SubCollapsed = !catCategories[_Highlight.CategoryIndex].SubCollapsed;
                    UpdateFilters();
                }
                else if (_Highlight.HitType == HitTestResultType.Filter)
                {
                    Selected = _Highlight;
                }
            }
        }

        /// <summary>
        /// Switches the selected workspace (idDashboard)
        /// </summary>
        /// <param name="idDashboard">New workspace ID (-1 to reset)</param>
        public void SwitchDashboard(long idDashboard)
        {
            // Unknown ids are only logged and the current workspace stays. Filters are rebuilt for
            // the new workspace before index 0 is selected, so the labels and people already match
            // it.
            if (Program.p.Dashboards.ContainsKey(idDashboard) || idDashboard == -1)
            {
                Program.CurrentFilter.idCurrentDashboard = idDashboard;
                UpdateCurrentDashboard();

                UpdateFilters();

                // After a switch the first smart filter is applied directly, and the selection
                // marker moves to it, so picking the previous row again applies that row.
                Highlighted = new HitTestResult(HitTestResultType.Filter, 0, 0);
                // Setting the backing field skips the Selected setter's own SelectFilter and
                // redraw, so the filter is applied once, by the call that follows.
                _Selected = new HitTestResult(HitTestResultType.Filter, 0, 0);
                SelectFilter(Highlighted);
            }
            else
            {
                Program.Log.WriteLine("Outdated menu instance: dashboard " + idDashboard + " doesn't exist anymore", LogErrorType.App);
            }
        }

        private int GetSmartFilterIndex(SmartFilterValue SmartFilter)
        {
            try
            {
                return catCategories[0].Filters.FindIndex(s => s.idFilter == (int)SmartFilter);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Y is in content coordinates, which callers get by subtracting pxUsableArea.Top and
        /// adding the scroll value. Categories are stacked by pxCurrentHeight, and each holds a
        /// heading, the visible rows, the "More" row and then the hidden rows when expanded.
        /// ForDragging adds half a row step, so the pointer picks the row boundary nearest to it.
        /// An empty result means the pointer is over nothing clickable.
        /// </summary>
        private HitTestResult HitTest(int X, int Y, bool ForDragging = false)
        {
            HitTestResult hr = new HitTestResult();
            if (Y < 0)
                return new HitTestResult();
            else if (X > pxUsableArea.Width + pxControlPaddingSide)
                return new HitTestResult();
            int pxOffset = 0;
            for (int i = 0; i < catCategories.Count; i++)
            {
                if (i > 0 && Program.CurrentFilter.idCurrentDashboard == -1)
                {
                    break;
                }
                if (Y > pxOffset && Y < pxOffset + catCategories[i].pxCurrentHeight)
                {
                    hr.CategoryIndex = i;

                    // With 28 px rows, ForDragging moves the point down 14 px. A pointer in the
                    // lower half of row 2 therefore targets row 3, whose top edge is where
                    // DrawDragTarget draws the insertion bar.
                    int pxItemY = Y - pxOffset + (ForDragging ? (pxFilterHeight + pxFilterPadding) / 2 : 0);
                    // A collapsed category is all heading, so any Y inside it hits the heading.
                    if (pxItemY < pxCategoryHeight + pxCategoryPadding || catCategories[i].Collapsed)
                    {
                        if (X > pxControlPaddingSide)
                        {
                            hr.HitType = HitTestResultType.Category;
                            return hr;
                        }
                        else
                            return new HitTestResult();
                    }
                    else
                        pxItemY -= pxCategoryHeight + pxCategoryPadding;

                    // Hidden rows come after the visible rows and the "More" row. With 28 px rows
                    // and five visible rows (pxSubShownHeight 140), pxItemY 175 is past 168.
                    // Subtracting the "More" row leaves 147, and floor(147/28) = 5, the first
                    // hidden filter, because hidden filters are sorted last.
                    if (pxItemY > catCategories[i].pxSubShownHeight + pxFilterHeight + pxFilterPadding && pxItemY < catCategories[i].pxCurrentHeight + pxFilterHeight + pxFilterPadding
                        && !catCategories[i].SubCollapsed)
                    {
                        // 52 = side padding plus two level indents, where the hidden rows start in
                        // Paint. Clicks to the left of that hit nothing.
                        if (X > 52)
                        {
                            pxItemY -= pxFilterPadding + pxFilterHeight;
                            hr.FilterIndex = (int)Math.Floor((double)pxItemY / (double)(pxFilterHeight + pxFilterPadding));
                            hr.HitType = HitTestResultType.Filter;
                            return hr;
                        }
                        else
                            return new HitTestResult();
                    }

                    else if (pxItemY > catCategories[i].pxSubShownHeight
                        && pxItemY < catCategories[i].pxSubShownHeight + pxFilterHeight + pxFilterPadding)
                    {
                        if (X > 32)
                        {
                            hr.HitType = HitTestResultType.More;
                            return hr;
                        }
                        else
                            return new HitTestResult();
                    }

                    else if (pxItemY > 0 && pxItemY < catCategories[i].pxSubShownHeight)
                    {
                        if (X > 32)
                        {
                            hr.FilterIndex = (int)Math.Floor((double)pxItemY / (double)(pxFilterHeight + pxFilterPadding));
                            hr.HitType = HitTestResultType.Filter;
                            return hr;
                        }
                        else
                            return new HitTestResult();
                    }
                }
                // The running offset matches the pxCurrentOffset values that UpdateFilters stored.
                pxOffset += catCategories[i].pxCurrentHeight;
            }
            return new HitTestResult();
        }

        /// <summary>
        /// Draws a 2-pixel bar along the top edge of rcItem, widened by 4 pixels at both ends, to
        /// mark that the dragged row will be inserted above this one.
        /// </summary>
        private void DrawDragTarget(Graphics g, Rectangle rcItem)
        {
            g.FillPolygon(Brushes.Black, new Point[]{
                    //Main body
                    new Point(rcItem.Left-4,rcItem.Top - 4),
                    new Point(rcItem.Left,rcItem.Top),
                    new Point(rcItem.Left+rcItem.Width,rcItem.Top),
                    new Point(rcItem.Left+rcItem.Width+4,rcItem.Top-4),

                    new Point(rcItem.Left+rcItem.Width+4,rcItem.Top+4+1),
                    new Point(rcItem.Left+rcItem.Width,rcItem.Top+1),
                    new Point(rcItem.Left,rcItem.Top+1),
                    new Point(rcItem.Left-4,rcItem.Top+4+1),
            });
        }

        /// <summary>
        /// Row heights come from the measured height of "G" in each font, and every layout value
        /// builds on them. The categories are added in the fixed index order the rest of the
        /// control expects. Only the smart filters are filled here; labels and people wait for
        /// UpdateFilters.
        /// </summary>
        private void ctlSidebar_Load(object sender, EventArgs e)
        {
            AutoScroll = false;
            btnDashboard.ForeColor = Color.FromArgb(28, 47, 85);
            btnDashboard.BackgroundFade = true;
            Graphics g = CreateGraphics();
            pxCategoryHeight = (int)g.MeasureString("G", fonCategory).Height;
            pxFilterHeight = (int)g.MeasureString("G", fonFilter).Height;

            SidebarCategory catFilters = new SidebarCategory();
            SidebarCategory catLabels = new SidebarCategory();
            SidebarCategory catPeople = new SidebarCategory();

            catFilters.Title = "Filters";
            catLabels.Title = "Labels";
            catPeople.Title = "People";

            catCategories.Add(catFilters);
            catCategories.Add(catLabels);
            catCategories.Add(catPeople);

            BuildSmartFilters();
        }

        /// <summary>
        /// Resizing changes the usable height, so the scrollbar range and the element positions are
        /// recalculated.
        /// </summary>
        private void ctlSidebar_Resize(object sender, EventArgs e)
        {
            UpdateScrollbar();
        }


        /// <summary>
        /// Walks the same layout as HitTest, starting at pxUsableArea.Top minus the scroll value:
        /// heading, visible rows, hidden rows when expanded, then the "More" row, which is drawn
        /// above the hidden rows. Highlight, selection and drop target state picks the selector
        /// style for each row. A shadow below the buttons grows with the scroll distance.
        /// </summary>
        private void ctlSidebar_Paint(object sender, PaintEventArgs e)
        {
            bDrawing = true;
            int pxOffset = pxUsableArea.Top - sbRight.Value;

            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            // Below the height of the background image, the area is painted plain white.
            if (this.BackgroundImage != null && ClientRectangle.Height > this.BackgroundImage.Height)
            {
                e.Graphics.FillRectangle(Brushes.White, 0, this.BackgroundImage.Height, ClientRectangle.Width, ClientRectangle.Height - this.BackgroundImage.Height);
            }

            StringFormat sf = (StringFormat)StringFormat.GenericTypographic.Clone();
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.FormatFlags = StringFormatFlags.NoWrap;

            // The clip starts 7 pixels above the content area, where the scroll shadow is drawn,
            // so rows scrolled upward never paint over the buttons.
            e.Graphics.Clip = new Region(new Rectangle(0, pxUsableArea.Top - 7,
              ClientRectangle.Width, ClientRectangle.Height));

            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

            int pxOffsetTemp = _Highlight.CategoryIndex >= 0 ? pxUsableArea.Top + catCategories[_Highlight.CategoryIndex].pxCurrentOffset
              - sbRight.Value : pxUsableArea.Top - sbRight.Value;

            for (int c = 0; c < catCategories.Count; c++)
            {
                if (Program.CurrentFilter.idCurrentDashboard == -1 && c > 0)
                {
                    break;
                }

                Rectangle rcCategory = new Rectangle(pxControlPaddingSide, pxOffset, pxUsableArea.Width, pxCategoryHeight + pxCategoryPadding);
                Rectangle rcCategoryLabel = new Rectangle(rcCategory.Left + pxLevelIndent, rcCategory.Top + pxCategoryPadding / 2 + 1, rcCategory.Width - pxControlPaddingSide, rcCategory.Height);

                if (_Highlight.HitType == HitTestResultType.Category && _Highlight.CategoryIndex == c)
                {
                    GDIHelper.DrawSelector(e.Graphics, rcCategory.Left, rcCategory.Top, rcCategory.Width, rcCategory.Height, 2);
                }
                // Arrows are drawn without smoothing or interpolation so the small bitmaps keep
                // their exact pixels, and smoothing is turned back on afterwards for text.
                e.Graphics.SmoothingMode = SmoothingMode.None;
                e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                Image arrow = catCategories[c].Collapsed ? Properties.Resources.filter_arrow_collapsed : Properties.Resources.filter_arrow_expanded;
                e.Graphics.DrawImage(arrow, new Rectangle(rcCategory.Left + 6, rcCategory.Top + (rcCategory.Height - arrow.Height) / 2,
                    arrow.Width, arrow.Height), new Rectangle(0, 0, arrow.Width, arrow.Height), GraphicsUnit.Pixel);
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

                e.Graphics.DrawString(catCategories[c].Title, fonCategory, bCategory, rcCategoryLabel, sf);
                pxOffset += pxCategoryHeight + pxCategoryPadding;

                if (!catCategories[c].Collapsed)
                {
                    //Items
                    int firstHiddenIndex = -1;
                    // firstHiddenIndex records where the hidden block starts. The "More" row is
                    // placed from it after the loop.
                    for (int i = 0; i < catCategories[c].Filters.Count; i++)
                    {
                        //Set up category bounding rectangles
                        if (catCategories[c].Filters[i].Hidden)
                        {
                            if (firstHiddenIndex == -1)
                            {
                                firstHiddenIndex = i;
                            }
                        }

                        // A row is drawn when it is visible, or when it is hidden and its "More"
                        // group is expanded.
                        if (!catCategories[c].Filters[i].Hidden || !catCategories[c].SubCollapsed)
                        {
                            int pxCountWidth = 0;
                            string strCount = " (" + catCategories[c].Filters[i].ItemCount + ")";
                            if (catCategories[c].Filters[i].ItemCount > 0)
                                pxCountWidth = (int)e.Graphics.MeasureString(strCount, fonFilter).Width + 1;

                            // Hidden rows are indented one extra level and pushed down one row
                            // step. This leaves the gap, just above the first hidden row, where
                            // the "More" row is drawn afterwards.
                            Rectangle rcItem = new Rectangle(pxControlPaddingSide + (catCategories[c].Filters[i].Hidden ? pxLevelIndent : 0) + pxLevelIndent,
                              pxOffset + (catCategories[c].Filters[i].Hidden ? pxFilterHeight + pxFilterPadding : 0),
                              pxUsableArea.Width, pxFilterHeight + pxFilterPadding);
                            rcItem.Width = rcItem.Width - ((catCategories[c].Filters[i].Hidden ? pxLevelIndent : 0) + pxLevelIndent);
                            // The text starts after the padding and the icon column, and the label
                            // width is reduced by the row's left edge plus the icon column.
                            Rectangle rcItemLabel = new Rectangle(rcItem.Left + pxFilterPadding + pxIconIndent, rcItem.Top + pxFilterPadding / 2 + 1, rcItem.Width, rcItem.Height);
                            rcItemLabel.Width -= rcItem.Left + pxIconIndent;

                            bool selected = (Selected.HitType == HitTestResultType.Filter && Selected.CategoryIndex == c && Selected.FilterIndex == i);
                            bool highlighted = (Highlighted.HitType == HitTestResultType.Filter && Highlighted.CategoryIndex == c && Highlighted.FilterIndex == i);
                            bool menuhighlight = LabelMenuHighlight.HitType == HitTestResultType.Filter && c == 1 && LabelMenuHighlight.FilterIndex == i;

                            if (selected || highlighted || menuhighlight)
                            {
                                // Selector style: 4 when the row is both selected and hovered, 3
                                // when only selected, 2 when hovered or when its label menu is
                                // open.
                                int sel = 0;
                                if (selected && highlighted)
                                    sel = 4;
                                else if (selected)
                                    sel = 3;
                                else if (highlighted || menuhighlight)
                                    sel = 2;

                                GDIHelper.DrawSelector(e.Graphics, rcItem.Left, rcItem.Top, rcItem.Width, rcItem.Height, sel);
                            }

                            // The drop bar is drawn only on the row that matches DropTarget
                            // exactly.
                            if (DropTarget == new HitTestResult(HitTestResultType.Filter, c, i))
                                DrawDragTarget(e.Graphics, rcItem);

                            if (catCategories[c].Filters[i].Icon != null)
                            {
                                e.Graphics.DrawImage(catCategories[c].Filters[i].Icon,
                                  new Point(rcItemLabel.Left - pxIconIndent, rcItem.Top + (rcItem.Height - catCategories[c].Filters[i].Icon.Height) / 2 + 1));
                            }
                            e.Graphics.DrawString(catCategories[c].Filters[i].Title, fonFilter, bFilter, rcItemLabel, sf);
                            // The count is drawn in a separate colour just after the measured,
                            // possibly trimmed, title width.
                            if (catCategories[c].Filters[i].ItemCount > 0)
                            {
                                int pxTitleWidth = (int)e.Graphics.MeasureString(catCategories[c].Filters[i].Title, fonFilter, new Size(rcItemLabel.Width, rcItemLabel.Height), sf).Width + 1;
                                e.Graphics.DrawString(strCount, fonFilter, new SolidBrush(Color.FromArgb(65, 80, 200)), new Point(pxTitleWidth + rcItemLabel.Left, rcItemLabel.Top));
                            }
                            pxOffset += pxFilterHeight + pxFilterPadding;
                        }

                    }

                    // With no hidden rows, the hidden count works out to zero and "More" stays
                    // directly below the visible rows.
                    if (firstHiddenIndex == -1) firstHiddenIndex = catCategories[c].Filters.Count;

                    // The "More" row is placed back above the hidden items when they are expanded.
                    // The count used is Filters.Count - firstHiddenIndex, which is correct only
                    // because hidden items are sorted last.
                    Rectangle rcMore = new Rectangle(32, pxOffset -
                      (!catCategories[c].SubCollapsed ? (catCategories[c].Filters.Count - firstHiddenIndex) *
                      (pxFilterPadding + pxFilterHeight) : 0), pxUsableArea.Width, pxFilterHeight + pxFilterPadding);
                    // The "More" row starts at x 32 and ends level with the right edge of the
                    // filter rows.
                    rcMore.Width += -rcMore.Left + pxControlPaddingSide;

                    Rectangle rcMoreLabel = new Rectangle(rcMore.Left + pxFilterPadding + pxIconIndent, rcMore.Top + pxFilterPadding / 2 + 1,
                      rcMore.Width - pxControlPaddingSide - rcMore.Left, rcMore.Height);

                    if ((Highlighted.HitType == HitTestResultType.More && Highlighted.CategoryIndex == c)
                        || (DropTarget.HitType == HitTestResultType.More && DropTarget.CategoryIndex == c))
                    {
                        GDIHelper.DrawSelector(e.Graphics, rcMore.Left, rcMore.Top, rcMore.Width, rcMore.Height, 2);
                    }

                    // An empty category shows "[None]" in place of "More".
                    string moreText = (catCategories[c].Filters.Count > 0 ? "More" : "[None]");

                    e.Graphics.DrawString(moreText, fonFilter, bFilter, rcMoreLabel);

                    e.Graphics.SmoothingMode = SmoothingMode.None;
                    e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;

                    arrow = catCategories[c].SubCollapsed ? Properties.Resources.filter_arrow_collapsed : Properties.Resources.filter_arrow_expanded;

                    e.Graphics.DrawImage(arrow, new Rectangle(rcMore.Left + 18, (rcMore.Height - arrow.Height) / 2 + rcMore.Top,
                        arrow.Width, arrow.Height), new Rectangle(0, 0, arrow.Width, arrow.Height), GraphicsUnit.Pixel);

                    e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                    // Advances past the "More" slot. Together with the per-row steps, this gives
                    // the same total height that CalculateCategoryHeight returned.
                    pxOffset += pxFilterHeight + pxFilterPadding;
                }
            }
            //Gradiant
            int pxMaxSize = Math.Max(1, (int)(4 * (Math.Min(sbRight.Value, 25) / 25f)));
            float pxMaxOpacity = 255f * (Math.Min(sbRight.Value, 25) / 25f);

            for (int i = 0; i <= pxMaxSize; i++)
            {
                float percent = (float)(i) / pxMaxSize;
                float percentRemaining = ((float)pxMaxSize - i) / pxMaxSize;
                int pxOffsetFromMargin = (int)((percent) * (percent) * (pxUsableArea.Width / 3f));

                GDIHelper.DrawGradientLine(e.Graphics,
                    Color.FromArgb((int)(percentRemaining * pxMaxOpacity), 150, 150, 150),
                    new PointF(pxOffsetFromMargin + pxControlPaddingSide, pxUsableArea.Top - 7 + i),
                    new PointF(ClientRectangle.Width - pxOffsetFromMargin, pxUsableArea.Top - 7 + i));
            }

            // Painting is done, so TriggerRedraw may invalidate again.
            bDrawing = false;

        }

        /// <summary>
        /// Clearing the highlight when the pointer leaves also hides the tooltip and repaints.
        /// </summary>
        private void ctlSidebar_MouseLeave(object sender, EventArgs e)
        {
            Highlighted = new HitTestResult();
        }

        private void ctlSidebar_MouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel delta is used directly as pixels and clamped to the scroll range. The
            // sidebar then hit-tests again at the pointer, because different content is now under
            // it.
            int Moved = sbRight.Value - e.Delta;
            if (Moved > sbRight.Maximum - sbRight.LargeChange)
                Moved = sbRight.Maximum - sbRight.LargeChange;
            if (Moved < sbRight.Minimum)
                Moved = sbRight.Minimum;
            sbRight.Value = Moved;
            ctlSidebar_MouseMove(sender, new MouseEventArgs(MouseButtons.None, 0, e.X, e.Y, 0));

            TriggerRedraw();
        }
        /// <summary>
        /// A drag can start only from a filter row; headings and "More" do nothing here. The press
        /// point is kept for the 10-pixel threshold in ctlSidebar_MouseMove.
        /// </summary>
        private void ctlSidebar_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left
                && Highlighted.HitType == HitTestResultType.Filter)
            {
                Dragging = Highlighted;
                ptMouseDownPoint = e.Location;
            }
        }

        /// <summary>
        /// With no drag pending, the pointer only updates Highlighted. During a drag the highlight
        /// stays put and the hit test uses the half-row drag offset instead.
        /// </summary>
        private void ctlSidebar_MouseMove(object sender, MouseEventArgs e)
        {
            HitTestResult HitTestResult;
            if (Dragging.HitType == HitTestResultType.NULL)
            {
                HitTestResult = HitTest(e.X, e.Y - pxUsableArea.Top + sbRight.Value, false);
                Highlighted = HitTestResult;
            }
            else
            {
                HitTestResult = HitTest(e.X, e.Y - pxUsableArea.Top + sbRight.Value, true);
                if (!ActiveDragging && Dragging.HitType != HitTestResultType.NULL)
                {
                    // The drag becomes active after more than 10 pixels of movement on either
                    // axis, and the cursor changes to the drag bitmap.
                    if (Math.Abs(e.X - ptMouseDownPoint.X) > 10 || Math.Abs(e.Y - ptMouseDownPoint.Y) > 10)
                    {
                        ActiveDragging = true;
                        Cursor = new Cursor(new System.IO.MemoryStream(Properties.Resources.drag_drop_cursor));
                    }
                }
                else if (ActiveDragging)
                {
                    // Only rows and the "More" entry in the dragged row's own category can be drop
                    // targets. Anywhere else clears the target.
                    if ((HitTestResult.HitType == HitTestResultType.Filter ||
                        HitTestResult.HitType == HitTestResultType.More) &&
                        HitTestResult.CategoryIndex == Dragging.CategoryIndex)
                    {
                        if (DropTarget != HitTestResult)
                            DropTarget = HitTestResult;
                        TriggerRedraw();
                    }
                    else
                    {
                        DropTarget = new HitTestResult();
                        TriggerRedraw();
                    }
                }
            }
        }

        /// <summary>
        /// Without an active drag, releasing the button is a click. A drag dropped on the "More"
        /// entry makes the row hidden and gives it an Order after the current last row. A drag
        /// dropped on a row takes that row's Order and Hidden and pushes that row and the ones
        /// after it down.
        /// </summary>
        private void ctlSidebar_MouseUp(object sender, MouseEventArgs e)
        {
            if (!ActiveDragging)
            {
                ClickFilter(e);
            }
            else
            {
                // Filters are already sorted, so the last entry has the highest Order, and the
                // dragged row lands after it. UpdateFilters then re-sorts and renumbers.
                if (DropTarget.CategoryIndex == Dragging.CategoryIndex && DropTarget.HitType == HitTestResultType.More)
                {
                    //Just append it to the list

                    catCategories[Dragging.CategoryIndex].Filters[Dragging.FilterIndex].Hidden = true;
                    catCategories[Dragging.CategoryIndex].Filters[Dragging.FilterIndex].Order = catCategories[Dragging.CategoryIndex].Filters[catCategories[Dragging.CategoryIndex].Filters.Count - 1].Order + 1;
                    UpdateFilters();
                }
                else
                {
                    // For example, with Orders 0 to 4, dropping row 4 on row 1 gives the dragged
                    // row Order 1 and raises rows 1 to 3 to 2 to 4. Row 4 is skipped as the
                    // dragged row, so the sort yields 0, dragged, old 1, old 2, old 3.
                    if (Dragging != DropTarget && DropTarget.CategoryIndex == Dragging.CategoryIndex)
                    {
                        //Reorder everything here, insert into list
                        if (DropTarget.FilterIndex < catCategories[Dragging.CategoryIndex].Filters.Count)
                        {
                            catCategories[Dragging.CategoryIndex].Filters[Dragging.FilterIndex].Order = catCategories[DropTarget.CategoryIndex].Filters[DropTarget.FilterIndex].Order;
                            catCategories[Dragging.CategoryIndex].Filters[Dragging.FilterIndex].Hidden = catCategories[DropTarget.CategoryIndex].Filters[DropTarget.FilterIndex].Hidden;
                            for (int i = DropTarget.FilterIndex; i < catCategories[Dragging.CategoryIndex].Filters.Count; i++)
                            {
                                if (i != Dragging.FilterIndex)
                                    catCategories[Dragging.CategoryIndex].Filters[i].Order++;
                            }
                            UpdateFilters();
                        }
                        else
                        {
                            //Just append it to the end.
                            catCategories[Dragging.CategoryIndex].Filters[Dragging.FilterIndex].Order = catCategories[Dragging.CategoryIndex].Filters[catCategories[Dragging.CategoryIndex].Filters.Count - 1].Order + 1;
                            catCategories[Dragging.CategoryIndex].Filters[Dragging.FilterIndex].Hidden = catCategories[Dragging.CategoryIndex].Filters[catCategories[Dragging.CategoryIndex].Filters.Count - 1].Hidden;
                        }
                    }
                }
            }
            // Drag state is always reset, whether the release was a click or a drop.
            Cursor = Cursors.Default;
            ActiveDragging = false;
            Dragging = new HitTestResult();
            DropTarget = new HitTestResult();
            TriggerRedraw();
        }

        /// <summary>
        /// Focus changes only repaint the control.
        /// </summary>
        private void ctlSidebar_FocusChange(object sender, EventArgs e)
        {
            TriggerRedraw();
        }

        /// <summary>
        /// A right-click opens the label menu only over a row in the Labels category. The id is
        /// stored at this moment because the highlight changes as soon as the pointer moves.
        /// </summary>
        private void ctlSidebar_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right &&
                Highlighted.HitType == HitTestResultType.Filter &&
                Highlighted.CategoryIndex == 1)
            {
                LabelMenuHighlight = Highlighted;
                this.idLastRightClickedLabel = this.catCategories[1].Filters[LabelMenuHighlight.FilterIndex].idFilter;
                cxLabelAction.Show(this, e.Location);
            }
        }

        /// <summary>
        /// Arrow keys scroll by one row and Page Up/Down by LargeChange. Returning true consumes
        /// the key so it does not reach other key handling. The clamp uses Maximum and Minimum.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            int Moved = sbRight.Value;

            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Prior:
                case Keys.Next:

                    switch (keyData)
                    {
                        case Keys.Down:
                            Moved += sbRight.SmallChange;
                            break;
                        case Keys.Up:
                            Moved -= sbRight.SmallChange;
                            break;
                        case Keys.Next:
                            Moved += sbRight.LargeChange;
                            break;
                        case Keys.Prior:
                            Moved -= sbRight.LargeChange;
                            break;
                    }
                    sbRight.Value = Math.Max(Math.Min(Moved, sbRight.Maximum), sbRight.Minimum);
                    // Called directly so the highlight under the pointer refreshes even when the
                    // clamped Value did not change.
                    sbRight_ValueChanged(this, new EventArgs());
                    return true;

                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }
        /// <summary>
        /// Scrolling moves content under a stationary pointer, so the hit test runs again at the
        /// cursor's client position.
        /// </summary>
        private void sbRight_ValueChanged(object sender, EventArgs e)
        {
            Point ptMouse = PointToClient(Cursor.Position);
            ctlSidebar_MouseMove(sender, new MouseEventArgs(MouseButtons.None, 0, ptMouse.X, ptMouse.Y, 0));
            TriggerRedraw();
        }
        /// <summary>
        /// Fills the menu with plain title items. cxDashboards_Opening clears them and puts the
        /// cached menu items in their place whenever the menu opens.
        /// </summary>
        private void btnDashboard_MouseDown(object sender, MouseEventArgs e)
        {
            //Update Dashboard Menu
            cxDashboards.Items.Clear();

            if (Program.p.Dashboards != null)
            {
                DashboardList Dashboards = Program.p.Dashboards.GetList();

                foreach (Dashboard dashboard in Dashboards)
                    cxDashboards.Items.Add(dashboard.Title);
            }
        }

        /// <summary>
        /// Has no effect in the overview. For an existing workspace it opens the edit dialog, modal
        /// to the main window.
        /// </summary>
        private void btnConfig_Click(object sender, EventArgs e)
        {
            if (Program.CurrentFilter.idCurrentDashboard == -1)
                return;

            if (Program.p.Dashboards.ContainsKey(Program.CurrentFilter.idCurrentDashboard))
            {
                frmEditDashboard dlgD = new frmEditDashboard(Program.p.Dashboards[Program.CurrentFilter.idCurrentDashboard]);
                dlgD.ShowDialog(Program.MainWindow);
            }

        }

        /// <summary>
        /// Ends the menu highlight that Paint draws for the right-clicked label.
        /// </summary>
        private void cxLabelAction_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            LabelMenuHighlight = new HitTestResult();
        }
        /// <summary>
        /// The label form is checked for IsDisposed before it is shown. A disposed form is logged
        /// as an invalid label id instead of being shown.
        /// </summary>
        private void cxEdit_Click(object sender, EventArgs e)
        {
            frmEditLabel flblEdit = new frmEditLabel(idLastRightClickedLabel);
            if (!flblEdit.IsDisposed)
            {
                flblEdit.ShowDialog(this);
            }
            else
            {
                Program.Log.WriteLine(idLastRightClickedLabel + " was not a valid label id for editing.", LogErrorType.App);
            }
        }

        private void cxAdd_Click(object sender, EventArgs e)
        {
            frmAddLabel flblAdd = new frmAddLabel();
            flblAdd.ShowDialog(this);
        }

        /// <summary>
        /// Deletes the label only after a Yes confirmation. The sidebar itself does not rebuild
        /// here.
        /// </summary>
        private void cxDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete the selected label?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                LabelController.DeleteLabel(idLastRightClickedLabel);
            }
        }

        /// <summary>
        /// The workspace menu is regenerated on every opening, so its items and cached ids always
        /// match the current set of workspaces.
        /// </summary>
        private void cxDashboards_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UpdateDashboardList();
        }

        private void cxDashboards_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The clicked item is mapped back to an id through the list cached when the menu
            // opened.
            long idDashboard = MenuCachedDashboards.IdFromClicked(e.ClickedItem);
            // -2 is the id of the separator and the placeholder, which are not workspaces. -1 is
            // still passed on, because it selects the overview.
            if (idDashboard != -2)
                SwitchDashboard(idDashboard);
        }
    }
}
