/*
 * An owner-drawn, scrollable list of tasks with mouse and keyboard multi-selection and per-task
 * and bulk menus. Every row has the same height, measured on Load, and sbRight.Value is a pixel
 * offset, so rows map to pixels by multiplying or dividing by pxTaskHeight. Paint draws only the
 * rows inside the clip rectangle through RenderTask, which lays each row out with GetTaskHotspots.
 * MouseMove finds the hovered row and the hotspot under the cursor, and MouseClick and
 * ProcessCmdKey use that to update inSelected, inAnchor and HighlightList, open the focused task
 * in the main window's detail view and show menus. Load must run before scrolling or mouse
 * handling, because pxTaskHeight is a divisor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using BellaTra.Services;

namespace BellaTra
{
    public partial class TaskListView : UserControl
    {
        /// <summary>
        /// The designer wires the other events, so MouseWheel is hooked here; UpdateTaskHotspots
        /// does nothing yet because nHover starts at -1.
        /// </summary>
        public TaskListView()
        {
            InitializeComponent();
            UpdateTaskHotspots();
            this.MouseWheel += new MouseEventHandler(TaskListView_MouseWheel);
        }

        /// <summary>
        /// The callers read any nonzero return as the key being down.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "GetAsyncKeyState")]
        private static extern short GetAsyncKeyStateWin32(Keys vKey);

        /// <summary>
        /// user32 is Windows' own; elsewhere the modifier keys Windows Forms tracks are read.
        /// </summary>
        private static short GetAsyncKeyState(Keys vKey)
        {
            // On Windows NT platforms the native call is used; elsewhere only Control.ModifierKeys
            // is read.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                return GetAsyncKeyStateWin32(vKey);
            // Any key other than the two Control keys is read as Shift, and left and right keys
            // are not told apart, so only Control and Shift can be queried this way.
            Keys modifier = (vKey == Keys.LControlKey || vKey == Keys.RControlKey) ? Keys.Control : Keys.Shift;
            // -32768 sets only the top bit, so the callers' nonzero test treats this result the
            // same as a native "key down" result.
            return (short)((Control.ModifierKeys & modifier) != 0 ? -32768 : 0);
        }

        #region Internal Class
        /// <summary>
        /// One clickable area of a row, with Region in row-relative coordinates where the row's
        /// top-left corner is (0, 0), tagged with the column it belongs to.
        /// </summary>
        private class Hotspot
        {
            public Rectangle Region;
            public HotspotType Type;

            public Hotspot() { }

            public Hotspot(HotspotType Type, Rectangle Region)
            {
                this.Type = Type;
                this.Region = Region;
            }

            public bool HitTest(int X, int Y)
            {
                return Region.Contains(X, Y);
            }

            public bool HitTest(Point pt)
            {
                return Region.Contains(pt);
            }

            /// <summary>
            /// Equality looks only at Type and ignores Region, so the Star hotspots of two
            /// different rows compare equal.
            /// </summary>
            public static bool operator ==(Hotspot ha1, Hotspot ha2)
            {
                if (ReferenceEquals(ha1, null) && ReferenceEquals(ha2, null)) return true;
                else if (ReferenceEquals(ha1, null) || ReferenceEquals(ha2, null)) return false;
                return ha1.Type == ha2.Type;
            }

            public static bool operator !=(Hotspot ha1, Hotspot ha2)
            {
                if (ReferenceEquals(ha1, null) && ReferenceEquals(ha2, null)) return false;
                else if (ReferenceEquals(ha1, null) || ReferenceEquals(ha2, null)) return true;
                return !(ha1.Type == ha2.Type);
            }

            public static bool operator ==(Hotspot ha, HotspotType hat)
            {
                if (ReferenceEquals(ha, null) && hat == null) return true;
                else if (ReferenceEquals(ha, null) || hat == null) return false;
                return ha.Type == hat;
            }

            public static bool operator !=(Hotspot ha, HotspotType hat)
            {
                if (ReferenceEquals(ha, null) && hat == null) return false;
                else if (ReferenceEquals(ha, null) || hat == null) return true;
                return !(ha.Type == hat);
            }

            /// <summary>
            /// Accepts either a Hotspot or a boxed HotspotType and matches on Type, like the
            /// operators.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj.GetType() == typeof(Hotspot))
                    return Type == ((Hotspot)obj).Type;
                else if (obj.GetType() == typeof(HotspotType))
                    return Type == (HotspotType)obj;
                return false;
            }

            public override int GetHashCode()
            {
                return Type.GetHashCode() ^ Type.GetHashCode();
            }

            public override string ToString()
            {
                return "[" + Type.ToString() + "] - " + Region.ToString();
            }
        }

        /// <summary>
        /// NULL means "no particular hotspot": GetTaskHotspots and RenderTask take it as "all
        /// columns". Task marks a point on a row that lies outside every hotspot.
        /// </summary>
        private enum HotspotType
        {
            NULL,
            Title,
            Status,
            Star,
            Responsible,
            Labels,
            Date,
            Task
        }
        #endregion


        #region Class Variables
        /// <summary>
        /// The tasks shown, in display order. Every row index in this class is an index into this
        /// list, and ReapplyFilter replaces the object instead of refilling it.
        /// </summary>
        public Collections.TaskList Items = new Collections.TaskList();

        private bool _ColumnStatus = true;
        /// <summary>
        /// Each Column* setter acts only on a real change. It rebuilds the hovered row's hotspots
        /// and redraws, because hiding a column shifts the X of every later column and of the
        /// title.
        /// </summary>
        public bool ColumnStatus
        {
            get { return _ColumnStatus; }
            set
            {
                if (_ColumnStatus != value)
                {
                    _ColumnStatus = value;
                    UpdateTaskHotspots();
                    TriggerRedraw();
                }
            }
        }

        private bool _ColumnStar = true;
        public bool ColumnStar
        {
            get { return _ColumnStar; }
            set
            {
                if (_ColumnStar != value)
                {
                    _ColumnStar = value;
                    UpdateTaskHotspots();
                    TriggerRedraw();
                }
            }
        }

        private bool _ColumnResponsible = true;
        public bool ColumnResponsible
        {
            get { return _ColumnResponsible; }
            set
            {
                if (_ColumnResponsible != value)
                {
                    _ColumnResponsible = value;
                    UpdateTaskHotspots();
                    TriggerRedraw();
                }
            }
        }

        private bool _ColumnDashboard = true;
        public bool ColumnDashboard
        {
            get { return _ColumnDashboard; }
            set
            {
                if (_ColumnDashboard != value)
                {
                    _ColumnDashboard = value;
                    UpdateTaskHotspots();
                    TriggerRedraw();
                }
            }
        }

        /// <summary>
        /// fonTitle also fixes the row height, because Load measures it to set pxFontHeight and
        /// pxTaskHeight.
        /// </summary>
        Font fonTitle = new Font("Calibri", 12, FontStyle.Bold);
        Font fonTitleStrikeOut = new Font("Calibri", 12, FontStyle.Bold | FontStyle.Strikeout);
        Font fonDueDate = new Font("Calibri", 9.5F);

        /// <summary>
        /// Due-date text is drawn in colLate for an overdue task that is not done, in colToday for
        /// a task due today and in colDefault otherwise. Titles of done tasks use colTitleDone.
        /// </summary>
        private static Color colTitle = Color.FromArgb(34, 65, 101);
        private static Color colTitleDone = Color.FromArgb(120, 120, 120);
        private static Color colDefault = Color.FromArgb(68, 68, 68);
        private static Color colLate = Color.FromArgb(140, 47, 47);
        private static Color colDone = Color.FromArgb(68, 68, 68);
        private static Color colToday = Color.FromArgb(75, 100, 218);

        Pen pDone = new Pen(colDone);

        /// <summary>
        /// Left inset of the first column and right inset of the due date. It is also the height of
        /// the fade that Paint draws at the bottom.
        /// </summary>
        const int pxControlSidePadding = 20;
        const int pxColumnPadding = 5;
        /// <summary>
        /// Height of every row in pixels, set on Load to 2.5 font heights plus 4. Until then it is
        /// 0, and the divisions by it in MouseMove, Paint and ProcessCmdKey cannot run.
        /// </summary>
        private int pxTaskHeight;
        private int pxFontHeight;
        Bitmap bmDefaultAvatar;

        /// <summary>
        /// Set by MouseMove to the hotspot under the cursor on the hovered row. The left-click
        /// switch and the hover glows in RenderTask read it.
        /// </summary>
        HotspotType CurrentHoverType = HotspotType.NULL;
        int nHover = -1; // Index of which task the user is hovering their mouse over, -1 if user in not hovering
        /// <summary>
        /// The focused row: the one the detail view shows, the one arrow keys move from and the one
        /// SelectedTask returns. -1 means no row is focused.
        /// </summary>
        int inSelected = -1; // Virgin highlighted task
        /// <summary>
        /// After a Ctrl-click deselect this can name a row that is not in HighlightList;
        /// ProcessCmdKey then moves from the anchor instead of the focused row.
        /// </summary>
        int inAnchor = -1; // Anchor of SHIFT-click ranges and arrow-key moves
        /// <summary>
        /// Indices of all highlighted rows. It can hold duplicates or indices past the end until
        /// NormalizeHighlight trims it, so readers go through that method or the Selected*
        /// properties.
        /// </summary>
        List<int> HighlightList = new List<int>();
        /// <summary>
        /// Only the hovered row's hotspots are kept, in row-relative coordinates, because
        /// hit-testing needs only that row.
        /// </summary>
        List<Hotspot> Hotspots = new List<Hotspot>(); // Generated areas of the tasks that a user can click on
        /// <summary>
        /// Set by UpdateScrollbar. Hotspot widths and selector widths depend on it, so it has to be
        /// current before hotspots are rebuilt.
        /// </summary>
        private Rectangle rUsableArea; // Area inside the scrollbar

        /// <summary>
        /// True for the length of a Paint. TriggerRedraw skips Invalidate while it is set, and
        /// Paint returns at once if it is entered again.
        /// </summary>
        private bool bDrawing = false;
        #endregion


        #region Menu Variables
        /// <summary>
        /// Each list holds a drop-down's items with their ids in the same order as the menu's
        /// Items. The ItemClicked handlers turn a clicked item's position into an id through these
        /// lists.
        /// </summary>
        Collections.CachedMenuList MenuCachedUsers = new Collections.CachedMenuList();
        Collections.CachedMenuList MenuCachedLabels = new Collections.CachedMenuList();
        Collections.CachedMenuList MenuCachedStars = new Collections.CachedMenuList();
        Collections.CachedMenuList MenuCachedDashboards = new Collections.CachedMenuList();

        // Temporary storage variable to save the ID of the task that user selects from the right-click menu
        long idTaskMenu = -1;

        // Temporary variable to store the labels being changed in the "Labels" sub-menu (since the menu can remain open while the user makes changes, we need a place to store the unsaved values)
        List<long> idLabelsMenu = new List<long>();
        #endregion


        /// <summary>
        /// Returns only the focused task, not the whole selection, or null when no row is focused.
        /// It normalizes first, so an index past the end is clamped to the last row.
        /// </summary>
        public Model.Task SelectedTask
        {
            get
            {
                NormalizeHighlight();
                if (inSelected == -1)
                    return null;

                return Items[inSelected];
            }
        }

        /// <summary>
        /// A new TaskList of the highlighted rows, built after NormalizeHighlight drops indices
        /// that no longer exist.
        /// </summary>
        public Collections.TaskList SelectedItems
        {
            get
            {
                NormalizeHighlight();
                return Items.GetList(HighlightList);
            }
        }

        /// <summary>
        /// Converts a row index to the row's rectangle in client coordinates. With rows of 54
        /// pixels and a scroll Value of 100, row 3 starts at y = 62. The rectangle spans the full
        /// client width, including the scrollbar.
        /// </summary>
        public Rectangle GetDerivedTaskHitBox(int index)
        {
            return new Rectangle(0, (index * pxTaskHeight) - sbRight.Value, this.ClientRectangle.Width, pxTaskHeight);
        }

        /// <summary>
        /// Shows or hides the empty-list label, processes pending window messages, then sizes the
        /// scrollbar and redraws.
        /// </summary>
        public void UpdateInterface()
        {
            UpdateEmptyListLabel();
            Application.DoEvents();
            UpdateScrollbar();
            this.TriggerRedraw();
        }

        /// <summary>
        /// Resets selection, anchor and hover. By default it also sends -1 to the main window's
        /// task view so that the view shows no task.
        /// </summary>
        public void ClearSelection(bool ClearDetailView = true)
        {
            this.HighlightList.Clear();
            this.inSelected = -1;
            this.inAnchor = -1;
            this.nHover = -1;

            if (ClearDetailView) Program.MainWindow.taskView.OpenTask(-1);
        }

        /// <summary>
        /// The focused row becomes the anchor if there is one, otherwise the current focused row,
        /// otherwise row 0, and that task opens in the detail view. Then every row from 0 to
        /// Count-1 is highlighted. On an empty list the highlight is only cleared.
        /// </summary>
        public void SelectAll()
        {
            if (Items.Count > 0)
            {
                NormalizeHighlight();

                if (inAnchor > -1) inSelected = inAnchor;
                else if (inSelected > -1) inAnchor = inSelected;
                else
                {
                    inSelected = 0;
                    inAnchor = 0;
                }

                Program.MainWindow.taskView.OpenTask(Items[inSelected].id);
            }
            
            HighlightList.Clear();
            for (int i = 0; i < Items.Count; i++) HighlightList.Add(i);
            NormalizeHighlight();
            this.TriggerRedraw();
        }

        /// <summary>
        /// The selection is cleared first because its indices belong to the old list. Items is then
        /// replaced with the tasks matching Program.CurrentFilter, and the view and the sort
        /// control are refreshed.
        /// </summary>
        public void ReapplyFilter()
        {
            ClearSelection();
            lock (Items)
            {
                Items = Program.p.Tasks.GetTasks(Program.CurrentFilter);
            }
            UpdateInterface();
            UpdateScrollbar();
            Program.MainWindow.taskSort.UpdateSortBy();
        }

        /// <summary>
        /// Invalidates the whole control but not its children, unless a paint is already running.
        /// </summary>
        private void TriggerRedraw()
        {
            if (!this.bDrawing)
                this.Invalidate(false);
        }

        private void TriggerRedraw(Rectangle DrawRegion)
        {
            if (!this.bDrawing)
                this.Invalidate(false);
        }

        /// <summary>
        /// All three read Items[nHover], so nHover must name a valid row. An invalid index throws
        /// inside each method's try block and is only logged, which leaves that menu's old items in
        /// place.
        /// </summary>
        private void UpdateMenuCache()
        {
            UpdateMenuCacheLabels();
            UpdateMenuCacheStars();
            UpdateMenuCacheUsers();
        }

        private void UpdateMenuCacheLabels()
        {
            try
            {
                // Builds the label menu for the hovered task's dashboard with its current labels
                // checked, then refills cxLabels in the same order as MenuCachedLabels so that
                // indices match in cxLabels_ItemClicked.
                MenuCachedLabels = Collections.ListConversions.ToCachedMenuList(Factories.MenuFactory.GenerateLabelMenu(Items[nHover].idDashboard, Items[nHover].idLabels, false));
                cxLabels.Items.Clear();
                cxLabels.Items.AddRange(MenuCachedLabels.Select(s => s.MenuItem).ToArray());
            }
            catch (Exception ex)
            {
                Program.Log.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name + "() -- Error: " + ex.Message, LogErrorType.NULL);
            }
        }

        private void UpdateMenuCacheUsers()
        {
            try
            {
                MenuCachedUsers = Collections.ListConversions.ToCachedMenuList(Factories.MenuFactory.GenerateUserMenu(Items[nHover].idDashboard, Items[nHover].idResponsible));
                cxUsers.Items.Clear();
                cxUsers.Items.AddRange(MenuCachedUsers.Select(s => s.MenuItem).ToArray());
            }
            catch (Exception ex)
            {
                Program.Log.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name + "() -- Error: " + ex.Message, LogErrorType.NULL);
            }
        }

        private void UpdateMenuCacheStars()
        {
            try
            {
                // Builds the star menu around the hovered task's current star value; each item's
                // cached id is the star value that cxStars_ItemClicked applies.
                MenuCachedStars = Collections.ListConversions.ToCachedMenuList(Factories.MenuFactory.GenerateStarMenu(Items[nHover].Star));
                cxStars.Items.Clear();
                cxStars.Items.AddRange(MenuCachedStars.Select(s => s.MenuItem).ToArray());
            }
            catch (Exception ex)
            {
                Program.Log.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name + "() -- Error: " + ex.Message, LogErrorType.NULL);
            }
        }

        /// <summary>
        /// Rebuilds the four bulk sub-menus from the current selection each time cxContext opens. A
        /// rebuild that takes more than 33 ms is logged as a performance entry.
        /// </summary>
        private void UpdateBulkMenuCache()
        {
            DateTime dtTotal = DateTime.Now;
            UpdateBulkMenuCacheLabels();
            UpdateBulkMenuCacheUsers();
            UpdateBulkMenuCacheStars();
            UpdateBulkMenuCacheDashboards();

            double EllapsedTotal = (DateTime.Now - dtTotal).TotalMilliseconds;
            if (EllapsedTotal > 33) Program.Log.WriteLine("Generating bulk action menu took " + EllapsedTotal.ToString() + " ms.", LogErrorType.Perf);
        }

        private void UpdateBulkMenuCacheLabels()
        {
            // Each bulk menu object is built on its designer item and the current selection, and
            // is stored in a Program field.
            Program.TaskLabelMenu = new Classes.TaskMenu.TaskLabelMenu(cxBulkLabels, SelectedItems);
        }

        private void UpdateBulkMenuCacheUsers()
        {
            Program.TaskUserMenu = new Classes.TaskMenu.TaskUserMenu(cxBulkUsers, SelectedItems);
        }

        private void UpdateBulkMenuCacheStars()
        {
            Program.TaskStarMenu = new Classes.TaskMenu.TaskStarMenu(cxBulkStars, SelectedItems);
        }

        private void UpdateBulkMenuCacheDashboards()
        {
            Program.TaskDashboardMenu = new Classes.TaskMenu.TaskDashboardMenu(cxBulkDashboards, SelectedItems);
        }

        /// <summary>
        /// Moves the TaskListView's scroll viewport to the top
        /// </summary>
        public void ScrollToTop()
        {
            sbRight.Value = 0;
        }

        /// <summary>
        /// Moves the TaskListView's scroll viewport to show a specific (0-based) index
        /// </summary>
        /// <param name="index"></param>
        private void ScrollToIndex(int index)
        {
            // Example with rows of 54 pixels and a 200-pixel view: row 5 spans 270 to 324. At
            // Value 0 its bottom is past 200, so Value becomes 124; its top is not above 124, so
            // Value stays there.
            int top = index * pxTaskHeight;
            int bottom = top + pxTaskHeight;
            // The bottom edge is checked first and the top edge last, so a row taller than the
            // view still shows its top. The view is the client area: a hidden scrollbar keeps an
            // old height.
            if (bottom > sbRight.Value + ClientRectangle.Height) sbRight.Value = (bottom - ClientRectangle.Height);
            if (top < sbRight.Value) sbRight.Value = top;
        }

        /// <summary>
        /// Checks if the list is large enough to determine if it is overflowing, and show/hide a scrollbar accordingly
        /// </summary>
        private void UpdateScrollbar()
        {
            // Changing control properties has to happen on the UI thread, so a call from another
            // thread is marshalled there with Invoke.
            if (sbRight.InvokeRequired)
            {
                Action d = delegate()
                {
                    this.UpdateScrollbar();
                };
                this.Invoke(d);
            }
            else
            {
                // Overflow is the number of pixels by which the rows, plus one, exceed the view.
                // Ten rows of 54 pixels in a 300-pixel view give 541 - 300 = 241.
                int Overflow = (Items.Count * pxTaskHeight) + 1 - this.ClientRectangle.Height;
                if (Overflow > 0)
                {
                    // A page is the view height minus 1.5 rows, but never less than one row: 300 -
                    // 81 = 219.
                    sbRight.LargeChange = Math.Max(pxTaskHeight, this.ClientRectangle.Height - (pxTaskHeight * 3 / 2));
                    // A user can drag Value only up to Maximum - LargeChange + 1, so LargeChange
                    // is added to Overflow to make the last pixel reachable. With the numbers
                    // above, Maximum = 460 and the largest Value is 242.
                    sbRight.Maximum = Overflow + sbRight.LargeChange;
                    // When the list shrinks, Value is pulled back so the view is not left scrolled
                    // past the last row.
                    if (sbRight.Value > sbRight.Maximum - sbRight.LargeChange) sbRight.Value = Math.Max(0, sbRight.Maximum - sbRight.LargeChange);
                    if (sbRight.Visible == false)
                        sbRight.Visible = true;
                    
                    this.TriggerRedraw();
                }
                else
                {
                    if (sbRight.Visible == true)
                    {
                        // When no overflow remains, the bar is hidden and its range drops to 0;
                        // this happens only once, when the bar goes from visible to hidden.
                        sbRight.Maximum = 0;
                        sbRight.Visible = false;
                        TriggerRedraw();
                    }
                }
                sbRight.Minimum = 0;


                // The drawable width leaves room for the scrollbar plus 2 pixels when the bar
                // shows, or a 3-pixel margin when it does not.
                rUsableArea = new Rectangle(0, 0, this.ClientRectangle.Width - (sbRight.Visible ? sbRight.Width + 2 : 3), this.ClientRectangle.Height);
            }
        }

        /// <summary>
        /// Displays label generating the "No tasks" message, depending on current framework state
        /// </summary>
        private void UpdateEmptyListLabel()
        {
            // Same thread marshalling as UpdateScrollbar. The label covers the whole control only
            // while Items is empty.
            if (lblEmptyList.InvokeRequired)
            {
                Action d = delegate()
                {
                    this.UpdateEmptyListLabel();
                };
                this.Invoke(d);
            }
            else
            {
                if (Items.Count > 0)
                    lblEmptyList.Visible = false;
                else
                {
                    lblEmptyList.Visible = true;
                }
            }
        }

        /// <summary>
        /// Only the hovered row's layout is kept. With no hover, the previous list stays until the
        /// hover changes.
        /// </summary>
        private void UpdateTaskHotspots()
        {
            if (!(nHover < 0))
                Hotspots = GetTaskHotspots(nHover);
        }

        /// <summary>
        /// Lays out one row. Icon columns go left to right from pxControlSidePadding, each moving
        /// OffsetX by its width plus pxColumnPadding. The due date is anchored to the right edge of
        /// rUsableArea, the title fills the space between the icons and the date, and the labels
        /// strip lies below the title. SpecificSpot can leave icon columns out, while Date, Title
        /// and Labels are always added. An index outside Items gives an empty list.
        /// </summary>
        private List<Hotspot> GetTaskHotspots(int index, HotspotType SpecificSpot = HotspotType.NULL)
        {
            if (index >= Items.Count || index < 0)
                return new List<Hotspot>();

            List<Hotspot> Hotspots = new List<Hotspot>();
            int OffsetX = pxControlSidePadding;
            Size reqsz;

            #region Status
            // Icons are centred vertically: in a 54-pixel row a 16-pixel icon gets Y = (54 - 16) /
            // 2 = 19.
            if (ColumnStatus)
            {
                reqsz = new Size(Properties.Resources.status_done.Width, Properties.Resources.status_done.Height);
                if (SpecificSpot == HotspotType.Status || SpecificSpot == HotspotType.NULL)
                    Hotspots.Add(new Hotspot(HotspotType.Status, new Rectangle(OffsetX, (pxTaskHeight - reqsz.Height) / 2, reqsz.Width, reqsz.Height)));

                OffsetX += reqsz.Width + pxColumnPadding;
            }
            #endregion

            #region Stars
            if (ColumnStar)
            {
                // The stars resource holds six stacked cells, so one cell is its full width and a
                // sixth of its height; RenderTask picks a cell row from 0 to 5.
                reqsz = new Size(Properties.Resources.stars.Width, Properties.Resources.stars.Height / 6);
                if (SpecificSpot == HotspotType.Star || SpecificSpot == HotspotType.NULL)
                    Hotspots.Add(new Hotspot(HotspotType.Star, new Rectangle(OffsetX, (pxTaskHeight - reqsz.Height) / 2, reqsz.Width, reqsz.Height)));

                OffsetX += reqsz.Width + pxColumnPadding;
            }
            #endregion

            #region Responsible
            if (ColumnResponsible)
            {
                // The avatar area is a fixed 16x16, the size of the image from
                // Program.GetUserAvatar16 that RenderTask draws unscaled.
                reqsz = new Size(16, 16);
                if (SpecificSpot == HotspotType.Star || SpecificSpot == HotspotType.NULL)
                    Hotspots.Add(new Hotspot(HotspotType.Responsible, new Rectangle(OffsetX, (pxTaskHeight - reqsz.Height) / 2, reqsz.Width, reqsz.Height)));

                OffsetX += reqsz.Width + pxColumnPadding;
            }
            #endregion

            // An extra gap separates the icon columns from the title and labels.
            OffsetX += pxColumnPadding;

            // The date area is the measured deadline text plus a padding gap plus the deadline
            // icon width. Its X is counted back from the right edge of rUsableArea, and the title
            // width is whatever space is left.
            int DateWidth = GDIHelper.MeasureDisplayStringSize(this.CreateGraphics(), Items[index].FriendlyDeadline, this.Font).Width + pxColumnPadding + Properties.Resources.task_deadline.Width;
            // Due Date on right side
            Hotspots.Add(new Hotspot(HotspotType.Date, new Rectangle(rUsableArea.Width - pxControlSidePadding - DateWidth - pxColumnPadding, (pxTaskHeight / 3) - (pxFontHeight / 2), DateWidth, pxFontHeight)));

            //Labels etc.
            Hotspots.Add(new Hotspot(HotspotType.Title, new Rectangle(OffsetX, (pxTaskHeight / 3) - (pxFontHeight / 2), rUsableArea.Width - pxControlSidePadding - DateWidth - pxColumnPadding - OffsetX, pxFontHeight)));
            // The labels strip starts one font height below the title line and runs to the right
            // inset. For the hovered row, RenderTask shrinks this hotspot to the size of the
            // labels actually drawn.
            Hotspots.Add(new Hotspot(HotspotType.Labels, new Rectangle(OffsetX + pxColumnPadding, (pxTaskHeight / 3) + (pxFontHeight / 2), rUsableArea.Width - pxControlSidePadding - OffsetX - pxColumnPadding, pxFontHeight)));
            return Hotspots;
        }

        /// <summary>
        /// Draws one row at its scrolled position. The selector background comes first, then the
        /// content of each hotspot, at the row's top-left (pTop) plus the hotspot's row-relative
        /// Region.
        /// </summary>
        private void RenderTask(Graphics g, int TaskIndex, HotspotType SpecificSpot = HotspotType.NULL)
        {
            Model.Task t = Items[TaskIndex];
            // The origin moves up by the scroll offset, so a row with index i starts at i *
            // pxTaskHeight - Value.
            Point Origin = new Point(0, -sbRight.Value);
            Point pTop = new Point(Origin.X + 1, Origin.Y + (pxTaskHeight * TaskIndex));
            g.ResetTransform();

            // Determine visual state of item
            int nSelector = -1;
            // nSelector picks the style DrawSelector paints, and the order of these tests matters:
            // a focused row under the mouse gets 4, not 2. Value 0 draws only a grey rounded
            // outline, and -1 draws nothing.
            if ((inSelected == TaskIndex && this.Focused) || (HighlightList.Contains(TaskIndex) && nHover == TaskIndex)) nSelector = 4; // Selected with Focus (or SHIFT-hover)
            else if (nHover == TaskIndex) nSelector = 2; // Hover
            else if (HighlightList.Contains(TaskIndex) && !this.Focused) nSelector = 1; // Selected without Focus
            else if (HighlightList.Contains(TaskIndex)) nSelector = 3; // Selected with Focus
            else if (inAnchor == TaskIndex) nSelector = 0; // The anchor, not selected (SHIFT held)

            if (nSelector == 0) GDIHelper.DrawRoundRect(g, new Pen(Color.FromArgb(218, 218, 218)), pTop.X + 1, (pTop.Y + 1), rUsableArea.Width - 2, pxTaskHeight - 2, 4);
            if (nSelector > 0) GDIHelper.DrawSelector(g, pTop.X, pTop.Y, rUsableArea.Width, pxTaskHeight, nSelector);

            // The hotspots are computed fresh for this row, because the Hotspots field holds only
            // the hovered row.
            var TaskHotspots = GetTaskHotspots(TaskIndex, SpecificSpot);

            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            foreach (Hotspot i in TaskHotspots)
            {
                // Draw status indicator
                if (i.Type == HotspotType.Status)
                {
                    if (CurrentHoverType == HotspotType.Status && nHover == TaskIndex)
                    {
                        GDIHelper.DrawGlow(g, pTop.X + i.Region.X - 12, pTop.Y + i.Region.Y - 8, i.Region.Width + 24, i.Region.Height + 16,
                            Color.FromArgb(255, 255, 255), Color.FromArgb(0, 255, 255, 255));
                    }
                    // Picks the done or undone status image from the task's status, scaled to the
                    // hotspot.
                    g.DrawImage((t.Status == Model.Base.TaskStatusValue.Done) ? Properties.Resources.status_done : Properties.Resources.status_undone, pTop.X + i.Region.X, pTop.Y + i.Region.Y, i.Region.Width, i.Region.Height);
                }

                // Draw Stars
                if (i.Type == HotspotType.Star || i.Type == HotspotType.NULL)
                {
                    if (CurrentHoverType == HotspotType.Star && nHover == TaskIndex)
                    {
                        GDIHelper.DrawGlow(g, pTop.X + i.Region.X, pTop.Y + i.Region.Y - 0, i.Region.Width, i.Region.Height, Color.FromArgb(255, 255, 255), Color.FromArgb(0, 255, 255, 255));
                    }
                    // The star value is scaled by 10 and limited to 50, with negatives taken as
                    // their absolute value. A star of 3 gives 30, so the sprite cell is column 0,
                    // row 3.
                    int star_adj = Math.Min(50, Math.Abs((int)Math.Round((double)t.Star * 10)));
                    int star_x = (star_adj % 10) * i.Region.Width;
                    int star_y = (star_adj / 10) * i.Region.Height;
                    g.DrawImage(Properties.Resources.stars, pTop.X + i.Region.X, pTop.Y + i.Region.Y, new RectangleF(star_x, star_y, i.Region.Width, i.Region.Height), GraphicsUnit.Pixel);
                }

                // Draw Avatar
                if (i.Type == HotspotType.Responsible || i.Type == HotspotType.NULL)
                {
                    if (CurrentHoverType == HotspotType.Responsible && nHover == TaskIndex)
                        GDIHelper.DrawGlow(g, pTop.X + i.Region.X - 8, pTop.Y + i.Region.Y - 8, i.Region.Width + 16, i.Region.Height + 16,
                            Color.FromArgb(255, 255, 255), Color.FromArgb(0, 255, 255, 255));

                    g.DrawImageUnscaled(Program.GetUserAvatar16(t.idResponsible, true), pTop.X + i.Region.X, pTop.Y + i.Region.Y);
                }

                // Print due date
                if (i.Type == HotspotType.Date || i.Type == HotspotType.NULL)
                {
                    // nWidth counts the pixels reserved from the control's right edge as the icon
                    // and text are placed leftward. It starts at 10 plus the scrollbar width when
                    // the bar shows.
                    int nWidth = 10 + (sbRight.Visible ? sbRight.Width : 0);

                    // Draw Repeating or Due Date icon
                    if (t.RepeatingInterval != Model.Base.TaskRepeatingIntervalValue.NULL && t.RepeatingValue > 0)
                    {
                        // A repeating task shows the recurring icon instead of the deadline icon,
                        // even when it also has a deadline.
                        nWidth += Properties.Resources.task_recurring.Width;
                        g.DrawImageUnscaled(Properties.Resources.task_recurring, ((this.ClientRectangle.Width) - nWidth), Origin.Y + ((pxFontHeight * 4) / 6) + (pxTaskHeight * TaskIndex));
                    }
                    else if (t.Deadline.Valid)
                    {
                        nWidth += Properties.Resources.task_deadline.Width;
                        g.DrawImage(Properties.Resources.task_deadline, ((this.ClientRectangle.Width) - nWidth), Origin.Y + ((pxFontHeight * 4) / 7) + (pxTaskHeight * TaskIndex), Properties.Resources.task_deadline.Width, Properties.Resources.task_deadline.Height);
                    }

                    nWidth += 2;

                    // The date text is right-aligned in a box that ends nWidth pixels from the
                    // right edge, so it sits just left of the icon.
                    if (t.Deadline.Valid)
                    {
                        string friendlyDueDate = t.FriendlyDeadline;

                        Color DueDateColor;
                        // A done task is never coloured as late; the today colour applies only
                        // when the late test fails.
                        if (t.Deadline.IsLate() && t.Status != Model.Base.TaskStatusValue.Done)
                            DueDateColor = colLate;
                        else
                            if (t.Deadline.IsToday()) DueDateColor = colToday;
                            else
                                DueDateColor = colDefault;

                        TextRenderer.DrawText(g, friendlyDueDate, fonDueDate, new Rectangle(0, (pxTaskHeight * TaskIndex) + Origin.Y + pxFontHeight / 2, this.ClientRectangle.Width - nWidth, pxTaskHeight), DueDateColor, TextFormatFlags.Right);
                        nWidth += TextRenderer.MeasureText(g, friendlyDueDate, fonTitle).Width;
                    }
                }

                if (i.Type == HotspotType.Title || i.Type == HotspotType.NULL)
                {
                    // MaxWidth is a character count taken as a third of the control's pixel width.
                    // At 600 pixels, titles longer than 200 characters are cut to 200 characters
                    // plus "...". EndEllipsis then trims the text to the width of the Title
                    // hotspot.
                    int MaxWidth = this.ClientRectangle.Width / 3;
                    string Title;
                    if (t.Title.Length > MaxWidth) Title = t.Title.Substring(0, MaxWidth).Replace("&", "&&") + "...";
                    else Title = t.Title;
                    // & is doubled because TextRenderer reads a single & as a mnemonic prefix and
                    // would not draw it.
                    TextRenderer.DrawText(g, Title.Replace("&", "&&"), (t.Status == Model.Base.TaskStatusValue.Done) ? fonTitleStrikeOut : fonTitle, new Rectangle(pTop.X + i.Region.X, pTop.Y + i.Region.Y, i.Region.Width, i.Region.Height), (t.Status == Model.Base.TaskStatusValue.Done) ? colTitleDone : colTitle, TextFormatFlags.EndEllipsis);
                }

                // Draw Labels
                if (i.Type == HotspotType.Labels || i.Type == HotspotType.NULL)
                {
                    if (null != t.idLabels)
                    {
                        Collections.MasterLabelList MasterLabels = Program.p.Labels;
                        // Keeps only the master labels whose ids appear in the task's list, in the
                        // master list's order.
                        Collections.LabelList LabelItems =
                            Collections.ListConversions.ToLabelList(
                                MasterLabels
                                    .Where(s => t.idLabels.Contains(s.Value.id)) // Remove labels that aren't the labels we want
                                    .Select(s => s.Value) // Convert to a Label object
                            );
                        Size DrawnLabelSize = LabelItems.Render(g, new Rectangle(pTop.X + i.Region.X, pTop.Y + i.Region.Y, i.Region.Width, i.Region.Height), false, CurrentHoverType == HotspotType.Labels && nHover == TaskIndex);
                        Hotspot LabelRegion = Hotspots.FirstOrDefault(s => s.Type == HotspotType.Labels);
                        // The hotspots are the hovered row's, so only that row's drawn labels size
                        // them, and label hit-testing follows the drawn size.
                        if (LabelRegion != null && nHover == TaskIndex) LabelRegion.Region.Size = DrawnLabelSize;
                    }
                    // Labels is the last hotspot GetTaskHotspots adds, so leaving the loop here
                    // skips nothing in a full layout.
                    break;
                }
            }
        }

        /// <summary>
        /// The tasks are collected before ClearSelection, because that call empties HighlightList
        /// and also blanks the detail view. A false result from Delete only produces a warning.
        /// </summary>
        private void DeleteSelectedTasks(bool Confirm = true)
        {
            // Confirm user's action if they haven't already
            if (Confirm && !UserConfirmation.ConfirmAction("Are you sure you want to delete the selected tasks?")) return;

            // Fetch list of the tasks
            var tasks = Items.GetList(HighlightList);

            // Clear the selection indexes
            ClearSelection();

            // Delete tasks
            if (!tasks.Delete())
                Program.Log.NotifyUser("Some or all of the actions could not be completed.", NotificationType.Warning);

            UpdateScrollbar();

            // Redraw control
            TriggerRedraw();
        }

        /// <summary>
        /// Marks the selected tasks as Complete/Undone (action depends on current mixed selection status)
        /// </summary>
        private void ToggleStatusSelectedTasks()
        {
            // Works on the normalized highlight; with nothing selected it returns without any
            // change.
            Collections.TaskList tl = GetSelectedTasks();
            if (tl.Count == 0)
                return;

            // Assume if any task is Undone, we want to Complete all items
            Model.Base.TaskStatusValue status = tl.GetStatus();
            // GetStatus on the whole list decides the action: only a list reported as Done is set
            // to Undone, and every other result sets all tasks to Done.
            if (status == Model.Base.TaskStatusValue.Done) tl.SetStatus(Model.Base.TaskStatusValue.Undone);
            else tl.SetStatus(Model.Base.TaskStatusValue.Done);
        }

        private void SetStatusSelectedTasks(bool Complete)
        {
            NormalizeHighlight();
            // Normalizes first, so indices past the end are not passed to GetList.
            Items.GetList(HighlightList).SetStatus(Complete ? Model.Base.TaskStatusValue.Done : Model.Base.TaskStatusValue.Undone);
        }

        private void SetStarsSelectedTasks(int Star)
        {
            NormalizeHighlight();
            Items.GetList(HighlightList).SetStars(Star);
        }

        private void SetResponsibleSelectedTasks(long idResponsible)
        {
            NormalizeHighlight();
            Items.GetList(HighlightList).SetResponsible(idResponsible);
        }

        private void SetResponsibleSelectedTasks(Model.User Responsible)
        {
            // A null user, or one not in the project's user dictionary, is ignored without any
            // change.
            if (Responsible == null || !Program.p.Users.ContainsKey(Responsible.id)) return;

            SetResponsibleSelectedTasks(Responsible.id);
        }

        /// <summary>
        /// Inserts into the main window's task list at position 0, then moves every stored index
        /// down by one so the same tasks stay selected. A selection of {0, 2} becomes {1, 3}. The
        /// view then scrolls to the top.
        /// </summary>
        public void InsertTask(Model.Task Task)
        {
            Program.MainWindow.taskList.Items.Insert(0, Task);
            if (inAnchor >= 0) inAnchor++;
            if (inSelected >= 0) inSelected++;
            for (int i=0; i<HighlightList.Count; i++) HighlightList[i]++;
            NormalizeHighlight();

            ScrollToIndex(0);
            UpdateEmptyListLabel();
            UpdateScrollbar();
            TriggerRedraw();
        }

        private Collections.TaskList GetSelectedTasks()
        {
            NormalizeHighlight();
            return Items.GetList(HighlightList);
        }

        /// <summary>
        /// This also adds the anchor to HighlightList when it is the focused row; a
        /// row just deselected with Ctrl-click stays out.
        /// </summary>
        private void NormalizeHighlight()
        {
            // Normalize the anchor
            if (inAnchor != -1 && inAnchor == inSelected) HighlightList.Add(inAnchor);
            // Drops highlighted indices below 0 or past the last row, removes duplicates, clamps
            // inSelected and inAnchor to the last row, and adds inSelected back if it is missing.
            // These steps run only while something is highlighted. With 5 items, {1, 7, 1, -1}
            // becomes {1}. A null or empty Items resets all selection.
            if (Items != null && Items.Count > 0)
            {
                if (HighlightList.Count > 0)
                {
                    List<int> outOfRange = HighlightList.Where(s => s < 0).ToList();
                    outOfRange.AddRange(HighlightList.Where(s => s > Items.Count - 1).ToList());
                    outOfRange = outOfRange.OrderByDescending(s => s).Distinct().ToList();
                    foreach (int s in outOfRange) HighlightList.Remove(s);
                    HighlightList = HighlightList.Distinct().ToList();

                    if (inSelected > Items.Count - 1)
                    {
                        inSelected = Items.Count - 1;
                    }

                    if (inAnchor > Items.Count - 1)
                    {
                        inAnchor = Items.Count - 1;
                    }

                    if (inSelected >= 0)
                    {
                        if (!HighlightList.Contains(inSelected))
                            HighlightList.Add(inSelected);
                    }
                }
            }
            else
            {
                HighlightList.Clear();
                inSelected = -1; inAnchor = -1;
            }
        }

        /// <summary>
        /// Turns a negative index, or any index into an empty list, into -1.
        /// </summary>
        private int NormalizeIndex(int index)
        {
            if (index < 0 || Items.Count == 0 || index > Items.Count)
                return -1;

            return index;
        }

        private void NormalizeHoverItem()
        {
            // -1 remains the "no hover" value; an index past the last row or below -1 is reset to
            // it.
            if (nHover > Items.Count - 1 || nHover < -1) nHover = -1;
        }

        /// <summary>
        /// Some software leaves the GetAsyncKeyState stuck in a pressed state, this function seeks to clear them if so
        /// </summary>
        private static void ClearStickyAsyncKeyState()
        {
            // The results are discarded; only the reads themselves matter, and they run before the
            // real reads in MouseClick.
            GetAsyncKeyState(Keys.LControlKey);
            GetAsyncKeyState(Keys.RControlKey);
            GetAsyncKeyState(Keys.LShiftKey);
            GetAsyncKeyState(Keys.RShiftKey);
        }

        #region Event Functions


        private void TaskListView_Load(object sender, EventArgs e)
        {
            // The row height comes from measuring a sample string in fonTitle on the control's own
            // window. A font height of 20 gives rows of 20 * 5 / 2 + 4 = 54 pixels and a
            // SmallChange of 36.
            pxFontHeight = GDIHelper.MeasureDisplayStringSize(Graphics.FromHwnd(this.Handle), "Welrevo", fonTitle).Height;
            pxTaskHeight = (pxFontHeight * 5) / 2 + 4;
            sbRight.SmallChange = pxTaskHeight * 2/3;

            // The default avatar is the resource scaled to 16x16 with its four corner pixels faded
            // to alpha 50.
            bmDefaultAvatar = new Bitmap(16, 16);
            Graphics g = Graphics.FromImage(bmDefaultAvatar);
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.DrawImage(Properties.Resources.default_avatar, 0, 0, 16, 16);
            bmDefaultAvatar.SetPixel(0, 0, Color.FromArgb(50, bmDefaultAvatar.GetPixel(0, 0)));
            bmDefaultAvatar.SetPixel(bmDefaultAvatar.Width - 1, 0, Color.FromArgb(50, bmDefaultAvatar.GetPixel(bmDefaultAvatar.Width - 1, 0)));
            bmDefaultAvatar.SetPixel(0, bmDefaultAvatar.Height - 1, Color.FromArgb(50, bmDefaultAvatar.GetPixel(0, bmDefaultAvatar.Height - 1)));
            bmDefaultAvatar.SetPixel(bmDefaultAvatar.Width - 1, bmDefaultAvatar.Height - 1, Color.FromArgb(50, bmDefaultAvatar.GetPixel(bmDefaultAvatar.Width - 1, bmDefaultAvatar.Height - 1)));
            g.Dispose();
            // The focus handlers only redraw, so the selector switches between its focused and
            // unfocused styles. They are not attached in the designer or when there is no parent
            // yet.
            if (!DesignMode)
            {
                if (this.Parent != null)
                {
                    this.Parent.LostFocus += new EventHandler(TaskListView_FocusChange);
                    this.Parent.GotFocus += new EventHandler(TaskListView_FocusChange);
                    this.Parent.Leave += new EventHandler(TaskListView_FocusChange);
                    this.Parent.Enter += new EventHandler(TaskListView_FocusChange);
                    this.LostFocus += new EventHandler(TaskListView_FocusChange);
                    this.GotFocus += new EventHandler(TaskListView_FocusChange);
                }
            }
        }

        private void TaskListView_Resize(object sender, EventArgs e)
        {
            // UpdateScrollbar runs first because it sets rUsableArea, and the rebuilt hotspots
            // take their widths from it.
            this.UpdateScrollbar();
            this.UpdateTaskHotspots();
            this.TriggerRedraw();
        }

        private void TaskListView_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the control clears the hover, so no row keeps its hover style.
            nHover = -1;
            TriggerRedraw();
        }

        /// <summary>
        /// Maps the cursor to a row by adding the scroll offset and dividing by the row height.
        /// Rows past the end and points over the scrollbar give -1. The hotspot under the cursor is
        /// then looked up in row-relative coordinates, and Task is used when none matches.
        /// </summary>
        private void TaskListView_MouseMove(object sender, MouseEventArgs e)
        {
            int nFormerHover = nHover;
            HotspotType LastHoverType = CurrentHoverType;
            if (e.Y == 0) nHover = -1; // If hovering outside above task list, then discard hover
            // Example: y = 40 at Value 100 with 54-pixel rows gives (40 + 100) / 54 = row 2.
            nHover = (e.Y + sbRight.Value) / pxTaskHeight; NormalizeHoverItem();
            Rectangle rClient = this.ClientRectangle;
            if (sbRight.Visible) rClient.Width -= (sbRight.Width + 2);
            if (!rClient.Contains(e.X, e.Y)) nHover = -1;

            // The tooltip is hidden on every move; MouseHover shows it again once the pointer
            // rests.
            ttTitle.Hide(this);

            // The hotspots are rebuilt only when the row changes, because they hold the layout of
            // one row.
            if (nHover != nFormerHover)
                UpdateTaskHotspots();

            if (nHover >= 0)
            {
                Point relativemouse = e.Location;
                Point top = GetDerivedTaskHitBox(nHover).Location;
                // Moves the point into the row-relative frame in which the hotspots are stored.
                relativemouse.Offset(-top.X, -top.Y);

                Hotspot h = Hotspots.FirstOrDefault(s => s.Region.Contains(relativemouse));
                if (h != null) CurrentHoverType = h.Type;
                else CurrentHoverType = HotspotType.Task;
            }

            // A redraw is requested only when the row or the hovered hotspot has changed, so plain
            // movement inside one hotspot repaints nothing.
            if (nHover != nFormerHover || CurrentHoverType != LastHoverType)
            {
                // If it's adjasent tasks (i.e. if it's just the mouse traveled downwards), trigger a combined redraw for both tasks
                if (nHover >= 0 && nFormerHover >= 0 && Math.Min(nHover, nFormerHover) == Math.Max(nHover, nFormerHover) - 1)
                {
                    Rectangle rCombinedTasks = GetDerivedTaskHitBox(Math.Min(nHover, nFormerHover));
                    rCombinedTasks.Height += pxTaskHeight;
                    TriggerRedraw(rCombinedTasks);
                }
                else
                {
                    if (nHover >= 0)
                        TriggerRedraw(GetDerivedTaskHitBox(nHover));
                    if (nHover != nFormerHover && nFormerHover >= 0)
                        TriggerRedraw(GetDerivedTaskHitBox(nFormerHover));
                }
            }
        }

        private void TaskListView_MouseClick(object sender, MouseEventArgs e)
        {
            // Replaying the move first makes nHover and CurrentHoverType match the click point,
            // even without an earlier MouseMove.
            TaskListView_MouseMove(sender, e);
            NormalizeHoverItem();
            if (nHover == -1) return;

            if (e.Button == MouseButtons.Middle)
            {
                return;
            }

            /* CONDITIONS */
            ClearStickyAsyncKeyState();
            // The modifier state is read through GetAsyncKeyState right after the reads in
            // ClearStickyAsyncKeyState.
            bool bControlKey = GetAsyncKeyState(Keys.LControlKey) != 0 || GetAsyncKeyState(Keys.RControlKey) != 0;
            bool bShiftKey = GetAsyncKeyState(Keys.LShiftKey) != 0 || GetAsyncKeyState(Keys.RShiftKey) != 0;

            if (!bControlKey && !bShiftKey)
            {
                if (!(e.Button == MouseButtons.Right))
                {
                    // A plain left click makes the clicked row the only highlighted row, the
                    // focused row and the anchor.
                    HighlightList.Clear();
                    inSelected = nHover;
                    HighlightList.Add(inSelected);
                    inAnchor = inSelected;
                }
                else
                {
                    // A right-click on an empty selection selects the row. A right-click on a
                    // selected row keeps the group, so bulk menus act on all of them.
                    if (HighlightList.Count == 0) inSelected = inAnchor = nHover;
                    else
                        if (HighlightList.Contains(nHover)) inSelected = nHover;
                        else
                        {
                            // A right click outside the current selection replaces it with the
                            // clicked row, as a left click would.
                            HighlightList.Clear();
                            inSelected = inAnchor = nHover;
                            HighlightList.Add(inSelected);
                        }
                    NormalizeHighlight();
                }
                // Normalizing adds the focused row to the highlight, then that task opens and is
                // scrolled fully into view.
                NormalizeHighlight();
                if (inSelected >= 0)
                {
                    Program.MainWindow.taskView.OpenTask(Items[inSelected].id);
                    ScrollToIndex(inSelected);
                }
            }
            else if (bControlKey && !bShiftKey)
            {
                // A Ctrl left click on a highlighted row removes it, clears focus if it was
                // focused and keeps it as the anchor. A Ctrl right click only moves focus and
                // anchor there, so the group stays highlighted for the bulk menu.
                if (HighlightList.Contains(nHover))
                {
                    if (e.Button == MouseButtons.Right)
                    {
                        inSelected = nHover;
                        inAnchor = nHover;
                    }
                    else
                    {
                        HighlightList.Remove(nHover);
                        if (inSelected == nHover) inSelected = -1;
                        inAnchor = nHover;
                    }

                    // inAnchor is set in both branches above, so this index is always the
                    // clicked row.
                    Program.MainWindow.taskView.OpenTask(Items[inAnchor].id);
                    // The anchor is scrolled into view whether it stayed highlighted or not.
                    ScrollToIndex(inAnchor);
                }
                else
                {
                    // Ctrl-click on an unhighlighted row adds it and makes it both focused and
                    // anchor.
                    inSelected = nHover;
                    inAnchor = nHover;
                    HighlightList.Add(inSelected);
                    Program.MainWindow.taskView.OpenTask(Items[inSelected].id);
                    ScrollToIndex(inSelected);
                }
            }
            else if (!bControlKey && bShiftKey)
            {
                // If there is no selected or deselected item, treat as a normal click
                if (inSelected == -1 && inAnchor == -1)
                {
                    // With no focus and no anchor there is no range start, so only the clicked row
                    // is highlighted.
                    HighlightList.Clear();
                    HighlightList.Add(nHover);
                    inSelected = nHover;
                    inAnchor = inSelected;
                }
                else
                {
                    // Shift-click selects the whole range from the anchor to the
                    // clicked row, replacing the earlier selection.
                    int low = (nHover < inAnchor) ? nHover : inAnchor;
                    // Example: with the anchor on row 2, a Shift-click on row 5 highlights rows 2
                    // to 5, focuses row 5 and leaves the anchor on 2.
                    int high = (nHover > inAnchor) ? nHover : inAnchor;
                    if (inSelected == -1) inSelected = inAnchor;
                    if (inAnchor == -1) inAnchor = inSelected;
                    
                    HighlightList.Clear();
                    for (int i = low; i <= high; i++)
                    {
                        HighlightList.Add(i);
                    }
                    inSelected = nHover;
                }
                // The task on the focused row, now the clicked row in every path, opens in the
                // detail view.
                Program.MainWindow.taskView.OpenTask(Items[inSelected].id);
                ScrollToIndex(inSelected);
            }
            else if (bControlKey && bShiftKey)
            {
                // With no focused row (after a Ctrl-click deselect) the range starts at the anchor.
                if (inSelected == -1) inSelected = inAnchor;
                // Ctrl+Shift adds the range from the focused row to the clicked row to the
                // existing highlight instead of replacing it. With {0} highlighted and row 0
                // focused, a Ctrl+Shift click on row 3 gives {0, 1, 2, 3}, and another block can
                // then be added elsewhere.
                int iLow = (nHover < inSelected) ? nHover : inSelected;
                int iHigh = (nHover > inSelected) ? nHover : inSelected;
                if (inSelected == -1 && inAnchor == -1)
                {
                    HighlightList.Clear();
                    HighlightList.Add(nHover);
                    inSelected = nHover;
                    inAnchor = inSelected;
                }
                else
                {
                    for (int i = iLow; i <= iHigh; i++)
                    {
                        HighlightList.Add(i);
                    }
                    // Overlapping ranges can add the same index twice, so duplicates are removed.
                    HighlightList = HighlightList.Distinct().ToList();
                    inSelected = nHover;
                }
                Program.MainWindow.taskView.OpenTask(Items[inSelected].id);
                ScrollToIndex(inSelected);
            }

            if (e.Button == MouseButtons.Right)
            {
                // The bulk menu is not shown while no dashboard is selected in the current filter,
                // although the selection change above still applies.
                if (Program.CurrentFilter.idCurrentDashboard == -1) return;

                // Refreshes the three single-task drop-downs for the hovered row before the bulk
                // menu opens; cxContext's Opening handler rebuilds the bulk sub-menus.
                UpdateMenuCache();
                cxContext.Show(this, new Point(e.X, e.Y));
            }
            else if (e.Button == MouseButtons.Left)
            {
                if (nHover < 0 || nHover > Items.Count - 1) return;

                // Drop-downs open 30 pixels left of the cursor along the bottom edge of the
                // clicked row.
                Point ptMenu = new Point(e.X - 30, (nHover + 1) * pxTaskHeight - sbRight.Value);
                // The task is remembered by id, so the drop-down's handlers still act on it after
                // the hover moves to another row.
                idTaskMenu = Items[nHover].id;

                switch (CurrentHoverType)
                {
                    case HotspotType.Status: // Toggle Task Status
                        // The status icon toggles the whole selection, and after a plain click
                        // that selection is just the clicked row.
                        ToggleStatusSelectedTasks();
                        break;
                    case HotspotType.Star: // Show Star
                        UpdateMenuCacheStars();
                        cxStars.Show(this, ptMenu);
                        break;
                    case HotspotType.Responsible: // Show Users
                        UpdateMenuCacheUsers();
                        cxUsers.Show(this, ptMenu);
                        break;
                    case HotspotType.Labels: // Show Labels
                        // cxLabels_ItemClicked changes this copy; the task's own list changes only
                        // when SetLabels saves it.
                        idLabelsMenu = (Items[nHover].idLabels ?? new List<long>()).ToList();
                        // The label menu is rebuilt after the working copy of the labels is taken,
                        // and both describe the same task.
                        UpdateMenuCacheLabels();
                        cxLabels.Show(this, ptMenu);
                        break;
                    default:
                        // A click outside every hotspot clears the remembered task id, so no
                        // drop-down handler acts on it.
                        idTaskMenu = -1;
                        break;
                }
            }

            this.TriggerRedraw();
        }

        private void TaskListView_Enter(object sender, EventArgs e)
        {
            TriggerRedraw();
        }

        private void TaskListView_Leave(object sender, EventArgs e)
        {
            TriggerRedraw();
        }

        private void TaskListView_Paint(object sender, PaintEventArgs e)
        {
            // Skip Redraw if I'm already in one
            if (this.bDrawing)
                return;
            // Set before any drawing, so Invalidate calls from inside RenderTask are skipped.
            this.bDrawing = true;

            DateTime TimeStart = DateTime.Now;
            // Output all tasks
            if (Items.Count > 0)
            {
                // Works out the rows that meet the clip rectangle. With 54-pixel rows, Value 100
                // and a clip from 0 to 200, start = 100 / 54 = 1 and end = ceil(300 / 54) - 1 = 5.
                int iRenderStart = (int)((decimal)(sbRight.Value + e.ClipRectangle.Top) / (decimal)pxTaskHeight);
                int iRenderEnd = (int)(Math.Ceiling(((decimal)(sbRight.Value + e.ClipRectangle.Top + e.ClipRectangle.Height) / (decimal)pxTaskHeight)) - 1);
                // Both ends are clamped to the valid rows, so a clip below the last row still
                // redraws only existing rows.
                iRenderStart = Math.Min(Items.Count - 1, iRenderStart);
                iRenderStart = Math.Max(0, iRenderStart);
                iRenderEnd = Math.Min(Items.Count - 1, iRenderEnd);
                iRenderEnd = Math.Max(0, iRenderEnd);

                for (int i = iRenderStart; i <= iRenderEnd; i++)
                {
                    RenderTask(e.Graphics, i);
                }

                e.Graphics.ResetTransform();
                // While rows remain below the view, a 20-pixel fade from transparent to white
                // covers the bottom edge, stopping at the scrollbar.
                if (sbRight.Value < ((pxTaskHeight * Items.Count) - this.ClientRectangle.Height))
                {
                    e.Graphics.TranslateTransform(0, this.ClientRectangle.Height - pxControlSidePadding);
                    var shadeGradient = new LinearGradientBrush(new Point(0, 0), new Point(0, pxControlSidePadding), Color.Transparent, Color.White);
                    e.Graphics.FillRectangle(shadeGradient, 0, 0, this.ClientRectangle.Width - (sbRight.Visible ? sbRight.Width : 0), pxControlSidePadding);
                }
            }
            this.bDrawing = false;

            double EllapsedTime = (DateTime.Now - TimeStart).TotalMilliseconds;
            // A render that takes more than 200 ms is logged as a performance warning.
            if (EllapsedTime > 200) Program.Log.WriteLine(string.Format("[Warning] Task list render took {0} ms", EllapsedTime), LogErrorType.Perf);
        }

        /// <summary>
        /// Using the MouseWheel event on the UserControl is currently broken
        /// Instead, I had to add it for each individual control so the events are forwarded here
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TaskListView_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (!sbRight.Visible)
            {
                // With no scrollbar the offset is forced back to 0 and the wheel does nothing
                // else.
                sbRight.Value = 0;
                return;
            }

            // The wheel delta is subtracted directly as pixels, so one standard notch of 120
            // scrolls 120 pixels.
            int NewValue = sbRight.Value - e.Delta;
            // The result is clamped to the bar's Minimum and Maximum.
            if (NewValue > sbRight.Maximum) NewValue = sbRight.Maximum;
            if (NewValue < sbRight.Minimum) NewValue = sbRight.Minimum;
            sbRight.Value = NewValue;
        }

        private void TaskListView_MouseHover(object sender, EventArgs e)
        {
            if (nHover > -1 && nHover < Items.Count)
            {
                // Shows the full title, because RenderTask may have shortened it.
                ttTitle.Show(Items[nHover].Title, this);
            }
        }

        private void TaskListView_FocusChange(object sender, EventArgs e)
        {
            // Focus changes only repaint, so the selected rows switch between their focused and
            // unfocused styles.
            this.TriggerRedraw();
        }

        #endregion

        private void TaskListView_ControlAdded(object sender, ControlEventArgs e)
        {
            // Each child added after this handler is attached sends its wheel events here, and
            // TaskListView_ControlRemoved unhooks them again.
            e.Control.MouseWheel += new MouseEventHandler(TaskListView_MouseWheel);
        }

        private void TaskListView_ControlRemoved(object sender, ControlEventArgs e)
        {
            e.Control.MouseWheel -= new MouseEventHandler(TaskListView_MouseWheel);
        }

        /// <summary>
        /// Handles the list's keys before normal dispatch; returning true marks the key as used.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Delete)
            {
                DeleteSelectedTasks();

                // If the deletion went ahead, ClearSelection has set inSelected to -1 and nothing
                // opens. If the user declined, the task that is still focused opens again.
                var index = NormalizeIndex(inSelected);
                if (index != -1)
                    Program.MainWindow.taskView.OpenTask(Items[index].id);

                return true;
            }

            // The context menu is shown by hand, so its F2 shortcut is taken here.
            if (keyData == Keys.F2)
            {
                cxBulkRename_Click(this, EventArgs.Empty);
                return true;
            }

            if (keyData == Keys.Space)
            {
                // Space toggles completion of the selection, like a click on a status icon.
                ToggleStatusSelectedTasks();
                return true;
            }

            if (keyData == Keys.Escape)
            {
                // Escape clears the selection and blanks the detail view but, unlike
                // ClearSelection, leaves the hover as it is.
                inAnchor = -1;
                inSelected = -1;
                HighlightList.Clear();
                this.TriggerRedraw();
                Program.MainWindow.taskView.OpenTask(-1);
                return true;
            }

            // Select all tasks with CTRL+A
            if (msg.WParam == (IntPtr)Keys.A && (Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                // Ctrl+A is matched on the message's key code together with ModifierKeys, not on
                // keyData.
                SelectAll();
                return true;
            }

            // Handle arrow keys
            if (msg.WParam == (IntPtr)Keys.Up || msg.WParam == (IntPtr)Keys.Down || msg.WParam == (IntPtr)Keys.PageUp || msg.WParam == (IntPtr)Keys.PageDown || msg.WParam == (IntPtr)Keys.Home || msg.WParam == (IntPtr)Keys.End)
            {
                // With nothing focused, anchored or highlighted, the navigation keys are swallowed
                // and do nothing.
                if (HighlightList.Count == 0 && inAnchor == -1 && inSelected == -1) return true;

                int iProposedIndex = 0;

                // A page jump is one less than the number of whole rows in view: 300 pixels with
                // 54-pixel rows gives 5 - 1 = 4.
                int iJump = (this.ClientRectangle.Height / pxTaskHeight) - 1;
                if (iJump <= 0) iJump = 0;

                NormalizeHighlight();

                // Precompute all our necessary values
                int HomeIndex = 0;
                // Every candidate index below is clamped to the valid rows, so Up on row 0 stays
                // on row 0.
                int EndIndex = Items.Count - 1;
                int UpIndex;
                int DownIndex;
                int PageUpIndex;
                int PageDownIndex;
                int VisualAnchor;
                // After a Ctrl deselect the anchor is outside the highlight, and moves start from
                // it; otherwise they start from the focused row.
                if (inAnchor != -1 && !HighlightList.Contains(inAnchor))
                {
                    UpIndex = inAnchor - 1;
                    UpIndex = Math.Max(0, UpIndex);
                    DownIndex = inAnchor + 1;
                    DownIndex = Math.Min(Items.Count - 1, DownIndex);
                    PageUpIndex = inAnchor - (iJump);
                    PageUpIndex = Math.Max(0, PageUpIndex);
                    PageDownIndex = inAnchor + (iJump);
                    PageDownIndex = Math.Min(Items.Count - 1, PageDownIndex);
                    VisualAnchor = inAnchor;
                }
                else
                {
                    UpIndex = inSelected - 1;
                    UpIndex = Math.Max(0, UpIndex);
                    DownIndex = inSelected + 1;
                    DownIndex = Math.Min(Items.Count - 1, DownIndex);
                    PageUpIndex = inSelected - (iJump);
                    PageUpIndex = Math.Max(0, PageUpIndex);
                    PageDownIndex = inSelected + (iJump);
                    PageDownIndex = Math.Min(Items.Count - 1, PageDownIndex);
                    // VisualAnchor is the fixed end of a Shift range: the anchor when it is
                    // highlighted, otherwise the focused row.
                    if (HighlightList.Contains(inAnchor))
                        VisualAnchor = inAnchor;
                    else
                        VisualAnchor = inSelected;
                }

                if (msg.WParam == (IntPtr)Keys.Up) iProposedIndex = UpIndex;
                else if (msg.WParam == (IntPtr)Keys.Down) iProposedIndex = DownIndex;
                else if (msg.WParam == (IntPtr)Keys.PageUp) iProposedIndex = PageUpIndex;
                else if (msg.WParam == (IntPtr)Keys.PageDown) iProposedIndex = PageDownIndex;
                else if (msg.WParam == (IntPtr)Keys.Home) iProposedIndex = HomeIndex;
                else if (msg.WParam == (IntPtr)Keys.End) iProposedIndex = EndIndex;

                // Without Ctrl the highlight is replaced; with Ctrl it is kept and added to.
                if (!((Control.ModifierKeys & Keys.Control) == Keys.Control))
                    HighlightList.Clear();
                if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    // Example: anchor 2 and focus 4 with rows 2 to 4 highlighted. Shift+Down moves
                    // to 5, so rows 2 to 5 are highlighted and row 5 is focused.
                    int iSmall = Math.Min(VisualAnchor, iProposedIndex);
                    int iLarge = Math.Max(VisualAnchor, iProposedIndex);
                    for (int i = iSmall; i <= iLarge; i++)
                    {
                        HighlightList.Add(i);
                        inSelected = iProposedIndex;
                    }
                }
                else
                {
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        // Ctrl without Shift moves only the anchor and leaves the highlight as it
                        // is. Focus follows only if the new row is already highlighted, and the
                        // outline style in RenderTask marks the anchor otherwise.
                        inAnchor = iProposedIndex;
                        if (HighlightList.Contains(inAnchor))
                            inSelected = inAnchor;
                        else
                            inSelected = -1;
                    }
                    else
                    {
                        // A plain move makes the new row the only highlighted row, the focused row
                        // and the anchor.
                        inSelected = iProposedIndex;
                        inAnchor = inSelected;
                        HighlightList.Clear();
                        HighlightList.Add(inSelected);
                    }
                }
                this.ScrollToIndex(iProposedIndex);
                // The row moved to opens in the detail view even when a Ctrl move left it
                // unhighlighted.
                Program.MainWindow.taskView.OpenTask(Items[iProposedIndex].id);
                NormalizeHighlight();
                this.TriggerRedraw();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void sbRight_ValueChanged(object sender, EventArgs e)
        {
            Application.DoEvents();
            // DoEvents can process messages that dispose the control, so disposal is checked
            // before the control is used.
            if (this.IsDisposed) return;
            // Replays a mouse move at the current cursor position, so the hover follows the rows
            // that scroll under a pointer that has not moved.
            TaskListView_MouseMove(sender, new MouseEventArgs(MouseButtons.None, 0, this.PointToClient(Cursor.Position).X, this.PointToClient(Cursor.Position).Y, 0));
            TriggerRedraw();
            Application.DoEvents();
        }

        private void cxDelete_Click(object sender, EventArgs e)
        {
            DeleteSelectedTasks();
        }

        private void cxStars_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Temporary: This setup is done so that we don't rebuilt the menu every time it is invoked
            int Index = cxStars.Items.IndexOf(e.ClickedItem);
            // The item's position in cxStars indexes MenuCachedStars, whose id is the star value
            // set on the task.
            if (Index > MenuCachedStars.Count() || Index < 0) return;

            int idStar = (int)MenuCachedStars[Index].id;
            // The task is looked up by idTaskMenu in the project's task dictionary; an id that is
            // no longer there ends the handler.
            if (!Program.p.Tasks.ContainsKey(idTaskMenu)) return;
            Model.Task Task = Program.p.Tasks[idTaskMenu];
            if (Task != null)
            {
                if (!Task.SetStars(idStar))
                    Program.Log.NotifyUser(Properties.Resources.Error_No_Perm, NotificationType.Warning);
            }
        }

        private void cxUsers_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Temporary: This setup is done so that we don't rebuilt the menu every time it is invoked
            int Index = cxUsers.Items.IndexOf(e.ClickedItem);
            // The item's position in cxUsers indexes MenuCachedUsers, whose id is the user to
            // assign.
            if (Index > MenuCachedUsers.Count() - 1 || Index < 0) return;

            long idUser = MenuCachedUsers[Index].id;
            Model.User User = Program.p.Users[idUser];
            // Unlike the star handler, the task is searched for in the displayed Items rather than
            // in the project's dictionary.
            Model.Task Task = Items.AsParallel().FirstOrDefault(s => s.id == idTaskMenu);
            if (Task != null && User != null)
            {
                if (!Task.SetResponsible(User))
                    Program.Log.NotifyUser(Properties.Resources.Error_No_Perm, NotificationType.Warning);
            }
        }

        private void cxLabels_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int Index = cxLabels.Items.IndexOf(e.ClickedItem);
            if (Index > MenuCachedLabels.Count() - 1 || Index < 0) return;

            long idLabel = MenuCachedLabels[Index].id;
            // Ids of 0 or more and of -10 or less are labels. Of the other values only -2 and -3
            // have actions here; any other id is ignored.
            if (idLabel >= 0 || idLabel <= -10) // User clicked a label
            {
                ToolStripMenuItem tslabel = (ToolStripMenuItem)e.ClickedItem;
                // A label click only flips the check mark and toggles the id in idLabelsMenu.
                // Nothing is saved until the menu closes.
                tslabel.Checked = !tslabel.Checked;

                Model.Base.ILabel Label = Program.p.Labels[idLabel];
                if (Label != null)
                {
                    if (idLabelsMenu.Contains(Label.id)) idLabelsMenu.Remove(Label.id);
                    else idLabelsMenu.Add(Label.id);
                }
            }
            else
            {
                if (idLabel == -2)
                {
                    // -2 closes the menu and opens frmAddLabel as a modal dialog; -3 only closes
                    // the menu.
                    cxLabels.Close();
                    frmAddLabel f = new frmAddLabel();
                    f.ShowDialog(this);
                }
                else if (idLabel == -3)
                {
                    cxLabels.Close();
                }
            }
        }

        private void cxLabels_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Label changes are gathered while the menu stays open, and are saved in one SetLabels
            // call only when it closes another way.
            // Mono closes the menu on an item click whatever the handler says, so there that close
            // applies the changes.
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked && Type.GetType("Mono.Runtime") == null) // Don't allow the window to close if the a label was clicked, since the user could potentially click on more than one label
            {
                // Cancelling keeps the menu open, so several labels can be toggled one after
                // another.
                e.Cancel = true;
            }
            else // User clicked away from the menu, apply the changes
            {
                // The Close calls for items -2 and -3 also end up here, so they save the edited
                // labels as well. SetLabels gets the whole edited list, not only the changes.
                Model.Task Task = Program.p.Tasks[idTaskMenu];
                if (!Task.SetLabels(idLabelsMenu))
                {
                    Program.Log.ErrorSingleActionFailure();
                }
            }
        }

        private void cxContext_Opening(object sender, CancelEventArgs e)
        {
            // Only one status entry is shown: Not Complete when the selection reports Done,
            // Complete otherwise.
            if (SelectedItems.GetStatus() == Model.Base.TaskStatusValue.Done)
            {
                cxBulkComplete.Visible = false;
                cxBulkNotComplete.Visible = true;
            }
            else
            {
                cxBulkComplete.Visible = true;
                cxBulkNotComplete.Visible = false;
            }
            UpdateBulkMenuCache();
        }

        private void cxDueToday_Click(object sender, EventArgs e)
        {
            // The date comes from DateTime.Today, which is local midnight, and applies to the main
            // window's list selection.
            Program.MainWindow.taskList.SelectedItems.SetDeadline(new Model.Base.ApiDateTime(DateTime.Today));
        }

        private void cxDueTomorrow_Click(object sender, EventArgs e)
        {
            // Tomorrow is the next calendar day whatever the current time is.
            Program.MainWindow.taskList.SelectedItems.SetDeadline(new Model.Base.ApiDateTime(DateTime.Today.AddDays(1)));
        }

        private void cxDueNextWeek_Click(object sender, EventArgs e)
        {
            Program.MainWindow.taskList.SelectedItems.SetDeadline(new Model.Base.ApiDateTime(DateTime.Today.AddDays(7)));
        }

        private void cxDueNextMonth_Click(object sender, EventArgs e)
        {
            // AddMonths keeps the day of the month but clamps it to the month's end, so 31 January
            // becomes the last day of February.
            Program.MainWindow.taskList.SelectedItems.SetDeadline(new Model.Base.ApiDateTime(DateTime.Today.AddMonths(1)));
        }

        private void cxDueNone_Click(object sender, EventArgs e)
        {
            // Removes the deadline from every selected task in the main window's list.
            Program.MainWindow.taskList.SelectedItems.UnsetDeadline();
        }

        private void cxBulkLabels_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }

        private void cxBulkComplete_Click(object sender, EventArgs e)
        {
            // Sets every highlighted task to Done, whatever its current status.
            SetStatusSelectedTasks(true);
        }

        private void cxBulkNotComplete_Click(object sender, EventArgs e)
        {
            SetStatusSelectedTasks(false);
        }

        /// <summary>
        /// The nine items stand in the order of TaskReminderValue, from None to the date of the
        /// event.
        /// </summary>
        private void cxBulkReminder_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The clicked item's position becomes the reminder value: the fourth item, "30 minutes
            // before", has index 3 and is cast to enum value 3. One error is logged for each task
            // that fails.
            Model.Base.TaskReminderValue Reminder = (Model.Base.TaskReminderValue)cxBulkReminder.DropDownItems.IndexOf(e.ClickedItem);
            foreach (Model.Task Task in SelectedItems)
                if (!Controllers.TaskController.SetTaskReminder(Task, Reminder))
                    Program.Log.ErrorBulkActionFailure();
        }

        private void cxBulkRename_Click(object sender, EventArgs e)
        {
            // Renames only the focused task, even when several rows are highlighted.
            Model.Task Task = SelectedTask;
            if (Task == null)
                return;
            string Title = Microsoft.VisualBasic.Interaction.InputBox("New title of the task:", "Rename Task", Task.Title);
            // InputBox returns an empty string on Cancel, and the blank check ignores it, as it
            // ignores an unchanged title. The title is trimmed before it is saved.
            if (!String.IsNullOrWhiteSpace(Title) && Title != Task.Title && !Controllers.TaskController.SetTaskTitle(Task, Title.Trim()))
                Program.Log.NotifyUser(Properties.Resources.Error_No_Perm, NotificationType.Warning);
        }
    }
}
