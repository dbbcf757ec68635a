using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.SegmentStrategy
{
  /// <summary>
  /// A grid to draw.
  /// </summary>
  public interface IGridDrawStrategyData : IDrawStrategyData
  {
  }
}
