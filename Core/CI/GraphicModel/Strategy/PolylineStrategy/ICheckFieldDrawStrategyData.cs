using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.PolylineStrategy
{
  /// <summary>
  /// The check field of a member, to draw.
  /// </summary>
  public interface ICheckFieldDrawStrategyData : IDrawStrategyData
  {
  }
}
