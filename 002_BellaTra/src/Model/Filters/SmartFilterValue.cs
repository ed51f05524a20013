namespace BellaTra.Model.Filters
{
  /// <summary>
  /// Id's passed to the API to get a result set containing tasks that the user is assigned, based on a set of prebuilt pre-defined filter queries supported by the backend. 
  /// It is recommended for performance and simplicity these id's are used instead of custom tag or dashboard filters when possible.
  /// Note: The enums value does not match the filter ID's sent to the API.
  /// </summary>
  public enum SmartFilterValue
  {
    /// <summary>
    /// Placeholder for "no filter". As the summary notes, these values are not the filter ids sent
    /// to the API, so turning a value into a request id needs an explicit mapping rather than a
    /// cast. NULL has no filter meaning of its own.
    /// </summary>
    NULL = -1,

    /// <summary>
    /// No filtering criteria, all tasks assigned to this user are displayed.
    /// </summary>
    AllMyTasks = 0,

    /// <summary>
    /// Filter displaying all tasks that are assigned to this user.
    /// </summary>
    AssignedToMe = 1,

    /// <summary>
    /// Filter displaying all tasks assigned to a user other than this one, but was created by this user.
    /// </summary>
    AssignedByMe = 2,

    /// <summary>
    /// Filter displaying all tasks that are completed.
    /// </summary>
    Completed = 3,

    /// <summary>
    /// Filter displaying all tasks which have a deadline in the local users timezone between 12 a.m. and 11:59 p.m.
    /// </summary>
    DueToday = 4,

    /// <summary>
    /// Filter displaying all HOT or high priority tasks.
    /// </summary>
    Hot = 5,

    /// <summary>
    /// Filter displaying notification activity from the web interface. These are events that are called 'inbox activities' inside of the API.
    /// </summary>
    Inbox = 6,

    /// <summary>
    /// Filter displaying tasks that have a deadline date and time earlier than that of the system time. (Which, for obvious reasons, is always denoted in GMT/UTC and not the local users timezone).
    /// </summary>
    Late = 7,

    /// <summary>
    /// Filter displaying tasks that have been marked by a user with a bright red star. These tasks are often a visual indicator that a task requires immediate attention in a very specific way.
    /// </summary>
    Starred = 8,

    /// <summary>
    /// Filter displaying tasks that were created by somebody else, but assigned to this user.
    /// </summary>
    TeamTasks = 9,
  }
}
