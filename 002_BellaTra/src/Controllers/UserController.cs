using System.Collections.Generic;
using BellaTra.Model;
using BellaTra.Queue.Actions;

namespace BellaTra.Controllers
{
    public static class UserController
    {
        /// <summary>
        /// Sets the current user's default dashboard.
        /// </summary>
        /// <param name="idDashboard">Dashboard to set as a new default.</param>
        /// <returns>Returns <strong>true</strong> once the change has been queued.</returns>
        public static bool SetDefaultDashboard(long idDashboard)
        {
            // The local copy changes at once, before the server action runs, so the UI shows the
            // new default even while the action waits in the queue.
            Program.p.Self.idDefaultDashboard = idDashboard;
            Program.p.Queue.Add(new UserSetDefaultDashboardAction(idDashboard));
            // True only means queued; a server failure is not reported here.
            return true;
        }
    }
}
