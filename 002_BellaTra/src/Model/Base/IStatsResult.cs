namespace BellaTra.Model.Base
{
  /// <summary>
  /// Interface required for all API result classes that wish to integrate seemlessly with the ApiCall resultHook and Stats.
  /// </summary>
  public interface IStatsResult
  {
    /// <summary>
    /// Status of the fetch action.
    /// </summary>
    bool Result { get; set; }
  }
}
