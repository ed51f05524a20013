namespace BellaTra.Queue.Actions.Base
{
  /// <summary>
  /// Enumerable class representing the current status of a queue action.
  /// </summary>
  public enum ActionStatus
  {
    /// <summary>
    /// This action is pending execution.
    /// </summary>
    Pending = 0,

    /// <summary>
    /// This action is currently running.
    /// </summary>
    Running = 1,

    /// <summary>
    /// This action has failed.
    /// </summary>
    Failed = 2,

    /// <summary>
    /// This action has completed successfully.
    /// </summary>
    Completed = 3,
  }
}
