using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.RegionStrategy
{
  /// <summary>
  /// A region item drawn with its inner nodes.
  /// </summary>
  public interface IInternalNodesDrawStrategyData : IDrawStrategyData
  {
  }
}
