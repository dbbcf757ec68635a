using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.PolylineStrategy
{
  /// <summary>
  /// The studs along a line, to draw.
  /// </summary>
  public interface IStudsDrawStrategyData : IDrawStrategyData
  {
  }
}
