/*
 * Builds a dashboard submenu for one task or a list of tasks, and moves those tasks to the
 * dashboard the user picks. On construction it hooks the base class's parent drop-down Closing
 * event and this menu's item-click event. It then fills the menu from the dashboard menu generated
 * for the first task's dashboard, caching the items so that a click can be mapped back to a
 * dashboard id. A click clears the main list's selection and sets the dashboard on every task.
 * Closing the drop-down removes both handlers.
 */
namespace BellaTra.Classes.TaskMenu
{
    using BellaTra.Collections;
    using BellaTra.Factories;
    using BellaTra.Model;
    using System.Linq;
    using System.Windows.Forms;

    public sealed class TaskDashboardMenu : GenericTaskMenu
    {
        public TaskDashboardMenu(ToolStripMenuItem menu, Task task) : base(menu, task)
        {
            this.InitMenu();
        }

        public TaskDashboardMenu(ToolStripMenuItem menu, TaskList tasks) : base(menu, tasks)
        {
            this.InitMenu();
        }

        private void InitMenu()
        {
            // The delegates are kept in fields so that menu_Closing can remove the very same
            // instances it added.
            this.handlerClosing = new ToolStripDropDownClosingEventHandler(this.menu_Closing);
            this.handlerClicked = new ToolStripItemClickedEventHandler(this.menu_DropDownItemClicked);
            this.parent.Closing += this.handlerClosing;
            this.menu.DropDownItemClicked += this.handlerClicked;
            // The task list must not be empty, because the items are generated from the first
            // task's dashboard.
            this.CachedMenuItems = ListConversions.ToCachedMenuList(MenuFactory.GenerateDashboardMenu(this.tasks[0].idDashboard, true));
            // Clearing first keeps items from an earlier build from staying next to the new ones.
            this.menu.DropDownItems.Clear();
            // Only the wrapped ToolStripItems go into the menu, while the wrappers stay cached for
            // the id lookup in the click handler.
            this.menu.DropDownItems.AddRange(this.CachedMenuItems.Select<ApiObjectToolStripItem, ToolStripItem>(s => s.MenuItem).ToArray<ToolStripItem>());
        }

        private void menu_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            long idDashboard = this.CachedMenuItems.IdFromClicked(e.ClickedItem);
            // Picking the dashboard that is currently filtered does nothing, nor does an item of
            // another (earlier) menu on the same item (-1).
            if (idDashboard != Program.CurrentFilter.idCurrentDashboard && idDashboard != -1)
            {
                Program.MainWindow.taskList.ClearSelection(true);
                // SetDashboard tries every task and returns false if any one of them failed.
                if (!this.tasks.SetDashboard(idDashboard))
                {
                    Program.Log.ErrorBulkActionFailure();
                }
            }
        }

        private void menu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // The menu is built anew each time it opens, so this instance lets go of it on close.
            this.parent.Closing -= this.handlerClosing;
            this.menu.DropDownItemClicked -= this.handlerClicked;
        }
    }
}
