namespace BellaTra.Model.Base
{
  /// <summary>
  /// Enum representing the type of activity that occured on a task.
  /// **Note: This only effects 'task notifications', that is, task notes.**
  /// </summary>
  public enum TaskActivityType
  {
    /// <summary>
    /// NULL VALUE - PLACEHOLDER
    /// </summary>
    NULL = -1,

    /// <summary>
    /// The task was created.
    /// </summary>
    Create = 1,

    /// <summary>
    /// A user was set as our assigned user for this task.
    /// </summary>
    SetResponsible = 2,

    /// <summary>
    /// A deadline was set.
    /// </summary>
    SetDeadline = 3,

    /// <summary>
    /// This task was moved to another dashboard.
    /// </summary>
    SetDashboard = 4,

    /// <summary>
    /// A tag was set.
    /// </summary>
    SetTag = 5,

    /// <summary>
    /// A tag was removed.
    /// </summary>
    RemoveTag = 6,

    /// <summary>
    /// This task was marked as complete.
    /// </summary>
    Complete = 7,

    /// <summary>
    /// This task was marked as a 'HOT' or 'high priority' task.
    /// </summary>
    Hot = 8,

    /// <summary>
    /// The deadline to this task was passed.
    /// </summary>
    Late = 9,

    /// <summary>
    /// This task had its title changed.
    /// </summary>
    TitleChange = 10,

    /// <summary>
    /// A user has given this task a bright red star.
    /// </summary>
    TaskStar = 11
  }
}
