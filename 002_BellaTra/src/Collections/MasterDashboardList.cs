/*
 * Keeps an in-memory map from dashboard id to Dashboard and merges incoming dashboards into it:
 * deleted ones are dropped, the rest are inserted or replaced, and the main window is then asked
 * to redraw its dashboard view. Create and Delete hand their work to DashboardController instead
 * of editing the map directly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BellaTra.Model;
using BellaTra.Controllers;

namespace BellaTra.Collections
{
    [Serializable]
    public class MasterDashboardList : Dictionary<long, Dashboard>
    {
        public MasterDashboardList() { }
        protected MasterDashboardList(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// If the list holds two entries with the same id, the later one wins, because each entry
        /// overwrites the stored value.
        /// </summary>
        public void SyncWith(DashboardList DashboardList)
        {
            foreach (Dashboard d in DashboardList)
            {
                if (d.Deleted == true)
                {
                    if (ContainsKey(d.id))
                        Remove(d.id);
                }
                else
                {
                    if (!this.ContainsKey(d.id))
                        Add(d.id, d);
                    else
                        this[d.id] = d;
                }
            }

            // The redraw is skipped when no main window exists or it is already disposed.
            if (Program.MainWindow != null && !Program.MainWindow.IsDisposed)
                Program.MainWindow.InvalidateViewDashboard();
        }

        public void SyncWith(Dashboard Dashboard)
        {
            DashboardList d = new DashboardList();
            d.Add(Dashboard);
            SyncWith(d);
        }

        public long Create(string Title)
        {
            return DashboardController.CreateDashboard(new Model.Dashboard() { Title = Title });
        }
        /// <summary>
        /// Returns false, without calling the controller, when the dashboard is null or its id is
        /// not in this map.
        /// </summary>
        public bool Delete(Model.Dashboard Dashboard)
        {
            if (Dashboard != null && ContainsKey(Dashboard.id))
            {
                return DashboardController.DeleteDashboard(Program.p.Dashboards[Dashboard.id]);
            }
            else
                return false;
        }

        public DashboardList GetList()
        {
            return Values.ToDashboardList();
        }
    }
}
