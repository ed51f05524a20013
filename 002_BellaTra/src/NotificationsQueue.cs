/*
 * Stacks notification windows upward from the bottom-right corner of the primary screen's working
 * area. The list keeps display order, so each box sits above the one before it. Closing a box
 * removes it and recomputes the target positions of the rest.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace BellaTra
{
    public class NotificationsQueue : List<frmNotify>
    {
        public void Add(string Message, NotificationBoxType Type, Action ClickAction = null, Action ButtonAction = null)
        {
            // Add the box
            frmNotify NotificationBox = new frmNotify(Message, Type, ClickAction, ButtonAction);

            // The start position is read before the new box joins the list, so it is measured from
            // the previous last box.
            NotificationBox.CurrentLocation = GetNextPosition();
            NotificationBox.Show();

            NotificationBox.FormClosed += new FormClosedEventHandler(NotifyWindowClosed);

            this.Add(NotificationBox);

            UpdateTargetLocations();
        }

        void NotifyWindowClosed(object sender, FormClosedEventArgs e)
        {
            Remove(sender as frmNotify);
            UpdateTargetLocations();
        }
        private void UpdateTargetLocations()
        {
            if (Count == 0)
                return;

            Point currentPos = new Point(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
            foreach (frmNotify f in this)
            {
                // Example: a 1920x1040 working area and a 300x100 first box give a target of
                // (1620, 940), and a second box 100 high targets (1620, 840).
                f.TargetLocation = new Point(currentPos.X - f.Width, currentPos.Y - f.Height);
                currentPos.Y -= f.Height;
            }
        }
        public Point GetNextPosition()
        {
            if (Count > 0)
            {
                frmNotify Last = this[Count - 1];
                return new Point(Last.CurrentLocation.X, Last.CurrentLocation.Y - Last.Height);
            }
            else
                return new Point(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
        }
    }
}
