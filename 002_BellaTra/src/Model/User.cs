/*
 * Represents a user account read from the remote API and ties it into the shared stores under
 * Program.p. FromJSON builds an instance from the "user" object of a response. Shortname, Fullname
 * and Initials derive display text from Firstname, Lastname and Email each time they are read.
 * SetId renumbers the user by rewriting matching ids in the global Tasks, Labels, Dashboards and
 * Activities collections, then moving the user's entry in Users. GetDefaultDashboard reads
 * Program.p.Dashboards and DownloadAvatar goes over the network, so both depend on state outside
 * the object.
 */
using System;
using System.Linq;
using BellaTra.Model.Base;
using Newtonsoft.Json.Linq;
using BellaTra.Exceptions;
using System.Net;
using System.Drawing;
using System.IO;
using BellaTra.Properties;

namespace BellaTra.Model
{
    [Serializable()]
    public class User : DataObject, IUser
    {
        private long _idDefaultDashboard;
        private String _Firstname;
        private String _Lastname;
        private String _Company;
        private String _Email;
        private String _Timezone;
        private String _Language;
        private String _Avatar;
        private String _Username;
        private long[] _Colleagues;
        private long _FacebookID;

        /// <summary>
        /// Default dashboard id.
        /// </summary>
        public long idDefaultDashboard
        {
            get { return _idDefaultDashboard; }
            set { _idDefaultDashboard = value; }
        }
        /// <summary>
        /// This User's firstname.
        /// </summary>
        public String Firstname
        {
            get { return _Firstname; }
            set { _Firstname = value; }
        }
        /// <summary>
        /// This User's lastname
        /// </summary>
        public String Lastname
        {
            get { return _Lastname; }
            set { _Lastname = value; }
        }
        /// <summary>
        /// This User's company
        /// </summary>
        public String Company
        {
            get { return _Company; }
            set { _Company = value; }
        }
        /// <summary>
        /// This User's email address.
        /// </summary>
        public String Email
        {
            get { return _Email; }
            set { _Email = value; }
        }
        /// <summary>
        /// This User's timezone.
        /// </summary>
        public String Timezone
        {
            get { return _Timezone; }
            set { _Timezone = value; }
        }
        /// <summary>
        /// This User's language preference.
        /// </summary>
        public String Language
        {
            get { return _Language; }
            set { _Language = value; }
        }
        /// <summary>
        /// The URL for this User's avatar.
        /// </summary>
        public String Avatar
        {
            get { return _Avatar; }
            set { _Avatar = value; }
        }
        /// <summary>
        /// This User's username.
        /// </summary>
        public String Username
        {
            get { return _Username; }
            set { _Username = value; }
        }
        /// <summary>
        /// This User's colleagues' ids.
        /// </summary>
        public long[] idColleagues
        {
            get { return _Colleagues; }
            set { _Colleagues = value; }
        }

        /// <summary>
        /// If it exists, this user's FacebookID
        /// </summary>
        public long FacebookId
        {
            get { return _FacebookID; }
            set { _FacebookID = value; }
        }
        /// <summary>
        /// Get this user's Shortname.
        /// </summary>
        public String Shortname
        {
            get {
                // Names are trimmed, and only the first letter of the last name is kept.
                // Substring(0, 1) cannot fail here, because IsNullOrWhiteSpace guarantees the
                // trimmed text has at least one character.
                String sFirst = string.IsNullOrWhiteSpace(Firstname) ? "" : Firstname.Trim();
                String sLast = string.IsNullOrWhiteSpace(Lastname) ? "" : Lastname.Trim().Substring(0, 1);
                // The space and the period are added only when both parts exist. For example,
                // "Anna" and "Smith" give "Anna S.", only "Anna" gives "Anna", and only "Smith"
                // gives "S" with no period.
                bool bothNames = sFirst.Length > 0 && sLast.Length > 0;
                return
                    (sFirst)
                    + (bothNames ? " " : "")
                    + (sLast)
                    + (bothNames ? "." : "");
            }
        }
        /// <summary>
        /// Gets this user's nicely-formatted Full Name.
        /// </summary>
        public String Fullname
        {
            get
            {
                String sFirst = string.IsNullOrWhiteSpace(Firstname) ? "" : Firstname.Trim();
                String sLast = string.IsNullOrWhiteSpace(Lastname) ? "" : Lastname.Trim();
                bool bothNames = sFirst.Length > 0 && sLast.Length > 0;
                String sFinal = sFirst + (bothNames ? " " : "") + sLast;
                // When both names are blank the user's Email is returned instead, which may itself
                // be null.
                if (string.IsNullOrWhiteSpace(sFinal)) return this.Email;
                else return sFinal;
            }
        }
        /// <summary>
        /// Gets this user's initials -- lowercased.
        /// </summary>
        public String Initials
        {
            get
            {
                // Takes the first letter of each trimmed name, skipping a blank name, and
                // lowercases the result. For example, "Anna" and "Smith" give "as", and only
                // "Smith" gives "s".
                return (
                    (string.IsNullOrWhiteSpace(Firstname) ? "" : Firstname.Trim().Substring(0, 1))
                    + (string.IsNullOrWhiteSpace(Lastname) ? "" : Lastname.Trim().Substring(0, 1))
                    ).ToLower();
            }
        }

        /// <summary>
        /// Assigns a new ID to this model, and correspondingly changes its ID in other associated data objects
        /// </summary>
        /// <param name="NewId"></param>
        public void SetId(long NewId)
        {
            // Compares every reference against this.id, so this.id changes last.
            foreach (var kvp in Program.p.Tasks)
            {
                // Tasks hold three user references, and each one is checked on its own. A task
                // created, assigned and last changed by this user has all three rewritten.
                if (kvp.Value.idCreator == this.id) kvp.Value.idCreator = NewId;
                if (kvp.Value.idResponsible == this.id) kvp.Value.idResponsible = NewId;
                if (kvp.Value.idLastChange == this.id) kvp.Value.idLastChange = NewId;
            }

            foreach (var kvp in Program.p.Labels)
            {
                if (kvp.Value.idCreator == this.id) kvp.Value.idCreator = NewId;
            }

            foreach (var kvp in Program.p.Dashboards)
            {
                if (kvp.Value.idCreator == this.id) kvp.Value.idCreator = NewId;
                if (kvp.Value.idUserDelegate == this.id) kvp.Value.idUserDelegate = NewId;
                if (kvp.Value.idInviteUser == this.id) kvp.Value.idInviteUser = NewId;
            }
            // Activities is enumerated directly rather than as key/value pairs, and only each
            // activity's creator is rewritten.
            foreach (var o in Program.p.Activities)
            {
                if (o.idCreator == this.id) o.idCreator = NewId;
            }

            // The entry is moved from the old key to NewId. The indexer assignment replaces any
            // object already stored under NewId. If NewId equals the current id, the entry is
            // removed and then put back.
            if (Program.p.Users.ContainsKey(this.id)) Program.p.Users.Remove(this.id);
            Program.p.Users[NewId] = this;
            this.id = NewId;
        }



        /// <summary>
        /// Downloads this user's avatar, and returns the Image containing the given Bitmap
        /// </summary>
        /// <returns></returns>
        public Bitmap DownloadAvatar(bool IgnoreEmptyOrDefault = true)
        {
            if (IgnoreEmptyOrDefault || (!string.IsNullOrEmpty(this.Avatar) && !this.Avatar.Contains("static/images/default-avatar")))
            {
                // A null or malformed Avatar URL makes the request creation throw before anything
                // is downloaded.
                var wr = WebRequest.Create(Avatar);
                // The image is copied, so the response can be closed once it is read.
                using (var response = wr.GetResponse())
                using (Image image = Image.FromStream(response.GetResponseStream()))
                    return new Bitmap(image);
            }
            else
                throw new Exceptions.InternalException("The specified avatar is empty or default.");
        }

        public long GetDefaultDashboard()
        {

            try
            {
                // The stored default wins only if that dashboard is currently loaded; otherwise
                // the id of whichever dashboard enumeration yields first is used. With no
                // dashboards, First() throws and the catch below turns that into -1.
                if (Program.p.Dashboards.ContainsKey(idDefaultDashboard)) return idDefaultDashboard;
                else return Program.p.Dashboards.First().Value.id;
            }
            catch
            {
                return -1;
            }


        }

        #region Factory Methods

        /// <summary>
        /// Create any JSON-based object from a given string.
        /// </summary>
        /// <param name="JSONString"></param>
        /// <returns></returns>
        public static IUser FromJSON(String JSONString)
        {
            try
            {
                // Every field is read from the "user" member. If that member is absent, indexing
                // into it throws, and the catch wraps that as a ParseException carrying the
                // original message.
                JObject o = JObject.Parse(JSONString);
                return new User
                {
                    id = ApiHelper.IdFromToken(o["user"]["id_user"]),
                    idDefaultDashboard = ApiHelper.IdFromToken(o["user"]["default_dashboard"]),
                    Firstname = ApiHelper.StringFromToken(o["user"]["firstname"]),
                    Lastname = ApiHelper.StringFromToken(o["user"]["lastname"]),
                    Company = ApiHelper.StringFromToken(o["user"]["company"]),
                    Email = ApiHelper.StringFromToken(o["user"]["email"]),
                    Timezone = ApiHelper.StringFromToken(o["user"]["timezone"]),
                    FacebookId = ApiHelper.IdFromToken(o["user"]["facebook_id"]),
                    Language = ApiHelper.StringFromToken(o["user"]["lang"]),
                    Avatar = ApiHelper.StringFromToken(o["user"]["avatar"]),
                    Deleted = ApiHelper.FlagFromToken(o["user"]["deleted"])
                };
            }
            catch (Exception e)
            {
                throw new ParseException("Cannot Parse User from JSON -- " + e.Message, e);
            }
        }


        public override string ToString()
        {
            // Combines id, Fullname and Email, so id 42 named Anna Smith with Email "e" prints as
            // "42.[Anna Smith - <e>]".
            return this.id.ToString() + ".[" + this.Fullname + " - <" + this.Email + ">]";
        }

        #endregion
    }
}
