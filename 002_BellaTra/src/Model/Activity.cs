/*
 * Turns one activity JSON object into an Activity. The fields sit under a "task_activity" or an
 * "activity" key, and ApiHelper reads each value from its path. Any failure, including a missing
 * key, comes back as a ParseException with the cause as its inner exception.
 */
using System;
using Newtonsoft.Json.Linq;
using BellaTra.Services;
using BellaTra.Model.Base;
using BellaTra.Exceptions;


namespace BellaTra.Model
{
    [Serializable]
    public class Activity : DataObject, IActivity
    {
        /// <summary>
        /// Starts as a fresh ApiDateTime so that TimeCreate is not null on an Activity built by
        /// either constructor.
        /// </summary>
        private ApiDateTime _TimeCreate = new ApiDateTime();


        public long idCreator { get; set; }
        public long idTask { get; set; }
        public long idDashboard { get; set; }
        public ApiDateTime TimeCreate { get { return _TimeCreate; } set { _TimeCreate = value; } }
        public String Message { get; set; }
        public Int32 Type { get; set; }
        public bool Read { get; set; }
        public bool IsNotification { get; set; }
        /// <summary>
        /// FromJSON does not fill idSince, so it stays 0 unless a caller sets it.
        /// </summary>
        public long idSince { get; set; }


        #region --- Constructors ---
        public Activity() { }


        public Activity(String Message)
        {
            this.Message = Message;
        }
        #endregion


        #region --- Methods ---
        /// <summary>
        /// Create an Activity from the given JSON string
        /// </summary>
        /// <param name="JSONString">A single Activity-related JSON object</param>
        /// <returns>The new Activity object</returns>
        public static Activity FromJSON(String JSONString)
        {
            try
            {
                JObject JO = JObject.Parse(JSONString);
                String JPath;

                // "task_activity" is checked first, so it wins if an object holds both keys.
                if (JO["task_activity"] != null)
                    JPath = "task_activity";

                else if (JO["activity"] != null)
                    JPath = "activity";

                else
                    throw new ParseException("No activity-related JSON objects were found in the given string.");

                // Each path is the prefix plus a field name, so with JPath "activity" the task id
                // is read from "activity.id_task".
                return new Activity()
                {
                    id = ApiHelper.IdFromToken(JO.SelectToken(JPath + ".id_activity")),
                    idTask = ApiHelper.IdFromToken(JO.SelectToken(JPath + ".id_task")),
                    idCreator = ApiHelper.IdFromToken(JO.SelectToken(JPath + ".id_creator")),
                    idDashboard = ApiHelper.IdFromToken(JO.SelectToken(JPath + ".id_dashboard")),
                    Message = ApiHelper.StringFromToken(JO.SelectToken(JPath + ".message")),
                    Type = ApiHelper.IntFromToken(JO.SelectToken(JPath + ".type")),
                    TimeCreate = ApiHelper.DateFromToken(JO.SelectToken(JPath + ".time_create")),
                    IsNotification = ApiHelper.FlagFromToken(JO.SelectToken(JPath + ".is_notification")),
                    Read = ApiHelper.FlagFromToken(JO.SelectToken(JPath + ".read"))
                };
            }

            catch (Exception E)
            {
                // The ParseException thrown above for a missing key is also caught here and
                // re-wrapped, so its message gains this prefix.
                throw new ParseException ("Cannot Parse Activity from JSON -- " + E.Message, E);
            }
        }

        public override String ToString()
        {
            // May return null for an Activity made with the parameterless constructor.
            return this.Message;
        }

        #endregion

    }
}
