/*
 * Static operations that change the user's dashboards. Each one writes the change onto the
 * Dashboard object and adds a matching action to Program.p.Queue. Create, delete, leave and rename
 * also update the local Program.p.Dashboards collection and refresh the main window. Delete and
 * leave refuse when only one dashboard remains. Delete and rename also require HasPermissions,
 * meaning the current user created the dashboard.
 */
using System.Collections.Generic;
using BellaTra.Model;

namespace BellaTra.Controllers
{
    public static class DashboardController
    {
        public static long CreateDashboard(Model.Dashboard Dashboard)
        {
            // The value returned by Queue.Add becomes the dashboard's id, so it is assigned before
            // the dashboard is keyed into Program.p.Dashboards and before the sidebar switches to
            // it.
            long Command = Program.p.Queue.Add(new Queue.Actions.DashboardCreateAction(Dashboard));
            Dashboard.id = Command;
            Program.p.Dashboards.Add(Dashboard.id, Dashboard);
            Program.MainWindow.InvalidateViewDashboard();
            Program.MainWindow.sidebar.UpdateDashboardList();
            Program.MainWindow.sidebar.SwitchDashboard(Dashboard.id);
            return Command;
        }

        public static bool DeleteDashboard(Model.Dashboard Dashboard)
        {
            // Both conditions must hold: a creator with two dashboards may delete one, but with
            // only one left the call returns false and nothing changes.
            if (HasPermissions(Dashboard.id) && Program.p.Dashboards.Count > 1)
            {
                Dashboard.Deleted = true;
                Program.p.Queue.Add(new Queue.Actions.DashboardDeleteAction(Dashboard));
                Program.p.Dashboards.Remove(Dashboard.id);
                Program.MainWindow.InvalidateViewDashboard();
                return true;
            }
            else
                return false;
        }

        public static long InviteUser(Model.Dashboard Dashboard, string Email)
        {
            // The email travels on the Dashboard object, and the queued action is built from that
            // object.
            Dashboard.InviteUserEmail = Email;
            return Program.p.Queue.Add(new Queue.Actions.DashboardInviteUserByEmailAction(Dashboard));
        }

        public static long InviteUser(Model.Dashboard Dashboard, long idUser)
        {
            Dashboard.idInviteUser = idUser;
            return Program.p.Queue.Add(new Queue.Actions.DashboardInviteUserByIdAction(Dashboard));
        }

        public static bool LeaveDashboard(Model.Dashboard Dashboard)
        {
            // -1 means no delegate, so the delegate field is left as it is.
            return LeaveDashboard(Dashboard, -1);
        }

        public static bool LeaveDashboard(Model.Dashboard Dashboard, long idDelegate)
        {
            if (Program.p.Dashboards.Count > 1)
            {
                // Only the delegate assignment depends on creator rights; marking, queuing and
                // removal below happen for any member once more than one dashboard exists.
                if (HasPermissions(Dashboard.id))
                    if (idDelegate != -1)
                        Dashboard.idUserDelegate = idDelegate;
                Dashboard.Deleted = true;
                Program.p.Queue.Add(new Queue.Actions.DashboardLeaveAction(Dashboard));
                Program.p.Dashboards.Remove(Dashboard.id);
                Program.MainWindow.InvalidateViewDashboard();
                return true;
            }
            else
                return false;
        }

        public static bool SetDashboardTitle(Model.Dashboard Dashboard, string Title)
        {
            // Only the creator may rename; the last-dashboard rule is for leaving and deleting.
            if (HasPermissions(Dashboard.id))
            {
                Dashboard.Title = Title;
                Program.p.Queue.Add(new Queue.Actions.DashboardSetTitleAction(Dashboard));
                Program.MainWindow.InvalidateViewDashboard();
                Program.MainWindow.sidebar.UpdateCurrentDashboard();
                return true;
            }
            else
                return false;
        }

        public static bool HasPermissions(long idDashboard)
        {
            // Compares the stored creator id with Program.p.Self.id; the dashboard must already be
            // present in Program.p.Dashboards for this lookup.
            return (Program.p.Dashboards[idDashboard].idCreator == Program.p.Self.id);
        }
    }
}
