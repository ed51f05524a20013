namespace BellaTra.Queue.Actions.Base
{
  /// <summary>
  /// Marks a queue action that changes an existing object on the Welrevo API. When its reply cannot be parsed, the queue replaces it with a refresh of the same object.
  /// </summary>
  public interface IUpdateAction : IQueueAction
  {
  }
}
