using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Newtonsoft.Json.Linq;
using BellaTra.Model;
using BellaTra.Exceptions;
using BellaTra.Model.Base;

namespace BellaTra.Collections
{
    /// <summary>
    /// Draws the whole activity list as one list item. Layout is cached and recomputed only while
    /// Valid is false.
    /// </summary>
    [Serializable]
    public class ActivityList : List<Activity>, IRenderableListItem
    {
        private bool _Valid = false;


        #region Public Methods

        /// <summary>
        /// Initializes an empty instance of the <see cref="ActivityList"/> class
        /// that is empty and has the default initial capacity.
        /// </summary>
        public ActivityList() { }


        public Boolean Valid { get { return _Valid; } }


        /// <summary>
        /// Render the ActivityList
        /// </summary>
        public Bitmap DrawListItem(Size TargetBounds)
        {
            // Layout is rebuilt only when invalidated. A different TargetBounds on its own does
            // not trigger a rebuild.
            if (!this.Valid)
                this.UpdateElementPositioning(TargetBounds);

            // An empty list gives height 0, and a width of 0 or less does too. In both cases null
            // is returned, so callers must handle null.
            if (rcElementSize.Width <= 0 || rcElementSize.Height <= 0)
            {
                Console.WriteLine("ActivityList.DrawListItem: Improper bounds, cannot render ActivityList");
                return null;
            }

            Bitmap bitmap = new Bitmap(rcElementSize.Width, rcElementSize.Height);
            Graphics g = Graphics.FromImage(bitmap);
            this.SetGraphicSettings(g);

            // Draw the item count if necessary
            if (this.bDrawSize)
            {
                // Only the count box is painted, at rcElementMore's origin with a corner radius of
                // 2.
                GDIHelper.FillRoundRect(g, Brushes.Black, rcElementMore.Left, rcElementMore.Top, rcElementMore.Width, rcElementMore.Height, 2);
            }

            return bitmap;
        }


        /// <summary>
        /// Get the size in pixels that this collection will take up if drawn without changing it's bounds
        /// </summary>
        public Size GetPixelSize(Int32 TargetWidth)
        {
            // Only the width is compared. TargetBounds.Height is never used, so 0 here is
            // harmless.
            if (rcElementSize.Width != TargetWidth)
                this.UpdateElementPositioning(new Size(TargetWidth, 0));

            return rcElementSize.Size;
        }


        /// <summary>
        /// Handle MouseMove events passed from the TaskList/WorkerObject
        /// </summary>
        public Boolean MouseMove(Int32 X, Int32 Y)
        {
            // Mouse input is never handled, so this always returns false.
            return false;
        }


        /// <summary>
        /// Handle MouseClick events passed from the TaskList/WorkerObject
        /// </summary>
        public Boolean MouseClick(Int32 X, Int32 Y)
        {
            // Clicks are never handled, so this always returns false.
            return false;
        }


        /// <summary>
        /// Invalidate Cached Positioning and Drawing required, called when a ActivityList is added
        /// </summary>
        public void Invalidate()
        {
            this._Valid = false;
        }


        #endregion


        #region Private Methods
        private void UpdateElementPositioning(Size TargetBounds)
        {
            // A 1x1 bitmap supplies a Graphics for measuring, with the same settings that drawing
            // uses.
            Graphics g = Graphics.FromImage(new Bitmap(1, 1));
            this.SetGraphicSettings(g);

            // The height depends only on Count. For example, 4 activities with a font height of 13
            // give 4 * (13 + 2) = 60.
            this.rcElementSize = new Rectangle(
                0,
                0,
                TargetBounds.Width,
                this.Count * (fonMessage.Height + pxTextPadding)
            );

            // If we are collapsed, measure a box that will contain the activity count
            if (this.Count > 0 && this.Collapsed)
            {
                // Text is measured in the bold count font, and 8 px of horizontal room is then
                // added.
                Size MoreSize = g.MeasureString(this.GetMoreString(), ActivityList.fonMessageCount).ToSize();
                MoreSize.Width += 8;

                // The width is at least 35. For example, "+3" measuring 14 px becomes 22 and is
                // then raised to 35. The height gets 4 px of padding.
                this.rcElementMore = new Rectangle(
                    0,
                    0,
                    Math.Max(MoreSize.Width, pxCountMinWidth),
                    MoreSize.Height + pxSubElementPadding
                );
                this.bDrawSize = true;
            }
            else
            {
                this.bDrawSize = false;
            }

            this._Valid = true;
        }


        private void SetGraphicSettings(Graphics g)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        }


        private String GetMoreString()
        {
            // Shows the total Count, not the number of hidden entries.
            return "+" + this.Count;
        }
        #endregion
        #region Static-Properties
        private const Int32 pxTextPadding = 2;
        private const Int32 pxCountMinWidth = 35;
        private const Int32 pxSubElementPadding = 4;

        private static Font fonMessage = new Font("Calibri", 8f);
        private static Font fonMessageCount = new Font("Calibri", 8f, FontStyle.Bold);

        private static Color colMoreBG = Color.FromArgb(234, 242, 249);
        private static Color colMoreText = Color.FromArgb(53, 90, 136);

        private static Brush brMoreBG = new SolidBrush(ActivityList.colMoreBG);
        private static Brush brMoreText = new SolidBrush(ActivityList.colMoreText);

        #endregion


        #region Properties
        // If left collapsed, these will display rather than values...
        private Rectangle rcElementMore;
        private Rectangle rcElementSize;
        private Boolean bDrawSize = false;
        private Boolean _Collapsed = false;

        public bool Collapsed
        {
            get
            {
                return _Collapsed;
            }

            set
            {
                // Setting the same value keeps the cached layout.
                if (this._Collapsed == value)
                    return;

                this._Collapsed = value;
                this._Valid = false;
            }
        }


        /// <summary>
        /// This hides List.Add only for calls made through an ActivityList reference. Add through a
        /// List&lt;Activity&gt; reference, AddRange, Insert and Remove do not reset Valid.
        /// </summary>
        public new void Add(Activity item)
        {
            base.Add(item);
            this._Valid = false;
        }


        #endregion
        #region Methods
        /// <summary>
        /// Accepts a top-level activities or task_activities array. If both are present, activities
        /// is used.
        /// </summary>
        public static ActivityList FromJSON(String JSONString)
        {
            try
            {
                // Create an empty list and parse the given string
                ActivityList ActivityList = new ActivityList();
                JObject JO = JObject.Parse(JSONString);

                JToken[] Activities;

                // Build the array we are going to parse based on the API command used (activities [from activities.notifications()] or task_activities [from tasks.activity()])
                if (JO["activities"] != null)
                    Activities = JO["activities"].ToArray();

                else if (JO["task_activities"] != null)
                    Activities = JO["task_activities"].ToArray();

                else
                    throw new ParseException("No activity-related JSON objects were found in the given string.");

                // Parse each activity into an Activity object
                foreach (var ActivityToken in Activities)
                {
                    // Each element is reparsed as its own string. So each element must itself
                    // contain a task_activity or activity object, or ParseException is thrown.
                    ActivityList.Add(Activity.FromJSON(ActivityToken.ToString()));
                }

                return ActivityList;
            }
            catch (Exception E)
            {
                throw new ParseException("Cannot Parse ActivityList from JSON -- " + E.Message, E);
            }
        }

        /// <summary>
        /// Entries are matched by id. A match is replaced in place and anything new is appended.
        /// Entries missing from the other list are kept, and with duplicate ids only the first
        /// match is replaced.
        /// </summary>
        public void SyncWith(ActivityList ActivityList)
        {
            Int32 index;
            foreach (Activity s in ActivityList)
            {
                index = -1;
                if ((index = this.FindIndex(x => x.id == s.id)) == -1)
                {
                    this.Add(s);
                }
                else
                {
                    // Replacing an entry leaves Count unchanged, so the cached layout, which
                    // depends only on Count, stays correct.
                    this[index] = s;
                }
            }
        }

        #endregion
    }
}
