using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.RegionStrategy
{
  /// <summary>
  /// A region item drawn with its nodes and labels.
  /// </summary>
  public interface ICompleteDrawStrategyData : IDrawStrategyData
  {
  }
}
