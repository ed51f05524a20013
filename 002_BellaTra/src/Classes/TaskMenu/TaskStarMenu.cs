using System.Linq;
using System.Windows.Forms;

using BellaTra.Collections;
using BellaTra.Factories;
using BellaTra.Model;

namespace BellaTra.Classes.TaskMenu
{
    /// <summary>
    /// Defines a context menu for setting the stars of a given Task or TaskList.
    /// </summary>
    public sealed class TaskStarMenu : GenericTaskMenu
    {
        public TaskStarMenu(ToolStripMenuItem menu, Task task)
            : base(menu, task)
        {
            this.InitMenu();
        }

        public TaskStarMenu(ToolStripMenuItem menu, TaskList tasks)
            : base(menu, tasks)
        {
            this.InitMenu();
        }

        private void InitMenu()
        {
            this.handlerClosing = new ToolStripDropDownClosingEventHandler(this.menu_Closing);
            this.handlerClicked = new ToolStripItemClickedEventHandler(this.menu_DropDownItemClicked);

            this.parent.Closing += handlerClosing;
            this.menu.DropDownItemClicked += handlerClicked;

            // The tasks' shared star count is checked; mixed counts (-1) check nothing.
            CachedMenuItems = ListConversions.ToCachedMenuList(MenuFactory.GenerateStarMenu(tasks.GetStar()));

            this.menu.DropDownItems.Clear();
            this.menu.DropDownItems.AddRange(
                CachedMenuItems.Select(s => s.MenuItem).ToArray());
        }

        private void menu_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // An item of another (earlier) menu on the same item is -1.
            long star = CachedMenuItems.IdFromClicked(e.ClickedItem);
            if (star != -1 && !this.tasks.SetStars((int)star))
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
