/*
 * Reads a boolean outcome from the "stats.result" token of a JSON reply. The token's text is
 * upper-cased and compared with "TRUE", so "true" or "True" give true and any other text gives
 * false. Malformed JSON and other failures become a ParseException carrying the original message.
 */
using System;
using System.Linq;
using BellaTra.Exceptions;
using BellaTra.Model.Base;
using Newtonsoft.Json.Linq;

namespace BellaTra.Model
{
    //Stores the result of an operation that does not include other return values -------------------------------------
    public class StatsResult : IStatsResult
    {
        #region Constructors and Destructors
        public StatsResult()
        {
        }

        public StatsResult(Boolean Result)
        {
            this.Result = Result;
        }
        #endregion

        #region Methods and Accessors
        public Boolean Result
        {
            get;
            set;
        }

        public static StatsResult FromJSON(string JSONString)
        {
            try
            {
                return new StatsResult(ApiHelper.StringFromToken(JObject.Parse(JSONString).SelectToken("stats.result")).ToUpper() == "TRUE");
            }
            catch (Exception ex)
            {
                throw new ParseException("Cannot Parse StatsResult from JSON -- " + ex.Message, ex);
            }
        }
        #endregion
    }
}
