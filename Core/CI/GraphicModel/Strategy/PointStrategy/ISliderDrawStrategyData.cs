using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// A slider, to draw.
  /// </summary>
  public interface ISliderDrawStrategyData : IDrawStrategyData
  {
  }
}
