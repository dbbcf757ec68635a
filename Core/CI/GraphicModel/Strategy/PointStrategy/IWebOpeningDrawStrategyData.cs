using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// An opening in a web, to draw.
  /// </summary>
  public interface IWebOpeningDrawStrategyData : IDrawStrategyData
  {
  }
}
