namespace BellaTra.Queue.Actions.Base
{
  /// <summary>
  /// Marks a queue action that creates a new object on the Welrevo API. When its reply cannot be parsed, the queue drops it (the object it would have created has no server copy to refresh).
  /// </summary>
  public interface ICreateAction : IQueueAction
  {
  }
}
