/*
 * Declares the child controls and menu items that InitializeComponent creates and wires, for use
 * by the TaskListView code. cxContext is the right-click menu whose entries act on every
 * highlighted task. cxStars, cxUsers and cxLabels are single-task drop-downs that a left click on
 * a row's star, avatar or labels area opens. sbRight scrolls the list, and lblEmptyList fills the
 * control when no task is shown.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace BellaTra
{
    public partial class TaskListView : UserControl
    {
		#region Designer
        private ContextMenuStrip cxContext;
        private ToolStripMenuItem cxBulkDelete;
        /// <summary>
        /// Value is a pixel offset, not a row number: row i is drawn at y = i * pxTaskHeight -
        /// Value.
        /// </summary>
        private VScrollBar sbRight;
        private CoolControls.CoolLabel lblEmptyList;
        private ToolTip ttTitle;
        private ToolStripMenuItem cxBulkComplete;
        private ToolStripMenuItem cxBulkNotComplete;
        private ContextMenuStrip cxStars;
        private ContextMenuStrip cxUsers;
        private ContextMenuStrip cxLabels;
        private ToolStripMenuItem cxBulkRename;
        private ToolStripMenuItem cxBulkStars;
        private ToolStripMenuItem cxBulkSchedule;
        private ToolStripMenuItem cxDueToday;
        private ToolStripMenuItem cxDueTomorrow;
        private ToolStripMenuItem cxDueNextWeek;
        private ToolStripMenuItem cxDueNextMonth;
        private ToolStripMenuItem cxBulkUsers;
        private ToolStripMenuItem cxBulkDashboards;
        private ToolStripMenuItem cxBulkReminder;
        private ToolStripMenuItem cxReminderNone;
        private ToolStripMenuItem cxReminder5Minutes;
        private ToolStripMenuItem cxReminder15Minutes;
        private ToolStripMenuItem cxReminder30Minutes;
        private ToolStripMenuItem cxReminder1Hour;
        private ToolStripMenuItem cxReminder2Hours;
        private ToolStripMenuItem cxReminder1Day;
        private ToolStripMenuItem cxReminder2Days;
        private ToolStripMenuItem cxReminderOnDate;
        private ToolStripMenuItem cxDueNone;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem cxBulkLabels;
        private ToolStripSeparator toolStripMenuItem2;
        #endregion
    }
}
