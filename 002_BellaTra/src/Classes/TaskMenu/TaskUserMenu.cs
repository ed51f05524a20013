using System.Linq;
using System.Windows.Forms;

using BellaTra.Collections;
using BellaTra.Factories;
using BellaTra.Model;

namespace BellaTra.Classes.TaskMenu
{
    /// <summary>
    /// Defines a context menu for setting the responsible user of a given Task or TaskList.
    /// </summary>
    public sealed class TaskUserMenu : GenericTaskMenu
    {
        public TaskUserMenu(ToolStripMenuItem menu, Task task)
            : base(menu, task)
        {
            this.InitMenu();
        }

        public TaskUserMenu(ToolStripMenuItem menu, TaskList tasks)
            : base(menu, tasks)
        {
            this.InitMenu();
        }

        private void InitMenu()
        {
            // Both handlers are kept in fields so the same delegate instances can later be
            // detached from the parent drop-down and the menu.
            this.handlerClosing = new ToolStripDropDownClosingEventHandler(this.menu_Closing);
            this.handlerClicked = new ToolStripItemClickedEventHandler(this.menu_DropDownItemClicked);


            this.parent.Closing += handlerClosing;
            this.menu.DropDownItemClicked += handlerClicked;

            // The user list is built for the current dashboard, with the tasks' present
            // responsible user passed in, and cached so a clicked item can be mapped back to a
            // user id.
            CachedMenuItems = ListConversions.ToCachedMenuList(
                MenuFactory.GenerateUserMenu(Program.CurrentFilter.idCurrentDashboard, tasks.GetResponsible()));

            // Existing items are cleared first so that building the menu again does not append a
            // second copy of the user list.
            this.menu.DropDownItems.Clear();
            this.menu.DropDownItems.AddRange(
                CachedMenuItems.Select(s => s.MenuItem).ToArray());
        }

        private void menu_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // A false result from SetResponsible is logged as a bulk action failure; no exception
            // is raised to the menu. An item of another (earlier) menu on the same item is -1.
            long idUser = CachedMenuItems.IdFromClicked(e.ClickedItem);
            if (idUser != -1 && !this.tasks.SetResponsible(idUser))
            {
                Program.Log.ErrorBulkActionFailure();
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
