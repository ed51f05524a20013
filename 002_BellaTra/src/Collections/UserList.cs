using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using BellaTra.Exceptions;
using BellaTra.Model;

namespace BellaTra.Collections {
    /// <summary>
    /// Associates a list of users
    /// </summary>
    [global::System.Serializable]
    public class UserList : List<User> {
        #region Static Methods
        public static UserList FromJSON(String JSONString) {
            try {
                UserList users = new UserList();
                JObject obj = JObject.Parse(JSONString);
                JToken[] tokens;
                // The service users users under one of three keys; the first present is used and
                // the others are ignored.
                if(obj["users"] != null)
                    tokens = obj["users"].ToArray();
                else if(obj["accesslist"] != null)
                    tokens = obj["accesslist"].ToArray();
                else if(obj["colleagues"] != null)
                    tokens = obj["colleagues"].ToArray();
                else
                    throw new ParseException("No user-related JSON objects were found in the given string.");
                // An empty array yields an empty list rather than an error.
                foreach(JToken token in tokens)
                    users.Add((User)User.FromJSON(token.ToString()));
                return users;
            }
            catch(Exception ex) {
                // Every failure, including the missing-key case above, is rewrapped so callers
                // only need to catch ParseException.
                throw new ParseException("Cannot Parse UserList from JSON -- " + ex.Message, ex);
            }
        }
        #endregion

        /// <summary>
        /// Checks to see if a particular user id exists within the list
        /// </summary>
        /// <param name="idUser">User ID to check</param>
        /// <returns>True if found, false if not</returns>
        public Boolean Contains(Int64 idUser) {
            // Matches by id alone; other user fields are not compared.
            return this.Any(s => s.id == idUser);
        }
    }
}
