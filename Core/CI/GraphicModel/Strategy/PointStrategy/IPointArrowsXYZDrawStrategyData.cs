using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// A point load drawn as arrows along the axes.
  /// </summary>
  public interface IPointArrowsXYZDrawStrategyData : IDrawStrategyData
  {
  }
}
