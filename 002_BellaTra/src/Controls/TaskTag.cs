/*
 * Appends tag text to an external text box from four dropdown menus: responsible user, labels,
 * deadline and star rating. Each menu is rebuilt by MenuFactory every time it opens. The built
 * items are kept in cache lists in the same order as the menu, so a clicked item's position maps
 * back to its id. The current tags are read back by parsing the text box with the NLP parser, so
 * the menus reflect what the user has already typed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BellaTra.Factories;
using BellaTra.Services;
using BellaTra.Model;
using BellaTra.Controls;


namespace BellaTra.Controls
{
    public partial class TaskTag : UserControl
    {
        /// <summary>
        /// Shared by the Get methods below; each call re-parses the whole text box text from
        /// scratch.
        /// </summary>
        NLP naturallanguageparser = new NLP();

        /// <summary>
        /// Each cache must stay in the same order as its menu's Items, because the click and close
        /// handlers index the cache with a menu index.
        /// </summary>
        private List<ApiObjectToolStripItem> MenuCachedUsers = new List<ApiObjectToolStripItem>();
        private List<ApiObjectToolStripItem> MenuCachedLabels = new List<ApiObjectToolStripItem>();
        private List<ApiObjectToolStripItem> MenuCachedStars = new List<ApiObjectToolStripItem>();

        CoolControls.CoolTextBox _Textbox;
        public CoolControls.CoolTextBox Textbox
        {
            get { return _Textbox; }
            set { _Textbox = value; }
        }
        #region List Handling
        /// <summary>
        /// GetStars supplies the current rating, which is always -1 here; the rebuilt items then
        /// replace everything in the menu.
        /// </summary>
        private void UpdateMenuCacheStars()
        {
            MenuCachedStars = MenuFactory.GenerateStarMenu(GetStars()).ToList();
            cxStars.Items.Clear();
            cxStars.Items.AddRange(MenuCachedStars.Select(s => s.MenuItem).ToArray());
        }

        private void UpdateMenuCacheLabels()
        {
            // Uses the current filter's dashboard, not GetDashboard, together with the label ids
            // parsed from the text.
            MenuCachedLabels = MenuFactory.GenerateLabelMenu(Program.CurrentFilter.idCurrentDashboard, GetLabels(), false).ToList();
            cxLabels.Items.Clear();
            cxLabels.Items.AddRange(MenuCachedLabels.Select(s => s.MenuItem).ToArray());
        }

        private void UpdateMenuCacheUsers()
        {
            // Builds the user menu for the current filter's dashboard and marks the responsible
            // user parsed from the text.
            MenuCachedUsers = MenuFactory.GenerateUserMenu(Program.CurrentFilter.idCurrentDashboard, GetResponsible()).ToList();
            cxUsers.Items.Clear();
            cxUsers.Items.AddRange(MenuCachedUsers.Select(s => s.MenuItem).ToArray());
        }
        #endregion

        #region Textbox Text Altering
        /// <summary>
        /// Deletes every "*5" to "*1" token so a new rating replaces the old one rather than adding
        /// to it. Surrounding spaces are kept, so "Buy milk *3" becomes "Buy milk ". Each pattern
        /// is also written to the console.
        /// </summary>
        private void RemoveAllStars()
        {
            List<string> stars = new List<string>();
            stars.Add("*5");
            stars.Add("*4");
            stars.Add("*3");
            stars.Add("*2");
            stars.Add("*1");
            foreach (string str in stars)
            {
                Textbox.Text = Textbox.Text.Replace(str, "");
                Console.WriteLine(str);
            }
        }

        /// <summary>
        /// Adds a space only when the text is non-empty, then moves the caret to the end. After
        /// RemoveAllStars, "Buy milk " with 4 becomes "Buy milk  *4".
        /// </summary>
        private void SetStars(int stars)
        {
            Textbox.Text += (string.IsNullOrEmpty(Textbox.Text) ? "" : " ") + "*" + stars.ToString();
            EndOfText();
        }
        #endregion

        #region Tag Gathering
        private int GetStars()
        {
            return -1;
        }

        private List<long> GetLabels()
        {
            return naturallanguageparser.TaskFromString(Textbox.Text).idLabels;
        }

        /// <summary>
        /// The parser reports no dashboard as -1; in that case the current filter's dashboard is
        /// used.
        /// </summary>
        private long GetDashboard()
        {
            long dashid = naturallanguageparser.TaskFromString(Textbox.Text).idDashboard;
            if (dashid == -1) return Program.CurrentFilter.idCurrentDashboard; else return dashid;
        }

        private long GetResponsible()
        {
            return naturallanguageparser.TaskFromString(Textbox.Text).idResponsible;
        }
        #endregion

        /// <summary>
        /// Focuses the text box and places an empty selection after the last character, so typing
        /// continues at the end.
        /// </summary>
        private void EndOfText()
        {
            Textbox.Focus();
            Textbox.Select(Textbox.Text.Length, 0);
        }

        public TaskTag()
        {
            InitializeComponent();
        }

        private void cxDeadlineCustomize_Click(object sender, EventArgs e)
        {
            MessageBox.Show("This feature will be coming soon!");
        }

        /// <summary>
        /// Each deadline item appends its literal phrase, with a separating space only if text
        /// exists, so "Call" becomes "Call 12 pm". Unlike the star and user handlers, these leave
        /// focus and caret where they were.
        /// </summary>
        private void cxDeadline12pm_Click(object sender, EventArgs e)
        {
            Textbox.Text += (string.IsNullOrEmpty(Textbox.Text) ? "" : " ") + "12 pm";
        }

        private void cxDeadline11am_Click(object sender, EventArgs e)
        {
            Textbox.Text += (string.IsNullOrEmpty(Textbox.Text) ? "" : " ") + "11 am";
        }

        private void cxDeadlineSunday_Click(object sender, EventArgs e)
        {
            Textbox.Text += (string.IsNullOrEmpty(Textbox.Text) ? "" : " ") + "sunday";
        }

        private void cxDeadlineSaturday_Click(object sender, EventArgs e)
        {
            Textbox.Text += (string.IsNullOrEmpty(Textbox.Text) ? "" : " ") + "saturday";
        }

        private void cxDeadlineFriday_Click(object sender, EventArgs e)
        {
            Textbox.Text += (string.IsNullOrEmpty(Textbox.Text) ? "" : " ") + "friday";
        }

        private void cxDeadlineThursday_Click(object sender, EventArgs e)
        {
            Textbox.Text += (string.IsNullOrEmpty(Textbox.Text) ? "" : " ") + "thursday";
        }

        private void cxDeadlineWednesday_Click(object sender, EventArgs e)
        {
            Textbox.Text += (string.IsNullOrEmpty(Textbox.Text) ? "" : " ") + "wednesday";
        }

        private void cxDeadlineTuesday_Click(object sender, EventArgs e)
        {
            Textbox.Text += (string.IsNullOrEmpty(Textbox.Text) ? "" : " ") + "tuesday";
        }

        private void cxDeadlineMonday_Click(object sender, EventArgs e)
        {
            Textbox.Text += (string.IsNullOrEmpty(Textbox.Text) ? "" : " ") + "monday";
        }

        private void cxDeadlineNextMonth_Click(object sender, EventArgs e)
        {
            Textbox.Text += (string.IsNullOrEmpty(Textbox.Text) ? "" : " ") + "next month";
        }

        private void cxDeadlineNextWeek_Click(object sender, EventArgs e)
        {
            Textbox.Text += (string.IsNullOrEmpty(Textbox.Text) ? "" : " ") + "next week";
        }

        private void cxDeadlineTomorrow_Click(object sender, EventArgs e)
        {
            Textbox.Text += (string.IsNullOrEmpty(Textbox.Text) ? "" : " ") + "tomorrow";
        }

        private void cxStars_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The clicked item's menu position indexes the star cache. A negative id leaves the
            // rating alone, 0 only clears it, and a positive id replaces it. With id 3, "Buy *5"
            // becomes "Buy " and then "Buy  *3".
            int index = cxStars.Items.IndexOf(e.ClickedItem);
            if (index > MenuCachedStars.Count() || index < 0) return;
            long id = MenuCachedStars[index].id;

            if (!(id < 0)) RemoveAllStars();

            if (id > 0) SetStars((int)id);
            EndOfText();
        }

        private void cxUsers_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int index = cxUsers.Items.IndexOf(e.ClickedItem);
            if (index > MenuCachedUsers.Count || index < 0) return;
            long id = MenuCachedUsers[index].id;

            // Looks up the chosen user by the cached id and appends "@" plus their initials, so
            // "Call" becomes "Call @AB".
            User u = Program.p.Users[id];

            if (u != null)
            {
                Textbox.Text += (string.IsNullOrEmpty(Textbox.Text) ? "" : " ") + "@" + u.Initials;
                Textbox.Focus();
                Textbox.Select(Textbox.Text.Length, 0);
            }
        }

        /// <summary>
        /// Label ids at or below -10, or at or above 0, are checkable entries and only toggle here;
        /// their text is written when the menu finally closes. Id -2 closes the menu and opens the
        /// add-label dialog modally, id -3 just closes it, and other negative ids do nothing.
        /// </summary>
        private void cxLabels_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int index = cxLabels.Items.IndexOf(e.ClickedItem);
            long id = MenuCachedLabels[index].id;

            if (id <= -10 || id >= 0)
            {
                ToolStripMenuItem item = (ToolStripMenuItem)e.ClickedItem;
                item.Checked = !item.Checked;
            }
            else
            {
                if (id == -2)
                {
                    cxLabels.Close();
                    frmAddLabel frm = new frmAddLabel();
                    frm.ShowDialog(this);
                }
                if (id == -3) cxLabels.Close();
            }
        }

        /// <summary>
        /// Rebuilding on each opening keeps the menu and its cache matched to the current text.
        /// </summary>
        private void cxUsers_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UpdateMenuCacheUsers();
        }

        private void cxLabels_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UpdateMenuCacheLabels();
        }

        private void cxStars_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UpdateMenuCacheStars();
        }

        private void cxLabels_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Cancelling an item-click close keeps the menu open so several labels can be checked;
            // the checked ones are written out only when the menu closes for any other reason.
            // Mono closes the menu on an item click whatever the handler says, so there that close
            // writes the labels out.
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked && Type.GetType("Mono.Runtime") == null)
            {
                e.Cancel = true;
            }
            else
            {
                // Walks the menu by index; because the cache mirrors the menu order, index i gives
                // the checked item's id. Non-menu items and ids missing from Program.p.Labels are
                // skipped. Each checked label appends "#" and its title in menu order, so "Buy"
                // with "Home" checked becomes "Buy #Home".
                for (int i = 0; i < cxLabels.Items.Count; i++)
                {
                    if (cxLabels.Items[i] as ToolStripMenuItem == null)
                    {
                        continue; //currently the best way to see if something is a separator
                    }
                    else if (((ToolStripMenuItem)cxLabels.Items[i]).Checked)
                    {
                        if (!Program.p.Labels.ContainsKey(MenuCachedLabels[i].id)) continue;

                        Textbox.Text += (string.IsNullOrEmpty(Textbox.Text) ? "" : " ") + "#" + Program.p.Labels[MenuCachedLabels[i].id].Title;
                        Textbox.Focus();
                        Textbox.Select(Textbox.Text.Length, 0);
                    }
                }
            }
        }
    }
}
