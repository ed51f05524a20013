/*
 * Builds DashboardList instances either by copying existing Dashboard sequences or by parsing a
 * JSON document whose "dashboards" member holds the individual dashboards. Parsing hands each
 * element to Dashboard.FromJSON. Any failure along the way surfaces as a single ParseException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using BellaTra.Model;
using Newtonsoft.Json.Linq;
using BellaTra.Exceptions;

namespace BellaTra.Collections
{
    public static partial class ListConversions
    {
        public static DashboardList ToDashboardList(this IEnumerable ien)
        {
            DashboardList dl = new DashboardList();
            foreach (Dashboard d in ien) dl.Add(d);
            return dl;
        }
        public static DashboardList ToDashboardList(this MasterDashboardList ien)
        {
            DashboardList dl = new DashboardList();
            foreach (Dashboard d in ien.Values) dl.Add(d);
            return dl;
        }
    }

    [Serializable()]
    public class DashboardList
        : List<Dashboard>
    {


        /// <summary>
        /// Create any JSON-based object from a given string.
        /// </summary>
        /// <param name="JSONString"></param>
        /// <returns></returns>
        public static DashboardList FromJSON(String JSONString)
        {
            try
            {
                DashboardList l = new DashboardList();
                JObject o = JObject.Parse(JSONString);
                JToken[] tokens;
                // A document without a "dashboards" member is rejected here. The catch below wraps
                // this exception too, so its text ends up after the "Cannot Parse DashboardList
                // from JSON -- " prefix.
                if (o["dashboards"] == null) throw new ParseException("No dashboard-related JSON objects were found in the given string.");
                else tokens = o["dashboards"].ToArray();
                foreach (JToken r in tokens)
                    l.Add(Dashboard.FromJSON(r.ToString()));
                return l;
            }
            catch (Exception e)
            {
                // The original exception is kept as the inner exception, so the root cause can
                // still be inspected.
                throw new ParseException("Cannot Parse DashboardList from JSON -- " + e.Message, e);
            }
        }
    }
}
