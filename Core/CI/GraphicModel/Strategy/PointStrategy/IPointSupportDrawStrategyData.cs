using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// A point support, to draw.
  /// </summary>
  public interface IPointSupportDrawStrategyData : IDrawStrategyData
  {
    double Size { get; }
  }
}
