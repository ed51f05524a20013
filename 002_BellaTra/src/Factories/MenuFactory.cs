/*
 * Builds the WinForms drop-down entries for labels, users, dashboards and star ratings from the
 * in-memory collections on Program.p. Each menu comes back as a lazy sequence of items, and each
 * item is paired with an id. Real objects keep their own ids, while fixed entries such as
 * separators and commands use negative ids, so callers must read those ids per menu. Because every
 * generator is an iterator, nothing runs until the caller enumerates it. The timing check at the
 * end runs only if enumeration reaches the end, and logs a performance warning past 33 ms.
 */
using BellaTra.Exceptions;
using BellaTra.Model;
using BellaTra.Properties;
using BellaTra.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Label = BellaTra.Model.Label;

namespace BellaTra.Factories
{
    public static class MenuFactory
    {
        public static IEnumerable<ApiObjectToolStripItem> GenerateLabelMenu(long idDashboard, List<long> idCurrentLabels, bool ExcludeOptions = false)
        {
            DateTime Start = DateTime.Now;
            // Labels already on the item sort first (key -1) and the rest after (key 1); OrderBy
            // is stable, so within each group the order of Program.p.Labels.Values is kept.
            IEnumerable<Label> Labels = Program.p.Labels.Values.AsEnumerable()
                .OrderBy<Label, int>(s => { return (idCurrentLabels.Contains(s.id)) ? -1 : 1; })
            ;

            // AsOrdered keeps that sorted order through the parallel filter, which keeps only
            // labels of the given dashboard.
            foreach (Label Current in Labels.AsParallel().AsOrdered().Where(s => s.idDashboard == idDashboard))
            {
                // Each label gets a 16x16 swatch filled with its color; both gradient stops use
                // the same color, so the fill is solid.
                Image LabelIcon = new Bitmap(16, 16);
                using (LinearGradientBrush brush = new LinearGradientBrush(new Point(0, 0), new Point(0, 16), Current.Color, Current.Color))
                using (Graphics g = Graphics.FromImage(LabelIcon))
                    g.FillRectangle(brush, new Rectangle(0, 0, LabelIcon.Width, LabelIcon.Height));
                GDIHelper.SinglePixelRoundedCorner(ref LabelIcon);

                ToolStripMenuItem menuItem = new ToolStripMenuItem(FormatMenuText(Current.Title), LabelIcon);
                menuItem.Checked = idCurrentLabels.Contains(Current.id);
                yield return new ApiObjectToolStripItem(Current.id, menuItem);
            }

            if (ExcludeOptions == false)
            {
                // Fixed entries use negative ids (-1 separator, -2 Create Label, -3 Apply), so
                // callers tell them apart from label ids.
                yield return new ApiObjectToolStripItem(-1, new ToolStripSeparator());
                ToolStripMenuItem CreateLabelMenu = new ToolStripMenuItem("Create Label", Resources.add);
                yield return new ApiObjectToolStripItem(-2, CreateLabelMenu);

                ToolStripMenuItem ApplyMenu = new ToolStripMenuItem("Apply", Resources.ta_done);
                yield return new ApiObjectToolStripItem(-3, ApplyMenu);
            }

            // The elapsed time runs from the first MoveNext to the last, so it includes whatever
            // the caller does between items; a caller that stops early never reaches this check.
            Double Miliseconds = (DateTime.Now - Start).TotalMilliseconds; if (Miliseconds > 33) Program.Log.WriteLine("[Warning] Label menu generation took longer than 33ms", LogErrorType.Perf);
        }

        public static IEnumerable<ApiObjectToolStripItem> GenerateUserMenu(long idCurrentDashboard, long idSelectedUser)
        {
            DateTime Start = DateTime.Now;

            // Only users on the current dashboard's access list are kept; AsParallel without
            // AsOrdered means the menu order can differ between calls.
            IEnumerable<User> Users = Program.p.Users.AsParallel().Select(s => s.Value)
                .Where(s => Program.p.Dashboards[idCurrentDashboard].AccessList.Contains(s.id));

            foreach (User Current in Users)
            {
                Bitmap Avatar = Program.GetUserAvatar16(Current.id, true);

                ToolStripMenuItem menuItem = new ToolStripMenuItem(FormatMenuText(Current.Shortname), Avatar);
                menuItem.Checked = (Current.id == idSelectedUser);
                yield return new ApiObjectToolStripItem(Current.id, menuItem);
            }

            Double Miliseconds = (DateTime.Now - Start).TotalMilliseconds; if (Miliseconds > 33) Program.Log.WriteLine("[Warning] User menu generation took longer than 33ms", LogErrorType.Perf);
        }

        public static IEnumerable<ApiObjectToolStripItem> GenerateDashboardMenu(long idDashboard, bool ExcludeOverview = true)
        {
            DateTime Start = DateTime.Now;

            // Every dashboard is listed, and only the one matching idDashboard is checked.
            foreach (Dashboard Current in Program.p.Dashboards.Values)
            {
                ToolStripMenuItem menuItem = new ToolStripMenuItem(FormatMenuText(Current.Title));
                menuItem.Checked = (Current.id == idDashboard);
                yield return new ApiObjectToolStripItem(Current.id, menuItem);
            }

            // With ExcludeOverview false and at least one dashboard, a separator (-2) and an
            // Overview entry (-1) follow; Overview is checked when idDashboard is -1.
            if (ExcludeOverview == false && Program.p.Dashboards.Count > 0)
            {
                yield return new ApiObjectToolStripItem(-2, new ToolStripSeparator());

                ToolStripMenuItem MnuOverview = new ToolStripMenuItem("Overview");
                MnuOverview.Checked = (idDashboard == -1);
                yield return new ApiObjectToolStripItem(-1, MnuOverview);

            }

            // An empty dashboard collection yields only this placeholder, with id -2, the same id
            // the separator uses above, though the two never appear together.
            if (Program.p.Dashboards.Count == 0)
            {
                ToolStripMenuItem loadingItem = new ToolStripMenuItem("Loading Workspaces...");
                loadingItem.Enabled = true;
                yield return new ApiObjectToolStripItem(-2, loadingItem);
            }

            Double Miliseconds = (DateTime.Now - Start).TotalMilliseconds; if (Miliseconds > 33) Program.Log.WriteLine("[Warning] Dashboard menu generation took longer than 33ms", LogErrorType.Perf);
        }

        /// <summary>
        /// Items run from 5 down to 0 with the id equal to the star count, so the chosen id can be
        /// used as the rating directly; a Star outside 0 to 5 leaves every item unchecked.
        /// </summary>
        public static IEnumerable<ApiObjectToolStripItem> GenerateStarMenu(int Star)
        {
            DateTime Start = DateTime.Now;

            ToolStripMenuItem ItemFiveStar = new ToolStripMenuItem("5 Stars");
            ItemFiveStar.Image = Resources.single_star_5;
            ItemFiveStar.Checked = (Star == 5);
            yield return new ApiObjectToolStripItem(5, ItemFiveStar);

            ToolStripMenuItem ItemFourStar = new ToolStripMenuItem("4 Stars");
            ItemFourStar.Image = Resources.single_star_4;
            ItemFourStar.Checked = (Star == 4);
            yield return new ApiObjectToolStripItem(4, ItemFourStar);

            ToolStripMenuItem ItemThreeStar = new ToolStripMenuItem("3 Stars");
            ItemThreeStar.Image = Resources.single_star_3;
            ItemThreeStar.Checked = (Star == 3);
            yield return new ApiObjectToolStripItem(3, ItemThreeStar);

            ToolStripMenuItem ItemTwoStar = new ToolStripMenuItem("2 Stars");
            ItemTwoStar.Image = Resources.single_star_2;
            ItemTwoStar.Checked = (Star == 2);
            yield return new ApiObjectToolStripItem(2, ItemTwoStar);

            ToolStripMenuItem ItemOneStar = new ToolStripMenuItem("1 Star");
            ItemOneStar.Image = Resources.single_star_1;
            ItemOneStar.Checked = (Star == 1);
            yield return new ApiObjectToolStripItem(1, ItemOneStar);

            ToolStripMenuItem ItemZeroStar = new ToolStripMenuItem("No Stars");
            ItemZeroStar.Image = Resources.single_star_0;
            ItemZeroStar.Checked = (Star == 0);
            yield return new ApiObjectToolStripItem(0, ItemZeroStar);

            Double Miliseconds = (DateTime.Now - Start).TotalMilliseconds; if (Miliseconds > 33) Program.Log.WriteLine("[Warning] Star menu generation took longer than 33ms", LogErrorType.Perf);
        }

        /// <summary>
        /// Texts over 30 characters are cut to 27 plus "...", so the result is at most 30: a
        /// 35-character title becomes 27 characters and an ellipsis. A null input throws at the
        /// Length check.
        /// </summary>
        private static String FormatMenuText(String Input)
        {
            if (Input.Length > 30)
                return Input.Substring(0, 27) + "...";
            return Input;
        }

    }

    /// <summary>
    /// Pairs a menu item with the id of the object it stands for, or with a negative id for fixed
    /// entries, so click handlers can recover the object from the item.
    /// </summary>
    public class ApiObjectToolStripItem
    {
        public long id;
        public ToolStripItem MenuItem;

        public ApiObjectToolStripItem(long id, ToolStripItem MenuItem)
        {
            this.id = id;
            this.MenuItem = MenuItem;
        }
    }
}
