using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// A lateral restraint at a point, to draw.
  /// </summary>
  public interface IRestraintPointDrawStrategyData : IDrawStrategyData
  {
  }
}
