namespace BellaTra.Model.Base
{
  /// <summary>
  /// Represents a Welrevo user.
  /// </summary>
  public interface IUser : IDataObject
  {
    /// <summary>
    /// Unique Welrevo ID representing the dashboard last accessed by this user in the Welrevo web interface.
    /// </summary>
    long idDefaultDashboard { get; set; }

    /// <summary>
    /// First name of the user.
    /// </summary>
    string Firstname { get; set; }

    /// <summary>
    /// Last name of the user.
    /// </summary>
    string Lastname { get; set; }

    /// <summary>
    /// Company listed by the user.
    /// </summary>
    string Company { get; set; }

    /// <summary>
    /// Email address associated with the user.
    /// </summary>
    string Email { get; set; }

    /// <summary>
    /// Timezone for the user.
    /// </summary>
    string Timezone { get; set; }

    /// <summary>
    /// Language for the user.
    /// </summary>
    string Language { get; set; }

    /// <summary>
    /// URL to the user's Avatar.
    /// </summary>
    string Avatar { get; set; }

    /// <summary>
    /// API readable username. 
    /// </summary>
    string Username { get; set; }

    /// <summary>
    /// Array of IDs representing a colleagues belonging to this user.
    /// </summary>
    long[] idColleagues { get; set; }

    /// <summary>
    /// FacebookID representing the this user, if applicable.
    /// </summary>
    long FacebookId { get; set; }

  }
}
