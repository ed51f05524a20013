using System;
using BellaTra.Exceptions;
using BellaTra.Model.Base;
using Newtonsoft.Json.Linq;

namespace BellaTra.Model
{
    //Provides error handling structure for all of the Web API component. To use this, all methods in the Web API component
    //that return the result of an operation must throw an exception, or return one of these objects. Even if there is no
    //meaningful return value, then one of these objects must still be returned. Preferably, this object is returned through
    //JSON through the API as this is the reporting mechanism that is going to be used by the server
    public class ApiError : IApiError
    {
        #region Constructors and Destructors
        public ApiError()
        {
        }

        public ApiError(Boolean ErrorExists, String ErrorMessage)
        {
            this.ErrorExists = ErrorExists;
            this.ErrorMessage = ErrorMessage;
        }
        #endregion

        #region Methods and Accessors
        public Boolean ErrorExists { get; set; }

        public String ErrorMessage { get; set; }

        /// <summary>
        /// Never throws. Unparseable JSON, or JSON with no "error" key, both give ErrorExists false
        /// with an empty message.
        /// </summary>
        public static ApiError FromJSON(string JSONString)
        {
            //Determines whether the JSON within the string can be successfully parsed into an object. If that
            //operation succeeds, then we need to check for the existence of an ApiError. If there is no "error" object
            //then we need to return an ApiError object with error status false. If the ErrorRoot contains an Error, then
            //we need to catch the exception and return the successful parse with an error status as true.
            JObject result;
            try
            {
                result = JObject.Parse(JSONString);
                if (result["error"] == null) return new ApiError(false, "");
            }
            catch
            {
                return new ApiError(false, "");
            }

            try
            {
                // If "error" exists but its message cannot be read, the reply is still treated as
                // having no error.
                return new ApiError(true, ApiHelper.StringFromToken(result.SelectToken("error.message")));
            }
            catch
            {
                return new ApiError(false, "");
            }
        }

        /// <summary>
        /// Throws ServiceException only when the reply carries a readable error object; otherwise
        /// it returns quietly.
        /// </summary>
        public static void ErrorScanJSON(string JSONString)
        {
            //This is a framework method primarily used to determine whether a JSON set contains an unexpected error object.
            //This might be used for generic error handling for operations that do not return any objects. This might also
            //be used frequently if there are myriad different ways that error and exception handling may occur.
            ApiError result = ApiError.FromJSON(JSONString);
            if (result.ErrorExists) throw new ServiceException(result.ErrorMessage);
        }
        #endregion
    }
}
