namespace BellaTra.Queue.Actions.Base
{
  /// <summary>
  /// Marks a queue action that deletes an object on the Welrevo API. When its reply cannot be parsed, the queue drops it.
  /// </summary>
  public interface IDeleteAction : IQueueAction
  {
  }
}
