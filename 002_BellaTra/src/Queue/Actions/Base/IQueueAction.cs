using BellaTra.Model.Base;
using BellaTra.Services;
using BellaTra.Transport;
namespace BellaTra.Queue.Actions.Base
{
  /// <summary>
  /// Base class for all actions inside of the Welrevo For Windows action queue subsystem.
  /// </summary>
  public interface IQueueAction : IApiError
  {
    /// <summary>
    /// ID of the action inside of the Welrevo For Windows database queue.
    /// </summary>
    long id { get; set; }

    /// <summary>
    /// The current status of the action.
    /// </summary>
    ActionStatus Status { get; set; }

    /// <summary>
    /// Performs the action in the action queue.
    /// </summary>
    /// <param name="Api">Reference to Welrevo For Windows API Service abstraction.</param>
    /// <param name="Transport">Reference to the current API transport instance.</param>
    /// <param name="Token">User's authentication token.</param>
    /// <returns>True if the action was successful. False if otherwise.</returns>
    bool DoAction(ApiService Api, ITransport Transport, string Token);
  }
}
