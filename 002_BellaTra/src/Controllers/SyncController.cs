using System;
using System.Collections.Generic;
using BellaTra.Queue.Actions;
using BellaTra.Queue.Actions.Base;

namespace BellaTra.Controllers
{
    public static class SyncController
    {
        /// <summary>
        /// Performs a full synchronization with the remote API.
        /// In other words; Gets ALL your data.
        /// </summary>
        public static long FullSynchronize()
        {
            // Passes the queue's recorded last sync time to the overload.
            return FullSynchronize(Program.p.Queue.LastSyncTime);
        }

        /// <summary>
        /// Performs a full synchronization with the remote API.
        /// In other words; Gets ALL your data.
        /// This overload lets you specify a DateTime for your last Sync time.
        /// </summary>
        /// <param name="Since"></param>
        public static long FullSynchronize(DateTime Since)
        {
            return Program.p.Queue.Add(new FullSyncAction(Since));
        }
        /// <summary>
        /// Performs a quick synchronization with the remote API.
        /// In other words; Gets all your data for a specific Dashboard.
        /// </summary>
        public static long QuickSynchronize(long idDashboard)
        {
            // Queues a sync limited to one dashboard. It returns whatever value Queue.Add gives
            // for the new job.
            return Program.p.Queue.Add(new QuickSyncAction(idDashboard));
        }
    }
}
