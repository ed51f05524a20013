using System;
using System.Collections.Generic;
using System.Drawing;

using BellaTra.Model.Filters;

namespace BellaTra
{
    /// <summary>
    /// A sidebar Category structure that organizes
    /// <see cref="TaskFilter">filters</see> (displayed, hidden or pinned)
    /// and related My Todo lists into categories (Projects, Tags, etc.)
    /// </summary>
    public class SidebarCategory
    {
        public String Title;
        public List<SidebarFilter> Filters = new List<SidebarFilter>();
        
        /// <summary>
        /// Indicates whether or not this category is unfolded or not.
        /// </summary>
        public bool Collapsed = false;
        /// <summary>
        /// Sub-categories start collapsed while the category itself starts expanded.
        /// </summary>
        public bool SubCollapsed = true;
        
        /// <summary>
        /// The sequence this category is set to appear in.
        /// (Absolute, non-user-settable value)
        /// </summary>
        public int Order = 0;

        // Positional Offsets //////
        /// <summary>
        /// The Poisition offset on the control's canvas to start drawing the category
        /// (Absolute)
        /// </summary>
        public int pxCurrentOffset;

        /// <summary>
        /// The total Vertical height of the category containing filters and/or sub-categories.
        /// </summary>
        public int pxCurrentHeight;

        /// <summary>
        /// The height of the manually-displayed Sub-Category (Pinned filters / custom lists).
        /// </summary>
        public int pxSubShownHeight;

        /// <summary>
        /// The height of the hidden list of Sub-Category filters.
        /// </summary>
        public int pxSubHiddenHeight;
    }

    /// <summary>
    /// A sidebar Filter structure that defines a TaskFilter to be associated with
    /// a sequence, category, and icon.  Since My Todo has a "flat" tag structure,
    /// this class will be mostly used for Folders and Lists.
    /// </summary>
    public class SidebarFilter
    {
        /// <summary>
        /// Id of the filter this entry stands for; SidebarPreference stores the same kind of id.
        /// </summary>
        public long idFilter;
        public String Title;
        /// <summary>
        /// Position of the filter within its category when ordered.
        /// </summary>
        public int Order = 0;
        public bool Hidden = false;
        public TaskFilter Filter;
        /// <summary>
        /// A public number indicating how many items are under this filter.
        /// (User-settable)
        /// </summary>
        public int ItemCount = 0;

        private Bitmap _Icon;
        /// <summary>
        /// A public accessor to the filter's icon.
        /// Setting the value automatically tags a method to resize the icon.
        /// </summary>
        public Bitmap Icon
        {
            get { return this._Icon; }
            set
            {
                _Icon = value;
                // Every assigned icon is shrunk in place to 22 pixels, so the getter returns the
                // resized bitmap, not the one that was set.
                GDIHelper.ShrinkIcon(ref _Icon, 22);
            }
        }
    }

    public class SidebarPreference
    {
        public long idFilter;
    }
}
