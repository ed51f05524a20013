using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BellaTra.Exceptions;

namespace BellaTra
{
    /// <summary>
    /// Login details kept together as one unit, with AutoLogin stored next to the email and
    /// password.
    /// </summary>
    public class LoginInformation
    {
        public string Email;
        public string Password;
        public bool AutoLogin;


        public LoginInformation(string Email, string Password, bool AutoLogin)
        {
            this.Email = Email;
            this.Password = Password;
            this.AutoLogin = AutoLogin;
        }
    }


    /// <summary>
    /// Outcome of a login attempt, carried only in Result.
    /// </summary>
    public class LoginResult
    {
        public bool Result;


        public LoginResult(bool Result)
        {
            this.Result = Result;
        }
    }
}
