using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// A point item to draw.
  /// </summary>
  public interface IPointDrawStrategyData : IDrawStrategyData
  {
  }
}
