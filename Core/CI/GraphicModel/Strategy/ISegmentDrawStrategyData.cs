using CI.GraphicModel;

namespace CI.GraphicModel.Strategy
{
  /// <summary>
  /// A segment item to draw.
  /// </summary>
  public interface ISegmentDrawStrategyData : IDrawStrategyData
  {
  }
}
