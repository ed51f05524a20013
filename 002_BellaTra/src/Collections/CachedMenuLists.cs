/*
 * Copies loosely typed sequences into the application's typed list classes, and maps menu items
 * back to API object ids. Each To…List method builds a new list and adds every element of the
 * source. A foreach with a typed loop variable casts each element, so an element of another type
 * throws InvalidCastException partway through. The Master… overloads copy only their Values.
 * CachedMenuList turns a menu position or a clicked ToolStripItem back into the id of the object
 * it shows, and returns -1 when there is no match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BellaTra.Factories;
using System.Windows.Forms;


namespace BellaTra.Collections
{
    public static partial class ListConversions
    {
        public static UserList ToUserList(this System.Collections.IEnumerable ien)
        {
            UserList ul = new UserList();
            foreach (BellaTra.Model.User u in ien) ul.Add(u);
            return ul;
        }
        public static TaskList ToTaskList(this System.Collections.IEnumerable ien)
        {
            TaskList tl = new TaskList();
            foreach (BellaTra.Model.Task t in ien) tl.Add(t);
            return tl;
        }
        public static LabelList ToLabelList(this System.Collections.IEnumerable ien)
        {
            LabelList ll = new LabelList();
            foreach (BellaTra.Model.Label l in ien) ll.Add(l);
            return ll;
        }
        public static UserList ToUserList(this MasterUserList ien)
        {
            UserList ul = new UserList();
            // Only the values are copied, so the master list's keys are dropped.
            foreach (BellaTra.Model.User u in ien.Values) ul.Add(u);
            return ul;
        }
        public static TaskList ToTaskList(this MasterTaskList ien)
        {
            TaskList tl = new TaskList();
            foreach (BellaTra.Model.Task t in ien.Values) tl.Add(t);
            return tl;
        }
        public static LabelList ToLabelList(this MasterLabelList ien)
        {
            LabelList ll = new LabelList();
            foreach (BellaTra.Model.Label l in ien.Values) ll.Add(l);
            return ll;
        }
        public static ActivityList ToActivityList(this System.Collections.IEnumerable ien)
        {
            ActivityList al = new ActivityList();
            foreach (BellaTra.Model.Activity a in ien) al.Add(a);
            return al;
        }
        public static CachedMenuList ToCachedMenuList(this System.Collections.IEnumerable ien)
        {
            CachedMenuList cml = new CachedMenuList();
            foreach (ApiObjectToolStripItem o in ien) cml.Add(o);
            return cml;
        }
    }

    public class CachedMenuList : List<ApiObjectToolStripItem>
    {
        public long IdFromIndex(int Index)
        {
            // Out-of-range positions give -1 rather than throwing. For example, with Count 3,
            // Index 3 fails the first test and Index -1 fails the second, while Index 0 to 2
            // return that item's id.
            if (Index > (this.Count - 1) || Index < 0) return -1;
            else return this[Index].id;
        }
        public long IdFromClicked(ToolStripItem Clicked)
        {
            ApiObjectToolStripItem foundMenuItem;
            // The clicked item is matched against each entry's MenuItem with ==, which for
            // ToolStripItem compares references. An equal-looking but separate item does not
            // match, and no match yields -1.
            if ((foundMenuItem = this.AsParallel().FirstOrDefault(s => s.MenuItem == Clicked)) != null)
                return foundMenuItem.id;
            else return -1;
        }
    }

}
