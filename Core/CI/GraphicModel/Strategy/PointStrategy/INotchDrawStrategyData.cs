using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// A notch, to draw.
  /// </summary>
  public interface INotchDrawStrategyData : IDrawStrategyData
  {
  }
}
