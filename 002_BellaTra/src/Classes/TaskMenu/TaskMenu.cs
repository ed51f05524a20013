/*
 * Builds the label submenu shown when one or more tasks are right-clicked, and applies a clicked
 * label to those tasks. The abstract base keeps the submenu, the affected tasks and whether this
 * is a bulk action, and walks the item's owners up to the enclosing ContextMenuStrip.
 * TaskLabelMenu fills the submenu with label items and hooks the strip's Closing event and the
 * submenu's DropDownItemClicked event. A label click toggles that label on the tasks. When the
 * strip is finally allowed to close, both handlers are detached.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using BellaTra.Model;
using BellaTra.Collections;
using BellaTra.Factories;

namespace BellaTra.Classes.TaskMenu
{
    // Generic Task Right-Click Menu (just inherit it and make it behave appropriately)
    public abstract class GenericTaskMenu
    {
        protected ToolStripMenuItem menu;
        protected TaskList tasks;
        protected Boolean IsBulk;
        protected ContextMenuStrip parent;
        protected CachedMenuList CachedMenuItems;

        protected ToolStripDropDownClosingEventHandler handlerClosing;
        protected ToolStripItemClickedEventHandler handlerClicked;

        /// <summary>
        /// Single-task form: the one task is wrapped in a new TaskList, and IsBulk stays false so
        /// label clicks keep the menu open.
        /// </summary>
        protected GenericTaskMenu(ToolStripMenuItem menu, Task task)
        {
            this.menu = menu;
            this.tasks = new TaskList();
            this.tasks.Add(task);
            this.IsBulk = false;

            this.FindParentContextMenu();
        }


        /// <summary>
        /// Bulk form: the caller's list is used as given, and IsBulk set to true lets the menu
        /// close after each click.
        /// </summary>
        protected GenericTaskMenu(ToolStripMenuItem menu, TaskList tasks)
        {
            this.menu = menu;
            this.tasks = tasks;
            this.IsBulk = true;

            this.FindParentContextMenu();
        }


        /// <summary>
        /// Attempt to find the parent contextmenu of this particular item
        /// </summary>
        protected void FindParentContextMenu()
        {
            try
            {
                // Walk it through until you find it.
                Object owner = this.menu;
                // Follows Owner links from the item upward; a cast that fails is caught below, and
                // parent is then left unset.
                while (!(owner is ContextMenuStrip))
                    owner = ((ToolStripMenuItem)owner).Owner;

                this.parent = owner as ContextMenuStrip;
                this.parent.Closing += this.handlerClosing;
            }

            catch
            {
                Console.WriteLine("Cannot get the first ContextMenuStrip parent of the passed menu item");
            }

        }
    }



    // Task Label right-clickmenu
    public sealed class TaskLabelMenu : GenericTaskMenu
    {
        private Boolean DontClose = false;


        public TaskLabelMenu(ToolStripMenuItem menu, Task task)
            : base(menu, task)
        {
            this.InitMenu();
        }


        public TaskLabelMenu(ToolStripMenuItem menu, TaskList tasks)
            : base(menu, tasks)
        {
            this.InitMenu();
        }


        private void InitMenu()
        {
            // The handlers are kept in fields so that menu_Closing can detach the same delegates
            // later.
            this.handlerClosing = this.menu_Closing;
            this.handlerClicked = this.menu_DropDownItemClicked;
            this.parent.Closing += this.handlerClosing;
            this.menu.DropDownItemClicked += this.handlerClicked;

            // Asks the factory for label items for the current dashboard, passing the ids of the
            // labels the tasks carry; the cached list is used later to map a clicked item back to
            // its id.
            this.CachedMenuItems = MenuFactory.GenerateLabelMenu(Program.CurrentFilter.idCurrentDashboard, this.tasks.GetLabelList().Select(s => s.id).ToList(), false).ToCachedMenuList();
            // Clears the submenu first so that only the generated label items are shown.
            this.menu.DropDownItems.Clear();
            this.menu.DropDownItems.AddRange(this.CachedMenuItems.Select(s => s.MenuItem).ToArray());
        }


        private void menu_DropDownItemClicked(Object sender, ToolStripItemClickedEventArgs e)
        {
            this.DontClose = true;
            // Sets the flag first so that, in single-task mode, the Closing event raised after
            // this click is cancelled.
            long idLabel = this.CachedMenuItems.IdFromClicked(e.ClickedItem);
            // Ids from -9 to -1 are the menu's commands: -2 opens the add-label dialog.
            if (idLabel < 0 && idLabel > -10)
            {
                this.DontClose = false;
                if (idLabel == -2)
                    new frmAddLabel().ShowDialog(Program.MainWindow);
                return;
            }
            // A click toggles the label: it is taken off every task when all of them have it,
            // and put on the others otherwise.
            bool remove = this.tasks.All(s => s.idLabels.Contains(idLabel));
            // Example: label 5 with three tasks, two of which carry it, gives remove false, so the
            // third task gains 5 and the other two keep it, with 5 moved to the end of their
            // lists. If all three carry it, 5 is removed from each. A task whose SetLabels fails
            // is logged, and the loop goes on with the rest.
            foreach (Task task in this.tasks)
            {
                List<long> idLabels = task.idLabels.Where(s => s != idLabel).ToList();
                if (!remove)
                    idLabels.Add(idLabel);
                if (!task.SetLabels(idLabels))
                    Program.Log.ErrorBulkActionFailure();
            }
        }


        private void menu_Closing(Object sender, ToolStripDropDownClosingEventArgs e)
        {
            // A label click in single-task mode keeps the menu open once, and the flag resets so
            // the next close goes through; bulk menus and other closes fall through and unhook
            // both handlers.
            if (this.DontClose && !this.IsBulk)
            {
                e.Cancel = true;
                this.DontClose = false;
            }
            else
            {
                if (this.handlerClosing != null && this.parent != null)
                    this.parent.Closing -= this.handlerClosing;

                if (this.handlerClicked != null && this.menu != null)
                    this.menu.DropDownItemClicked -= this.handlerClicked;
            }
        }
    }
}
