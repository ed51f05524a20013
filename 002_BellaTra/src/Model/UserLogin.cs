/*
 * Holds a login token and email, and builds one from a JSON reply by reading the values at the
 * paths login.token and login.email.
 */
using System;
using System.Linq;
using BellaTra.Model.Base;
using Newtonsoft.Json.Linq;
using BellaTra.Exceptions;

namespace BellaTra.Model
{
    [Serializable]
    public class UserLogin : IUserLogin
    {
        private string _token;
        public string Token { get { return this._token; } set { this._token = value; } }

        private string _email;
        public string Email { get { return this._email; } set { this._email = value; } }

        public UserLogin() { }

        public UserLogin(string Token, string Email)
        {
            this.Token = Token;
            this.Email = Email;
        }

        public static UserLogin FromJSON(string JSONString)
        {
            try
            {
                JObject json = JObject.Parse(JSONString);
                // SelectToken takes a dotted path, so both values must sit inside a "login"
                // object. Any exception from parsing or extraction becomes a ParseException that
                // keeps the inner message and the original exception.
                string strToken = ApiHelper.StringFromToken(json.SelectToken("login.token"));
                string strEmail = ApiHelper.StringFromToken(json.SelectToken("login.email"));
                return new UserLogin(strToken, strEmail);
            }
            catch (Exception e)
            { throw new ParseException("Cannot Parse UserLogin from JSON -- " + e.Message, e); }
        }
    }
}
