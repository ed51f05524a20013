namespace BellaTra.Model.Base
{
  /// <summary>
  /// Member of UserLogin that all UserLoginVX implementations must inherit from. 
  /// <see cref="UserLoginV2"/> and <see cref="UserLoginV3"/>
  /// </summary>
  public interface IUserLogin
  {
    ///<summary>
    /// Unique API Token for this user, provided by the Welrevo API.
    /// </summary>
    string Token { get; set; }

    /// <summary>
    /// Email address associated with the user.
    /// </summary>
    string Email { get; set; }
  }
}
