using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.RegionStrategy
{
  /// <summary>
  /// A region item to draw.
  /// </summary>
  public interface IRegionDrawStrategyData : IDrawStrategyData
  {
  }
}
