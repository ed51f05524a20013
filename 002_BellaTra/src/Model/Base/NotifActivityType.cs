namespace BellaTra.Model.Base
{
  /// <summary>
  /// Enum representing the type of a notification activity.
  /// **Note: This only effects notifications, such as inbox.**
  /// </summary>
  public enum NotifActivityType
  {
    /// <summary>
    /// NULL VALUE - PLACEHOLDER
    /// </summary>
    NULL = -1,

    /// <summary>
    /// A user joined. Named values start at 1, and NULL at -1 is the only negative one. No member
    /// has the value 0, so a field of this type left at its default holds no named member.
    /// </summary>
    UserJoin = 1,
    /// <summary>
    /// A user left.
    /// </summary>
    UserLeave = 2,
    /// <summary>
    /// User created a task.
    /// </summary>
    TaskCreate = 3,
    /// <summary>
    /// User was set as the responsible user for the task.
    /// </summary>
    TaskResponsible = 4,
    /// <summary>
    /// A note was posted on the task.
    /// </summary>
    TaskNote = 5,
    /// <summary>
    /// The task was completed by a user.
    /// </summary>
    TaskComplete = 6,
    /// <summary>
    /// The task was marked as 'hot' by a user.
    /// </summary>
    TaskHot = 7,
    /// <summary>
    /// The task was marked as 'starred' by a user.
    /// </summary>
    TaskStar = 8
  }
}
