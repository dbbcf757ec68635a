using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.PolylineStrategy
{
  /// <summary>
  /// A lateral restraint along a line, to draw.
  /// </summary>
  public interface IRestraintLineDrawStrategyData : IDrawStrategyData
  {
  }
}
