using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.RegionStrategy
{
  /// <summary>
  /// A region item drawn as a solid of a thickness.
  /// </summary>
  public interface ISolidDrawStrategyData : IDrawStrategyData
  {
  }
}
