using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// A bolt, anchor or pin drawn with its head, shank, washers and nut.
  /// </summary>
  public interface IFastenerDrawStrategyData : IDrawStrategyData
  {
  }
}
