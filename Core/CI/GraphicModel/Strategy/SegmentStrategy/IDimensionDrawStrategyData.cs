using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.SegmentStrategy
{
  /// <summary>
  /// A dimension line to draw.
  /// </summary>
  public interface IDimensionDrawStrategyData : IDrawStrategyData
  {
  }
}
