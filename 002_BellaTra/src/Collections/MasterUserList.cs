using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using BellaTra.Model;

namespace BellaTra.Collections
{
    /// <summary>
    /// Keyed by user id, so a user held here is always the latest copy the server sent for that
    /// id.
    /// </summary>
    [Serializable]
    public class MasterUserList : Dictionary<long, User>
    {
        public MasterUserList() { }
        protected MasterUserList(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Updates the user list with the users the server sent. Deleted users are dropped; with
        /// Complete set, the list holds every user the account can see, so users missing from it
        /// are dropped too.
        /// </summary>
        public void SyncWith(UserList UserList, bool Complete)
        {
            if (Complete)
            {
                foreach (long id in Keys.Where(s => !UserList.Contains(s)).ToList())
                    Remove(id);
            }

            foreach (User user in UserList)
            {
                if (user.Deleted)
                    Remove(user.id);
                else
                    this[user.id] = user;
            }
        }

        /// <summary>
        /// Returns the users on the dashboard's access list, or every user when Dashboard is null.
        /// </summary>
        public UserList GetList(Dashboard Dashboard)
        {
            if (Dashboard == null)
                return this.ToUserList();

            return Values.Where(s => Dashboard.AccessList.Contains(s.id)).ToUserList();
        }
    }
}
